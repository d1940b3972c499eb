/*
 * Defines a user control with three dependency properties: a number, a brush and a text,
 * defaulting to 1.0, red and "Text". None has a change callback, so they only hold values for
 * whatever reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CALSARIO.Library
{
    public partial class ChartColumnTextBlock : UserControl
    {
        public static readonly DependencyProperty ChartValueProperty =
            DependencyProperty.Register("ChartValue", typeof(double), typeof(ChartColumnTextBlock), new PropertyMetadata(1.0d));

        /// <summary>
        /// Created once for the type, so every control that leaves ChartBrush unset shares this
        /// same brush object as its default.
        /// </summary>
        private static SolidColorBrush stdBrush = new SolidColorBrush(Colors.Red);
        public static readonly DependencyProperty ChartBrushProperty =
            DependencyProperty.Register("ChartBrush", typeof(SolidColorBrush), typeof(ChartColumnTextBlock), new PropertyMetadata(stdBrush));

        public static readonly DependencyProperty TextBlockTextProperty =
            DependencyProperty.Register("TextBlockText", typeof(string), typeof(ChartColumnTextBlock), new PropertyMetadata("Text"));

        public ChartColumnTextBlock()
        {
            InitializeComponent();
        }

        public double ChartValue
        {
            get { return (double)GetValue(ChartValueProperty); }
            set { SetValue(ChartValueProperty, value); }
        }

        public SolidColorBrush ChartBrush
        {
            get { return (SolidColorBrush)GetValue(ChartBrushProperty); }
            set { SetValue(ChartBrushProperty, value); }
        }

        public string TextBlockText
        {
            get { return (string)GetValue(TextBlockTextProperty); }
            set { SetValue(TextBlockTextProperty, value); }
        }
    }
}
