/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls.Game
{
    public partial class GameElementHost : UserControl
    {
        public GameElementHost()
        {
            InitializeComponent();
        }
    }
}
