/*
 * Shows the help page; the constructor only builds the page's XAML-defined content through
 * InitializeComponent and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;


using System.Windows.Resources;
using System.Windows.Media.Animation;
using Master_Line.Logic;
using CALSARIO.Library;
using Master_Line.HighScore;
using System.IO.IsolatedStorage;

namespace Master_Line
{
    public partial class Help : PhoneApplicationPage
    {
        public Help()
        {
            InitializeComponent();     
        }
    }
}
