/*
 * A ToolTip that, whenever it receives a template, briefly opens itself while collapsed so its
 * popup gets built. It then turns off transparency on that popup and closes again before becoming
 * visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace GamingMonitor.Features.SplitWindow
{
    public partial class MyToolTip : ToolTip
    {
        public MyToolTip()
        {
            InitializeComponent();
        }

        protected override void OnTemplateChanged(ControlTemplate oldTemplate, ControlTemplate newTemplate)
        {
            if (newTemplate != null)
            {
                //预加载
                this.Visibility = Visibility.Collapsed;
                // Opening builds the visual tree and its hosting popup so the popup can be found;
                // the Collapsed state keeps this opening from being seen.
                IsOpen = true;

                System.Windows.Controls.Primitives.Popup popup = GetPopupFromVisualChild(this);
                if (popup != null)
                {
                    popup.AllowsTransparency = false;
                }
                IsOpen = false;
                this.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Climbs to the root of the visual tree and returns the root's logical Parent if it is a
        /// Popup, otherwise null. Null also results when the root is not a FrameworkElement.
        /// </summary>
        private static Popup GetPopupFromVisualChild(Visual child)
        {
            Visual parent = child;
            FrameworkElement framework = null;
            while (parent != null)
            {
                framework = parent as FrameworkElement;
                parent = VisualTreeHelper.GetParent(parent) as Visual;
            }
            System.Windows.Controls.Primitives.Popup p = null;
            if (framework != null)
            {
                p = framework.Parent as Popup;
            }
            return p;
        }

    }
}
