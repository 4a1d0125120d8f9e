/*
 * Immutable description of one feature tab: its display name, an image string, and the CtrlType
 * that FeaturesViewModel uses to look up the tab's control.
 */
using System;
using UC_Dynamic;

namespace GamingMonitor.Features
{
    class TabInfo
    {
        private string name;
        
        private string image;

        private CtrlFactory.CtrlType type;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Image
        {
            get
            {
                return image;
            }
        }

        public CtrlFactory.CtrlType Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// All three values are fixed here, since the properties have no setters.
        /// </summary>
        public TabInfo(string _name, string _image, CtrlFactory.CtrlType _type)
        {
            name = _name;
            image = _image;
            type = _type;
        }
    }
}
