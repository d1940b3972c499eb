/*
 * Lets the user pick one of the phone's accent brushes from a list, with a bindable header text
 * and a bindable selected brush, both backed by dependency properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CALSARIO.Library.Controls
{
    public partial class SelectAccentColorControlExt : UserControl
    {
        /// <summary>
        /// Defaults to the literal text HeaderText until a value is set.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register("HeaderText", typeof(string), typeof(SelectAccentColorControlExt), new PropertyMetadata("HeaderText"));

        /// <summary>
        /// Defaults to PhoneAccentBrushes.Accent, so a selection exists before the user picks one.
        /// </summary>
        public static readonly DependencyProperty SelectedAccentBrushProperty =
            DependencyProperty.Register("SelectedAccentBrush", typeof(PhoneAccentBrushes.AccentBrushesNameTuple), typeof(SelectAccentColorControlExt), new PropertyMetadata(PhoneAccentBrushes.Accent));



        public SelectAccentColorControlExt()
        {
            // Brushes is a plain auto-property without change notification, so it is filled before
            // the control becomes its own DataContext; the XAML binds against this instance's own
            // properties.
            Brushes = PhoneAccentBrushes.AllAccentBrushes();
            InitializeComponent();
            this.DataContext = this;

        }

        public PhoneAccentBrushes.AccentBrushesNameTuple[] Brushes
        {
            get;
            private set;
        }

        public string HeaderText
        {
            get
            {
                return (string)GetValue(HeaderTextProperty);
            }
            set
            {
                SetValue(HeaderTextProperty, value);
            }
        }

        public PhoneAccentBrushes.AccentBrushesNameTuple SelectedAccentBrush
        {
            get
            {
                return (PhoneAccentBrushes.AccentBrushesNameTuple)GetValue(SelectedAccentBrushProperty);
            }
            set
            {
                SetValue(SelectedAccentBrushProperty, value);
            }
        }

    }
    

    
    

    
}
