// Stand-in for the phone's theme resources (dark theme, blue accent): the Phone*Brush, Phone*Style,
// font size and font family keys, supplied as the phone supplies them to every application.
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace System.Windows
{
    internal static class ThemeResources
    {
        /// <summary>
        /// Built once and then fixed, so these values never follow the device: on the phone the
        /// Phone* brushes, colours and text styles switch with the user's light or dark theme and
        /// chosen accent colour.
        /// </summary>
        internal static readonly ResourceDictionary Instance = Create();

        private static SolidColorBrush Brush(uint argb)
        {
            return new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
        }

        private static Style Text(double size, string family, Brush foreground, Thickness margin)
        {
            var s = new Style(typeof(TextBlock));
            s.Setters.Add(new Setter(TextBlock.ForegroundProperty, foreground));
            s.Setters.Add(new Setter { Property = "FontSize", Value = size });
            s.Setters.Add(new Setter { Property = "FontFamily", Value = new FontFamily(family) });
            s.Setters.Add(new Setter(FrameworkElement.MarginProperty, margin));
            return s;
        }

        private static ResourceDictionary Create()
        {
            var r = new ResourceDictionary();
            var foreground = Brush(0xFFFFFFFF);
            var accent = Brush(0xFF1BA1E2);
            var subtle = Brush(0x99FFFFFF);
            r["PhoneAccentColor"] = accent.Color;
            r["PhoneForegroundColor"] = foreground.Color;
            r["PhoneBackgroundColor"] = Color.FromArgb(0xFF, 0, 0, 0);
            r["PhoneAccentBrush"] = accent;
            r["PhoneForegroundBrush"] = foreground;
            r["PhoneBackgroundBrush"] = Brush(0xFF000000);
            r["PhoneContrastForegroundBrush"] = Brush(0xFF000000);
            r["PhoneContrastBackgroundBrush"] = Brush(0xFFFFFFFF);
            r["PhoneDisabledBrush"] = Brush(0x66FFFFFF);
            r["PhoneTextCaretBrush"] = Brush(0xFF000000);
            r["PhoneTextBoxBrush"] = Brush(0xBFFFFFFF);
            r["PhoneTextBoxForegroundBrush"] = Brush(0xFF000000);
            r["PhoneTextBoxEditBackgroundBrush"] = Brush(0xFFFFFFFF);
            r["PhoneTextBoxEditBorderBrush"] = Brush(0xFFFFFFFF);
            r["PhoneTextBoxReadOnlyBrush"] = Brush(0x77000000);
            r["PhoneTextBoxSelectionForegroundBrush"] = Brush(0xFFFFFFFF);
            r["PhoneSubtleBrush"] = subtle;
            r["PhoneBorderBrush"] = Brush(0xBFFFFFFF);
            r["PhoneChromeBrush"] = Brush(0xFF1F1F1F);
            r["PhoneInactiveBrush"] = Brush(0x33FFFFFF);
            r["PhoneInverseInactiveBrush"] = Brush(0xFFCCCCCC);
            r["PhoneInverseBackgroundBrush"] = Brush(0xFFDDDDDD);
            r["PhoneRadioCheckBoxBrush"] = Brush(0xBFFFFFFF);
            r["PhoneRadioCheckBoxCheckBrush"] = Brush(0xFF000000);
            r["PhoneRadioCheckBoxCheckDisabledBrush"] = Brush(0x66000000);
            r["PhoneRadioCheckBoxDisabledBrush"] = Brush(0x66FFFFFF);
            r["PhoneRadioCheckBoxPressedBrush"] = Brush(0xFFFFFFFF);
            r["PhoneRadioCheckBoxPressedBorderBrush"] = Brush(0xFFFFFFFF);
            r["PhoneSemitransparentBrush"] = Brush(0xAA000000);
            r["PhoneFontFamilyNormal"] = new FontFamily("Segoe WP");
            r["PhoneFontFamilyLight"] = new FontFamily("Segoe WP Light");
            r["PhoneFontFamilySemiLight"] = new FontFamily("Segoe WP SemiLight");
            r["PhoneFontFamilySemiBold"] = new FontFamily("Segoe WP Semibold");
            r["PhoneFontSizeSmall"] = 18.667;
            r["PhoneFontSizeNormal"] = 20.0;
            r["PhoneFontSizeMedium"] = 22.667;
            r["PhoneFontSizeMediumLarge"] = 25.333;
            r["PhoneFontSizeLarge"] = 32.0;
            r["PhoneFontSizeExtraLarge"] = 42.667;
            r["PhoneFontSizeExtraExtraLarge"] = 72.0;
            r["PhoneFontSizeHuge"] = 186.667;
            r["PhoneHorizontalMargin"] = new Thickness(12, 0, 12, 0);
            r["PhoneMargin"] = new Thickness(12);
            r["PhoneTouchTargetOverhang"] = new Thickness(12);
            r["PhoneBorderThickness"] = new Thickness(3);
            var margin = new Thickness(12, 0, 12, 0);
            r["PhoneTextNormalStyle"] = Text(20, "Segoe WP", foreground, margin);
            r["PhoneTextSubtleStyle"] = Text(20, "Segoe WP", subtle, margin);
            r["PhoneTextSmallStyle"] = Text(18.667, "Segoe WP", subtle, margin);
            r["PhoneTextLargeStyle"] = Text(32, "Segoe WP SemiLight", foreground, margin);
            r["PhoneTextExtraLargeStyle"] = Text(42.667, "Segoe WP SemiLight", foreground, margin);
            r["PhoneTextGroupHeaderStyle"] = Text(32, "Segoe WP SemiLight", subtle, margin);
            r["PhoneTextAccentStyle"] = Text(20, "Segoe WP Semibold", accent, margin);
            r["PhoneTextContrastStyle"] = Text(20, "Segoe WP Semibold", Brush(0xFF000000), margin);
            r["PhoneTextTitle1Style"] = Text(72, "Segoe WP SemiLight", foreground, new Thickness(9, -7, 0, 0));
            r["PhoneTextTitle2Style"] = Text(32, "Segoe WP SemiLight", foreground, margin);
            r["PhoneTextTitle3Style"] = Text(20, "Segoe WP", foreground, margin);
            return r;
        }
    }
}
