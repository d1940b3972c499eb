/*
 * Tracks typing into one selected word of a game board: the word's fields, its solution and a
 * cursor index that moves over them. Keystrokes go through SetValueOnActivePosition, which
 * compares the key with the solution letter, writes a field, updates statistics on the
 * BoardController and may advance the cursor. GoNext, GoPrev and ActivateFirstEmptyPosition move
 * the cursor, and each move ends in ActivateInputPosition, which makes this object the
 * controller's active selection. FieldsOfSelection and SolutionWord must be assigned before any of
 * these methods are called.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Effects;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class ActiveSelectionInformation
    {
        
        public Orientation Orientation { get; private set; }
        private GameBoard GameBoard { get; set; }
        private InputBoardParameter Parameter { get; set; }
        private BoardController BoardController { get; set; }
        

        public ActiveSelectionInformation(BoardController controller, GameBoard gameBoard, InputBoardParameter parameter, Orientation orientation)
        {
            Parameter = parameter;
            this.GameBoard = gameBoard;
            this.Orientation = orientation;
            this.BoardController = controller;
        }

        public bool WordIsValid()
        {
            // Joins the characters now in the fields and compares them, uppercased, with the
            // solution. An accented solution letter only matches a field holding that same
            // accented letter, which the correct-input path writes.
            return SolutionWord.Value.ToUpper() == new string(FieldsOfSelection.Select(f => f.SetTextValue).ToArray()).ToUpper();
        }

        /// <summary>
        /// Case-insensitive match that also lets a plain A, E, I, O or U stand for the same vowel
        /// with an acute, grave or circumflex accent in the solution. The reverse, an accented
        /// input for a plain solution letter, does not match. For example, input 'e' against
        /// solution 'È' gives true.
        /// </summary>
        private static bool EqualsInput(char input, char correctValue)
        {
            char lInput = char.ToUpper(input);
            char lValue = char.ToUpper(correctValue);
            if (lInput == lValue)
            {
                return true;
            }
            else
            {
                return
                    (lInput == 'A' && (lValue == 'Á' || lValue == 'À' || lValue == 'Â')) ||
                    (lInput == 'I' && (lValue == 'Í' || lValue == 'Ì' || lValue == 'Î')) ||
                    (lInput == 'O' && (lValue == 'Ó' || lValue == 'Ò' || lValue == 'Ô')) ||
                    (lInput == 'E' && (lValue == 'É' || lValue == 'È' || lValue == 'Ê')) ||
                    (lInput == 'U' && (lValue == 'Ú' || lValue == 'Ù' || lValue == 'Û'));
            }
        }

        public SingleField[] FieldsOfSelection { get; set; }
        public Word SolutionWord { get; set; }

        /// <summary>
        /// Cursor into both FieldsOfSelection and SolutionWord.Value, so the solution is expected
        /// to be at least as long as the field array.
        /// </summary>
        private int inputPosition = 0;

        public void ResetActiveInputPosition()
        {
            inputPosition = 0;
            ActivateInputPosition();
        }

        /// <summary>
        /// Once the game is won, input is ignored entirely, and statistics are only counted outside
        /// initial mode. A correct letter is stored as the solution's own character, which keeps
        /// its case and accent. A wrong letter is stored only when
        /// WriteValueEvenIfInputIsNotCorrect is set, and is recased to match the solution letter.
        /// The cursor advances after a write only when GoFurtherAfterCorrectOrIncorrectInput is
        /// set.
        /// </summary>
        public void SetValueOnActivePosition(char val)
        {
            if (!BoardController.WonGame)
            {

                if (!BoardController.IsInIntialMode)
                {
                    BoardController.Statistics.CountAllCharEntries++;
                }
                if (EqualsInput(val, SolutionWord.Value[inputPosition]))
                {
                    FieldsOfSelection[inputPosition].SetTextValue = SolutionWord.Value[inputPosition];
                    if (Parameter.GoFurtherAfterCorrectOrIncorrectInput)
                        GoNext();
                }
                else
                {
                    if (!BoardController.IsInIntialMode)
                    {
                        BoardController.Statistics.CountFalseEntries++;
                    }
                    if (Parameter.WriteValueEvenIfInputIsNotCorrect)
                    {
                        if (Char.IsUpper(SolutionWord.Value[inputPosition]))
                        {
                            FieldsOfSelection[inputPosition].SetTextValue = Char.ToUpper(val);
                        }
                        else
                        {
                            FieldsOfSelection[inputPosition].SetTextValue = Char.ToLower(val);
                        }
                       
                        if (Parameter.GoFurtherAfterCorrectOrIncorrectInput)
                            GoNext();
                    }
                }

                // Runs after every accepted keystroke, correct or not, so the save-word state and
                // the win check both see the field just written.
                BoardController.HorizontalVerticalSelection.SaveWordEnabled = BoardController.DetermineSaveWordIsEnabled();
                BoardController.TestIfGameWon();
            }
        }


        /// <summary>
        /// Returns false and changes nothing when the active field already holds the right letter,
        /// compared case-insensitively. Otherwise it writes the solution letter through the normal
        /// input path, which also counts it as an entry, and records one help use.
        /// </summary>
        public bool HelpOnActivePosition()
        {
            if (FieldsOfSelection[inputPosition].SetTextValue != BoardController.NonValue && FieldsOfSelection[inputPosition].SetTextValue.ToString().ToUpper() == SolutionWord.Value[inputPosition].ToString().ToUpper())
            {
                return false;
            }
            SetValueOnActivePosition(SolutionWord.Value[inputPosition]);
            BoardController.Statistics.CountHelpNeeded++;
            return true;
        }

        public void ActivateFirstEmptyPosition()
        {
            SingleField firstEmptyField;
            int pos;
            ActivateFirstEmptyPosition(out firstEmptyField,out pos);
        }
        /// <summary>
        /// Scans from startPosition to the end without wrapping and moves the cursor to the first
        /// field holding NonValue. When none is found, field is null and pos is 0. The cursor then
        /// goes back to 0 only if resetWhenNotFound is true; otherwise it stays where it was.
        /// </summary>
        public void ActivateFirstEmptyPosition(out SingleField firstEmptyField, out int pos, bool resetWhenNotFound = true, int startPosition = 0)
        {
            pos = 0;
            firstEmptyField = null;

            bool activated = false;
            for (int i = startPosition; i < FieldsOfSelection.Length; i++)
            {
                if (FieldsOfSelection[i].SetTextValue == BoardController.NonValue)
                {
                    firstEmptyField = FieldsOfSelection[i];
                    inputPosition = i;
                    pos = i;
                    ActivateInputPosition();
                    activated = true;
                    break;
                }

            }
            if (!activated)
            {
                if (resetWhenNotFound)
                {
                    inputPosition = 0;
                    ActivateInputPosition();
                }
            }
        }

        public void ActivateInputPosition()
        {
            
            // DeselectInputForAllActive runs before the new field is marked, so it cannot undo
            // that mark.
            BoardController.DeselectInputForAllActive();
            FieldsOfSelection[inputPosition].IsInputSelected = true;
            BoardController.ActiveSelection = this;
        }

        /// <summary>
        /// With IntelligentGoNext on and a filled active field, the cursor jumps to the next empty
        /// field after it; the scan starts at the current field, which is filled. If there is none,
        /// or the option is off, the cursor steps one field forward and wraps from the last field
        /// to 0. For example, with 5 fields, cursor 4 and the option off, the cursor becomes 0.
        /// </summary>
        public void GoNext()
        {
            bool goToNextPosition = true;
            if (Parameter.IntelligentGoNext && FieldsOfSelection[inputPosition].SetTextValue != BoardController.NonValue)
            {
                SingleField field;
                int pos;

                ActivateFirstEmptyPosition(out field, out pos, false, inputPosition);
                
                if (field != null)
                {
                    goToNextPosition = false;
                }
            }
            if (goToNextPosition)
            {
                if (inputPosition < FieldsOfSelection.Length - 1)
                {
                    inputPosition++;
                }
                else
                {
                    inputPosition = 0;
                }
                ActivateInputPosition();
            }
        }

        /// <summary>
        /// Steps back one field, wrapping from 0 to the last field.
        /// </summary>
        public void GoPrev()
        {
            if (inputPosition > 0)
            {
                inputPosition--;
            }
            else
            {
                inputPosition = FieldsOfSelection.Length - 1;
            }
            ActivateInputPosition();
        }
    }
}
