/*
 * Drives a word-puzzle board by binding a GameBoard, which holds the solution words and letters,
 * to an InputBoard of on-screen fields, a virtual keyboard and a horizontal/vertical selector.
 * Init wires the keyboard, selector and field-click events to handlers and lays out the board,
 * either for a new game or, in the loading constructor, before the typed letters, play time and
 * statistics are read back. A field click selects every word through that cell, builds one
 * ActiveSelectionInformation per orientation and activates the horizontal one when present.
 * Keyboard input then edits or navigates the active selection. TestIfGameWon compares the typed
 * letters with the solution, and a stopwatch accumulates PlayTime across sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using CALSARIO.Library.Controls.InputBoard;
using System.Diagnostics;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class BoardController
    {
        #region .ctors
        public const int BoardControllerVersion = 1;
        /// <summary>
        /// Character written into every enabled field when the layout is built, marking it as not
        /// yet filled.
        /// </summary>
        public const char NonValue = ' ';

        /// <summary>
        /// True only while a constructor is running Init and, when loading, restoring the saved
        /// input.
        /// </summary>
        public bool IsInIntialMode { get; private set; }

        /// <summary>
        /// Loading constructor: the stream must start with data written by Save. The GameBoard is
        /// read first because Init needs its size, and the remaining data is read after Init so it
        /// overwrites the emptied layout.
        /// </summary>
        public BoardController(InputBoard inputBoard, InputBoardParameter parameter, VirtualKeyboardEx virtualKeyboard, HorizVerticSelection horizontalVerticalSelection, BinaryReader br)
        {
            IsInIntialMode = true;

            var gameBoard = LoadGameBoard(br);
            Init(inputBoard, parameter, gameBoard, virtualKeyboard, horizontalVerticalSelection);

            LoadAfterGameBoard(br);
            IsInIntialMode = false;
        }

        public BoardController(
                    InputBoard inputBoard,
                    InputBoardParameter parameter,
                    GameBoard gameBoard,
                    VirtualKeyboardEx virtualKeyboard,
                    HorizVerticSelection horizontalVerticalSelection)
        {
            IsInIntialMode = true;

            Init(inputBoard, parameter, gameBoard, virtualKeyboard, horizontalVerticalSelection);
            
            IsInIntialMode = false;
        }

        private void Init(InputBoard inputBoard, InputBoardParameter parameter, GameBoard gameBoard, VirtualKeyboardEx virtualKeyboard, HorizVerticSelection horizontalVerticalSelection)
        {
            // The input board takes its dimensions from the game board, so the number of cells
            // written by Save and read by LoadAfterGameBoard follows the GameBoard size.
            parameter.Rows = gameBoard.Rows;
            parameter.Cols = gameBoard.Cols;

            Statistics = new Statistics();

            HorizontalVerticalSelection = horizontalVerticalSelection;
            VirtualKeyboard = virtualKeyboard;

            virtualKeyboard.OnEnterSomethingOnVirtualKeyboard += new EventHandler<VirtualKeyboardEventArgs>(HandleVirtualKeyboardEventEnteringSimpleText);
            virtualKeyboard.OnEnterSpecialKeyOnVirtualKeyboard += new EventHandler<VirtualKeyboardSpecialKeyEventArgs>(HandleVirtualKeyboardEventEnteringSpecialKey);

            // Selector buttons reuse the keyboard special-key handler, so both sources move or ask
            // for help in the active selection in the same way.
            horizontalVerticalSelection.ButtonClick += new EventHandler<VirtualKeyboardSpecialKeyEventArgs>(HandleVirtualKeyboardEventEnteringSpecialKey);
            horizontalVerticalSelection.OrientationChanged += new EventHandler<HorizontalVerticalSelectionChangedEventArgs>(HandleOrientationChanged);

            parameter.DoWhenClickOnASingleField += DoWhenClickOnASingleField;

            InputBoard = inputBoard;
            InputBoardParameter = parameter;
            GameBoard = gameBoard;

            // Subscribed here first, so this default handler runs before any handler attached
            // later from outside.
            OnClickOnSingleField += new EventHandler<ClickOnSingleFieldEventArgs>(BoardController_OnClickOnSingleField);

            // Runs last because it needs InputBoard, InputBoardParameter and GameBoard already
            // assigned.
            AnalyzeAndSetLayoutOfBoard();
        }
        #endregion

        #region Properties
        public Statistics Statistics { get; private set; }

        public InputBoard InputBoard { get; private set; }

        public InputBoardParameter InputBoardParameter { get; private set; }

        public HorizVerticSelection HorizontalVerticalSelection { get; private set; }

        public GameBoard GameBoard { get; private set; }

        public VirtualKeyboardEx VirtualKeyboard { get; private set; }

        public event EventHandler<ClickOnSingleFieldEventArgs> OnClickOnSingleField;
        public event EventHandler<OnNewToSeachWordSelectedEventArgs> OnNewSearchForWordSelected;

        #region Active selection
        public ActiveSelectionInformation HorizontalSelection { get; private set; }
        public ActiveSelectionInformation VerticalSelection { get; private set; }

        /// <summary>
        /// Points at HorizontalSelection, VerticalSelection or null; keyboard input is ignored
        /// while it is null.
        /// </summary>
        public ActiveSelectionInformation ActiveSelection { get; set; }
        #endregion


        public void RaiseOnNewSearchedForWordSelected(Word solutionWord, Orientation orientation)
        {
            if (OnNewSearchForWordSelected != null)
                OnNewSearchForWordSelected(this, new OnNewToSeachWordSelectedEventArgs(solutionWord, orientation));
        }
        #endregion

        #region Handle Events
        protected virtual void HandleVirtualKeyboardEventEnteringSimpleText(object sender, VirtualKeyboardEventArgs e)
        {
            // Only the first character of the input is used; empty input and a missing selection
            // are ignored.
            if (ActiveSelection != null)
                if (!String.IsNullOrEmpty(e.InputText))
                    ActiveSelection.SetValueOnActivePosition(e.InputText[0]);
        }

        protected virtual void HandleVirtualKeyboardEventEnteringSpecialKey(object sender, VirtualKeyboardSpecialKeyEventArgs e)
        {
            if (ActiveSelection != null)
                switch (e.SpecialKey)
                {
                    case Controls.VirtualKeyboard.SpecialKey.GoLeftOrUp: ActiveSelection.GoPrev(); break;
                    case Controls.VirtualKeyboard.SpecialKey.GoRightOrDown: ActiveSelection.GoNext(); break;
                    case Controls.VirtualKeyboard.SpecialKey.Help: ActiveSelection.HelpOnActivePosition(); break;
                    case Controls.VirtualKeyboard.SpecialKey.SynonymPlus:
                        HandleSynonymPlusButton(ActiveSelection.SolutionWord);
                        break;
                    
                }
        }

        /// <summary>
        /// The base behaviour only counts the save in Statistics; overrides can add more.
        /// </summary>
        protected virtual void HandleSynonymPlusButton(Word solutionWord)
        {
            Statistics.CountWordsSaved += 1; 
        }

        /// <summary>
        /// check if the drawn field is correct!. If the user win the game,
        /// then set 'WonGame' property to 'True'.
        /// </summary>
        public bool TestIfGameWon()
        {
            // Only fields that belong to at least one word are compared, case-insensitively via
            // ToUpper. For example, a typed 'a' matches a solution 'A', while an unfilled field
            // still holding NonValue does not match a letter.
            bool foundError = false;

            GameBoard.DoForEachFieldWhere(
                f =>
                {
                    char val = f.Representing(InputBoard).SetTextValue;
                    if (val.ToString().ToUpper() != f.Value.ToString().ToUpper())
                    {
                        foundError = true;
                    }
                },
                f => { return f.WordsOfField.Count > 0; });

            if (!foundError)
            {
                // Setting WonGame raises OnWinGame, and EndTime folds the running time into
                // PlayTime.
                WonGame = true;
                EndTime();
            }
            return !foundError;
        }

        public event EventHandler OnWinGame;

        private bool wonGame;

        public bool WonGame
        {
            get { return wonGame; }
            // OnWinGame fires every time true is assigned, even if the game was already won;
            // assigning false raises nothing.
            set
            {
                wonGame = value;
                if (wonGame && OnWinGame != null)
                    OnWinGame(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Accumulated play time of finished stopwatch runs; restored from the saved ticks when
        /// loading.
        /// </summary>
        public TimeSpan PlayTime { get; private set; }
        Stopwatch stopwatch;

        public void StartTime()
        {
            // A new stopwatch replaces any running one; the time of a replaced, unstopped run is
            // not added to PlayTime.
            stopwatch = new Stopwatch();
            stopwatch.Start();
        }

        public void EndTime()
        {
            if (stopwatch != null)
            {
                stopwatch.Stop();
                // Example: 5 min loaded plus 2 min elapsed gives a PlayTime of 7 min. The
                // stopwatch is then cleared, so a second EndTime call adds nothing.
                PlayTime = PlayTime.Add(stopwatch.Elapsed);
                stopwatch = null;
            }
        }

        /// <summary>
        /// Includes the running stopwatch without stopping it, which lets Save persist the time of
        /// an ongoing game.
        /// </summary>
        public TimeSpan CurrentPlayTime()
        {
            if (stopwatch != null)
            {
                return PlayTime.Add(stopwatch.Elapsed);
            }
            else
                return PlayTime;
        }

        protected virtual void DoWhenClickOnASingleField(int row, int col)
        {
            // Both selections are cleared first, so an orientation with no word at this cell ends
            // up null.
            ActiveSelection = null;
            HorizontalSelection = VerticalSelection = null;

            SelectWordsOnPos(row, col);

            var args = new ClickOnSingleFieldEventArgs(row, col);

            args.WordsInRowAndCol = GameBoard[row, col].WordsOfField;

            var dict = new Dictionary<Word, Orientation>();
            var f = GameBoard[row, col];
            foreach (var word in args.WordsInRowAndCol)
            {
                // A word counts as vertical when the clicked field has a neighbour above or below
                // in that word. Otherwise it is treated as horizontal, including a one-letter
                // word.
                if (f.IsFieldDown(word, GameBoard) || f.IsFieldUp(word, GameBoard))
                {
                    dict.Add(word, Orientation.Vertical);
                }
                else
                {
                    dict.Add(word, Orientation.Horizontal);
                }
            }
            args.WordOrientation = dict;

            // If two words share an orientation, the one enumerated later overwrites the earlier
            // selection.
            foreach (var kvp in dict)
            {
                switch (kvp.Value)
                {
                    case Orientation.Horizontal:
                        {
                            var s = new ActiveSelectionInformation(this, GameBoard, InputBoardParameter, kvp.Value);
                            s.FieldsOfSelection = kvp.Key.AllFieldsOfWord(InputBoard, GameBoard).ToArray();
                            s.SolutionWord = kvp.Key;
                            HorizontalSelection = s;
                            break;
                        }
                    case Orientation.Vertical:
                        {
                            var s = new ActiveSelectionInformation(this, GameBoard, InputBoardParameter, kvp.Value);
                            s.FieldsOfSelection = kvp.Key.AllFieldsOfWord(InputBoard, GameBoard).ToArray();
                            s.SolutionWord = kvp.Key;
                            VerticalSelection = s;
                            break;
                        }
                }
            }

            // Raised after both selections are built, so handlers such as
            // BoardController_OnClickOnSingleField can activate them.
            if (OnClickOnSingleField != null)
                OnClickOnSingleField(this, args);
        }

        protected virtual void BoardController_OnClickOnSingleField(object sender, ClickOnSingleFieldEventArgs e)
        {
            if (e.WordsInRowAndCol.Count > 0)
            {
                var wordOrientation = HorizontalOrFirst(e.WordOrientation);
                // The second argument tells the selector whether only one word runs through the
                // cell.
                HorizontalVerticalSelection.SetActiveOrientation(wordOrientation.Value, e.WordsInRowAndCol.Count == 1);

                ActivateSelectionForOrientation(wordOrientation.Value);
            }
        }

        /// <summary>
        /// Prefers a horizontal entry and otherwise returns the first entry. First throws on an
        /// empty dictionary, so callers must pass at least one entry, as the Count check in the
        /// click handler ensures.
        /// </summary>
        private KeyValuePair<Word, Orientation> HorizontalOrFirst(Dictionary<Word, Orientation> dict)
        {
            foreach (var kvp in dict)
            {
                switch (kvp.Value)
                {
                    case Orientation.Horizontal:
                        return kvp;
                }
            }
            return dict.First();
        }

        protected virtual void ActivateSelectionForOrientation(Orientation orientation)
        {
            ActiveSelection = null;

            switch (orientation)
            {
                case Orientation.Horizontal: ActiveSelection = HorizontalSelection; break;
                case Orientation.Vertical: ActiveSelection = VerticalSelection; break;
            }

            if (ActiveSelection != null)
            {
                ActiveSelection.ActivateFirstEmptyPosition();
                RaiseOnNewSearchedForWordSelected(ActiveSelection.SolutionWord, orientation);
            }

            // Re-evaluated on every activation, including when no selection is active, in which
            // case saving is disabled.
            HorizontalVerticalSelection.SaveWordEnabled = DetermineSaveWordIsEnabled();
        }

        public virtual bool DetermineSaveWordIsEnabled()
        {
            return ActiveSelection != null && ActiveSelection.WordIsValid();
        }

        protected virtual void HandleOrientationChanged(object sender, HorizontalVerticalSelectionChangedEventArgs e)
        {
            ActivateSelectionForOrientation(e.SelectedOrientation);
        }
        #endregion

        #region Selection of words/fields

        public void SelectWordsOnPos(int row, int col)
        {
            // Clears highlighting on the whole input board before marking the fields of each word
            // through the cell; a cell without words ends with nothing selected.
            DeselectAll();

            foreach (var fieldWord in GameBoard[row, col].WordsOfField)
            {
                var fieldsOfWord = fieldWord.AllFieldsOfWord(GameBoard);
                fieldsOfWord.DoForEach(f => { f.Representing(InputBoard).IsSelected = true; });
            }
        }

        public void DeselectAll()
        {
            InputBoard.DoForEachField(f => { f.IsSelected = false; });
        }

        public void DeselectInputForAllActive()
        {
            if (VerticalSelection != null)
                VerticalSelection.FieldsOfSelection.DoForEach(sf => { sf.IsInputSelected = false; });

            if (HorizontalSelection != null)
                HorizontalSelection.FieldsOfSelection.DoForEach(sf => { sf.IsInputSelected = false; });
        }
        #endregion

        public void AnalyzeAndSetLayoutOfBoard()
        {
            // Recreates the input fields from the parameter, whose Rows and Cols Init set from the
            // game board.
            InputBoard.CreateAndFillBoard(InputBoardParameter);

            InputBoard.PlayBoard.Do(
                (row, col, item) =>
                {
                    // All fields start disabled; only fields that belong to a solution word are
                    // re-enabled below.
                    item.FieldIsDisabled = true;
                });

            var solutionWords = GameBoard.WordsInField();

            var willFreeBorder = true;
            foreach (var solutionWord in solutionWords)
            {
                var allFields = solutionWord.AllFieldsOfWord(GameBoard);
                foreach (var solutionField in allFields)
                {
                    {
                        solutionField.Representing(InputBoard).FieldIsDisabled = false;
                        solutionField.Representing(InputBoard).SetTextValue = solutionField.Value;

                        // The else-if chain opens at most one border pair per field and word,
                        // checking up, then down, left and right. The border between the field and
                        // that neighbour is opened on both sides.
                        if (solutionField.IsFieldUp(solutionWord, GameBoard))
                        {
                            solutionField.Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Top);
                            solutionField.FieldUp(GameBoard).Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Down);
                        }
                        else if (solutionField.IsFieldDown(solutionWord, GameBoard))
                        {
                            solutionField.Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Down);
                            solutionField.FieldDown(GameBoard).Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Top);
                        }
                        else if (solutionField.IsFieldLeft(solutionWord, GameBoard))
                        {
                            solutionField.Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Left);
                            solutionField.FieldLeft(GameBoard).Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Right);
                        }
                        else if (solutionField.IsFieldRight(solutionWord, GameBoard))
                        {
                            solutionField.Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Right);
                            solutionField.FieldRight(GameBoard).Representing(InputBoard).SetBorder(willFreeBorder, SingleField.BorderOpenDirection.Left);
                        }
                    }
                }
            }

            // Every enabled field is reset to NonValue, replacing the solution letter set above,
            // so the player starts with empty cells.
            InputBoard.PlayBoard.Do(
                (row, col, item) =>
                {
                    if (!item.FieldIsDisabled)
                        item.SetTextValue = NonValue;
                });
        }

        /// <summary>
        /// Writes, in this order: the game board, the version, one char per input field in
        /// PlayBoard.Do order, play time ticks including a running stopwatch, board number, board
        /// size, language and statistics. LoadAfterGameBoard must read in the same order.
        /// </summary>
        public void Save(BinaryWriter br)
        {
            GameBoard.Save(br);
            br.Write(BoardControllerVersion);
            InputBoard.PlayBoard.Do((row, col, field) => { br.Write(field.SetTextValue); });
            br.Write(CurrentPlayTime().Ticks);
            br.Write(GameBoard.tmp_BoardNumber);
            br.Write(GameBoard.tmp_BoardSize);
            br.Write(GameBoard.tmp_Language);
            Statistics.Save(br);
        }

        private GameBoard LoadGameBoard(BinaryReader br)
        {
            return GameBoard.Load(br);
        }

        private void LoadAfterGameBoard(BinaryReader br)
        {
            // The version is read to keep the stream aligned with the layout written by Save.
            var version = br.ReadInt32();
            // Overwrites the NonValue characters set by the layout with the saved input, one char
            // per field, in the same order as Save.
            InputBoard.PlayBoard.Do((row, col, field) => { field.SetTextValue = br.ReadChar(); });
            // Restores only the accumulated time; no stopwatch runs until StartTime is called.
            PlayTime = new TimeSpan(br.ReadInt64());
            GameBoard.tmp_BoardNumber = br.ReadInt32();
            GameBoard.tmp_BoardSize = br.ReadInt32();
            GameBoard.tmp_Language = br.ReadString();
            Statistics.Load(br);
        }
    }
}
