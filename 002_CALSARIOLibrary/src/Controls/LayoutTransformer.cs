using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CALSARIO.Library.Controls
{
    /// <summary>
    /// Zeigt seinen Inhalt mit einer Layout-Transformation (z. B. gedreht), die auch das Layout bestimmt.
    /// </summary>
    public class LayoutTransformer : ContentControl
    {
        public static readonly DependencyProperty LayoutTransformProperty =
            DependencyProperty.Register("LayoutTransform", typeof(Transform), typeof(LayoutTransformer), null);

        public Transform LayoutTransform
        {
            get { return (Transform)GetValue(LayoutTransformProperty); }
            set { SetValue(LayoutTransformProperty, value); }
        }
    }
}
