/*
 * Tests the game rules: pathfinding, line detection, scoring, the end dialog's rank display, and
 * binary save and load. Pathfinding and line detection are checked on a LogicBoard built from row
 * strings by NewBoard. Scoring is played through taps on the phone using the GameTests helpers
 * (Play, SetBoard, Tap, Balls and the shared game G), imported with using static. Dispose stops G
 * after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Master_Line.HighScore;
using Master_Line.Logic;
using Xunit;
using static MasterLine.Tests.GameTests;

namespace MasterLine.Tests
{
    /// <summary>The rules a game rests on: paths, lines, scoring, the rank shown at the end, save and load.</summary>
    public class GameRulesTests : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after each test. G is null when no test has started a game.
        /// </summary>
        public void Dispose() { if (G != null) G.Stop(); }

        private static LogicBoard NewBoard(GameType type, string rows)
        {
            var board = new LogicBoard(type);
            var r = rows.Split('|');
            // Rows are separated by '|'. '.' is an empty cell and a digit d becomes LogicFieldType
            // d, so "12.." sets (0,0) to 1 and (0,1) to 2.
            board.ForEachLogicalField((row, col, f) => f.FieldType = r[row][col] == '.' ? LogicFieldType.None : (LogicFieldType)(r[row][col] - '0'));
            return board;
        }

        [Theory]
        [InlineData("1...|....|....|....", 3, 3, true)]
        [InlineData("1...|222.|....|....", 3, 0, true)]
        [InlineData("12..|3...|....|....", 3, 3, false)]
        [InlineData("1.2.|.2..|2...|....", 3, 3, false)]
        public void AWayLeadsOnlyThroughEmptyNeighbours(string rows, int toRow, int toCol, bool exists)
        {
            // The start (0,0) holds a ball. In case 2 the wall in row 1 is passed by going around
            // through column 3. In case 3 both neighbours are full. In case 4 the diagonal wall
            // encloses the start because diagonal steps are not allowed.
            var board = NewBoard(GameType.ML_Easy, rows);
            var wf = board.WayFinder;
            LogicField from = wf.Neighbor(0, 0), to = wf.Neighbor(toRow, toCol);
            Assert.Equal(exists, wf.ExistsWay(from, to));
            // The way found runs from the start to the target, a neighbour a step, each cell once.
            var way = wf.LastWayFound;
            if (exists)
            {
                Assert.Equal(new[] { from, to }, new[] { way[0], way[way.Count - 1] });
                Assert.Equal(way.Count, way.Distinct().Count());
                // Each step changes row plus column by exactly 1, so the way never moves
                // diagonally.
                Assert.All(way.Skip(1).Select((f, i) => Math.Abs(f.Row - way[i].Row) + Math.Abs(f.Col - way[i].Col)), d => Assert.Equal(1, d));
            }
        }

        [Theory]
        [InlineData(3, 1, 0, 1, 5, 5, 5)]
        [InlineData(1, 4, 1, 0, 4, 4, 4)]
        [InlineData(0, 0, 1, 1, 3, 3, 3)]
        [InlineData(0, 7, 1, -1, 5, 5, 5)]
        [InlineData(7, 0, -1, 1, 6, 5, 6)]
        [InlineData(2, 2, 0, 1, 4, 5, 0)]
        [InlineData(6, 6, -1, -1, 2, 3, 0)]
        public void ARunOfOneColourIsFoundInEachDirectionFromTheNeededLength(int row, int col, int dRow, int dCol, int length, int needed, int found)
        {
            var board = new LogicBoard(GameType.ML_Hard);
            var wf = board.WayFinder;
            for (int i = 0; i < length; i++) wf.Neighbor(row + i * dRow, col + i * dCol).FieldType = LogicFieldType.I3;
            // Runs at least as long as needed are removed whole: six cells with five needed gives
            // 6. Shorter runs give 0, for example four cells with five needed. Cases cover rows,
            // columns and both diagonals.
            Assert.Equal(found, wf.FieldsToRemove(needed).Count);
        }

        [Theory]
        [InlineData("11.1|....|..1.|2...", 2, 2, 140, 1)]
        [InlineData("11..|..1.|..1.|2..1", 3, 3, 250, 1)]
        [InlineData("11..|....|..1.|....", 2, 2, 130, 3)]
        public void AClearedLineScoresTenABallAndAHundredForEachExtraAndAnEmptiedBoardAHundredMore(string rows, int fromRow, int fromCol, int score, int balls)
        {
            // The ball moved onto (0,2) completes the lines. Case 1 clears four balls with three
            // needed: 40 plus 100 for the extra ball gives 140. Case 2 clears a row and a column
            // of three sharing (0,2): five balls give 50 plus 200 for two extras, 250. Case 3
            // clears the only three balls: 30 plus 100 for the emptied board is 130, after which
            // three balls are on the board.
            var phone = Play("easyButton");
            SetBoard(rows);
            Tap(phone, fromRow, fromCol);
            Tap(phone, 0, 2);
            Assert.Equal(score, G.Score);
            Assert.Equal(balls, Balls());
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData(1, "gold")]
        [InlineData(2, "silver")]
        [InlineData(3, "bronce")]
        [InlineData(4, "rankingText")]
        [InlineData(5, "rankingText")]
        [InlineData(6, "badSmile")]
        public void TheEndDialogShowsAMedalTheRankOrASadFace(int rank, string shown)
        {
            TestPhone.Start();
            var control = new Master_Line.Game.GameEndControl();
            control.SetHighScore(rank, new HighScoreItem { Score = 0, PlayDate = DateTime.Now }, GameType.ML_Easy);
            var names = new[] { "gold", "silver", "bronce", "rankingText", "badSmile" };
            // Exactly one of the named elements may be visible. Ranks 1 to 3 show a medal, 4 and 5
            // show the rank as text, and 6 shows the sad face.
            Assert.Equal(new[] { shown }, names.Where(n => ((UIElement)control.FindName(n)).Visibility == Visibility.Visible).ToArray());
            if (shown == "rankingText") Assert.Equal(rank.ToString(), ((System.Windows.Controls.TextBlock)control.FindName(shown)).Text);
        }

        private static string Empties(Game game)
        {
            // Lists empty cells as "row,col;" so two boards can be compared by their layout.
            return string.Join("", game.LogicBoard.LogicFieldsWithFieldType(LogicFieldType.None).Select(f => f.Row + "," + f.Col + ";"));
        }

        [Fact]
        public void SaveAndLoadGiveBackTheSameGameWithItsCountdown()
        {
            TestPhone.Start();
            var game = new Game(GameType.ML_Normal_Time);
            game.Stop();
            // 0xD8 as the countdown's first byte: the reader must not take the bytes after the board for a character.
            game.CountDownLeftTimeSpan = new TimeSpan((150000000L & ~0xFFL) | 0xD8);
            var stream = new MemoryStream();
            game.Save(new BinaryWriter(stream, Encoding.Unicode));
            stream.Position = 0;
            var loaded = new Game(new BinaryReader(stream, Encoding.Unicode));
            loaded.Stop();
            Assert.Equal(GameType.ML_Normal_Time, loaded.GameType);
            Assert.True(loaded.IsInCountDownMode);
            // The loaded countdown may be up to 100000 ticks (10 ms) lower, allowing for time
            // passing between save and load.
            Assert.InRange(loaded.CountDownLeftTimeSpan.Ticks, game.CountDownLeftTimeSpan.Ticks - 100000, game.CountDownLeftTimeSpan.Ticks);
            Assert.Equal(Empties(game), Empties(loaded));
            // A new game's board holds three balls, so three cells are non-empty.
            Assert.Equal(3, loaded.LogicBoard.GetRows() * loaded.LogicBoard.GetCols() - loaded.LogicBoard.LogicFieldsWithFieldType(LogicFieldType.None).Count);
        }

        [Fact]
        public void ASaveFromBeforeTheCountdownFieldsLoads()
        {
            TestPhone.Start();
            var stream = new MemoryStream();
            var bw = new BinaryWriter(stream, Encoding.Unicode);
            // Older layout: elapsed ticks, score, game type, rows, cols, then row, column and type
            // for each cell, then the game type again. It has no countdown fields, so the loader
            // must accept a stream that ends here.
            bw.Write(TimeSpan.FromMinutes(3).Ticks);
            bw.Write(120);
            bw.Write((int)GameType.ML_Easy);
            bw.Write(4); bw.Write(4);
            // Of the 16 cells of the 4×4 board, only index 5, cell (1,1), gets type 2.
            for (int i = 0; i < 16; i++) { bw.Write(i / 4); bw.Write(i % 4); bw.Write(i == 5 ? 2 : 0); }
            bw.Write((int)GameType.ML_Easy);
            stream.Position = 0;
            var loaded = new Game(new BinaryReader(stream, Encoding.Unicode));
            loaded.Stop();
            Assert.Equal(120, loaded.Score);
            Assert.Equal(GameType.ML_Easy, loaded.GameType);
            Assert.False(loaded.IsInCountDownMode);
            // Elapsed time is restored as at least the saved three minutes, and no countdown is
            // active.
            Assert.True(loaded.CurrentTimeSpan >= TimeSpan.FromMinutes(3));
            Assert.Equal(LogicFieldType.I2, loaded.LogicBoard.WayFinder.Neighbor(1, 1).FieldType);
            Assert.Single(loaded.LogicBoard.LogicFieldsWithFieldType(LogicFieldType.I2));
        }
    }
}
