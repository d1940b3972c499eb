/*
 * Only loads its XAML, whose LayoutRoot grid is empty, so the control shows no content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
    public partial class VerticalGauge : UserControl
    {
        public VerticalGauge()
        {
            InitializeComponent();
        }
    }
}
