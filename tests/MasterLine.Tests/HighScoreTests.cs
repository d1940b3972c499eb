/*
 * Checks local and online high scores from the outside: the per-mode score page, the high score
 * page with its pivots, and the end dialog with online ranks and trophies. It also checks the
 * HighScoreManager rules: ordering by score and then by shorter play time, keeping five, and
 * round-tripping the file. Finally it checks the values the online callbacks report on failure.
 * ScorePhone gathers the shared steps. It writes a save file straight into isolated storage so a
 * resumed time game ends at once, finds a mode's Scores button, sets the player name and builds
 * score items. The online tests use a unique name and very large scores, and expect rank 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Master_Line.Game;
using Master_Line.HighScore;
using Master_Line.Logic;
using Microsoft.Phone;
using Mogade;
using Phone;
using Xunit;
using Lang = Master_Line.Languages.Language;

namespace MasterLine.Tests
{
    /// <summary>Starts and drives the phone for the score and settings tests.</summary>
    internal static class ScorePhone
    {
        /// <summary>
        /// The "N" format has no dashes, so this appends eight hex digits of a new GUID and gives a
        /// name unlikely to repeat across runs.
        /// </summary>
        public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>Writes a saved game of a 4x4 board (a cell type per row and column, 0 = empty).</summary>
        public static void SaveGame(GameType type, int score, int[,] cells, bool countdown = false)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var w = new BinaryWriter(store.OpenFile("SaveGame_" + (int)type + ".DAT", FileMode.Create), Encoding.Unicode))
            {
                // The field order is a long, the score, the type and the board size of 4 by 4; it
                // must match the order the game reads when it resumes.
                w.Write(0L); w.Write(score); w.Write((int)type); w.Write(4); w.Write(4);
                // Each of the 16 cells is written as row, column and type, taken from i / 4 and i
                // % 4; for example, i = 6 gives row 1, column 2.
                for (int i = 0; i < 16; i++) { w.Write(i / 4); w.Write(i % 4); w.Write(cells[i / 4, i % 4]); }
                // The trailer repeats the type and then writes the countdown flag before a final
                // long.
                w.Write((int)type); w.Write(countdown); w.Write(0L);
            }
        }

        /// <summary>From the game-type page: resumes a time game saved with no time left, so the first tick ends it.</summary>
        public static void EndTimeGame(PhoneHost phone, string modeButton, GameType type, int score)
        {
            // An all-empty board with the countdown flag set, written before the mode is tapped so
            // the continue prompt appears.
            SaveGame(type, score, new int[4, 4], true);
            phone.Tap(modeButton);
            phone.Tap("OK");
            // OK resumes the game, and the 1.1 second wait lets the first timer tick end it and
            // open the end dialog.
            phone.Wait(1.1);
        }

        /// <summary>The Scores button beside a mode's play button.</summary>
        public static void TapScores(PhoneHost phone, string modeButton)
        {
            // The Scores button sits beside the mode button in the same parent. It is found among
            // that parent's children by its "Scores" content.
            var row = HostServices.Parent(phone.Find(modeButton));
            phone.Tap(HostServices.Children(row).OfType<Button>().Single(b => (string)b.Content == "Scores"));
        }

        public static void SetName(PhoneHost phone, string name)
        {
            phone.Tap("settingsButton");
            // The name is typed on the settings page, and Back returns to the page the test came
            // from.
            phone.Text("PlayerName", name);
            phone.Back();
        }

        public static HighScoreItem Item(int score, int seconds)
        {
            return new HighScoreItem { Score = score, PlayTime = TimeSpan.FromSeconds(seconds), PlayDate = DateTime.Now };
        }

        /// <summary>
        /// Formats a score the way the score lists show it, so expected rank texts can be built.
        /// </summary>
        public static string Points(int score) { return string.Format(Lang.HighScoreScoreItem, score); }
    }

    public class HighScoreTests
    {
        private static string[] Texts(DependencyObject root)
        {
            // Only visible TextBlocks count, in tree order, so hidden template text does not shift
            // the positions the tests take.
            return TestPhone.All(root).OfType<TextBlock>().Where(t => t.Visibility == Visibility.Visible).Select(t => t.Text).ToArray();
        }

        private static string[] Ranks(PhoneHost phone, string control)
        {
            // Reads the blocks named rank1 to rank5 inside the named control; an unused rank reads
            // as an empty string.
            return Enumerable.Range(1, 5).Select(i => ((TextBlock)TestPhone.All(phone.Find(control)).OfType<FrameworkElement>().First(f => f.Name == "rank" + i)).Text).ToArray();
        }

        [Fact]
        public void ScoresButtonOpensModePageWithIconAndLocalTopFiveBestFirst()
        {
            var phone = TestPhone.Start();
            int rank;
            HighScoreManager.Instance.AddHighScore(GameType.ML_Normal, ScorePhone.Item(300, 300), out rank);
            HighScoreManager.Instance.AddHighScore(GameType.ML_Normal, ScorePhone.Item(500, 120), out rank);
            var tie = ScorePhone.Item(300, 60);
            // The scores are 300 in 300 s, 500 in 120 s and 300 in 60 s. The expected order puts
            // 500 first, then the 60 s tie ahead of the 300 s one.
            HighScoreManager.Instance.AddHighScore(GameType.ML_Normal, tie, out rank);
            phone.Tap("startGameButton");
            ScorePhone.TapScores(phone, "normalButton");

            Assert.Equal("/NHighScore.xaml", phone.Frame.CurrentSource.OriginalString);
            Assert.Contains("Rectangle IconNormalNormal", phone.Screen());
            Assert.DoesNotContain("IconEasyNormal", phone.Screen());
            Assert.Equal(new[] { ScorePhone.Points(500), ScorePhone.Points(300), ScorePhone.Points(300), "", "" }, Ranks(phone, "HighScoreItems"));
            // Rank 2 must be the tie's entry, showing its date and 00:01:00, and rank 3 must end
            // in 00:05:00.
            Assert.Equal(string.Format(Lang.HighScorePlayDateAndTimeItem, tie.PlayDate.ToShortDateString(), "00:01:00"), TestPhone.TextOf(phone, "rank2Time"));
            Assert.EndsWith("00:05:00", TestPhone.TextOf(phone, "rank3Time"));
            TestPhone.NoErrors();
        }

        [Fact]
        public void ModePageListsDailyWeeklyOverallFromTheScoresGamesSaved()
        {
            var phone = TestPhone.Start();
            string name = ScorePhone.Unique("Ann");
            ScorePhone.SetName(phone, name);
            phone.Tap("startGameButton");
            // Resumes a saved easy time game with this score, which ends on the first tick; Cancel
            // then closes the end dialog on the mode page.
            ScorePhone.EndTimeGame(phone, "easyButtonTime", GameType.ML_Easy_Time, 1900000000);
            phone.Tap("Cancel");
            ScorePhone.TapScores(phone, "easyButtonTime");

            foreach (var pivot in new[] { "PivotOnlineDayly", "PivotOnlineWeekly", "PivotOnlineOverall" })
            {
                phone.Tap(pivot);
                // In each pivot the first three visible texts must be rank 1, the unique name and
                // the score.
                Assert.Equal(new[] { "1", name, "1900000000" }, Texts(phone.Find(pivot)).Take(3));
            }
            TestPhone.NoErrors();
        }

        [Fact]
        public void EndDialogShowsOnlineRanksAndATrophyForEachNewHigh()
        {
            var phone = TestPhone.Start();
            ScorePhone.SetName(phone, ScorePhone.Unique("Bob"));
            GameEndController.EndGame(GameType.ML_Auto_Rotate_Normal, ScorePhone.Item(1800000000, 60));
            // Pump lets the dialog show and the online answers arrive before the screen is read.
            phone.Pump();
            // A first, very large score must rank 1 daily, weekly and overall, with a trophy shown
            // for each of the three.
            Assert.Equal(new[] { "1", "1", "1" }, new[] { "Dayly", "Weekly", "Overall" }.Select(n => TestPhone.TextOf(phone, n)));
            Assert.Contains("DaylyPocal", phone.Screen());
            Assert.Contains("WeeklyPocal", phone.Screen());
            Assert.Contains("OverallPocal", phone.Screen());

            phone.Tap("Cancel");
            // A lower score right after still shows the online ranks, but no trophy, since it is
            // not a new best.
            GameEndController.EndGame(GameType.ML_Auto_Rotate_Normal, ScorePhone.Item(1700000000, 60));
            phone.Pump();
            Assert.Contains("OnlineStatistics", phone.Screen());
            Assert.DoesNotContain("Pocal", phone.Screen());
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData(false, 1500)]
        [InlineData(true, 0)]
        public void EndDialogHasNoOnlinePartWhenOnlineIsOffOrTheScoreIs0(bool online, int score)
        {
            var phone = TestPhone.Start();
            if (!online)
            {
                phone.Tap("settingsButton");
                // From a fresh start this tap turns online high scores off.
                phone.Tap("useOnlineHighScore");
                phone.Back();
            }
            // Both cases must show the end dialog without any online section.
            GameEndController.EndGame(GameType.ML_Rotated_Easy, ScorePhone.Item(score, 60));
            phone.Pump();
            Assert.Contains("GameEndControl", phone.Screen());
            Assert.DoesNotContain("OnlineStatistics", phone.Screen());
            TestPhone.NoErrors();
        }

        [Fact]
        public void HighScorePageShowsEachModeAndLoadsOnlinePivotsWhenFirstShown()
        {
            var phone = TestPhone.Start();
            string name = ScorePhone.Unique("Cy");
            ScorePhone.SetName(phone, name);
            // Ends a hard game with a large score, closes the dialog and goes back to the main
            // page, so the score is both local and online.
            GameEndController.EndGame(GameType.ML_Hard, ScorePhone.Item(1600000000, 60));
            phone.Tap("Cancel");
            phone.Back();
            int rank;
            HighScoreManager.Instance.AddHighScore(GameType.ML_Auto_Rotate_Easy, ScorePhone.Item(70, 10), out rank);
            phone.Tap("highScoreButton");

            Assert.Equal(ScorePhone.Points(1600000000), Ranks(phone, "hard")[0]);
            phone.Tap("PivotLocalAutoRotate");
            // Only the auto-rotated easy score exists in that mode, so the other four ranks are
            // empty.
            Assert.Equal(new[] { ScorePhone.Points(70), "", "", "", "" }, Ranks(phone, "easyAutoRotate"));
            phone.Tap("PivotOnline");
            // The online pivot loads its lists when first shown: no deactivated text, and the hard
            // list starts with the name and the score.
            Assert.DoesNotContain("DeactivatedNormalText", phone.Screen());
            Assert.Equal(new[] { name, "1600000000" }, Texts(phone.Find("ItemsOnlineHard")).Take(2));
            TestPhone.NoErrors();
        }

        [Fact]
        public void HighScorePageHidesTheProgressWhenTheOnlineListsFailToLoad()
        {
            var phone = TestPhone.Start();
            // With the records to display set to 0, the online lists fail to load, and the page
            // must not leave its progress showing.
            Master_Line.SettingsManager.Instance.HighScoreRecordsToDisplay = 0;
            phone.Tap("highScoreButton");
            phone.Tap("PivotOnlineRotated");
            Assert.DoesNotContain("[progress]", phone.Screen());
            TestPhone.NoErrors();
        }

        [Fact]
        public void HighScorePageWithOnlineOffSaysOnlineScoresAreDeactivated()
        {
            var phone = TestPhone.Start();
            phone.Tap("settingsButton");
            phone.Tap("useOnlineHighScore");
            phone.Back();
            phone.Tap("highScoreButton");
            phone.Tap("PivotOnlineTime");
            Assert.Contains("TextBlock DeactivatedTimeText \"Online high scores are deactivated.\"", phone.Screen());
            // With online scores off the list stays empty, besides showing the deactivated text.
            Assert.Empty(Texts(phone.Find("ItemsOnlineTimeEasy")));
            TestPhone.NoErrors();
        }

        [Fact]
        public void OnlyTheBestFiveOfAModeAreKeptAndSurviveARestart()
        {
            var phone = TestPhone.Start();
            // Six hard time games end, one per score. Only the best five, 90, 70, 60, 40 and 30,
            // are kept, and 10 drops out.
            foreach (var score in new[] { 40, 90, 10, 70, 30, 60 })
            {
                GameEndController.EndGame(GameType.ML_Hard_Time, ScorePhone.Item(score, 60));
                phone.Tap("Cancel");
            }
            phone.Close();

            // Restarting without a fresh install reloads the stored list, so the five must have
            // been written to storage.
            phone = TestPhone.Start(freshInstall: false);
            phone.Tap("startGameButton");
            ScorePhone.TapScores(phone, "hardButtonTime");
            Assert.Equal(new[] { 90, 70, 60, 40, 30 }.Select(ScorePhone.Points), Ranks(phone, "HighScoreItems"));
            TestPhone.NoErrors();
        }

        // ---------------------------------------------------------------- the rules

        [Theory]
        [InlineData(100, 30, 4)]   // same score, shorter play time: ahead
        [InlineData(100, 90, 5)]   // same score, longer play time: behind, the last drops out
        [InlineData(40, 10, 6)]    // worse than five: ranked 6th and not kept
        [InlineData(999, 500, 1)]  // best: first
        public void AddHighScoreRanksByScoreThenShorterPlayTimeAndKeepsFive(int score, int seconds, int expected)
        {
            TestPhone.Start();
            int rank;
            // Seeds five scores, all at 60 s. Sorted they read 500, 400, 300, 100, 50.
            foreach (var s in new[] { 100, 500, 50, 300, 400 })
                HighScoreManager.Instance.AddHighScore(GameType.ML_Easy, ScorePhone.Item(s, 60), out rank);
            var item = ScorePhone.Item(score, seconds);
            // For example, 100 in 30 s ties 100 in 60 s but is faster, so it takes rank 4 and
            // pushes 50 out.
            HighScoreManager.Instance.AddHighScore(GameType.ML_Easy, item, out rank);

            Assert.Equal(expected, rank);
            // Ranks 1 to 6 are read, and rank 6 must be null since only five are kept.
            var kept = Enumerable.Range(1, 6).Select(r => HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(GameType.ML_Easy, r)).ToList();
            Assert.Null(kept[5]);
            Assert.Equal(expected <= 5, kept.Contains(item));
            // Assert.Same checks that the very item added sits at its rank.
            if (expected <= 5) Assert.Same(item, kept[expected - 1]);
        }

        [Fact]
        public void HighScoresDatIsReadBackAsWritten()
        {
            TestPhone.Start();
            int rank;
            HighScoreManager.Instance.AddHighScore(GameType.ML_Normal_Time, new HighScoreItem { Score = 1234, PlayTime = new TimeSpan(0, 1, 2, 3, 456), PlayDate = new DateTime(2025, 12, 24, 18, 30, 5) }, out rank);
            HighScoreManager.Instance.AddHighScore(GameType.ML_Normal_Time, ScorePhone.Item(77, 7), out rank);
            HighScoreManager.Instance.AddHighScore(GameType.ML_Rotated_Hard, ScorePhone.Item(88, 8), out rank);
            // Save writes the two normal time items and the one rotated hard item to
            // HighScores.dat.
            HighScoreManager.Instance.Save();

            byte[] bytes;
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var f = store.OpenFile("HighScores.dat", FileMode.Open))
            using (var m = new MemoryStream()) { f.CopyTo(m); bytes = m.ToArray(); }
            // The expected length is 4 + 2 * 8 + 3 * 20 = 80 bytes, and the first four bytes must
            // read as the Int32 2.
            Assert.Equal(4 + 2 * 8 + 3 * 20, bytes.Length);
            Assert.Equal(2, BitConverter.ToInt32(bytes, 0));

            // Restarting without a fresh install reads the file back. The exact play time with
            // milliseconds and the date must match, and rank 3 is null after two items.
            TestPhone.Start(freshInstall: false);
            var first = HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(GameType.ML_Normal_Time, 1);
            Assert.Equal(1234, first.Score);
            Assert.Equal(new TimeSpan(0, 1, 2, 3, 456), first.PlayTime);
            Assert.Equal(new DateTime(2025, 12, 24, 18, 30, 5), first.PlayDate);
            Assert.Equal(77, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(GameType.ML_Normal_Time, 2).Score);
            Assert.Null(HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(GameType.ML_Normal_Time, 3));
            Assert.Equal(8, HighScoreManager.Instance.HighScoreItemForGameTypeAndRank(GameType.ML_Rotated_Hard, 1).PlayTime.TotalSeconds);
        }

        [Fact]
        public void OnlineCallbacksReportFailureAsNullDataOrMinus1Pages()
        {
            TestPhone.Start();
            // Game type value 0 makes each online call fail, so every callback reports its failure
            // value.
            var noBoard = (GameType)0;
            var answers = new List<object>();
            // The callbacks may run on other threads, so each adds to the list under a lock.
            OnlineHighScoreManager.GetLeaderBoardsAsync(noBoard, (t, s) => { lock (answers) answers.Add(s ?? (object)"null list"); });
            OnlineHighScoreManager.GetLeaderBoardAsyncPage(noBoard, 3, (t, s, p) => { lock (answers) answers.Add(s ?? (object)("null page " + p)); }, LeaderboardScope.Daily);
            OnlineHighScoreManager.GetPages(noBoard, (t, n) => { lock (answers) answers.Add(n); }, LeaderboardScope.Weekly);
            OnlineHighScoreManager.SaveScoreAsync(noBoard, ScorePhone.Item(5, 1), (t, i, s) => { lock (answers) answers.Add(s ?? (object)"null save"); });
            // A save with score 0 must never call back, so "a save of 0" must not appear in the
            // answers.
            OnlineHighScoreManager.SaveScoreAsync(GameType.ML_Easy, ScorePhone.Item(0, 1), (t, i, s) => { lock (answers) answers.Add("a save of 0"); });
            // Gives the callbacks up to two seconds to arrive through the dispatcher.
            Deployment.Current.Dispatcher.PumpUntilIdle(TimeSpan.FromSeconds(2));

            // Both sides are sorted by their text, since the callbacks may come back in any order.
            Assert.Equal(new object[] { "null list", "null page 3", -1, "null save" }.OrderBy(o => o.ToString()), answers.OrderBy(o => o.ToString()));
        }
    }
}
