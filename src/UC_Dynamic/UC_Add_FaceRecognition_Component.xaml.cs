using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
    /// <summary>
    /// The "add face" tile of the face page: starts the enrolment of a new face in the capture dialog.
    /// </summary>
    public partial class UC_Add_FaceRecognition_Component : UserControl
    {
        public UC_Add_FaceRecognition_Component()
        {
            InitializeComponent();
        }

        private void Add_Face_Click(object sender, RoutedEventArgs e)
        {
            DataCenter._FaceRecognition_Capture.Capture_Photo(true);
        }
    }
}
