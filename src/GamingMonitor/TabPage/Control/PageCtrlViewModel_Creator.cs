using GamingMonitor.TabPage.Profile;
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GamingMonitor.TabPage.Control
{
    /// <summary>
    /// The pages' view model for the creator monitors: the same queue, sends and rules, on the
    /// creator profile store, with the creator pages' saturation, hue and gamma state.
    /// </summary>
    public class PageCtrlViewModel_Creator : PageCtrlViewModel
    {
        private string gammaName;
        private string saturation_mode;
        private string hue_mode;
        private ProfileInfo listOwner;

        /// <summary>
        /// Raised when the current profile's linked applications change.
        /// </summary>
        public event EventHandler OnListChange;

        public PageCtrlViewModel_Creator()
        {
            pEditor = ProfileEditor_Creator.GetInstance();
            PropertyChanged += PageCtrlViewModel_Creator_PropertyChanged;
        }

        /// <summary>
        /// The saturation and hue channels (0 to 100) the creator pages unpack from and pack into
        /// the profile's Saturation_RGB/CMY and Hue_RGB/CMY.
        /// </summary>
        public int Saturation_value_R { get; set; }
        public int Saturation_value_G { get; set; }
        public int Saturation_value_B { get; set; }
        public int Saturation_value_C { get; set; }
        public int Saturation_value_M { get; set; }
        public int Saturation_value_Y { get; set; }
        public int Hue_value_R { get; set; }
        public int Hue_value_G { get; set; }
        public int Hue_value_B { get; set; }
        public int Hue_value_C { get; set; }
        public int Hue_value_M { get; set; }
        public int Hue_value_Y { get; set; }

        public Saturation_Hue_Color SaturationColor { get; } = new Saturation_Hue_Color();

        public Saturation_Hue_Color HueColor { get; } = new Saturation_Hue_Color();

        public string GammaName
        {
            get { return gammaName; }
            set
            {
                gammaName = value;
                OnPropertyChanged("GammaName");
            }
        }

        public string Saturation_mode
        {
            get { return saturation_mode; }
            set
            {
                saturation_mode = value;
                OnPropertyChanged("Saturation_mode");
            }
        }

        public string Hue_mode
        {
            get { return hue_mode; }
            set
            {
                hue_mode = value;
                OnPropertyChanged("Hue_mode");
            }
        }

        /// <summary>
        /// Follows the link list of whichever profile is current.
        /// </summary>
        private void PageCtrlViewModel_Creator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "CurProfile" || CurProfile == listOwner)
                return;
            if (listOwner != null)
                listOwner.LinkAppList.CollectionChanged -= LinkAppList_CollectionChanged;
            listOwner = CurProfile;
            if (listOwner != null)
                listOwner.LinkAppList.CollectionChanged += LinkAppList_CollectionChanged;
        }

        private void LinkAppList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (OnListChange != null)
                OnListChange(sender, e);
        }
    }
}
