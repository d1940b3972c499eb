/*
 * Code-behind for a user control that only loads its XAML.
 */
namespace Master_Line
{
    public partial class HelpControl : System.Windows.Controls.UserControl
    {
        public HelpControl()
        {
            InitializeComponent();
        }
    }
}
