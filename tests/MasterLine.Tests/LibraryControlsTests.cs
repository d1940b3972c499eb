/*
 * Hosts each library control on a phone page through Host<T>, drives it with taps, drags and key
 * presses, and reads the result back from named template parts, the text screen dump and recorded
 * event lists. The private Part and Scale helpers look up a named element and read the
 * ScaleTransform of a rectangle, which is how the chart controls show their values. Most checks
 * follow a change directly, while animated flips and navigation need phone.Pump or the dispatcher
 * to run first. Tests that end in TestPhone.NoErrors also require that nothing was reported as an
 * error along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CALSARIO.Library;
using CALSARIO.Library.Controls;
using CALSARIO.Library.Controls.Chart;
using CALSARIO.Library.Controls.Game;
using CALSARIO.Library.ControlsExtensions;
using CALSARIO.Library.GameLogic;
using CALSARIO.Library.Page;
using Microsoft.Phone;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Phone;
using Xunit;
using static MasterLine.Tests.TestPhone;

namespace MasterLine.Tests
{
    /// <summary>The library's controls and page helpers, hosted on a page as the phone holds them.</summary>
    public class LibraryControlsTests
    {
        /// <summary>
        /// Uses an as-cast, so an element of another type comes back as null instead of throwing,
        /// and the caller then fails on the null.
        /// </summary>
        private static T Part<T>(PhoneHost phone, string name) where T : class
        {
            return phone.Find(name) as T;
        }

        /// <summary>
        /// The cast throws if the rectangle's RenderTransform is not a ScaleTransform. ScaleY is
        /// read by default and ScaleX when x is true, for bars that grow sideways.
        /// </summary>
        private static double Scale(PhoneHost phone, string rectangle, bool x = false)
        {
            var t = (ScaleTransform)Part<Rectangle>(phone, rectangle).RenderTransform;
            return x ? t.ScaleX : t.ScaleY;
        }

        // ------------------------------------------------------------ flip and rotate

        [Fact]
        public void TwoSideControlFlipsOnTapAndFromCodeWithActivatingThenActivated()
        {
            PhoneHost phone;
            // Host comes in through the static using of TestPhone; it returns the new control and
            // hands back the phone that hosts it.
            var card = Host<TwoSideControl>(out phone);
            card.Content1 = new TextBlock { Text = "Vorderseite" };
            card.Content2 = new TextBlock { Text = "Rückseite" };
            var events = new List<string>();
            card.Content1Activating += (s, e) => events.Add("1 activating");
            card.Content1Activated += (s, e) => events.Add("1 activated");
            card.Content2Activating += (s, e) => events.Add("2 activating");
            card.Content2Activated += (s, e) => events.Add("2 activated");
            // Both sides are set before the first pump, so the first screen already shows the
            // front text and not the back.
            phone.Pump();
            Assert.Contains("Vorderseite", phone.Screen());
            Assert.DoesNotContain("Rückseite", phone.Screen());

            // A tap on the template part named "Grid" flips the card to Content2, and the check
            // follows with no pump in between.
            phone.Tap("Grid");
            Assert.Equal(TwoSideControl.ActiveContent.Content2, card.VisibleContent);
            Assert.Contains("Rückseite", phone.Screen());
            Assert.DoesNotContain("Vorderseite", phone.Screen());

            card.FlipSideMode = TwoSideControl.AnimationType.Vertical;
            card.VisibleContent = TwoSideControl.ActiveContent.Content1;
            // Switching from code raises "1 activating" at once, but "1 activated" only arrives
            // after the following pump, so the vertical flip completes on the dispatcher. The tap
            // earlier had already raised both events of side 2.
            Assert.Equal(new[] { "2 activating", "2 activated", "1 activating" }, events);
            phone.Pump();
            Assert.Equal("1 activated", events.Last());
            Assert.Contains("Vorderseite", phone.Screen());
            Assert.DoesNotContain("Rückseite", phone.Screen());
            TestPhone.NoErrors();
        }

        [Fact]
        public void TwoSideControlBeforeItsTemplateSwapsAtOnceAndATapFlipsOnlyTheInnerAllowedCard()
        {
            var loose = new TwoSideControl();
            var activated = 0;
            loose.Content2Activated += (s, e) => activated++;
            // Without a template the setter swaps sides at once: Content2Activated fires exactly
            // once and the two visibility properties change without any pump.
            loose.VisibleContent = TwoSideControl.ActiveContent.Content2;
            Assert.Equal(1, activated);
            Assert.Equal(Visibility.Collapsed, loose.VisibilityContent1);
            Assert.Equal(Visibility.Visible, loose.VisibilityContent2);

            PhoneHost phone;
            var outer = Host<TwoSideControl>(out phone);
            var inner = new TwoSideControl { Content1 = new TextBlock { Name = "innerText", Text = "innen" } };
            outer.Content1 = inner;
            phone.Pump();
            // The tap lands on the inner card's text. Only the inner card flips, while the outer
            // card that holds it stays on Content1.
            phone.Tap("innerText");
            Assert.Equal(TwoSideControl.ActiveContent.Content2, inner.VisibleContent);
            Assert.Equal(TwoSideControl.ActiveContent.Content1, outer.VisibleContent);

            // With AllowFlipOnTap off, a tap on the outer card's Grid leaves it on the side it was
            // on.
            outer.AllowFlipOnTap = false;
            phone.Tap("Grid");
            Assert.Equal(TwoSideControl.ActiveContent.Content1, outer.VisibleContent);
            TestPhone.NoErrors();
        }

        [Fact]
        public void RotateContentControlTurnsOnTapAndFromCodeButNotWhenDisallowed()
        {
            PhoneHost phone;
            var rotate = Host<RotateContentControl>(out phone);
            rotate.Content1 = new TextBlock { Text = "eins" };
            rotate.Content2 = new TextBlock { Text = "zwei" };
            phone.Pump();
            // As with the flip card, a tap on "Grid" turns to Content2. A pump is only needed
            // after a change from code, before the screen is read.
            phone.Tap("Grid");
            Assert.Equal(RotateContentControl.VisibleContent.Content2, rotate.ActiveContent);
            Assert.Contains("zwei", phone.Screen());
            Assert.DoesNotContain("eins", phone.Screen());

            rotate.ActiveContent = RotateContentControl.VisibleContent.Content1;
            phone.Pump();
            Assert.Contains("eins", phone.Screen());

            // The flag stops taps but not code. After the tap the active side is still Content1.
            rotate.AllowedToRotateOnClick = false;
            phone.Tap("Grid");
            Assert.Equal(RotateContentControl.VisibleContent.Content1, rotate.ActiveContent);
            TestPhone.NoErrors();
        }

        // ------------------------------------------------------------ charts

        [Fact]
        public void BackgroundColumnBarFollowsItsValueAndDirection()
        {
            PhoneHost phone;
            var column = Host<BackgroundColumn>(out phone);
            // Setting the value alone updates the bar's ScaleX to 0.3, which is read back without
            // a pump.
            column.ColumnValue = 0.3;
            Assert.Equal(0.3, Scale(phone, "Rectangle", x: true));
            // Left to right, the scale origin sits on the left edge at half height, so the bar
            // grows rightward. RightToLeft moves the origin to the right edge.
            Assert.Equal(new Point(0, 0.5), Part<Rectangle>(phone, "Rectangle").RenderTransformOrigin);
            column.ColumnDirection = FlowDirection.RightToLeft;
            Assert.Equal(new Point(1, 0.5), Part<Rectangle>(phone, "Rectangle").RenderTransformOrigin);
            TestPhone.NoErrors();
        }

        [Fact]
        public void HourglassRunsDownWithItsValue()
        {
            PhoneHost phone;
            var glass = Host<Hourglass>(out phone);
            // One value drives three parts: the upper fill and the flow scale by 0.25, and the
            // lower fill by the rest, 1 − 0.25 = 0.75.
            glass.HourglassValue = 0.25;
            Assert.Equal(0.25, Scale(phone, "UpperFill"));
            Assert.Equal(0.75, Scale(phone, "LowerFill"));
            Assert.Equal(0.25, Scale(phone, "Flow"));
            TestPhone.NoErrors();
        }

        [Fact]
        public void ChartColumnTextBlockShowsValueBrushAndText()
        {
            PhoneHost phone;
            var chart = Host<ChartColumnTextBlock>(out phone);
            var brush = new SolidColorBrush(Colors.Blue);
            chart.ChartValue = 0.5;
            chart.ChartBrush = brush;
            chart.TextBlockText = "Montag";
            // The screen dump writes text in quotes, hence the quotation marks around the label.
            Assert.Contains("\"Montag\"", phone.Screen());
            Assert.Equal(0.5, Scale(phone, "Column"));
            // Same rather than Equal: the column must hold the very brush instance that was set.
            Assert.Same(brush, Part<Rectangle>(phone, "Column").Fill);
            TestPhone.NoErrors();
        }

        // ------------------------------------------------------------ sliders

        [Fact]
        public void PlayerControlMarkerFollowsDragsWithinTheControl()
        {
            PhoneHost phone;
            Host<PlayerControl>(out phone);
            var finger = (TranslateTransform)Part<Rectangle>(phone, "Finger").RenderTransform;
            // Each drag script names the element and then the points. Dragging from 0 to 120
            // leaves the marker's X at 120.
            phone.Execute("drag LayoutRoot 0,0 120,0");
            Assert.Equal(120, finger.X);
            // Drags past either edge are clamped: overshooting to 900 stops X at 480 − 50 = 430,
            // and a drag far to the left stops it at 0.
            phone.Execute("drag LayoutRoot 0,0 300,0 900,0");
            Assert.Equal(480 - 50, finger.X);
            phone.Execute("drag LayoutRoot 0,0 -1000,0");
            Assert.Equal(0, finger.X);
            TestPhone.NoErrors();
        }

        [Fact]
        public void PlusMinusOpenSliderReportsDragByFactorAndItsPlusAndMinusTaps()
        {
            PhoneHost phone;
            var slider = Host<PlusMinusOpenSliderControl>(out phone);
            // Each drag step is multiplied by SensibilityFactor: 10→110 reports 100 × 0.5 = 50,
            // then 110→70 reports −40 × 0.5 = −20.
            slider.SensibilityFactor = 0.5;
            var seen = new List<string>();
            slider.OnAmountChange += (s, e) => seen.Add("amount " + e.DeltaChange);
            slider.OnPlusTap += (s, e) => seen.Add("plus");
            slider.OnMinusTap += (s, e) => seen.Add("minus");
            phone.Execute("drag LayoutRoot 10,0 110,0 70,0");
            // The plus and minus taps raise their own events, recorded after the two amount events
            // from the drag.
            phone.Tap("plusRectangle");
            phone.Tap("minusRectangle");
            Assert.Equal(new[] { "amount 50", "amount -20", "plus", "minus" }, seen);
            TestPhone.NoErrors();
        }

        // ------------------------------------------------------------ accent colour

        [Theory]
        [InlineData(typeof(SelectAccentColorControl))]
        [InlineData(typeof(SelectAccentColorControlExt))]
        public void AccentColourPickerListsTheColourNamesAndThePickLandsInSelectedAccentBrush(Type type)
        {
            // The control type comes from the Type argument, so the page content is read as
            // dynamic to reach Brushes and SelectedAccentBrush on either type.
            var phone = new PhoneHost();
            phone.StartControl(type);
            dynamic control = phone.CurrentPage.Content;
            var picker = (ListPicker)phone.Find("Colors");
            PhoneAccentBrushes.AccentBrushesNameTuple[] brushes = control.Brushes;
            // Each picker item is a TextBlock whose text is the name of the matching brush, in the
            // order of the control's Brushes array.
            Assert.Equal(brushes.Select(b => b.Name), HostServices.Children(picker).Select(t => ((TextBlock)t).Text));
            var third = HostServices.Children(picker).ElementAt(2);
            // Tapping the third item must select the very tuple at index 2, which is checked with
            // Same.
            phone.Tap(third);
            Assert.Same(brushes[2], control.SelectedAccentBrush);
            TestPhone.NoErrors();
        }

        // ------------------------------------------------------------ game canvas

        [Fact]
        public void GameBoardDrawsConnectedLinesAndPlacesElements()
        {
            PhoneHost phone;
            var board = Host<GameBoard>(out phone);
            // A drag through three points draws one Line for each consecutive pair: 10,10→50,50
            // and 50,50→90,20.
            phone.Execute("drag drawingArea 10,10 50,50 90,20");
            var lines = HostServices.Children(board.FindName("drawingArea") as Canvas).OfType<Line>().ToList();
            Assert.Equal(2, lines.Count);
            Assert.Equal(new[] { 10d, 10, 50, 50 }, new[] { lines[0].X1, lines[0].Y1, lines[0].X2, lines[0].Y2 });
            Assert.Equal(new[] { 50d, 50, 90, 20 }, new[] { lines[1].X1, lines[1].Y1, lines[1].X2, lines[1].Y2 });

            var element = new GameElementHost();
            // A freshly added element sits at 100,100. The two-argument PositionOfElement moves
            // it, and the getter then reads the new place.
            board.AddElement(element);
            Assert.Equal(new Point(100, 100), board.PositionOfElement(element));
            board.PositionOfElement(element, new Point(30, 40));
            Assert.Equal(new Point(30, 40), board.PositionOfElement(element));
            TestPhone.NoErrors();
        }

        /// <summary>An element on a GameBoard, given the two lines a drag drew from it (right, then down) to walk.</summary>
        private static (PhoneHost phone, GameBoard board, GameElementHost element, Canvas canvas, List<Line> lines, MovableGameElement mover) ElementGivenTwoDraggedLines()
        {
            PhoneHost phone;
            var board = Host<GameBoard>(out phone);
            var canvas = (Canvas)board.FindName("drawingArea");
            var element = new GameElementHost();
            board.AddElement(element);
            // The drag starts at 100,100, the element's starting place, so the drawn path leads
            // away from the element.
            phone.Execute("drag drawingArea 100,100 100,100 160,100 160,180");
            var lines = canvas.Children.OfType<Line>().ToList();
            var info = new GameProcessInformation { GameCanvas = canvas };
            // The mover starts at the same point and walks one pixel per millisecond. The lines
            // are queued in the order the canvas holds them.
            var mover = new MovableGameElement(info, canvas, new Point(100, 100)) { Host = element, DistanceinPixelPerMillisecond = 1 };
            foreach (var l in lines) mover.AddMovingLine(l);
            return (phone, board, element, canvas, lines, mover);
        }

        [Fact]
        public void MovableGameElementWalksTheQueuedLinesOneAfterAnother()
        {
            var (phone, board, element, canvas, lines, mover) = ElementGivenTwoDraggedLines();
            // Right after queuing, only the second line waits in MovingLine, so the first one has
            // already been taken up for walking.
            Assert.Equal(new[] { lines[1] }, mover.MovingLine);
            // Pumping lets the walk finish: the element ends at the last point, 160,180, every
            // line it walked is gone from the canvas, and the queue is empty.
            phone.Pump();
            Assert.Equal(new Point(160, 180), board.PositionOfElement(element));
            Assert.Empty(canvas.Children.OfType<Line>());
            Assert.Empty(mover.MovingLine);
            TestPhone.NoErrors();
        }

        [Fact]
        public void RemoveMovingLinesLeavesNoLineOfTheElementDrawn()
        {
            var (phone, _, _, canvas, _, mover) = ElementGivenTwoDraggedLines();
            // Removing the queued lines before any pump must still clear every line of the element
            // from the canvas.
            mover.RemoveMovingLines();
            phone.Pump();
            Assert.Empty(canvas.Children.OfType<Line>());
            TestPhone.NoErrors();
        }

        // ------------------------------------------------------------ text box

        [Theory]
        [InlineData(true, Key.Enter, true, false)]
        [InlineData(true, Key.A, false, false)]
        [InlineData(false, Key.Enter, false, false)]
        [InlineData(true, Key.Enter, true, true)]
        public void EnterLeavesTheTextBoxOnlyWhenUnfocusOnEnterIsSet(bool unfocusOnEnter, Key key, bool leaves, bool inPanel)
        {
            PhoneHost phone;
            var box = new TextBox();
            // In the panel case the box is a child of a hosted StackPanel, so the attached
            // behaviour is also checked when the box is not the page's root element.
            if (inPanel) Host<StackPanel>(out phone).Children.Add(box); else box = Host<TextBox>(out phone);
            box.Name = "box";
            TextBoxExtensions.SetUnfocusOnEnter(box, unfocusOnEnter);
            phone.Text("box", "Hallo");
            phone.Key("box", key);
            // Leaving means focus lands on the current page; otherwise the box keeps it. Only the
            // rows with the flag set and Enter pressed expect focus to leave.
            Assert.Same(leaves ? (object)phone.CurrentPage : box, FocusManager.GetFocusedElement());
            TestPhone.NoErrors();
        }

        // ------------------------------------------------------------ page helpers

        [Fact]
        public void CalsarioFrameBaseAsRootFrameShowsTheNavigatedPageAsCurrentPage()
        {
            // Start brings up the app, and then its root visual is replaced with a fresh
            // CALSARIOFrameBase, so navigation runs through that frame.
            TestPhone.Start();
            var frame = new CALSARIOFrameBase();
            Application.Current.RootVisual = frame;
            frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            // Navigation completes on the dispatcher, so the queue is pumped for at most five
            // seconds before the frame is read.
            Deployment.Current.Dispatcher.PumpUntilIdle(TimeSpan.FromSeconds(5));
            Assert.Equal("/MainPage.xaml", frame.CurrentSource.OriginalString);
            Assert.Same(frame.Content, CALSARIOPage.CurrentPage());
            TestPhone.NoErrors();
        }

        [Fact]
        public void ClearBackPageStackLeavesNoWayBack()
        {
            var phone = TestPhone.Start();
            // The tap on startGameButton navigates forward, which leaves the start page on the
            // back stack.
            phone.Tap("startGameButton");
            Assert.Same(phone.CurrentPage, CALSARIOPage.CurrentPage());
            Assert.True(phone.Frame.CanGoBack);
            // Once the stack is cleared, Back has nowhere to go, so the phone closes.
            CALSARIOPage.ClearBackPageStack();
            Assert.Empty(phone.Frame.BackStack);
            phone.Back();
            Assert.True(phone.Closed);
            TestPhone.NoErrors();
        }

        [Fact]
        public void PageBaseShowsProgressTextAndValueAndHidesIt()
        {
            PhoneHost phone;
            Host<TextBlock>(out phone);
            var page = new CALSARIOPageBase();
            // The text appears in the screen dump as a "[progress]" line, and the value goes to
            // the system tray's ProgressIndicator.
            page.ShowProgress("Laden", 0.4);
            Assert.Contains("[progress] Laden", phone.Screen());
            Assert.Equal(0.4, SystemTray.ProgressIndicator.Value);
            // A call without a value replaces the text.
            page.ShowProgress("Speichern");
            Assert.Contains("[progress] Speichern", phone.Screen());
            page.HideProgress();
            Assert.DoesNotContain("[progress]", phone.Screen());
            // With no arguments the indicator still shows, with no text after the marker.
            page.ShowProgress();
            Assert.Contains("[progress]", phone.Screen());
            page.HideProgress();
        }

        // ------------------------------------------------------------ plain XAML

        [Theory]
        [InlineData(typeof(RadialGauge))]
        [InlineData(typeof(VerticalGauge))]
        [InlineData(typeof(TestControl))]
        [InlineData(typeof(PhoneResourceTests))]
        public void ControlsLoadTheirXaml(Type type)
        {
            var phone = new PhoneHost();
            // Each type is started as a page. Its LayoutRoot must be a direct child of the page
            // content, which only holds once its XAML has been loaded.
            phone.StartControl(type);
            Assert.Same(phone.CurrentPage.Content, HostServices.Parent(phone.Find("LayoutRoot")));
            TestPhone.NoErrors();
        }
    }
}
