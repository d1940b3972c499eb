/*
 * Maps the four corners of an element's rendered box into the coordinate space of another element.
 */
using System.Windows;
using System.Windows.Controls;

namespace CALSARIO.Library.Controls
{
    public static class Helper
    {
        public static void GetPositionOfControlRelativeToElement(UIElement relativeTo, UIElement positionOfWhat, out Point topLeft, out Point topRight, out Point bottomLeft, out Point bottomRight)
        {
            // Corners come from RenderSize, the last layout size. For example, a 100×40 element
            // offset by (10,20) gives topRight (110,20) and bottomLeft (10,60) when nothing is
            // rotated or scaled.
            var trans = positionOfWhat.TransformToVisual(relativeTo);
            topLeft = trans.Transform(new Point(0, 0));
            topRight = trans.Transform(new Point(positionOfWhat.RenderSize.Width, 0));
            bottomLeft = trans.Transform(new Point(0, positionOfWhat.RenderSize.Height));
            bottomRight = trans.Transform(new Point(positionOfWhat.RenderSize.Width, positionOfWhat.RenderSize.Height));
        }
    }
}
