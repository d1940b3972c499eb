/*
 * Plays the game through a hosted phone. Each test taps from the start page into a mode, plants a
 * known position through the static G game, taps cells, then checks the logic board, the rendered
 * screen text, the score, the timers and the saved files. The helpers all read the one current
 * game held by GState, so Play stops any earlier game before starting and Dispose stops the last
 * one. Boards are written and read as row strings joined by '|', with '.' for an empty cell and a
 * digit for a ball type, so a test can set a position and compare it after a move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Master_Line;
using Master_Line.Logic;
using Microsoft.Phone;
using Phone;
using Xunit;
using Field = Master_Line.Game.Field;

namespace MasterLine.Tests
{
    /// <summary>Playing a game through the phone: modes, moves, lines, time modes, the end dialog, save and resume.</summary>
    public class GameTests : IDisposable
    {
        /// <summary>
        /// The current game is read again on every access, so after OK on the end dialog or a
        /// resume, G is the new instance; a test that must check the old one has to copy it first.
        /// </summary>
        internal static Game G { get { return GState.Instance.Game; } }

        /// <summary>No game keeps its clock running into the next test.</summary>
        public void Dispose() { if (G != null) G.Stop(); }

        internal static PhoneHost Play(string modeButton)
        {
            // Stop the previous game's clock before the new phone starts, so a running countdown
            // cannot end a game during this test.
            if (G != null) G.Stop();
            var phone = TestPhone.Start();
            phone.Tap("startGameButton");
            phone.Tap(modeButton);
            return phone;
        }

        internal static List<Field> Cells(PhoneHost phone)
        {
            var all = new List<Field>();
            // The lambda is declared as null first so its body can call itself; it walks the
            // visual tree depth first from gameBoard and collects every Field in tree order.
            Action<DependencyObject> walk = null;
            walk = d => { if (d is Field) all.Add((Field)d); foreach (var c in HostServices.Children(d)) walk(c); };
            walk(phone.Find("gameBoard"));
            return all;
        }

        internal static void Tap(PhoneHost phone, int row, int col)
        {
            // Single throws when no cell or more than one cell has the coordinates, so a bad
            // coordinate fails the test instead of tapping some other cell.
            phone.Tap(Cells(phone).Single(f => f.LogicField.Row == row && f.LogicField.Col == col));
        }

        /// <summary>Sets the board from rows of '.' (empty) and '1'..'6' (ball colours), rows split by '|'.</summary>
        internal static void SetBoard(string rows)
        {
            var r = rows.Split('|');
            // Each character maps to a logic field type: '.' becomes None, and a digit becomes
            // that value by subtracting '0', so '2' gives (LogicFieldType)2. Rows must be at least
            // as long as the board, or indexing throws.
            G.LogicBoard.ForEachLogicalField((row, col, f) => f.FieldType = r[row][col] == '.' ? LogicFieldType.None : (LogicFieldType)(r[row][col] - '0'));
        }

        internal static string Board()
        {
            var rows = new char[G.LogicBoard.GetRows()][];
            G.LogicBoard.ForEachLogicalField((row, col, f) =>
            {
                // A row array is created on the first cell seen in that row; for example, a 4x4
                // board with type 1 at 0,0 reads back as "1...|....|....|....".
                if (rows[row] == null) rows[row] = new char[G.LogicBoard.GetCols()];
                rows[row][col] = f.FieldType == LogicFieldType.None ? '.' : (char)('0' + (int)f.FieldType);
            });
            return string.Join("|", rows.Select(x => new string(x)));
        }

        /// <summary>
        /// Counts ball cells by skipping the '.' empties and the '|' row separators.
        /// </summary>
        internal static int Balls() { return Board().Count(ch => ch != '.' && ch != '|'); }

        private static string Page(PhoneHost phone) { return phone.Frame.CurrentSource.OriginalString; }

        [Theory]
        [InlineData("easyButton", 4, "", 0)]
        [InlineData("normalButton", 6, "", 0)]
        [InlineData("hardButton", 8, "", 0)]
        [InlineData("easyButtonTime", 4, "", 20)]
        [InlineData("normalButtonTime", 6, "", 25)]
        [InlineData("hardButtonTime", 8, "", 30)]
        [InlineData("easyButtonRotated", 4, "turned 45°", 0)]
        [InlineData("normalButtonRotated", 6, "turned 45°", 0)]
        [InlineData("hardButtonRotated", 8, "turned 45°", 0)]
        [InlineData("easyButtonAutoRotated", 4, "turning", 0)]
        [InlineData("normalButtonAutoRotated", 6, "turning", 0)]
        public void EachModeStartsWithABoardOfItsSizeAndThreeBalls(string button, int size, string turn, int countdown)
        {
            var phone = Play(button);
            var screen = phone.Screen();
            Assert.Equal("/Game/GamePage.xaml", Page(phone));
            Assert.Equal(size * size, Cells(phone).Count);
            // Counts screen lines that end in "Grid i" and a digit from 1 to 6, one line per ball
            // shown; a new game must show three.
            Assert.Equal(3, Regex.Matches(screen, @"Grid i[1-6]\r?\n").Count);
            // Rotated modes show the layout root turned 45°, and auto-rotated modes show it
            // turning. Every other mode must show no turn at all.
            if (turn != "") Assert.Contains("LayoutRoot " + turn, screen);
            else Assert.DoesNotContain("turned", screen);
            Assert.Equal(countdown > 0, screen.Contains("StopwatchImage"));
            // The lower bound allows up to five seconds to have passed, and Math.Max keeps it at 0
            // for untimed modes, whose countdown must then be exactly zero.
            Assert.InRange(G.CountDownLeftTimeSpan.TotalSeconds, Math.Max(0, countdown - 5), countdown);
            TestPhone.NoErrors();
        }

        [Fact]
        public void TapSelectsSwitchesAndDeselectsAndAMoveBringsThreeNewBalls()
        {
            var phone = Play("hardButton");
            // There are only two balls, at opposite corners, so every empty cell can be reached.
            SetBoard("1.......|........|........|........|........|........|........|.......2");
            Tap(phone, 0, 0);
            // The selected cell is drawn with a white border background.
            Assert.Matches(@"Field @0,0\r?\n\s+\[\d+\] Border border background=White", phone.Screen());
            Tap(phone, 0, 0);
            Assert.False(G.LogicBoard.WayFinder.Neighbor(0, 0).IsSelected);
            // Select again, then tap the other ball: the selection moves to it rather than adding
            // a second one.
            Tap(phone, 0, 0);
            Tap(phone, 7, 7);
            Assert.False(G.LogicBoard.WayFinder.Neighbor(0, 0).IsSelected);
            Assert.True(G.LogicBoard.WayFinder.Neighbor(7, 7).IsSelected);
            // Type 2 moves from 7,7 to 3,3 and makes no line, so three balls are added: 2 + 3 = 5.
            Tap(phone, 3, 3);
            Assert.Equal(LogicFieldType.I2, G.LogicBoard.WayFinder.Neighbor(3, 3).FieldType);
            Assert.Equal(5, Balls());
            Assert.DoesNotContain("background=White", phone.Screen());
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnUnreachableCellMovesNothingAndVibratesWhenSet(bool vibrate)
        {
            var phone = Play("easyButton");
            SettingsManager.Instance.SetVibrateWhenImpossible(vibrate);
            // The ball at 0,0 is walled in by the balls at 0,1 and 1,0, so 3,3 cannot be reached
            // and the board must stay as it was.
            SetBoard("12..|3...|....|....");
            Tap(phone, 0, 0);
            Tap(phone, 3, 3);
            Assert.Equal("12..|3...|....|....", Board());
            // The vibration only shows up in the phone's output history when the setting is on.
            Assert.Equal(vibrate, PhoneOutput.History.Contains("Vibrate: 300 ms"));
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData("easyButton", "11..|....|..1.|2...", 2, 2, 0, 2, 30)]
        [InlineData("normalButton", "111...|......|......|...1..|......|5.....", 3, 3, 0, 3, 40)]
        [InlineData("hardButton", "1.......|.1......|..1.....|...1....|........|.....1..|........|6.......", 5, 5, 4, 4, 50)]
        public void ALineOfTheNeededLengthClearsAndNoNewBallsCome(string button, string board, int fromRow, int fromCol, int toRow, int toCol, int score)
        {
            var phone = Play(button);
            SetBoard(board);
            Tap(phone, fromRow, fromCol);
            Tap(phone, toRow, toCol);
            Assert.Equal(score.ToString(), TestPhone.TextOf(phone, "Score"));
            // Only the one unrelated ball remains, which shows that the cleared line brought no
            // three new balls.
            Assert.Equal(1, Balls());
            TestPhone.NoErrors();
        }

        [Fact]
        public void TimeModeCountsDownGrowsWithClearedLinesTurnsRedAndEndsAtZero()
        {
            var phone = Play("easyButtonTime");
            SetBoard("11..|....|..1.|2...");
            // The countdown is set just before the move, so the clearing bonus can be measured
            // from a known value.
            G.CountDownLeftTimeSpan = TimeSpan.FromSeconds(7);
            Tap(phone, 2, 2);
            Tap(phone, 0, 2);
            // Starting from 7 seconds, the clock must land between 10.5 and 11 seconds after the
            // line clears, allowing for time spent on the taps; the stopwatch stays white.
            Assert.InRange(G.CountDownLeftTimeSpan.TotalSeconds, 10.5, 11);
            Assert.Contains("StopwatchImage fill=White", phone.Screen());
            // At 10 seconds left the clock shows 00:00:10 and the stopwatch turns red.
            G.CountDownLeftTimeSpan = TimeSpan.FromSeconds(10);
            Assert.Equal("00:00:10", TestPhone.TextOf(phone, "gameTime"));
            Assert.Contains("StopwatchImage fill=Red", phone.Screen());

            // With 0.2 seconds left, a 1.2 second wait lets the timer tick through zero and end
            // the game.
            G.CountDownLeftTimeSpan = TimeSpan.FromSeconds(0.2);
            phone.Wait(1.2);
            Assert.True(G.GameEnded);
            Assert.Equal("00:00:00", ((TextBlock)phone.CurrentPage.FindName("gameTime")).Text);
            // The 30 points from the cleared line carry over into the end dialog.
            Assert.Equal("30 points", TestPhone.TextOf(phone, "score"));
            // The online ranks come back from the leaderboard on another thread.
            for (int i = 0; i < 100 && !phone.Screen().Contains("TextBlock Overall"); i++) phone.Wait(0.02);
            Assert.Matches("^[1-9][0-9]*$", TestPhone.TextOf(phone, "Overall"));
            TestPhone.NoErrors();
        }

        [Fact]
        public void AFullBoardEndsTheGameOkStartsANewOneAndCancelGoesBack()
        {
            var phone = Play("easyButton");
            foreach (var ok in new[] { true, false })
            {
                var game = G;
                // The only gap is at 0,1. Moving the 1 from 0,0 into it forms no line and leaves a
                // single empty cell; after the new balls the game ends with 0 points.
                SetBoard("1.22|3344|1122|3344");
                Tap(phone, 0, 0);
                Tap(phone, 0, 1);
                Assert.True(game.GameEnded);
                var screen = phone.Screen();
                Assert.Contains("GameEndControl", screen);
                Assert.Matches("(gold|silver|bronce|rankingText|badSmile)", screen);
                Assert.Equal("0 points", TestPhone.TextOf(phone, "score"));
                // The date is today, and a play time starting "00:00:0" means less than ten
                // seconds.
                Assert.Contains(DateTime.Now.ToShortDateString() + ", play time: 00:00:0", TestPhone.TextOf(phone, "time"));
                phone.Tap(ok ? "OK" : "Cancel");
                Assert.Empty(Popup.OpenPopups);
                Assert.Equal(ok ? "/Game/GamePage.xaml" : "/SelectGameType.xaml", Page(phone));
                // OK starts a new game, so G changes; Cancel returns to mode selection and leaves
                // G as it was.
                Assert.Equal(ok, game != G);
            }
            // Neither way of ending leaves a save file for easy mode.
            Assert.False(SettingsManager.SaveGameFileExists(GameType.ML_Easy));
            TestPhone.NoErrors();
        }

        [Fact]
        public void LeavingSavesAndTheSameModeOffersToContinueOrStartAnew()
        {
            var phone = Play("normalButton");
            SetBoard("111...|......|......|...1..|......|......");
            Tap(phone, 3, 3);
            Tap(phone, 0, 3);
            Assert.Equal("140", TestPhone.TextOf(phone, "Score"));
            var board = Board();
            var played = G.CurrentTimeSpan;
            // The first Back leaves the game and writes its save file. The second Back leaves mode
            // selection, and the total play time must by then include this game's time.
            phone.Back();
            Assert.True(SettingsManager.SaveGameFileExists(GameType.ML_Normal));
            phone.Back();
            Assert.True(SettingsManager.Instance.GetAbsolutePlayTime() >= played);

            phone.Tap("startGameButton");
            phone.Tap("normalButton");
            // Choosing a mode that has a save asks whether to continue. OK must restore the board,
            // the score and at least the time already played.
            Assert.Contains("continue", TestPhone.TextOf(phone, "Message"));
            phone.Tap("OK");
            Assert.Equal("/Game/GamePage.xaml", Page(phone));
            Assert.Equal(board, Board());
            Assert.Equal("140", TestPhone.TextOf(phone, "Score"));
            Assert.True(G.CurrentTimeSpan >= played);

            phone.Back();
            phone.Tap("normalButton");
            // Cancel on the prompt throws the save away and starts a fresh game: score 0 and three
            // starting balls.
            phone.Tap("Cancel");
            Assert.Equal("0", TestPhone.TextOf(phone, "Score"));
            Assert.Equal(3, Balls());
            TestPhone.NoErrors();
        }

        [Fact]
        public void BackDuringAMoveWaitsForTheMoveThenGoesBack()
        {
            var phone = Play("hardButton");
            SetBoard("1.......|........|........|........|........|........|........|........");
            var cells = Cells(phone);
            // The cell taps are raised directly on the content, and the test asserts right away
            // that the ball is still in its step animation when Back is pressed.
            HostServices.RaiseTap(cells[0].Content);
            HostServices.RaiseTap(cells[63].Content);
            Assert.True(G.IsInStepAnimation);
            phone.Back();
            Assert.Equal("/SelectGameType.xaml", Page(phone));
            Game saved = null;
            // Reads the saved game back from the save file, then stops it so its clock does not
            // keep running.
            SettingsManager.DoInSaveGameBinaryReader(GameType.ML_Hard, br => saved = new Game(br), true);
            saved.Stop();
            Assert.Equal(LogicFieldType.I1, saved.LogicBoard.WayFinder.Neighbor(7, 7).FieldType);
            // The save holds the finished move: the ball at 7,7, plus three new balls, gives 4.
            // Rows times 8 is the number of cells on the 8-wide board.
            Assert.Equal(4, saved.LogicBoard.GetRows() * 8 - saved.LogicBoard.LogicFieldsWithFieldType(LogicFieldType.None).Count);
            TestPhone.NoErrors();
        }

        [Fact]
        public void WithFieldAnimationDisabledAMoveCompletesWithoutStoryboards()
        {
            if (G != null) G.Stop();
            var phone = TestPhone.Start();
            phone.Tap("settingsButton");
            // The field animation is turned off in settings before the mode is chosen, so the game
            // starts with it off.
            phone.Tap("disableFieldAnimation");
            phone.Back();
            phone.Tap("startGameButton");
            phone.Tap("hardButton");
            SetBoard("1.......|........|........|........|........|........|........|........");
            var cells = Cells(phone);
            HostServices.RaiseTap(cells[0].Content);
            HostServices.RaiseTap(cells[63].Content);
            // Without animation the move completes during the taps: no step animation is running,
            // the ball sits in the corner and three balls have been added.
            Assert.False(G.IsInStepAnimation);
            Assert.Equal(LogicFieldType.I1, G.LogicBoard.WayFinder.Neighbor(7, 7).FieldType);
            Assert.Equal(4, Balls());
            TestPhone.NoErrors();
        }
    }
}
