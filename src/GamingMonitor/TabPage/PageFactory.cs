/*
 * Builds the main tab page for a detected monitor model and makes default profile templates for
 * each picture mode on each model. newInstance picks a page builder from the model: the MPG27CQ
 * family goes to newPageMPG27CQ, UNKNOW and a second list go to newPage, and any other model gets
 * an EmptyControl. Both builders write shared static DataCenter state, setting
 * IsScreenSizeCmdSupport and storing the page they create, and both read DataCenter.MonitorOSDType
 * to choose the page type, so that flag must be set before they run. GetModeTemplate fills a new
 * ProfileInfo with a mode's common settings, lets a per-model block overwrite some of them, then
 * stamps Version and the given file name.
 */
using System;
using System.Windows.Controls;

namespace GamingMonitor.TabPage
{
    using MonitorControlLibrary;
    using UC_Dynamic;

    /// <summary>
    /// All members are static and the class keeps no instance state, so callers use
    /// PageFactory.newInstance and PageFactory.GetModeTemplate directly. The only class-level data
    /// is the private Version string.
    /// </summary>
    public class PageFactory
    {
        /// <summary>
        /// newPage and newPageMPG27CQ handle both members in the same case, so Standard and Custom
        /// build the same page. Only a value outside these two, such as an integer cast to
        /// PageType, reaches the null return in those builders.
        /// </summary>
        public enum PageType
        {
            Standard,
            Custom,
        }
        /// <summary>
        /// Members count up from User = 0, so FPS is 1, RPG is 4, Reader is 5 and HDR is 8.
        /// GetModeTemplate writes this same number into CurMode for User through Designer and for
        /// HDR's default branch. HDR on MPG341CQ_Z_Silver and MPG341CQ_Z_Tinted writes 9 instead.
        /// </summary>
        public enum ModeType
        {
            User = 0,
            FPS,
            Racing,
            RTS,
            RPG,
            Reader,
            Cinema,
            Designer,
            /// <summary>
            /// HDR is the most model-dependent template. Depending on the model, CurMode ends up 8,
            /// 9, or unset and left at the constructor value.
            /// </summary>
            HDR,
            /// <summary>
            /// GetModeTemplate has no case for ModeName. Asking for it returns the constructor's
            /// values with only Version and FileName filled in.
            /// </summary>
            ModeName,
        }
        /// <summary>
        /// Members count up from User = 0 to Calibration3 = 12; for example, DICOM is 8 and EyeCare
        /// is 9. GetModeTemplate takes a ModeType, so none of these members selects a template
        /// branch in this class.
        /// </summary>
        public enum CreatorModeType
        {
            User=0,
            AdobeRGB,
            DCIP3,
            sRGB,
            HDR,
            Cinema,
            Reader,
            BlackWhite,
            DICOM,
            EyeCare,
            Calibration1,
            Calibration2,
            Calibration3,
        }

        /// <summary>
        /// Copied into the Version of every template at the end of GetModeTemplate. It is a mutable
        /// static field, not a constant, so assigning it inside this class changes the version
        /// stamped on every later template.
        /// </summary>
        private static string Version = "0.0.0.1";

