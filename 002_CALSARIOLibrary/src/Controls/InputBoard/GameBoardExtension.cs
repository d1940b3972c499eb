/*
 * Extension helpers for moving around a GameBoard grid by Row and Col, for testing whether a
 * neighbouring field belongs to a Word, and for visiting every field. Neighbour lookups return
 * null past an edge. ContainsWord treats null as false, so the Word-based IsField* overloads
 * return false at the border instead of throwing. The InputBoard helpers match a GameBoard Field
 * to the PlayBoard SingleField at the same row and column, so both boards need the same
 * dimensions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace CALSARIO.Library.Controls.InputBoard
{
    public static class GameBoardExtension
    {
        public static Field FieldUp(this Field f, GameBoard gameBoard)
        {
            // Row 0 is the top edge. For example, Row 3, Col 2 yields gameBoard[2,2], and Row 0
            // yields null.
            if (f.Row > 0)
            {
                return gameBoard[f.Row - 1, f.Col];
            }
            else
            {
                return null;
            }
            
        }

        public static Boolean HasFieldUp(this Field f, GameBoard gameBoard)
        {
            return FieldUp(f, gameBoard) != null;
        }

        public static Boolean IsFieldUp(this Field f, Field fieldUp, GameBoard gameBoard)
        {
            // At the top edge FieldUp is null, so passing null as fieldUp returns true there.
            return FieldUp(f, gameBoard) == fieldUp;
        }

        public static Boolean IsFieldUp(this Field f, Word w, GameBoard gameBoard)
        {
            // A null returned at the edge flows into ContainsWord, which returns false.
            return FieldUp(f, gameBoard).ContainsWord(w);
        }



        public static Field FieldDown(this Field f, GameBoard gameBoard)
        {
            // The last valid row is Rows - 1. With Rows = 10, Row 8 yields [9,Col] and Row 9
            // yields null.
            if (f.Row < gameBoard.Rows - 1)
            {
                return gameBoard[f.Row + 1, f.Col];
            }
            else
            {
                return null;
            }
            
        }

        public static Boolean HasFieldDown(this Field f, GameBoard gameBoard)
        {
            return FieldDown(f, gameBoard) != null;
        }

        public static Boolean IsFieldDown(this Field f, Field fieldDown, GameBoard gameBoard)
        {
            return FieldDown(f, gameBoard) == fieldDown;
        }

        public static Boolean IsFieldDown(this Field f, Word w, GameBoard gameBoard)
        {
            return FieldDown(f, gameBoard).ContainsWord(w);
        }



        public static Field FieldLeft(this Field f, GameBoard gameBoard)
        {
            // Col 0 is the left edge, so no left neighbour exists there.
            if (f.Col > 0)
            {
                return gameBoard[f.Row, f.Col - 1];
            }
            else
            {
                return null;
            }
        }

        public static Boolean HasFieldLeft(this Field f, GameBoard gameBoard)
        {
            return FieldLeft(f, gameBoard) != null;
        }

        public static Boolean IsFieldLeft(this Field f, Field fieldLeft, GameBoard gameBoard)
        {
            return FieldLeft(f, gameBoard) == fieldLeft;
        }

        public static Boolean IsFieldLeft(this Field f, Word w, GameBoard gameBoard)
        {
            return FieldLeft(f, gameBoard).ContainsWord(w);
        }



        public static Field FieldRight(this Field f, GameBoard gameBoard)
        {
            // The last valid column is Cols - 1. With Cols = 8, Col 7 yields null.
            if (f.Col < gameBoard.Cols - 1)
            {
                return gameBoard[f.Row, f.Col + 1];
            }
            else
            {
                return null;
            }
        }

        public static Boolean HasFieldRight(this Field f, GameBoard gameBoard)
        {
            return FieldRight(f, gameBoard) != null;
        }

        public static Boolean IsFieldRight(this Field f, Field fieldRight, GameBoard gameBoard)
        {
            return FieldRight(f, gameBoard) == fieldRight;
        }

        public static Boolean IsFieldRight(this Field f, Word w, GameBoard gameBoard)
        {
            return FieldRight(f, gameBoard).ContainsWord(w);
        }



        /// <summary>
        /// A null field is reported as not containing the word. Any other field is checked against
        /// its WordsOfField collection.
        /// </summary>
        public static Boolean ContainsWord(this Field f, Word w)
        {
            if (f == null)
            {
                return false;
            }
            return f.WordsOfField.Contains(w);
        }



        /// <summary>
        /// Visits row by row from [0,0] to [Rows-1,Cols-1] and calls the action once for each
        /// field.
        /// </summary>
        public static void DoForEachField(this GameBoard board, Action<Field> action)
        {
            for (var i = 0; i < board.Rows; i++)
            {
                for (var j = 0; j < board.Cols; j++)
                {
                    action.Invoke(board[i, j]);
                }
            }
        }

        /// <summary>
        /// The predicate runs for each field, and the action runs only on fields where the
        /// predicate returned true. Row-major order is kept.
        /// </summary>
        public static void DoForEachFieldWhere(this GameBoard board, Action<Field> action, Func<Field,Boolean> where)
        {
            for (var i = 0; i < board.Rows; i++)
            {
                for (var j = 0; j < board.Cols; j++)
                {
                    if (where.Invoke(board[i, j]))
                    {
                        action.Invoke(board[i, j]);
                    }
                    
                }
            }
        }



        /// <summary>
        /// Bounds come from BoardParameter while the cells come from PlayBoard, so PlayBoard has to
        /// cover at least BoardParameter.Rows × Cols.
        /// </summary>
        public static void DoForEachField(this InputBoard board, Action<SingleField> singleField)
        {
            for (var i = 0; i < board.BoardParameter.Rows; i++)
            {
                for (var j = 0; j < board.BoardParameter.Cols; j++)
                {
                    singleField.Invoke(board.PlayBoard[i, j]);
                }
            }
        }

        /// <summary>
        /// Uses the SingleField's Row and Col as an index into the GameBoard.
        /// </summary>
        public static Field Representing(this SingleField field, GameBoard gameBoard)
        {
            return gameBoard[field.Row, field.Col];
        }

        /// <summary>
        /// Alle Felder auf die sich dieses Word bezieht und die GameBoard-Felder
        /// evaluieren und findet alle FieldIndizes die mit der Kombination aus Row && Col 
        /// korrespondieren
        /// </summary>
        public static List<Field> AllFieldsOfWord(this Word w, GameBoard gameBoard)
        {
            // Scans all Rows × Cols fields, so the list is in row-major order. It is empty when no
            // field lists the word.
            List<Field> fieldList = new List<Field>();

            for (var i = 0; i < gameBoard.Rows; i++)
            {
                for (var j = 0; j < gameBoard.Cols; j++)
                {
                    if (gameBoard[i, j].WordsOfField.Contains(w))
                    {
                        fieldList.Add(gameBoard[i, j]);
                    }
                }
            }

            return fieldList;
        }
        public static List<SingleField> AllFieldsOfWord(this Word w,  InputBoard board, GameBoard gameBoard)
        {
            List<SingleField> fieldList = new List<SingleField>();

            // The Do callback supplies row, col and the GameBoard field. The SingleField at the
            // same position is collected whenever that field holds the word.
            gameBoard.Board.Do(
                (row, col, field) => 
                {
                    if (field.ContainsWord(w))
                    {
                        fieldList.Add(board.PlayBoard[row, col]);
                    }
                });

            return fieldList;
        }

        /// <summary>
        /// Runs the action for each item in the enumeration order of the source.
        /// </summary>
        public static void DoForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            foreach (var item in enumerable)
            {
                action.Invoke(item);
            }
        }

        /// <summary>
        /// The reverse of the SingleField Representing helper: it indexes PlayBoard by the Field's
        /// Row and Col.
        /// </summary>
        public static SingleField Representing(this Field f, InputBoard board)
        {
            return board.PlayBoard[f.Row, f.Col];
        }
    }
}
