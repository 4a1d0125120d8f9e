using System;
using System.Windows;
using System.Windows.Controls;

namespace UC_Dynamic
{
    /// <summary>
    /// One button of the mode bar. Its name reads "device|start|count": the profile it shows, its
    /// slot in the bar and the number of slots it takes. The style key is also the button's tag,
    /// which stack_button_Click maps to a mode ("UserRbtn" ... "HDRRbtn", custom tags end in
    /// "n&lt;k&gt;" for custom slot k).
    /// </summary>
    public partial class UC_SyncBTN : UserControl
    {
        public string sMainDevice = string.Empty;
        public int iStartIndex;
        public int iCount;

        public UC_SyncBTN(string styleKey, string name)
        {
            InitializeComponent();

            string[] parts = name.Split('|');
            sMainDevice = parts[0];
            if (parts.Length > 2)
            {
                iStartIndex = Convert.ToInt32(parts[1]);
                iCount = Convert.ToInt32(parts[2]);
            }

            Style style = TryFindResource(styleKey) as Style;
            if (style != null)
            {
                stack_button.Style = style;
            }
            stack_button.Tag = styleKey;
            stack_button.Content = styleKey.StartsWith("AddModeRbtn") ? "+" : sMainDevice;
            // The disabled add button shows that no further custom mode can be added.
            stack_button.IsEnabled = styleKey != "AddModeRbtn_Disable";
        }

        /// <summary>
        /// Called when the button has moved one slot to the left because a custom mode before it
        /// was deleted: its slot and the custom number in its tag go down by one.
        /// </summary>
        public void ModifyTag()
        {
            iStartIndex--;
            string tag = stack_button.Tag.ToString();
            int numberPosition = tag.IndexOf("n");
            int number;
            if (numberPosition >= 0 && int.TryParse(tag.Substring(numberPosition + 1), out number))
            {
                stack_button.Tag = tag.Substring(0, numberPosition + 1) + (number - 1).ToString();
            }
        }
    }
}