        /// <summary>
        /// Maps a model to a page builder and passes page through unchanged. These case lists are
        /// separate from the ones in GetModeTemplate and group models differently. For example,
        /// MPG27CQ_T is routed to newPageMPG27CQ here but shares templates with the MPG341CQ models
        /// there. A model added to ModelType must also be listed here, or it falls to the default
        /// and gets an EmptyControl instead of a main page.
        /// </summary>
        public static UserControl newInstance(PageType page, MonitorFactory.ModelType mode)
        {
            switch (mode)
            {
                // An undetected model still gets the full main page through newPage, with
                // IsScreenSizeCmdSupport cleared. Unlisted models get only the empty control.
                case MonitorFactory.ModelType.UNKNOW:
                    return newPage(page);

                // Within this method, only these eleven models reach newPageMPG27CQ, the builder
                // that sets IsScreenSizeCmdSupport to true. Moving a model between this list and
                // the next changes only that flag, because both builders pick the same pages.
                case MonitorFactory.ModelType.MPG27CQ2:
                case MonitorFactory.ModelType.MPG27CQ_R:
                case MonitorFactory.ModelType.MPG27UQ_R:
                case MonitorFactory.ModelType.MPG27CQ_Z_Tinted:
                case MonitorFactory.ModelType.MPG27UQ:
                case MonitorFactory.ModelType.MPG27CQ_Z3:
                case MonitorFactory.ModelType.MPG27CQ_T:
                case MonitorFactory.ModelType.MPG27UQ_T:
                case MonitorFactory.ModelType.MPG27CQ_Z_Silver:
                case MonitorFactory.ModelType.MPG27CQ:
                case MonitorFactory.ModelType.MPG27CQ_Z:
                    return newPageMPG27CQ(page);

                // These models share newPage with UNKNOW. The page is chosen the same way as for
                // the MPG27CQ family, but IsScreenSizeCmdSupport ends up false.
                case MonitorFactory.ModelType.MPG341CQ_R:
                case MonitorFactory.ModelType.MPG321QRX_D:
                case MonitorFactory.ModelType.MPG321CU_T:
                case MonitorFactory.ModelType.MPG321QRF_QD:
                case MonitorFactory.ModelType.MPG341CQ_Z:
                case MonitorFactory.ModelType.MPG321URX_R:
                case MonitorFactory.ModelType.MPG321URX:
                case MonitorFactory.ModelType.MPG341CQ_T:
                case MonitorFactory.ModelType.MPG341CQ:
                case MonitorFactory.ModelType.MPG271CQ:
                case MonitorFactory.ModelType.MPG271C:
                case MonitorFactory.ModelType.MPG271C_2:
                case MonitorFactory.ModelType.MPG301CZ_Z:
                case MonitorFactory.ModelType.MPG301RF_QD:
                case MonitorFactory.ModelType.MPG301CZ_R:
                case MonitorFactory.ModelType.MPG241C:
                case MonitorFactory.ModelType.MPG341CQ_Z3:
                case MonitorFactory.ModelType.MPG241C_2:
                case MonitorFactory.ModelType.MPG241CQ:
                case MonitorFactory.ModelType.MPG311R:
                case MonitorFactory.ModelType.MPG311RX_QD:
                case MonitorFactory.ModelType.MPG311R_R:
                case MonitorFactory.ModelType.MPG301CZ_R_2:
                case MonitorFactory.ModelType.MPG341CQ2:
                case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                    return newPage(page);

                // Any ModelType value not listed above lands here. Neither builder runs, so
                // DataCenter.IsScreenSizeCmdSupport and the stored page references keep the values
                // they had before this call.
                default:
                    // The caller gets a new Control.EmptyControl rather than null, so it can host
                    // the result without a null check.
                    return new Control.EmptyControl();
            }
        }
        /// <summary>
        /// Builds the main page for models where the screen-size command flag is off.
        /// DataCenter.MonitorOSDType picks the page: true creates a UC_MainPage_Creator, false
        /// creates a UC_MainPage. Each call constructs a new page and overwrites the matching
        /// DataCenter reference. The other reference is left untouched and may still point at a
        /// page built by an earlier call.
        /// </summary>
        public static UserControl newPage(PageType page)
        {
            // Cleared before the switch, so the flag is reset even when the method returns null.
            // It is also already false while the new page's constructor runs.
            DataCenter.IsScreenSizeCmdSupport = false;
            switch (page)
            {
                case PageType.Standard:
                case PageType.Custom:
                    // Read once at call time. If MonitorOSDType changes afterwards, the page
                    // already built here is not replaced until this method or newPageMPG27CQ runs
                    // again.
                    if (DataCenter.MonitorOSDType)
                    {
                        // The page is stored in DataCenter before it is returned, so the returned
                        // control and DataCenter.UC_MainPage_Creator are the same object.
                        DataCenter.UC_MainPage_Creator = new UC_Dynamic.UC_MainPage_Creator();
                        return DataCenter.UC_MainPage_Creator;
                    }
                    else
                    {
                        // Same store-then-return order for the other page type.
                        // DataCenter.UC_MainPage and the returned control are one object.
                        DataCenter.UC_MainPage = new UC_Dynamic.UC_MainPage();
                        return DataCenter.UC_MainPage;
                    }
            }
            // Reached only for a PageType outside Standard and Custom, because both named members
            // return inside the switch. The null result carries no page, and DataCenter's page
            // references stay as they were, though the flag above has already been cleared.
            return null;
        }
        /// <summary>
        /// Chooses pages exactly as newPage does. The single difference is that
        /// DataCenter.IsScreenSizeCmdSupport is set to true rather than false.
        /// </summary>
        public static UserControl newPageMPG27CQ(PageType page)
        {
            // Set before the switch and before construction, so it holds even on the null return.
            // The page's constructor also sees true.
            DataCenter.IsScreenSizeCmdSupport = true;
            switch (page)
            {
                case PageType.Standard:
                case PageType.Custom:
                    // The same MonitorOSDType test as in newPage decides between the Creator page
                    // and the standard page.
                    if (DataCenter.MonitorOSDType)
                    {
                        DataCenter.UC_MainPage_Creator = new UC_Dynamic.UC_MainPage_Creator();
                        return DataCenter.UC_MainPage_Creator;
                    }
                    else
                    {
                        DataCenter.UC_MainPage = new UC_Dynamic.UC_MainPage();
                        // Replaces the previous DataCenter.UC_MainPage with the page built here
                        // and returns it.
                        return DataCenter.UC_MainPage;
                    }
            }
            // As in newPage, only an out-of-range PageType gets here; the flag has already been
            // set to true.
            return null;
        }
        /// <summary>
        /// Returns a new ProfileInfo for one mode on one model. Each case writes in the same order:
        /// first the values shared by all models of that mode, then a switch on model whose block
        /// overwrites some of them, so the model value wins. For example, FPS on MPG27CQ sets
        /// Brightness 90 and then 75. A model named in no model case keeps the common values plus
        /// whatever the ProfileInfo constructor gave. The name argument is only stored in FileName.
        /// </summary>
        public static GamingMonitor.TabPage.Profile.ProfileInfo GetModeTemplate(PageFactory.ModeType type, string name, MonitorFactory.ModelType model)
        {
            // Built with the mode type. Every field that no branch below assigns keeps what this
            // constructor set, and that is the only source of values for ModeName and for fields a
            // branch skips.
            GamingMonitor.TabPage.Profile.ProfileInfo ret = new GamingMonitor.TabPage.Profile.ProfileInfo(type);

            switch (type)
            {
                // User writes 0 to CurMode, Gaming.Mode and Perfessional.Mode together, the only
                // case that sets both mode fields. FPS to RPG set Gaming.Mode only. Reader,
                // Cinema, Designer and most HDR branches set Perfessional.Mode only.
                case ModeType.User:
                    ret.CurMode.CmdValue = 0;
                    ret.Gaming.Mode.CmdValue = 0;
                    ret.Perfessional.Mode.CmdValue = 0;

                    // PIPSize 2, OSDTimerOut 20 and AdaptiveSync 1 appear in the common part of
                    // nearly every mode. HDR writes PIPSize only for some models. The MPG27CQ and
                    // MPG27CQ_Z blocks later turn AdaptiveSync back to 0.
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // User has two model switches in a row and neither has a default. A model
                    // missing from both, such as MPG341CQ_R or UNKNOW, keeps the constructor's
                    // Brightness, Contrast, Nightvision and ResponseTime. The lists overlap:
                    // MPG27UQ and MPG27CQ_Z3 get Brightness 80 and Contrast 50 here, then
                    // Nightvision 0 and ResponseTime 1 from the second switch.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27CQ2:
                        case MonitorFactory.ModelType.MPG27CQ_R:
                        case MonitorFactory.ModelType.MPG27UQ_R:
                        case MonitorFactory.ModelType.MPG27CQ_Z_Tinted:
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_Z_Silver:
                            // Only User mode gives MPG27CQ2, MPG27CQ_R, MPG27UQ_R and the
                            // MPG27CQ_Z tinted and silver variants their own values. In the other
                            // modes these models reach the default branch.
                            ret.Image.Brightness.CmdValue = 80;
                            ret.Image.Contrast.CmdValue = 50;
                            break;
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:

                            // GameTimerEnabled is assigned directly, not through a CmdValue like
                            // the settings around it. It is cleared together with CrosshairEnable
                            // for this whole group.
                            ret.Image.Brightness.CmdValue = 70;
                            ret.Image.Contrast.CmdValue = 70;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        // MPG27CQ and MPG27CQ_Z get a full image and gaming block, and that block
                        // is repeated with small changes in every mode case. Each copy is
                        // separate, so editing one mode's copy does not reach the others. Designer
                        // changes ColorTemperauter to 6, Reader uses 1 with Brightness 65, Cinema
                        // zeroes the Saturation and Hue fields, RPG turns on LocalDimming, and HDR
                        // uses Brightness 50.
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                        case MonitorFactory.ModelType.MPG27CQ:
                            {
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                // In User mode this is the only Brightness and Contrast assignment
                                // for these two models. In the other modes, the matching lines in
                                // their copies overwrite the mode's common values.
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                // Overrides the AdaptiveSync 1 written above. Every copy of this
                                // block writes 0, so these two models start every mode with
                                // AdaptiveSync 0.
                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                // RefreshRateHz sits directly on the profile rather than under
                                // Image or Gaming, and only the MPG27CQ and MPG27CQ_Z blocks
                                // assign it.
                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                // In the gaming modes the same line in their copies replaces the
                                // common ContrastEnhance; for example, FPS's 2 becomes 0. RPG and
                                // HDR write 1 in their copies instead.
                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                // Only MPG27CQ and MPG27CQ_Z reach this block, so one of the two
                                // branches always runs. MPG27CQ gets 105 and 38, and MPG27CQ_Z
                                // gets 78 and 28. These values are assigned directly, not through
                                // CmdValue.
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                    }
                    // Runs after the first switch for every model, so a model can take values from
                    // both. MPG27CQ and MPG27CQ_Z are not listed here, so their ResponseTime stays
                    // at the 1 from their block. Unlisted models keep the constructor's
                    // Nightvision and ResponseTime because there is no default.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            ret.Gaming.Nightvision.CmdValue = 0;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            break;
                    }
                    break;

                // Racing, RTS and RPG follow the same pattern. CurMode and Gaming.Mode both take
                // the mode number, then the common picture values are written, then a model switch
                // with a default runs. Perfessional.Mode is not written, so it keeps the
                // constructor value.
                case ModeType.FPS:
                    ret.CurMode.CmdValue = 1;
                    ret.Gaming.Mode.CmdValue = 1;
                    ret.Gaming.BlackEqualizer.CmdValue = 9;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 2;
                    ret.Image.Brightness.CmdValue = 90;
                    ret.Image.Contrast.CmdValue = 70;
                    ret.Image.Sharpness.CmdValue = 2;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // Unlike User, this switch has a default. Models not listed get ResponseTime 0
                    // while listed ones get 1; these include MPG27CQ2, MPG27CQ_R, MPG27UQ_R,
                    // MPG27CQ_Z_Tinted, MPG27CQ_Z_Silver and UNKNOW.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            // Nightvision for this group differs by mode. It is 4 in FPS and
                            // Cinema; in Racing it is 1, or 4 for MPG27UQ and MPG27CQ_Z3. User,
                            // RTS, RPG, Designer and Reader use 0.
                            ret.Gaming.Nightvision.CmdValue = 4;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;

                            break;
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                // Worked example for FPS on MPG27CQ: Brightness goes from 90 to
                                // 75, Contrast from 70 to 50, Sharpness from 2 to 0,
                                // ColorTemperauter from 1 to 2, ContrastEnhance from 2 to 0, and
                                // AdaptiveSync from 1 to 0. BlackEqualizer 9, ImageAntiBlur 0 and
                                // PIPSize 2 stay from the common part.
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // The default writes only ResponseTime 0. Unlisted models keep every FPS
                        // common value, and their Nightvision, CrosshairEnable and
                        // GameTimerEnabled come from the constructor.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;

                // Racing's common part writes ContrastEnhance 4, the largest common value of any
                // mode. It also writes BlackEqualizer 10, Brightness 85 and Contrast 80.
                case ModeType.Racing:
                    ret.CurMode.CmdValue = 2;
                    ret.Gaming.Mode.CmdValue = 2;
                    ret.Gaming.BlackEqualizer.CmdValue = 10;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 4;
                    ret.Image.Brightness.CmdValue = 85;
                    ret.Image.Contrast.CmdValue = 80;
                    ret.Image.Sharpness.CmdValue = 0;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;
                    switch (model)
                    {
                        // Racing is the only mode whose model switch gives MPG27UQ and MPG27CQ_Z3
                        // a case of their own. They get Nightvision 4 and ResponseTime 1, but
                        // CrosshairEnable and GameTimerEnabled are not cleared for them, unlike
                        // the larger group below.
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                            ret.Gaming.Nightvision.CmdValue = 4;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            break;
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            // The larger group uses Nightvision 1 in Racing and also has its
                            // crosshair and game timer cleared.
                            ret.Gaming.Nightvision.CmdValue = 1;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        // Same MPG27CQ and MPG27CQ_Z block as in FPS. Racing's common
                        // ContrastEnhance 4 and Brightness 85 are overwritten to 0 and 75 here.
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // The same default as FPS: ResponseTime 0 for unlisted models, with the
                        // Racing common values left in place.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;

                // RTS writes Sharpness 4, the largest common Sharpness of any mode. It otherwise
                // follows FPS with ContrastEnhance 1 and Brightness and Contrast both 80.
                case ModeType.RTS:
                    ret.CurMode.CmdValue = 3;
                    ret.Gaming.Mode.CmdValue = 3;
                    ret.Gaming.BlackEqualizer.CmdValue = 9;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 1;
                    ret.Image.Brightness.CmdValue = 80;
                    ret.Image.Contrast.CmdValue = 80;
                    ret.Image.Sharpness.CmdValue = 4;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // The lists and the MPG27CQ and MPG27CQ_Z block match FPS. Only Nightvision
                    // for the listed group differs, set to 0 here.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            ret.Gaming.Nightvision.CmdValue = 0;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;

                            break;
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // Unlisted models end with ResponseTime 0 and the RTS common values.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;
                // RPG's common values are BlackEqualizer 9, ContrastEnhance 1, Brightness 80,
                // Contrast 60 and Sharpness 2, and it writes Gaming.Mode 4 like the other gaming
                // modes.
                case ModeType.RPG:
                    ret.CurMode.CmdValue = 4;
                    ret.Gaming.Mode.CmdValue = 4;
                    ret.Gaming.BlackEqualizer.CmdValue = 9;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 1;
                    ret.Image.Brightness.CmdValue = 80;
                    ret.Image.Contrast.CmdValue = 60;
                    ret.Image.Sharpness.CmdValue = 2;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // The model lists match FPS. The listed group gets Nightvision 0, ResponseTime
                    // 1 and cleared crosshair and timer.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            ret.Gaming.Nightvision.CmdValue = 0;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                // RPG is the only mode whose MPG27CQ and MPG27CQ_Z block turns
                                // LocalDimming on, writing 1. Every other copy writes 0.
                                ret.Image.LocalDimming.CmdValue = 1;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                // Writes 1 here, matching RPG's common ContrastEnhance, where most
                                // other copies reset it to 0.
                                ret.Perfessional.ContrastEnhance.CmdValue = 1;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // Unlisted models end with ResponseTime 0 and keep RPG's common picture
                        // values.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;

                // Designer writes Perfessional.Mode 3 and CurMode 7 and leaves Gaming.Mode at the
                // constructor value. Among the common parts of all modes, it has the lowest
                // Brightness (55) and the highest Contrast (100).
                case ModeType.Designer:
                    ret.CurMode.CmdValue = 7;
                    ret.Perfessional.Mode.CmdValue = 3;
                    ret.Gaming.BlackEqualizer.CmdValue = 7;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 0;
                    ret.Image.Brightness.CmdValue = 55;
                    ret.Image.Contrast.CmdValue = 100;
                    ret.Image.Sharpness.CmdValue = 0;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // The model lists match FPS. The listed group gets Nightvision 0 here.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            ret.Gaming.Nightvision.CmdValue = 0;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                // ColorTemperauter 6 appears only in this copy. The other MPG27CQ
                                // and MPG27CQ_Z blocks use 2, except Reader's, which uses 1.
                                ret.Image.ColorTemperauter.CmdValue = 6;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // Unlisted models keep Designer's common values, with ResponseTime 0.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;
                // Reader is the only case that writes Perfessional.EyeCare, setting it to 1. Every
                // other mode leaves EyeCare at the constructor value.
                case ModeType.Reader:
                    ret.CurMode.CmdValue = 5;
                    ret.Perfessional.Mode.CmdValue = 1;
                    ret.Gaming.BlackEqualizer.CmdValue = 10;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 0;
                    ret.Image.Brightness.CmdValue = 60;
                    ret.Image.Contrast.CmdValue = 60;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.Image.Sharpness.CmdValue = 3;
                    ret.Perfessional.EyeCare.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // The model lists match FPS. The listed group gets Nightvision 0 here.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            ret.Gaming.Nightvision.CmdValue = 0;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                // Reader's copy keeps ColorTemperauter at 1, the same as its
                                // common value. It uses Brightness 65 and Sharpness 3 instead of
                                // the 75 and 0 in most other copies.
                                ret.Image.ColorTemperauter.CmdValue = 1;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 65;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 3;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // Unlisted models keep Reader's common values, including EyeCare 1, with
                        // ResponseTime 0.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;
                // Cinema writes Perfessional.HDCR 1. HDR writes 0, and no other mode assigns HDCR.
                // Cinema writes no common Sharpness, so models outside the MPG27CQ and MPG27CQ_Z
                // block keep the constructor's Sharpness.
                case ModeType.Cinema:
                    ret.CurMode.CmdValue = 6;
                    ret.Perfessional.Mode.CmdValue = 2;
                    ret.Gaming.BlackEqualizer.CmdValue = 10;
                    ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                    ret.Perfessional.ContrastEnhance.CmdValue = 1;
                    ret.Image.Brightness.CmdValue = 70;
                    ret.Image.Contrast.CmdValue = 70;
                    ret.Perfessional.HDCR.CmdValue = 1;
                    ret.Image.ColorTemperauter.CmdValue = 1;
                    ret.PIPPBP.PIPSize.CmdValue = 2;
                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    // The model lists match FPS. The listed group gets Nightvision 4, the same as
                    // in FPS.
                    switch (model)
                    {
                        case MonitorFactory.ModelType.MPG27UQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z3:
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                        case MonitorFactory.ModelType.MPG321URX:
                        case MonitorFactory.ModelType.MPG341CQ_T:
                        case MonitorFactory.ModelType.MPG341CQ:
                        case MonitorFactory.ModelType.MPG271CQ:
                        case MonitorFactory.ModelType.MPG271C:
                        case MonitorFactory.ModelType.MPG271C_2:
                        case MonitorFactory.ModelType.MPG301CZ_Z:
                        case MonitorFactory.ModelType.MPG301RF_QD:
                        case MonitorFactory.ModelType.MPG301CZ_R:
                        case MonitorFactory.ModelType.MPG241C:
                        case MonitorFactory.ModelType.MPG341CQ_Z3:
                        case MonitorFactory.ModelType.MPG241C_2:
                        case MonitorFactory.ModelType.MPG241CQ:
                        case MonitorFactory.ModelType.MPG311R:
                        case MonitorFactory.ModelType.MPG311RX_QD:
                        case MonitorFactory.ModelType.MPG311R_R:
                        case MonitorFactory.ModelType.MPG301CZ_R_2:
                        case MonitorFactory.ModelType.MPG341CQ2:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            ret.Gaming.Nightvision.CmdValue = 4;
                            ret.Gaming.ResponseTime.CmdValue = 1;
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                // Cinema's copy writes 0 to the four Saturation and Hue fields,
                                // where every other copy writes 50050050.
                                ret.Image.Saturation_RGB.CmdValue = 0;
                                ret.Image.Saturation_CMY.CmdValue = 0;
                                ret.Image.Hue_RGB.CmdValue = 0;
                                ret.Image.Hue_CMY.CmdValue = 0;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 75;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 0;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // Unlisted models keep Cinema's common values, including HDCR 1, with
                        // ResponseTime 0.
                        default:
                            ret.Gaming.ResponseTime.CmdValue = 0;
                            break;
                    }
                    break;
                // HDR writes only OSDTimerOut and AdaptiveSync for all models; everything else
                // depends on the model switch. For MPG27CQ_T, MPG27UQ_T, MPG27CQ and MPG27CQ_Z,
                // neither CurMode nor Perfessional.Mode is written, so both come from the
                // constructor.
                case ModeType.HDR:

                    ret.Global.OSDTimerOut.CmdValue = 20;
                    ret.Gaming.AdaptiveSync.CmdValue = 1;

                    switch (model)
                    {
                        // MPG27CQ_T and MPG27UQ_T get only the crosshair and timer resets. Their
                        // picture values, Nightvision and ResponseTime all stay as the constructor
                        // set them.
                        case MonitorFactory.ModelType.MPG27CQ_T:
                        case MonitorFactory.ModelType.MPG27UQ_T:
                            ret.Gaming.CrosshairEnable.CmdValue = 0;
                            ret.Gaming.GameTimerEnabled = 0;
                            break;
                        case MonitorFactory.ModelType.MPG341CQ_Z_Silver:
                        case MonitorFactory.ModelType.MPG341CQ_Z_Tinted:
                            {
                                // MPG341CQ_Z_Silver and MPG341CQ_Z_Tinted use CurMode 9 and
                                // Perfessional.Mode 5 instead of the 8 and 4 in the default
                                // branch. Contrast is not written for them.
                                ret.CurMode.CmdValue = 9;
                                ret.Perfessional.Mode.CmdValue = 5;

                                ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                                ret.Perfessional.ContrastEnhance.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 70;
                                ret.Image.Sharpness.CmdValue = 0;
                                ret.Perfessional.HDCR.CmdValue = 0;
                                ret.Image.ColorTemperauter.CmdValue = 1;
                                ret.PIPPBP.PIPSize.CmdValue = 2;

                                ret.Gaming.Nightvision.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;
                                break;
                            }
                        case MonitorFactory.ModelType.MPG27CQ:
                        case MonitorFactory.ModelType.MPG27CQ_Z:
                            {
                                // HDR's copy differs most from the others. It uses Brightness 50,
                                // Sharpness 2, LowBlueLight 1 and ContrastEnhance 1, and it writes
                                // no PIPSize.
                                ret.Image.ColorTemperauter.CmdValue = 2;
                                ret.Image.ColorAll.CmdValue = 100100100;
                                ret.Image.Gamma.CmdValue = 2;
                                ret.Image.Saturation_RGB.CmdValue = 50050050;
                                ret.Image.Saturation_CMY.CmdValue = 50050050;
                                ret.Image.Hue_RGB.CmdValue = 50050050;
                                ret.Image.Hue_CMY.CmdValue = 50050050;
                                ret.Image.ZoomIn.CmdValue = 0;
                                ret.Image.ZoomInLocation.CmdValue = 0;
                                ret.Image.ScreenSize.CmdValue = 0;
                                ret.Global.Transparency.CmdValue = 0;
                                ret.Image.Brightness.CmdValue = 50;
                                ret.Image.Contrast.CmdValue = 50;
                                ret.Image.Sharpness.CmdValue = 2;
                                ret.Image.GrayLevel.CmdValue = 10;
                                ret.Image.LowBlueLight.CmdValue = 1;
                                ret.Image.LocalDimming.CmdValue = 0;

                                ret.Gaming.AdaptiveSync.CmdValue = 0;
                                ret.Gaming.ResponseTime.CmdValue = 1;

                                ret.RefreshRateHz.CmdValue = 0;
                                ret.Perfessional.ContrastEnhance.CmdValue = 1;
                                ret.Gaming.CreatorScreenAssistanceEnable.CmdValue = 0;
                                ret.Gaming.CreatorScreenAssistance.CmdValue = 0;
                                ret.Gaming.GameTimerEnabled = 0;

                                if (model == MonitorFactory.ModelType.MPG27CQ)
                                {
                                    ret.Gaming.ScreenAssistancePX = 105;
                                    ret.Gaming.ScreenAssistancePY = 38;
                                }
                                else if (model == MonitorFactory.ModelType.MPG27CQ_Z)
                                {
                                    ret.Gaming.ScreenAssistancePX = 78;
                                    ret.Gaming.ScreenAssistancePY = 28;
                                }
                                break;
                            }
                        // Every model not named above lands here, including UNKNOW, MPG27CQ2,
                        // MPG27CQ_R, MPG27UQ_R, MPG27CQ_Z3, MPG27CQ_Z_Silver, MPG27CQ_Z_Tinted and
                        // MPG341CQ_Z3. Each of them gets CurMode 8 and Perfessional.Mode 4.
                        default:
                            {
                                ret.CurMode.CmdValue = 8;
                                ret.Perfessional.Mode.CmdValue = 4;

                                ret.Perfessional.ImageAntiBlur.CmdValue = 0;
                                ret.Perfessional.ContrastEnhance.CmdValue = 2;
                                ret.Image.Brightness.CmdValue = 80;
                                ret.Image.Contrast.CmdValue = 85;
                                ret.Image.Sharpness.CmdValue = 3;
                                ret.Perfessional.HDCR.CmdValue = 0;
                                ret.Image.ColorTemperauter.CmdValue = 1;
                                ret.PIPPBP.PIPSize.CmdValue = 2;
                                // Written before the inner switch, so models that reach its
                                // default also end with CrosshairEnable 0.
                                ret.Gaming.CrosshairEnable.CmdValue = 0;
                                // The inner list leaves out MPG27CQ_Z3, MPG341CQ_Z3, MPG341CQ2 and
                                // the MPG27CQ2 group. For example, MPG341CQ_Z3 in HDR ends with
                                // CurMode 8, Contrast 85 and ResponseTime 0, while MPG341CQ gets
                                // ResponseTime 1 and Nightvision 0.
                                switch (model)
                                {
                                    case MonitorFactory.ModelType.MPG27UQ:
                                    case MonitorFactory.ModelType.MPG321URX:
                                    case MonitorFactory.ModelType.MPG341CQ_T:
                                    case MonitorFactory.ModelType.MPG341CQ:
                                    case MonitorFactory.ModelType.MPG271CQ:
                                    case MonitorFactory.ModelType.MPG271C:
                                    case MonitorFactory.ModelType.MPG271C_2:
                                    case MonitorFactory.ModelType.MPG301CZ_Z:
                                    case MonitorFactory.ModelType.MPG301RF_QD:
                                    case MonitorFactory.ModelType.MPG301CZ_R:
                                    case MonitorFactory.ModelType.MPG241C:
                                    case MonitorFactory.ModelType.MPG241C_2:
                                    case MonitorFactory.ModelType.MPG241CQ:
                                    case MonitorFactory.ModelType.MPG311R:
                                    case MonitorFactory.ModelType.MPG311RX_QD:
                                    case MonitorFactory.ModelType.MPG311R_R:
                                    case MonitorFactory.ModelType.MPG301CZ_R_2:
                                        ret.Gaming.Nightvision.CmdValue = 0;
                                        ret.Gaming.ResponseTime.CmdValue = 1;
                                        ret.Gaming.CrosshairEnable.CmdValue = 0;
                                        ret.Gaming.GameTimerEnabled = 0;
                                        break;
                                    default:
                                        // For models not in the inner list, only ResponseTime
                                        // changes. Nightvision and GameTimerEnabled keep their
                                        // constructor values.
                                        ret.Gaming.ResponseTime.CmdValue = 0;
                                        break;
                                }
                            }
                            break;
                    }
                    break;
            }
            // Runs after the switch whatever path it took, so every template carries the class
            // Version and the caller's name. This includes a ModeName request, which assigned
            // nothing else.
            ret.Version = Version;
            ret.FileName = name;

            // Returns the new object. The class keeps no reference to it, so each call yields an
            // independent template.
            return ret;
        }
    }
}
