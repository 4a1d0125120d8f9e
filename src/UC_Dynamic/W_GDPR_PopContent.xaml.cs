using System.Windows;

namespace UC_Dynamic
{
    /// <summary>
    /// The face-recognition GDPR consent pop-up (DataCenter._W_GDPR_PopContent).
    /// </summary>
    public partial class W_GDPR_PopContent : Window
    {
        public W_GDPR_PopContent()
        {
            InitializeComponent();
        }
    }
}
