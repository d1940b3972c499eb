using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CALSARIO.Library.Controls;
using CALSARIO.Library.Controls.InputBoard;
using Phone;
using Xunit;
using static MasterLine.Tests.TestPhone;
using static MasterLine.Tests.KeyboardTests;
using Orientation = CALSARIO.Library.Controls.InputBoard.Orientation;

namespace MasterLine.Tests
{
    /// <summary>The library's word board: the data, the cells on the phone and the controller that plays it.</summary>
    public class WordBoardTests
    {
        // H A U S
        // U . . .
        // T . . .
        private static GameBoard Board()
        {
            var board = new GameBoard(3, 4) { tmp_Language = "German", tmp_BoardNumber = 7, tmp_BoardSize = 3 };
            board.AddWordInRow(0, new Word("HAUS"), 0);
            board.AddWordInCol(0, new Word("HUT"), 0);
            return board;
        }

        private class Game
        {
            public PhoneHost Phone;
            public InputBoard Cells = new InputBoard();
            public VirtualKeyboardEx Keys = new VirtualKeyboardEx();
            public HorizVerticSelection Strip = new HorizVerticSelection();
            public BoardController Controller;

            public Game(GameBoard board, BinaryReader saved = null, InputBoardParameter parameter = null)
            {
                var page = Host<StackPanel>(out Phone);
                page.Children.Add(Cells);
                page.Children.Add(Strip);
                page.Children.Add(Keys);
                parameter = parameter ?? new InputBoardParameter();
                Controller = saved == null
                    ? new BoardController(Cells, parameter, board, Keys, Strip)
                    : new BoardController(Cells, parameter, Keys, Strip, saved);
            }

            public void TapCell(int row, int col) { Phone.Tap((DependencyObject)Cells.PlayBoard[row, col].FindName("representingText")); }

            public void Type(string letters)
            {
                foreach (var c in letters)
                    Phone.Tap(Text(Keys, c.ToString()));
            }

            public string Row(int row)
            {
                return new string(Enumerable.Range(0, Cells.PlayBoard.GetLength(1)).Select(c => Cells.PlayBoard[row, c].SetTextValue).ToArray());
            }
        }

        [Fact]
        public void GameBoardHoldsWordsInRowsAndColumnsAndLoadsWhatItSaved()
        {
            var board = Board();
            var haus = board[0, 1].WordsOfField.Single();
            haus.Attributes = new[] { "Nomen" };
            haus.LanguageInformation = Language.German;
            haus.AddSynonym(new Word("HEIM"));
            haus.AddTranslation(new Word("HOUSE") { LanguageInformation = Language.English });

            Assert.Equal("HAUS", new string(board.CharsInRows(0)));
            Assert.Equal("HUT", new string(board.CharsInCol(0)));
            Assert.Equal(2, board[0, 0].WordsOfField.Count);
            Assert.Equal(6, board.AmountOfActiveFields());

            var stream = new MemoryStream();
            board.Save(stream);
            var loaded = GameBoard.Load(new MemoryStream(stream.ToArray()));

            Assert.Equal(board.ToString(), loaded.ToString());
            Assert.Equal(new[] { "HAUS", "HUT" }, loaded.WordsInField().Select(w => w.Value));
            Assert.Same(loaded[0, 3].WordsOfField[0], loaded[0, 0].WordsOfField[0]);
            var word = loaded[0, 3].WordsOfField[0];
            Assert.Equal(new[] { "Nomen" }, word.Attributes);
            Assert.Equal(Language.German, word.LanguageInformation);
            Assert.Equal(new[] { "HEIM" }, word.SynonymsToStringArray());
            Assert.Equal(Language.English, word.TranslationsOfWord().Single().LanguageInformation);
        }

        [Fact]
        public void WordKeepsSynonymsAndTranslationsBothWaysAndRemovesThemBothWays()
        {
            var haus = new Word("Haus");
            var heim = new Word("Heim");
            var bau = new Word("Bau");
            var house = new Word("house");
            haus.AddSynonym(new[] { heim, bau });
            haus.AddTranslation(house);
            Assert.Equal(new[] { "Haus" }, heim.SynonymsToStringArray());
            Assert.Equal(new[] { haus }, house.TranslationsOfWord());

            haus.RemoveSynonym(heim);
            haus.RemoveTranslation(house);
            Assert.Equal(new[] { "Bau" }, haus.SynonymsToStringArray());
            Assert.Empty(heim.SynonymsOfWord());
            Assert.Equal(new[] { "Haus" }, bau.SynonymsToStringArray());
            Assert.Equal(0, house.CountTranslations);
            Assert.Throws<ArgumentException>(() => new Word(""));
        }

