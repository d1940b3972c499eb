/*
 * Code-behind for a user control whose constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace CALSARIO.Library.Controls
{
    public partial class RadialGauge : UserControl
    {
        public RadialGauge()
        {
            InitializeComponent();
        }
    }
}
