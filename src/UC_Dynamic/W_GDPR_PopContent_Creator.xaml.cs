using System.Windows;

namespace UC_Dynamic
{
    /// <summary>
    /// The face-recognition GDPR consent pop-up (DataCenter._W_GDPR_PopContent_Creator).
    /// </summary>
    public partial class W_GDPR_PopContent_Creator : Window
    {
        public W_GDPR_PopContent_Creator()
        {
            InitializeComponent();
        }
    }
}