        [Fact]
        public void WordExtensionPairsTheWordWithItsSynonymsOrTranslations()
        {
            var haus = new Word("Haus");
            haus.AddSynonym(new[] { new Word("Heim"), new Word("Bau") });
            haus.AddTranslation(new Word("house"));
            var synonyms = haus.WordAndSynonymsToStringTuple();
            Assert.Equal("Haus", synonyms.Value1);
            Assert.Equal("Heim, Bau", synonyms.Value2);
            Assert.Equal("house", haus.WordAndTranslationsToStringTuple().Value2);
        }

        [Fact]
        public void GameBoardExtensionFindsNeighboursAndTheFieldsOfAWord()
        {
            var board = Board();
            var corner = board[0, 0];
            var hut = board[2, 0].WordsOfField.Single();
            Assert.Null(corner.FieldUp(board));
            Assert.False(corner.HasFieldLeft(board));
            Assert.Same(board[1, 0], corner.FieldDown(board));
            Assert.True(corner.IsFieldRight(board[0, 1], board));
            Assert.True(corner.IsFieldDown(hut, board));
            Assert.False(board[0, 3].HasFieldRight(board));
            Assert.Equal(new[] { board[0, 0], board[1, 0], board[2, 0] }, hut.AllFieldsOfWord(board));
        }

        [Fact]
        public void StatisticsLoadWhatTheySaved()
        {
            var stats = new Statistics { CountAllCharEntries = 9, CountFalseEntries = 2, CountHelpNeeded = 1, CountWordsSaved = 3, Score = 1.5, HelpScore = 2.5, FalseEntryScore = 3.5, TimeScore = 4.5, Stars = 2 };
            var stream = new MemoryStream();
            stats.Save(new BinaryWriter(stream));
            stream.Position = 0;
            var loaded = new Statistics(new BinaryReader(stream));
            Assert.Equal(new object[] { 9, 2, 1, 3, 1.5, 2.5, 3.5, 4.5, 2 },
                new object[] { loaded.CountAllCharEntries, loaded.CountFalseEntries, loaded.CountHelpNeeded, loaded.CountWordsSaved, loaded.Score, loaded.HelpScore, loaded.FalseEntryScore, loaded.TimeScore, loaded.Stars });
        }

        [Fact]
        public void InputBoardShowsTheCellsOfABoardAndReportsATappedCell()
        {
            PhoneHost phone;
            var cells = Host<InputBoard>(out phone);
            var tapped = new List<string>();
            var parameter = new InputBoardParameter { Rows = 3, Cols = 4 };
            parameter.DoWhenClickOnASingleField = (row, col) => tapped.Add(row + "," + col);
            cells.CreateAndFillBoard(parameter);
            phone.Tap((DependencyObject)cells.PlayBoard[2, 3].FindName("representingText"));
            Assert.Equal(new[] { "2,3" }, tapped);

            cells.SetValuesForReadonlyBoard(Board(), parameter);
            var screen = phone.Screen();
            Assert.Equal(6, screen.Split('\n').Count(l => l.Contains("representingText")));
            Assert.Contains("representingText \"S\"", screen);
            var grid = (Grid)cells.FindName("fieldGrid");
            Assert.Equal(new[] { 3, 4 }, new[] { grid.RowDefinitions.Count, grid.ColumnDefinitions.Count });
            TestPhone.NoErrors();
        }

