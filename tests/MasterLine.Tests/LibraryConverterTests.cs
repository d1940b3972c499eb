/*
 * Checks the library's value converters in both directions from tables of converter, value,
 * parameter and expected result, plus the exceptions that one-way converters throw. Separate tests
 * cover the brush converters and the static brush tables, the mark-free letter helper and the
 * alphabets. The constructor starts a page host before each test so that theme resources are in
 * place for the brush lookups.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CALSARIO.Library;
using CALSARIO.Library.Controls;
using CALSARIO.Library.Converters;
using CALSARIO.Library.Languages;
using Phone;
using Xunit;
using Rotate = CALSARIO.Library.Controls.RotateContentControl.VisibleContent;
using TwoSide = CALSARIO.Library.Controls.TwoSideControl.ActiveContent;

namespace MasterLine.Tests
{
    public class LibraryConverterTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts with TestControl hosted
        /// and Application.Current resources available to the brush lookups.
        /// </summary>
        public LibraryConverterTests()
        {
            new PhoneHost().StartControl(typeof(TestControl));
        }

        /// <summary>
        /// For several converters the parameter changes the result. BoolToRotateControlContent
        /// gives Content1 for true with no parameter and Content2 with one;
        /// TwoSideBoolToContentConverter does the reverse, and gives Content1 for a non-bool value.
        /// ValueConverter uses the parameter as a format suffix, so 1234 with ":D6" gives "001234".
        /// MultiplicatorConverter multiplies, 4 × 0.5 = 2.0. DateTimeSingularPlurarConverter picks
        /// a unit word by key and count, and for an unknown key it returns the number as text.
        /// </summary>
        public static TheoryData<IValueConverter, object, object, object> Converts = new TheoryData<IValueConverter, object, object, object>
        {
            { new BoolIntNullVisiabilityConverter(), 3, null, Visibility.Visible },
            { new BoolIntNullVisiabilityConverter(), 0, "o", Visibility.Visible },
            { new BoolIntNullVisiabilityConverter(), null, null, Visibility.Collapsed },
            { new BoolIntNullVisiabilityConverter(), "x", "O", Visibility.Collapsed },
            { new BoolToVisiabilityConverter(), false, null, Visibility.Collapsed },
            { new BoolToVisiabilityConverter(), "x", null, Visibility.Visible },
            { new DecimalNullToVisiabilityConverter(), 0m, null, Visibility.Collapsed },
            { new DecimalNullToVisiabilityConverter(), 2.5m, null, Visibility.Visible },
            { new NotNollToVisiability(), null, null, Visibility.Collapsed },
            { new NotNollToVisiability(), "a", "N", Visibility.Visible },
            { new NotNollToVisiability(), null, "X", Visibility.Visible },
            { new OppositeBoolToVisiabilityConverter(), true, null, Visibility.Collapsed },
            { new IntNotNullToVisiability(), 0, null, Visibility.Collapsed },
            { new IntNotNullToVisiability(), 5, null, Visibility.Visible },
            { new StringNullOrEmptyToVisibilityConverter(), "", null, Visibility.Collapsed },
            { new StringNullOrEmptyToVisibilityConverter(), "a", null, Visibility.Visible },
            { new BoolToRotateControlContent(), true, null, Rotate.Content1 },
            { new BoolToRotateControlContent(), true, "x", Rotate.Content2 },
            { new TwoSideBoolToContentConverter(), true, null, TwoSide.Content2 },
            { new TwoSideBoolToContentConverter(), true, "x", TwoSide.Content1 },
            { new TwoSideBoolToContentConverter(), 5, null, TwoSide.Content1 },
            { new ValueConverter(), 1234, ":D6", "001234" },
            { new MultiplicatorConverter(), 4, "0.5", 2.0 },
            { new DateTimeSingularPlurarConverter(), 1, "y", Language.Year },
            { new DateTimeSingularPlurarConverter(), 2, "mo", Language.Months },
            { new DateTimeSingularPlurarConverter(), 5, "X", "5" },
        };

        [Theory]
        [MemberData(nameof(Converts))]
        public void ConvertersTurnValuesAsTheirFilesSay(IValueConverter converter, object value, object parameter, object expected)
        {
            Assert.Equal(expected, converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Only converters that also convert back appear here. For rows with a parameter, the
        /// parameter reverses the result just as it does in Convert.
        /// </summary>
        public static TheoryData<IValueConverter, object, object, object> ConvertsBack = new TheoryData<IValueConverter, object, object, object>
        {
            { new BoolToVisiabilityConverter(), Visibility.Collapsed, null, false },
            { new OppositeBoolToVisiabilityConverter(), Visibility.Collapsed, null, true },
            { new IntNotNullToVisiability(), Visibility.Visible, null, 0 },
            { new BoolToRotateControlContent(), Rotate.Content1, null, true },
            { new BoolToRotateControlContent(), Rotate.Content1, "x", false },
            { new TwoSideBoolToContentConverter(), TwoSide.Content2, null, true },
            { new TwoSideBoolToContentConverter(), TwoSide.Content2, "x", false },
            { new ValueConverter(), 5, null, "5" },
            { new MultiplicatorConverter(), 8.0, "2", 0d },
            { new DecimalPositveNegativeBrushConverter(), new SolidColorBrush(Colors.Red), null, 0m },
        };

        [Theory]
        [MemberData(nameof(ConvertsBack))]
        public void ConvertersTurnValuesBackAsTheirFilesSay(IValueConverter converter, object value, object parameter, object expected)
        {
            Assert.Equal(expected, converter.ConvertBack(value, typeof(object), parameter, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Each row names the exception its converter throws. Assert.Throws with a Type matches
        /// that exact type, not a subtype.
        /// </summary>
        [Theory]
        [InlineData(typeof(BoolIntNullVisiabilityConverter), typeof(NotSupportedException))]
        [InlineData(typeof(DecimalNullToVisiabilityConverter), typeof(NotSupportedException))]
        [InlineData(typeof(StringNullOrEmptyToVisibilityConverter), typeof(NotSupportedException))]
        [InlineData(typeof(NotNollToVisiability), typeof(NotImplementedException))]
        [InlineData(typeof(DateTimeSingularPlurarConverter), typeof(NotImplementedException))]
        public void OneWayConvertersRefuseToTurnBack(Type converterType, Type exceptionType)
        {
            var converter = (IValueConverter)Activator.CreateInstance(converterType);
            Assert.Throws(exceptionType, () => converter.ConvertBack(Visibility.Visible, typeof(object), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void MultiplicatorReadsTheParameterInTheBindingCulture()
        {
            var before = CultureInfo.CurrentCulture;
            // Under de-DE the text "0.5" would not read as one half, so the result 2 × 0.5 = 1.0
            // shows that the parameter is parsed with the culture passed in, not the thread's
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.0, new MultiplicatorConverter().Convert(2, typeof(double), "0.5", CultureInfo.InvariantCulture));
            }
            finally
            {
                // The thread culture is restored even when the assertion fails, so later tests
                // don't run under de-DE.
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void BrushConvertersGiveAndTakeBackBrushes()
        {
            var accent = new AccentColorToSolidColorBrushConverter();
            // An accent colour maps to its own static brush instance, and any other value falls
            // back to the theme accent brush. ConvertBack of null gives AccentColor.
            Assert.Same(PhoneAccentBrushes.AccentBrushBlue, accent.Convert(PhoneAccentBrushes.AccentBrushColor.Blue, null, null, null));
            Assert.Same(PhoneResourceBrushes.PhoneAccentBrush, accent.Convert("x", null, null, null));
            Assert.Equal(PhoneAccentBrushes.AccentBrushColor.Teal, accent.ConvertBack(PhoneAccentBrushes.AccentBrushTeal, null, null, null));
            Assert.Equal(PhoneAccentBrushes.AccentBrushColor.AccentColor, accent.ConvertBack(null, null, null, null));

            var flag = new BoolToParameterBrushOrForegroundBrush();
            var own = new SolidColorBrush(Colors.Yellow);
            // True gives the brush passed as the parameter, or the theme accent brush when the
            // parameter is not a brush. False gives the foreground brush even when a brush is
            // passed.
            Assert.Same(own, flag.Convert(true, null, own, null));
            Assert.Same(PhoneResourceBrushes.PhoneAccentBrush, flag.Convert(true, null, "x", null));
            Assert.Same(PhoneResourceBrushes.PhoneForegroundBrush, flag.Convert(false, null, own, null));
            // ConvertBack compares by reference: the parameter instance itself gives true, while a
            // new brush of the same yellow gives false.
            Assert.Equal(true, flag.ConvertBack(own, null, own, null));
            Assert.Equal(true, flag.ConvertBack(PhoneResourceBrushes.PhoneAccentBrush, null, null, null));
            Assert.Equal(false, flag.ConvertBack(new SolidColorBrush(Colors.Yellow), null, own, null));

            var sign = new DecimalPositveNegativeBrushConverter();
            // Zero counts as positive and turns green. A negative decimal turns red, and so does
            // the int 3, which is not a decimal.
            Assert.Equal(Colors.Green, ((SolidColorBrush)sign.Convert(0m, null, null, null)).Color);
            Assert.Equal(Colors.Red, ((SolidColorBrush)sign.Convert(-0.5m, null, null, null)).Color);
            Assert.Equal(Colors.Red, ((SolidColorBrush)sign.Convert(3, null, null, null)).Color);
        }

        [Theory]
        [InlineData("ä", "A")]
        [InlineData("ß", "S")]
        [InlineData("äb", "ÄB")]
        public void MarkConverterGivesTheMarkFreeLetter(string input, string expected)
        {
            // A single letter loses its mark and is upper-cased. The two-letter text is
            // upper-cased but keeps its umlaut.
            Assert.Equal(expected, MarkConverter.ConvertToMarkfreeVersion(input));
        }

        [Fact]
        public void AlphabetsHaveTheTwentySixLetters()
        {
            // Both alphabets are expected to be the 26 letters A to Z, each as a one-character
            // string.
            Assert.Equal(Enumerable.Range('A', 26).Select(c => ((char)c).ToString()), Alphabet.GermanAlphabet());
            Assert.Equal(Alphabet.GermanAlphabet(), Alphabet.EnglishAlphabet());
        }

        [Fact]
        public void AccentBrushesHaveTheirColoursAndNames()
        {
            var all = PhoneAccentBrushes.AllAccentBrushes();
            // Index 5 of the eleven brushes is the one named Mango, with the given ARGB colour.
            Assert.Equal(11, all.Length);
            Assert.Equal(Language.Mango, all[5].Name);
            Assert.Equal(Color.FromArgb(255, 240, 150, 9), all[5].Brush.Color);
            Assert.Same(PhoneResourceBrushes.PhoneAccentBrush, PhoneAccentBrushes.Accent.Brush);
            Assert.Equal(Language.AccentColor, PhoneAccentBrushes.Accent.Name);
            // Every enum value must come back unchanged from its brush.
            foreach (PhoneAccentBrushes.AccentBrushColor c in Enum.GetValues(typeof(PhoneAccentBrushes.AccentBrushColor)))
                Assert.Equal(c, PhoneAccentBrushes.ColorForBrush(PhoneAccentBrushes.BrushForAccentColor(c)));
            // A new brush carrying the red colour is not one of the known instances, so it maps to
            // AccentColor: the lookup goes by instance, not by colour.
            Assert.Equal(PhoneAccentBrushes.AccentBrushColor.AccentColor, PhoneAccentBrushes.ColorForBrush(new SolidColorBrush(PhoneAccentBrushes.AccentColorRed)));
        }

        [Fact]
        public void ResourceBrushesAreTheThemeBrushes()
        {
            var resources = Application.Current.Resources;
            Assert.Same(resources["PhoneForegroundBrush"], PhoneResourceBrushes.PhoneForegroundBrush);
            Assert.Same(resources["PhoneDisabledBrush"], PhoneResourceBrushes.PhoneDisableBrush);
            Assert.Same(resources["PhoneTextBoxSelectionForegroundBrush"], PhoneResourceBrushes.PhoneTextBoxSelectionForegroundBrush);
            var accent = ((SolidColorBrush)resources["PhoneAccentBrush"]).Color;
            // PhoneAccentBrushAct keeps the theme accent's RGB values with an alpha of 200.
            Assert.Equal(Color.FromArgb(200, accent.R, accent.G, accent.B), PhoneResourceBrushes.PhoneAccentBrushAct.Color);
        }
    }
}
