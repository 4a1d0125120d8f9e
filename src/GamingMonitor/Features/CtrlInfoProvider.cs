/*
 * Builds the bindable list of feature tabs, with one TabInfo per CtrlType in the fixed
 * CtrlTypeList order. Each entry has a display name and an empty image string. The list is filled
 * once, in the constructor. FeaturesViewModel then walks it to create and later close each tab's
 * control, so this list decides which controls exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GamingMonitor.Features
{
    class CtrlInfoProvider : INotifyPropertyChanged
    {
        ObservableCollection<TabInfo> ctrlInfoList = new ObservableCollection<TabInfo>();
        public ObservableCollection<TabInfo> CtrlInfoList
        {
            get { return ctrlInfoList; }
            set
            {
                ctrlInfoList = value;
                // Replacing the whole collection raises a change notice. Adds and removes inside
                // the existing collection are reported by ObservableCollection itself.
                RaisePropertyChanged("CtrlInfoList");
            }
        }

        /// <summary>
        /// This order sets the tab order and the order in which controls are created and closed. A
        /// type left out of this list gets no tab and no control.
        /// </summary>
        private static List<CtrlFactory.CtrlType> CtrlTypeList = new List<CtrlFactory.CtrlType>()
        { 
            {CtrlFactory.CtrlType.SplitWindow }, 
            {CtrlFactory.CtrlType.Setting },
            {CtrlFactory.CtrlType.SplitWindowAction },
            {CtrlFactory.CtrlType.OneKey }
        };


        //########################################################################################
        public CtrlInfoProvider()
        {
            Init();
        }

        //########################################################################################
        private void Init()
        {
            UpdateCtrlInfoList();
        }

        //########################################################################################
        private void UpdateCtrlInfoList()
        {
            foreach (CtrlFactory.CtrlType type in CtrlTypeList)
            {
                TabInfo ctrlInfo = new TabInfo(ConvertTabName(type), string.Empty, type);
                CtrlInfoList.Add(ctrlInfo);
            }
        }

        private string ConvertTabName(CtrlFactory.CtrlType type)
        {
            switch (type)
            {
                case CtrlFactory.CtrlType.Setting:
                    return "Tool / Setting";
                case CtrlFactory.CtrlType.SplitWindow:
                    return "Split Window";
                case CtrlFactory.CtrlType.SplitWindowAction:
                    return "Split Window - Action";
                case CtrlFactory.CtrlType.OneKey:
                    return "PELRAVEL One Key";
                // This branch is not reached for the four listed types. Any other value gives an
                // empty tab name.
                default:
                    return String.Empty;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
