/*
 * Draws a bar whose horizontal size follows a value. It is a templated content control that, once
 * its template is applied, binds the ScaleX of its ScaleTransform part to ColumnValue. It also
 * binds the render transform origin of its Rectangle part to ColumnDirection, through the private
 * converter below. ColumnValue therefore acts as a width factor, and the direction picks the
 * anchor point of the Rectangle's render transform. Callers set the dependency properties on the
 * control, and the template parts only follow them through the bindings made in OnApplyTemplate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CALSARIO.Library.Controls.Chart
{

    public class BackgroundColumn : ContentControl
    {
        public enum Direction
        {
            Left, Right
        }
        public BackgroundColumn()
        {
            // Makes the control look up its default style, and so its template with the named
            // parts, under its own type.
            this.DefaultStyleKey = typeof(BackgroundColumn);
        }
        /// <summary>
        /// The default 1 gives a ScaleX of 1, an unscaled part; 0.5 halves it horizontally and 0
        /// collapses it.
        /// </summary>
        public static readonly DependencyProperty ColumnValueProperty = DependencyProperty.Register("ColumnValue", typeof(Double), typeof(BackgroundColumn), new PropertyMetadata(1d));
        /// <summary>
        /// One shared gray brush is the default for every instance that does not set
        /// BackgroundColumnBrush.
        /// </summary>
        private static Brush Stdbrush = new SolidColorBrush(Colors.Gray);
        public static readonly DependencyProperty BackgroundColumnBrushProperty = DependencyProperty.Register("BackgroundColumnBrush", typeof(Brush), typeof(BackgroundColumn), new PropertyMetadata(Stdbrush));
        /// <summary>
        /// The default LeftToRight makes the converter anchor the Rectangle's render transform at
        /// (0, 0.5).
        /// </summary>
        public static readonly DependencyProperty ColumnDirectionProperty = DependencyProperty.Register("ColumnDirection", typeof(FlowDirection), typeof(BackgroundColumn), new PropertyMetadata(FlowDirection.LeftToRight));
       public Double ColumnValue
       {
           get
           {
               return (Double)GetValue(ColumnValueProperty);
           }
           set
           {
               SetValue(ColumnValueProperty, value);
           }
       }

        public Brush BackgroundColumnBrush
        {
            get { return (Brush)GetValue(BackgroundColumnBrushProperty); }
            set { SetValue(BackgroundColumnBrushProperty, value); }
        }
        public FlowDirection ColumnDirection
        {
            get
            {
                return (FlowDirection)GetValue(ColumnDirectionProperty);
            }
            set
            {
                SetValue(ColumnDirectionProperty, value);
            }
        }
        /// <summary>
        /// Bindings are made here because template parts exist only after the template is applied.
        /// A part that is missing or of another type yields null from the as cast, and its binding
        /// is simply not made. Each template application binds the newly created parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var scaleTransform = this.GetTemplateChild("ScaleTransform") as ScaleTransform;
            if (scaleTransform != null)
            {
                var binding = new Binding()
                {
                    Source = this,
                    Path = new PropertyPath("ColumnValue")
                };
                BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, binding);
            }
            {
                var rectangle = this.GetTemplateChild("Rectangle") as Rectangle;
                if (rectangle != null)
                {
                    rectangle.SetBinding(Rectangle.RenderTransformOriginProperty, new Binding()
                    {
                        Source = this,
                        Path = new PropertyPath("ColumnDirection"),
                        Converter = new FlowDirectionToRenderTransformOrigin()
                    });
                }
            }
        }
        /// <summary>
        /// Maps LeftToRight to (0, 0.5), the middle of the left edge, and any other direction to
        /// (1, 0.5), the middle of the right edge. A null or non-FlowDirection value falls back to
        /// the left-edge point.
        /// </summary>
        private class FlowDirectionToRenderTransformOrigin : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value != null && value is FlowDirection)
                {
                    FlowDirection fd = (FlowDirection)value;
                    if (fd == FlowDirection.LeftToRight)
                    {
                        return new Point(0, 0.5);
                    }
                    else
                    {
                        return new Point(1,0.5);
                    }
                }
                return new Point(0, 0.5);
            }

            /// <summary>
            /// Inverse of Convert: exactly (0, 0.5) gives LeftToRight, any other Point gives
            /// RightToLeft, and non-Point input gives LeftToRight.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value != null && value is Point)
                {
                    Point p = (Point)value;
                    if (p.X == 0 && p.Y == 0.5)
                    {
                        return FlowDirection.LeftToRight;
                    }
                    else
                    {
                        return FlowDirection.RightToLeft;
                    }
                }
                return FlowDirection.LeftToRight;
            }
        }
    }
}