        [Fact]
        public void ControllerSelectsCrossingWordsFillsThemWithHelpAndWinsAndStopsTheTime()
        {
            var game = new Game(Board());
            var won = 0;
            game.Controller.OnWinGame += (s, e) => won++;
            game.Controller.StartTime();

            game.TapCell(0, 0);
            Assert.True(game.Cells.PlayBoard[2, 0].IsSelected);
            Assert.True(game.Cells.PlayBoard[0, 3].IsSelected);
            Assert.Equal(Orientation.Horizontal, game.Controller.ActiveSelection.Orientation);
            Assert.True(game.Cells.PlayBoard[0, 0].IsInputSelected);

            game.Type("HA");
            Assert.Equal("HA  ", game.Row(0));
            Assert.True(game.Cells.PlayBoard[0, 2].IsInputSelected);
            game.Phone.Tap("helpBtn");
            Assert.Equal("HAU ", game.Row(0));
            Assert.Equal(1, game.Controller.Statistics.CountHelpNeeded);
            game.Type("S");

            game.Phone.Tap("verticalRB");
            Assert.Equal("HUT", game.Controller.ActiveSelection.SolutionWord.Value);
            Assert.True(game.Cells.PlayBoard[1, 0].IsInputSelected);
            game.Type("UT");

            Assert.Equal(1, won);
            Assert.True(game.Controller.WonGame);
            var time = game.Controller.CurrentPlayTime();
            Assert.True(time > TimeSpan.Zero);
            Assert.Equal(game.Controller.PlayTime, time);
            Assert.Equal(0, game.Controller.Statistics.CountFalseEntries);
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData(false, "H   ", 1)]
        [InlineData(true, "Hx  ", 2)]
        public void AWrongLetterIsCountedAndWrittenOnlyWhenAsked(bool writeWrong, string row, int cursor)
        {
            var parameter = new InputBoardParameter { WriteValueEvenIfInputIsNotCorrect = writeWrong };
            var board = new GameBoard(1, 4);
            board.AddWordInRow(0, new Word("Haus"), 0);
            var game = new Game(board, parameter: parameter);
            game.TapCell(0, 0);
            game.Type("HX");
            Assert.Equal(row, game.Row(0));
            Assert.Equal(1, game.Controller.Statistics.CountFalseEntries);
            Assert.Equal(2, game.Controller.Statistics.CountAllCharEntries);
            Assert.True(game.Cells.PlayBoard[0, cursor].IsInputSelected);
        }

        [Theory]
        [InlineData("CAFÉ", "CAFE", "CAFÉ")]
        [InlineData("ÀÍÓÛ", "AIOU", "ÀÍÓÛ")]
        [InlineData("CAFÉ", "CAFA", "CAF ")]
        public void ThePlainVowelFillsAnAccentedSolutionLetter(string solution, string typed, string shown)
        {
            var board = new GameBoard(1, 4);
            board.AddWordInRow(0, new Word(solution), 0);
            var game = new Game(board);
            game.TapCell(0, 0);
            game.Type(typed);
            Assert.Equal(shown, game.Row(0));
            Assert.Equal(shown == solution, game.Controller.WonGame);
        }

        [Fact]
        public void GoingPastAWordsEndWrapsToItsStart()
        {
            var board = new GameBoard(1, 4);
            board.AddWordInRow(0, new Word("HAUS"), 0);
            var game = new Game(board);
            game.TapCell(0, 0);
            game.Phone.Tap(Text(game.Keys, "◄"));
            Assert.True(game.Cells.PlayBoard[0, 3].IsInputSelected);
            game.Type("S");
            Assert.True(game.Cells.PlayBoard[0, 0].IsInputSelected);
            game.Phone.Tap(Text(game.Keys, "◄"));
            game.Phone.Tap(Text(game.Keys, "►"));
            Assert.True(game.Cells.PlayBoard[0, 0].IsInputSelected);
            game.Type("HA");
            Assert.True(game.Cells.PlayBoard[0, 2].IsInputSelected);
            game.Phone.Tap(Text(game.Keys, "►"));
            Assert.True(game.Cells.PlayBoard[0, 3].IsInputSelected);
            game.Phone.Tap(Text(game.Keys, "►"));
            Assert.True(game.Cells.PlayBoard[0, 0].IsInputSelected);
        }

        [Fact]
        public void ASavedGameResumesWithItsLettersTimeAndStatistics()
        {
            var game = new Game(Board());
            game.TapCell(0, 0);
            game.Controller.StartTime();
            game.Type("HAX");
            game.Controller.Statistics.CountWordsSaved = 4;
            game.Controller.EndTime();
            var stream = new MemoryStream();
            game.Controller.Save(new BinaryWriter(stream));
            stream.Position = 0;

            var resumed = new Game(null, new BinaryReader(stream));
            Assert.Equal("HA  ", resumed.Row(0));
            Assert.Equal(' ', resumed.Row(1)[0]);
            Assert.Equal("German", resumed.Controller.GameBoard.tmp_Language);
            Assert.Equal(7, resumed.Controller.GameBoard.tmp_BoardNumber);
            Assert.Equal(1, resumed.Controller.Statistics.CountFalseEntries);
            Assert.Equal(4, resumed.Controller.Statistics.CountWordsSaved);
            Assert.True(resumed.Controller.PlayTime > TimeSpan.Zero);
            Assert.Equal(game.Controller.PlayTime, resumed.Controller.PlayTime);

            resumed.TapCell(2, 0);
            resumed.Type("UT");
            Assert.Equal("HUT", new string(new[] { 0, 1, 2 }.Select(r => resumed.Cells.PlayBoard[r, 0].SetTextValue).ToArray()));
            Assert.Equal(5, resumed.Controller.Statistics.CountAllCharEntries);
            TestPhone.NoErrors();
        }
    }
}
