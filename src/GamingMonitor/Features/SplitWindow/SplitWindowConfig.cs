/*
 * Central constants for the split-window feature: WPF pack URIs for the Gaming and CreateCenter
 * image sets, and tables giving each BoundsType its thumbnail and preview file names. The
 * converters choose the Gaming or CreateCenter constant based on PlatformInfo.IsPrestige. The
 * bounds-image converters pass a folder and one of these tables to BoundsImage.GetImage.
 */
using SecondScreenLibrary;
using System.Collections.Generic;

namespace GamingMonitor.Features.SplitWindow
{
    class SplitWindowConfig
    {
        //resource path
        public const string RESOURCE_IMAGE_FOLDER_PATH_Gaming = "pack://application:,,,/UC_Gaming_OSD;Component/Images/Gaming/SplitWindow/";
        /// <summary>
        /// Fallback icon used by the icon converters when a window has no icon or its icon cannot
        /// be read.
        /// </summary>
        public const string DEFAULT_WINDOW_ICON_PATH_Gaming = "pack://application:,,,/UC_Gaming_OSD;Component/Images/Gaming/SplitWindow/DefaultIcon.png";
        /// <summary>
        /// Folder for the layout thumbnails and previews; it is passed together with one of the
        /// dictionaries below to BoundsImage.GetImage.
        /// </summary>
        public const string RESOURCE_BOUNDS_IMAGE_FOLDER_PATH_Gaming = "pack://application:,,,/UC_Gaming_OSD;Component/Images/Gaming/SplitWindow/Bound/";

        //resource path
        public const string RESOURCE_IMAGE_FOLDER_PATH_CreateCenter = "pack://application:,,,/UC_Gaming_OSD;Component/Images/CreateCenter/SplitWindow/";
        /// <summary>
        /// CreateCenter counterparts of the Gaming paths, differing only in the folder segment.
        /// </summary>
        public const string DEFAULT_WINDOW_ICON_PATH_CreateCenter = "pack://application:,,,/UC_Gaming_OSD;Component/Images/CreateCenter/SplitWindow/DefaultIcon.png";
        public const string RESOURCE_BOUNDS_IMAGE_FOLDER_PATH_CreateCenter = "pack://application:,,,/UC_Gaming_OSD;Component/Images/CreateCenter/SplitWindow/Bound/";

        /// <summary>
        /// Covers all twelve types the bounds classes can list: the ten base types plus
        /// quintupleCenter and quintupleCenter24. A type missing here has no thumbnail entry.
        /// </summary>
        public static readonly Dictionary<BoundsType, string> BoundsImgDictionary = new Dictionary<BoundsType, string>()
        {
            { BoundsType.singleWindow,"singleWindow.png" },
            { BoundsType.dualWindowHorizontal,"dualWindowHorizontal.png" },
            { BoundsType.dualWindowHorizontalLeft,"dualWindowHorizontalLeft.png" },
            { BoundsType.dualWindowVertical,"dualWindowVertical.png" },
            { BoundsType.tripleWindow,"tripleWindow.png" },
            { BoundsType.tripleWindowRight,"tripleWindowRight.png" },
            { BoundsType.tripleWindowTop,"tripleWindowTop.png" },
            { BoundsType.tripleWindowBottom,"tripleWindowBottom.png" },
            { BoundsType.tripleWindowBalance,"tripleWindowBalance.png" },
            { BoundsType.quad,"quad.png" },
            { BoundsType.quintupleCenter,"quintupleCenter.png" },
            { BoundsType.quintupleCenter24,"quintupleCenter24.png" },
        };

        /// <summary>
        /// Uses the same twelve keys as BoundsImgDictionary, with each file name carrying a pre_
        /// prefix; the preview converter reads this table.
        /// </summary>
        public static readonly Dictionary<BoundsType, string> BoundsPreviewImgDictionary = new Dictionary<BoundsType, string>()
        {
            { BoundsType.singleWindow,"pre_singleWindow.png" },
            { BoundsType.dualWindowHorizontal,"pre_dualWindowHorizontal.png" },
            { BoundsType.dualWindowHorizontalLeft,"pre_dualWindowHorizontalLeft.png" },
            { BoundsType.dualWindowVertical,"pre_dualWindowVertical.png" },
            { BoundsType.tripleWindow,"pre_tripleWindow.png" },
            { BoundsType.tripleWindowRight,"pre_tripleWindowRight.png" },
            { BoundsType.tripleWindowTop,"pre_tripleWindowTop.png" },
            { BoundsType.tripleWindowBottom,"pre_tripleWindowBottom.png" },
            { BoundsType.tripleWindowBalance,"pre_tripleWindowBalance.png" },
            { BoundsType.quad,"pre_quad.png" },
            { BoundsType.quintupleCenter,"pre_quintupleCenter.png" },
            { BoundsType.quintupleCenter24,"pre_quintupleCenter24.png" },
        };
    }

}
