/*
 * Hosts the feature tabs: the tab list from CtrlInfoProvider is the data context, and the
 * CtrlContent panel shows one feature control at a time. The constructor builds a
 * FeaturesViewModel, which creates all controls up front, and then shows the SplitWindow control.
 * A switch clears the panel and has the view model unselect the previous control and select the
 * new one. The cached control is then added to the panel. Window-move and split-action events from
 * the view model are re-raised to outside listeners with a null sender and null args.
 */
using GamingMonitor.Features.Interface;
using System.Windows;
using System.Windows.Controls;


namespace GamingMonitor.Features
{
    public partial class CtrlFeatures : UserControl
    {
        private FeaturesViewModel viewModel;

        public event System.EventHandler OnMoveWindowCompleted;
        public event System.EventHandler OnSplitWindowActStart;
        public ApplicationsHandle _ApplicationsHandle;
        public PdfHandle _PdfHandle;
        public CtrlFeatures()
        {
            InitializeComponent();

            _ApplicationsHandle = new ApplicationsHandle(this);
            _PdfHandle = new PdfHandle(this);

            viewModel = new FeaturesViewModel();
            // XAML bindings resolve against the tab list provider, not against the view model
            // itself.
            this.DataContext = viewModel.ctrlInfoProvider;
            Init();
        }

        public void Close()
        {
            viewModel.Close();
        }

        private void Init()
        {
            viewModel.OnMoveWindowCompleted += viewModel_OnMoveWindowCompleted;
            viewModel.OnSplitWindowActStart += ViewModel_OnSplitWindowActStart;
            SwitchControl(CtrlFactory.CtrlType.SplitWindow);
        }

        private void ViewModel_OnSplitWindowActStart(object sender, System.EventArgs e)
        {
            if (OnSplitWindowActStart != null)
            {
                OnSplitWindowActStart(null, null);
            }
        }

        void viewModel_OnMoveWindowCompleted(object sender, System.EventArgs e)
        {
            if (OnMoveWindowCompleted != null)
            {
                OnMoveWindowCompleted(null, null);
            }
        }

        public void SwitchControl(CtrlFactory.CtrlType type)
        {
            try
            {
                // Only one child is kept, so ReceiveMessage and the visibility handler can treat
                // Children[0] as the control in view.
                if (CtrlContent.Children.Count > 0)
                {
                    CtrlContent.Children.Clear();
                }

                viewModel.SelectControl(type);
                CtrlContent.Children.Add(viewModel.GetControl(type));
            }
            catch (System.Exception ex)
            {

            }
        }

        public void ReceiveMessage(int msg, System.IntPtr wParam, System.IntPtr lParam)
        {
            // Messages reach only the control in view, and a child that does not implement
            // IControl ignores them.
            IControl crlTemp = CtrlContent.Children[0] as IControl;
            if (crlTemp != null)
                crlTemp.ReceiveMessage(msg, wParam, lParam);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // Each tab button's Tag must hold a boxed CtrlType value, because the unboxing cast
            // needs that exact type.
            SwitchControl((CtrlFactory.CtrlType)btn.Tag);
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding this view unselects the shown control. Showing it again does not reselect the
            // control.
            if (!(bool)e.NewValue && CtrlContent.Children.Count > 0)
            {
                IControl crlTemp = CtrlContent.Children[0] as IControl;
                if (crlTemp != null)
                    crlTemp.Unselect();
            }
        }
    }

}
