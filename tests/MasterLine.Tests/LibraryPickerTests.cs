/*
 * Tests hosting each control from the library as the content of a test page and driving it through
 * what is actually on screen: a recursive walk collects the visible elements, helpers read text
 * blocks or tap buttons by position or caption, and assertions check values, raised events and
 * displayed text. The single host field is replaced by every Host call, so each test calls Host
 * before the Picker, Tap, Find or Pump helpers that read it. Tests that end with
 * TestPhone.NoErrors rely on Host having cleared the dispatcher's unhandled exceptions from
 * earlier tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CALSARIO.Library.Controls;
using Coding4Fun.Phone.Controls;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Phone;
using Xunit;

namespace MasterLine.Tests
{
    /// <summary>The library's pickers, arrow, time span, closeable control and dialogs, hosted on a page and tapped.</summary>
    public class LibraryPickerTests
    {
        // a NumericUpDownSelect's buttons as shown: +StepBig, +StepNormal, +StepSmall, -StepBig, -StepNormal, -StepSmall
        private const int PlusBig = 0, PlusNormal = 1, PlusSmall = 2, MinusBig = 3, MinusSmall = 5;

        /// <summary>
        /// Set only by Host; every helper that taps or finds an element goes through the page it
        /// started.
        /// </summary>
        private PhoneHost host;

        /// <summary>
        /// Empty subclass whose instance is handed to InfoDialog.ShowInfoDialog, so the remembered
        /// choice lives in an object owned by that test alone.
        /// </summary>
        private class Settings : CALSARIO.Library.SettingsManager { }

        /// <summary>
        /// Resets shared state left by a previous test, starts a fresh page for T and casts the
        /// page content to T; the cast throws if the page holds anything else.
        /// </summary>
        private T Host<T>() where T : UIElement
        {
            // The popups are copied to a list first, because closing one changes the collection
            // being enumerated.
            foreach (var popup in Popup.OpenPopups.ToList()) popup.IsOpen = false;
            Deployment.Current.Dispatcher.UnhandledExceptions.Clear();
            host = new PhoneHost();
            host.StartControl(typeof(T));
            return (T)((PhoneApplicationPage)host.CurrentPage).Content;
        }

        /// <summary>
        /// Depth-first, parent-before-children walk; a collapsed UIElement hides itself and its
        /// whole subtree, while non-UIElement objects are always yielded. Index-based taps and
        /// ordered text assertions depend on this order.
        /// </summary>
        private static IEnumerable<DependencyObject> Shown(DependencyObject d)
        {
            var ui = d as UIElement;
            if (ui != null && ui.Visibility == Visibility.Collapsed) yield break;
            yield return d;
            foreach (var c in HostServices.Children(d))
                foreach (var x in Shown(c)) yield return x;
        }

        private static string[] Texts(DependencyObject d)
        {
            return Shown(d).OfType<TextBlock>().Select(t => t.Text).ToArray();
        }

        private NumericUpDownSelect Picker(string name)
        {
            return (NumericUpDownSelect)host.Find(name);
        }

        /// <summary>
        /// Reads the first visible TextBlock named ValueText; First throws if the picker shows
        /// none.
        /// </summary>
        private static string Shows(NumericUpDownSelect picker)
        {
            return Shown(picker).OfType<TextBlock>().First(t => t.Name == "ValueText").Text;
        }

        /// <summary>
        /// Counts only visible buttons in walk order, so the button constants hold only while all
        /// six are shown.
        /// </summary>
        private void Tap(NumericUpDownSelect picker, int button)
        {
            host.Tap(Shown(picker).OfType<Button>().ElementAt(button));
        }

        /// <summary>
        /// Taps the first visible button in walk order whose content equals the caption; buttons
        /// with null content never match.
        /// </summary>
        private void TapContent(DependencyObject root, string content)
        {
            host.Tap(Shown(root).OfType<ButtonBase>().First(b => (string)b.Content == content));
        }

        [Fact]
        public void NumericUpDownSelectButtonsStepWrapAndShowTheFormattedValue()
        {
            // ValueChanged is subscribed after Value is set to 5, so only the three taps are
            // recorded.
            var picker = Host<NumericUpDownSelect>();
            picker.MaxValue = 12;
            picker.Value = 5;
            var changes = new List<int>();
            picker.ValueChanged += (s, e) => changes.Add(e.NewValue);
            picker.StringFormatValue = "00";
            // The format takes effect on the already-set value, giving "05" without any tap.
            Assert.Equal("05", Shows(picker));

            Tap(picker, PlusBig);
            Tap(picker, PlusSmall);
            Tap(picker, MinusBig);

            // With range 12 wide, the results fit a big step of 10 and small of 1: 5+10=15 wraps
            // to 3, 3+1=4, 4-10=-6 wraps to 6.
            Assert.Equal(new[] { 3, 4, 6 }, changes);
            Assert.Equal("06", Shows(picker));
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData(1, 12, 12, PlusSmall, true, 1)]
        [InlineData(1, 12, 1, MinusSmall, true, 12)]
        [InlineData(1, 12, 8, PlusBig, true, 6)]
        [InlineData(1, 12, 3, MinusBig, true, 5)]
        [InlineData(1, 12, 12, PlusSmall, false, 12)]
        [InlineData(1, 12, 1, MinusSmall, false, 1)]
        [InlineData(10, 20, 19, PlusNormal, true, 13)]
        [InlineData(1, 0, 1, PlusSmall, true, 1)]
        [InlineData(1, 0, 1, MinusSmall, true, 1)]
        public void NumericUpDownSelectWrapsOrStopsAtBothEnds(int min, int max, int start, int button, bool overflow, int expected)
        {
            var picker = Host<NumericUpDownSelect>();
            // The range and overflow are set before Value, so the start value is applied against
            // the final range. Worked row: 10..20 is 11 wide, and 19 plus the normal step gives
            // 13. The rows with min 1 above max 0 leave the value at 1 both ways.
            picker.MaxValue = max;
            picker.MinValue = min;
            picker.ValueOverflow = overflow;
            picker.Value = start;
            Tap(picker, button);
            Assert.Equal(expected, picker.Value);
        }

        [Fact]
        public void DateTimeSelectPickersGiveTheDateWithTheDayKeptInTheMonth()
        {
            var select = Host<DateTimeSelect>();
            // January 31 is chosen so that moving the month to February forces the day down to the
            // month end.
            select.SelectedDateTime = new DateTime(2023, 1, 31);
            // The pickers show plain numbers with no padding.
            Assert.Equal(new[] { "31", "1", "2023" }, new[] { "Day", "Month", "Year" }.Select(n => Shows(Picker(n))));
            var changes = new List<RoutedPropertyChangedEventArgs<DateTime>>();
            select.SelectedDateTimeChanged += (s, e) => changes.Add(e);

            Tap(Picker("Month"), PlusSmall);
            // The day is clamped to February's 28 days, and the Day picker follows.
            Assert.Equal(new DateTime(2023, 2, 28), select.SelectedDateTime);
            Assert.Equal("28", Shows(Picker("Day")));

            Tap(Picker("Year"), PlusSmall);
            // The year change keeps day 28 rather than restoring the 31 it started from.
            Assert.Equal(new DateTime(2024, 2, 28), changes.Last().NewValue);
            Assert.Equal(new DateTime(2023, 2, 28), changes.Last().OldValue);
            // The month's name comes from the current culture, not from the picker's numeric text.
            Assert.Contains(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(2), Texts(select));
            TestPhone.NoErrors();
        }

        /// <summary>
        /// Month and year steps clamp to the month end (2024 is a leap year, 2025 is not). Day
        /// steps wrap within the same month without changing it: 28 Feb 2025 plus one gives 1 Feb,
        /// and 1 Apr minus one gives 30 Apr.
        /// </summary>
        [Theory]
        [InlineData("2024-01-31", "Month", PlusSmall, "2024-02-29")]
        [InlineData("2023-01-31", "Month", PlusSmall, "2023-02-28")]
        [InlineData("2024-03-31", "Month", MinusSmall, "2024-02-29")]
        [InlineData("2024-02-29", "Year", PlusSmall, "2025-02-28")]
        [InlineData("2024-02-28", "Day", PlusSmall, "2024-02-29")]
        [InlineData("2025-02-28", "Day", PlusSmall, "2025-02-01")]
        [InlineData("2024-04-01", "Day", MinusSmall, "2024-04-30")]
        public void DateTimeSelectKeepsTheDayWithinMonthEndsAndLeapYears(string start, string picker, int button, string expected)
        {
            var select = Host<DateTimeSelect>();
            select.SelectedDateTime = DateTime.Parse(start, CultureInfo.InvariantCulture);
            Tap(Picker(picker), button);
            var date = DateTime.Parse(expected, CultureInfo.InvariantCulture);
            Assert.Equal(date, select.SelectedDateTime);
            Assert.Equal(date.Day.ToString(), Shows(Picker("Day")));
        }

        /// <summary>
        /// Order matters: day, month, year, hour, minute, as indexed in the test below.
        /// </summary>
        private string[] DateShown()
        {
            return new[] { "DayControl", "MonthControl", "YearControl", "HourControl", "MinuteControl" }.Select(n => Shows(Picker(n))).ToArray();
        }

        [Fact]
        public void ComplexDateTimeSelectPickersGiveDateAndTime()
        {
            var select = Host<ComplexDateTimeSelect>();
            var shown = DateShown().Select(int.Parse).ToArray();
            // The initial value must match what the pickers display, with seconds at zero.
            Assert.Equal(new DateTime(shown[2], shown[1], shown[0], shown[3], shown[4], 0), select.SelectedDateTime);
            var changes = new List<DateTime>();
            var old = DateTime.MinValue;
            select.SelectedDateTimeChanged += (s, e) => { changes.Add(e.NewValue); old = e.OldValue; };
            select.SelectedDateTime = new DateTime(2024, 2, 10, 8, 30, 0);
            // Both assignments raise the event, which is why two entries are skipped later; old
            // ends up as the first of the two dates.
            select.SelectedDateTime = new DateTime(2024, 3, 31, 8, 30, 0);
            Assert.Equal(new DateTime(2024, 3, 31, 8, 30, 0), select.SelectedDateTime);
            Assert.Equal(new DateTime(2024, 2, 10, 8, 30, 0), old);
            Assert.Equal(new[] { "31", "3", "2024", "8", "30" }, DateShown());

            // March 31 minus one month clamps to 29 February 2024. Then hour 8 plus the big step
            // gives 18, and minute 30 minus it gives 20; each tap raises exactly one event.
            Tap(Picker("MonthControl"), MinusSmall);
            Tap(Picker("HourControl"), PlusBig);
            Tap(Picker("MinuteControl"), MinusBig);

            Assert.Equal(new DateTime(2024, 2, 29, 18, 20, 0), select.SelectedDateTime);
            Assert.Equal(new[] { new DateTime(2024, 2, 29, 8, 30, 0), new DateTime(2024, 2, 29, 18, 30, 0), select.SelectedDateTime }, changes.Skip(2));
            Assert.Equal("29", Shows(Picker("DayControl")));
            TestPhone.NoErrors();
        }

        [Fact]
        public void TimeSelectPickersGiveSelectedTimeAndTimeChanged()
        {
            var select = Host<TimeSelect>();
            select.SelectedTime = new TimeSpan(9, 0, 0);
            Assert.Equal("9", Shows(Picker("HourControl")));
            var changes = new List<RoutedPropertyChangedEventArgs<TimeSpan>>();
            select.TimeChanged += (s, e) => changes.Add(e);

            Tap(Picker("HourControl"), PlusSmall);
            Tap(Picker("MinuteControl"), PlusBig);

            // Hour 9 plus one gives 10, then minute 0 plus the big step gives 10.
            Assert.Equal(new TimeSpan(10, 10, 0), select.SelectedTime);
            Assert.Equal(new TimeSpan(10, 0, 0), changes.Last().OldValue);
            Assert.Equal(new TimeSpan(10, 10, 0), changes.Last().NewValue);
            TestPhone.NoErrors();
        }

        [Fact]
        public void TimeSelectPickersWrapOverTheirZeroBasedRangesBothWays()
        {
            var select = Host<TimeSelect>();
            select.SelectedTime = new TimeSpan(23, 59, 0);
            // The minute wraps from 59 to 0 without carrying into the hour, so the hour must be
            // stepped separately to reach midnight.
            Tap(Picker("MinuteControl"), PlusSmall);
            Tap(Picker("HourControl"), PlusSmall);
            Assert.Equal(TimeSpan.Zero, select.SelectedTime);
            Tap(Picker("MinuteControl"), MinusSmall);
            Tap(Picker("HourControl"), MinusSmall);
            Tap(Picker("HourControl"), MinusSmall);
            Tap(Picker("HourControl"), PlusBig);
            // The minute wraps back to 59 and the hour goes 0 to 23 to 22; 22 plus 10 is 32, which
            // wraps modulo 24 to 8.
            Assert.Equal(new TimeSpan(8, 59, 0), select.SelectedTime);
        }

        [Fact]
        public void MonthSelectButtonsMoveTheCalendarAndTheSelectedDateFollows()
        {
            var select = Host<MonthSelect>();
            select.SelectedDateTime = new DateTime(2024, 1, 31);

            // The day is clamped at each month change and is not restored: 31 January becomes 29
            // February, then 28 February 2025, then 28 January 2024.
            TapContent(select, "›");
            Assert.Equal(new DateTime(2024, 2, 29), select.SelectedDateTime);
            TapContent(select, "»");
            Assert.Equal(new DateTime(2025, 2, 28), select.SelectedDateTime);
            TapContent(select, "«");
            TapContent(select, "‹");
            Assert.Equal(new DateTime(2024, 1, 28), select.SelectedDateTime);
            Assert.Contains(new DateTime(2024, 1, 28).ToString("MMMM yyyy"), Texts(select));
            // Tapping the button captioned 15 selects that day of the shown month.
            TapContent(select, "15");
            Assert.Equal(new DateTime(2024, 1, 15), select.SelectedDateTime);
            TestPhone.NoErrors();
        }

        /// <summary>
        /// German singular and plural unit words. The seconds row appears for totals of 119 s and 1
        /// s but not for one minute plus a day, hour and second.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 1, 1, "1 Tag|1 Stunde|1 Minute")]
        [InlineData(2, 3, 2, 0, "2 Tage|3 Stunden|2 Minuten")]
        [InlineData(0, 0, 1, 59, "0 Tage|0 Stunden|1 Minute|59 Sekunden")]
        [InlineData(0, 0, 0, 1, "0 Tage|0 Stunden|0 Minuten|1 Sekunde")]
        public void TimeSpanControlShowsUnitsWithTheirWordsAndSecondsOnlyBelowTwoMinutes(int d, int h, int m, int s, string expected)
        {
            var control = Host<TimeSpanControl>();
            control.TimeSpanValue = new TimeSpan(d, h, m, s);
            var texts = Texts(control);
            // The visible texts alternate number and unit word, so they are paired two at a time
            // and joined with "|".
            Assert.Equal(expected, string.Join("|", Enumerable.Range(0, texts.Length / 2).Select(i => texts[2 * i] + " " + texts[2 * i + 1])));
            TestPhone.NoErrors();
        }

        [Fact]
        public void ArrowControlShowsTheArrowOfItsDirection()
        {
            var arrow = Host<ArrowControl>();
            // Only the rectangle for the current direction is visible; the others are collapsed
            // and skipped by Shown.
            Assert.Equal(new[] { "ArrowRight" }, Shown(arrow).OfType<System.Windows.Shapes.Rectangle>().Select(r => r.Name));
            arrow.ArrowDirection = ArrowControl.TrendDirection(-0.5);
            // -0.5 falls in the DownRight band, which is drawn by the rectangle named
            // ArrowRightDown.
            Assert.Equal(new[] { "ArrowRightDown" }, Shown(arrow).OfType<System.Windows.Shapes.Rectangle>().Select(r => r.Name));
            TestPhone.NoErrors();
        }

        /// <summary>
        /// The rows fix the band edges: -0.7 is DownRight and -0.71 Down; -0.3 is Right, 0.3
        /// UpRight and 0.7 Up, so each listed edge value falls in the higher band.
        /// </summary>
        [Theory]
        [InlineData(-0.71, ArrowDirection.Down)]
        [InlineData(-0.7, ArrowDirection.DownRight)]
        [InlineData(-0.31, ArrowDirection.DownRight)]
        [InlineData(-0.3, ArrowDirection.Right)]
        [InlineData(0.29, ArrowDirection.Right)]
        [InlineData(0.3, ArrowDirection.UpRight)]
        [InlineData(0.69, ArrowDirection.UpRight)]
        [InlineData(0.7, ArrowDirection.Up)]
        public void TrendFactorThresholdsGiveTheDirection(double factor, ArrowDirection expected)
        {
            Assert.Equal(expected, ArrowControl.TrendDirection(factor));
        }

        [Fact]
        public void CloseableControlShowsItsContentAndTheXButtonRaisesClickClose()
        {
            var control = Host<CloseableControl>();
            int closed = 0;
            control.ClickClose += (s, e) => closed++;
            control.ClosableContent = new TextBlock { Text = "first" };
            // Setting the content again replaces the first block instead of adding to it.
            control.ClosableContent = new TextBlock { Text = "second" };
            Assert.Equal(new[] { "second" }, Texts(control));
            TapContent(control, "X");
            Assert.Equal(1, closed);
            TestPhone.NoErrors();
        }

        [Fact]
        public void DialogShowsHeaderContentAndButtonsThatCallTheirActionsAndCloses()
        {
            var dialog = Host<Dialog>();
            var calls = new List<string>();
            dialog.HeaderText = "Frage";
            dialog.DialogContent = new TextBlock { Text = "Wirklich?" };
            dialog.ShowOkButton(() => calls.Add("ok"));
            dialog.ShowCancelButton(() => calls.Add("cancel"));
            // The dialog starts hidden, so the walk over the page finds no visible Dialog.
            Assert.Empty(Shown(host.CurrentPage).OfType<Dialog>());

            dialog.ShowDialog();
            // ShowDialog's effect is checked only after host.Pump().
            host.Pump();
            Assert.Equal(new[] { "Frage", "Wirklich?" }, Texts(dialog));
            Assert.Equal(new[] { "ok", "cancel" }, Shown(dialog).OfType<Button>().Select(b => (string)b.Content));
            // Tapping ok leaves the dialog visible, so cancel and the home button added afterwards
            // can still be found and tapped.
            TapContent(dialog, "ok");
            TapContent(dialog, "cancel");
            dialog.ShowHomeButton(() => calls.Add("home"));
            TapContent(dialog, "home");
            Assert.Equal(new[] { "ok", "cancel", "home" }, calls);

            dialog.CloseDialog();
            host.Pump();
            Assert.Equal(Visibility.Collapsed, dialog.Visibility);
            TestPhone.NoErrors();
        }

        [Fact]
        public void InfoDialogIsShownUntilItsBoxIsTickedAndRemembersThat()
        {
            // The returned control is unused; Host only sets up the page that ShowInfoDialog and
            // the host helpers use.
            Host<InfoDialog>();
            var settings = new Settings();

            InfoDialog.ShowInfoDialog(settings, "hint", "Tipp: zweimal tippen", "Info");
            var box = (CheckBox)host.Find("DontShowAigainCB");
            Assert.Equal("Diese Meldung nicht erneut anzeigen", box.Content);
            Assert.Contains("Tipp: zweimal tippen", host.Screen());
            host.Tap("OK");
            Assert.Empty(Popup.OpenPopups);

            // The same settings instance and key are reused, so ticking the box and pressing OK
            // stops the third call from opening any popup.
            InfoDialog.ShowInfoDialog(settings, "hint", "Tipp: zweimal tippen", "Info");
            host.Tap("DontShowAigainCB");
            host.Tap("OK");
            InfoDialog.ShowInfoDialog(settings, "hint", "Tipp: zweimal tippen", "Info");
            Assert.Empty(Popup.OpenPopups);
            TestPhone.NoErrors();
        }
    }
}
