using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
    /// <summary>
    /// The "add face" tile of the Creator face page: starts the enrolment of a new face in the capture dialog.
    /// </summary>
    public partial class UC_Add_FaceRecognition_Component_Creator : UserControl
    {
        public UC_Add_FaceRecognition_Component_Creator()
        {
            InitializeComponent();
        }

        private void Add_Face_Click(object sender, RoutedEventArgs e)
        {
            DataCenter._FaceRecognition_Capture_Creator.Capture_Photo(true);
        }
    }
}
