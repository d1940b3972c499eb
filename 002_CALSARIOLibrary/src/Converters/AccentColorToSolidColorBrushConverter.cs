/*
 * Converts between the accent-colour enum and the shared accent brushes for data binding. Convert
 * delegates to PhoneAccentBrushes.BrushForAccentColor, and ConvertBack does the reverse by
 * comparing brush instances, so both directions rely on the single static brushes that
 * PhoneAccentBrushes creates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Globalization;

namespace CALSARIO.Library.Converters
{
    public class AccentColorToSolidColorBrushConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not the enum, including null, falls through to the system accent
            // brush.
            if (value is PhoneAccentBrushes.AccentBrushColor)
            {
                return PhoneAccentBrushes.BrushForAccentColor((PhoneAccentBrushes.AccentBrushColor)value);
            }
            // The fallback brush is not one of the ten static colour brushes, so ConvertBack on it
            // yields AccentColor.
            return PhoneResourceBrushes.PhoneAccentBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a SolidColorBrush becomes null here and maps to AccentColor.
            SolidColorBrush scb = value as SolidColorBrush;

            if (scb == null)
                return PhoneAccentBrushes.AccentBrushColor.AccentColor;
            // These checks compare references, because SolidColorBrush does not overload ==. A new
            // brush with the same colour as AccentBrushBlue is a different instance and falls
            // through to AccentColor.
            if (scb == PhoneAccentBrushes.AccentBrushBlue)
                return PhoneAccentBrushes.AccentBrushColor.Blue;
            if (scb == PhoneAccentBrushes.AccentBrushBrown)
                return PhoneAccentBrushes.AccentBrushColor.Brown;
            if (scb == PhoneAccentBrushes.AccentBrushGreen)
                return PhoneAccentBrushes.AccentBrushColor.Green;
            if (scb == PhoneAccentBrushes.AccentBrushLime)
                return PhoneAccentBrushes.AccentBrushColor.Lime;
            if (scb == PhoneAccentBrushes.AccentBrushMagenta)
                return PhoneAccentBrushes.AccentBrushColor.Magenta;
            if (scb == PhoneAccentBrushes.AccentBrushOrange)
                return PhoneAccentBrushes.AccentBrushColor.Orange;
            if (scb == PhoneAccentBrushes.AccentBrushPink)
                return PhoneAccentBrushes.AccentBrushColor.Pink;
            if (scb == PhoneAccentBrushes.AccentBrushPurple)
                return PhoneAccentBrushes.AccentBrushColor.Purple;
            if (scb == PhoneAccentBrushes.AccentBrushRed)
                return PhoneAccentBrushes.AccentBrushColor.Red;
            if (scb == PhoneAccentBrushes.AccentBrushTeal)
                return PhoneAccentBrushes.AccentBrushColor.Teal;

            return PhoneAccentBrushes.AccentBrushColor.AccentColor;
        }
    }
}
