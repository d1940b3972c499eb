using System.Collections.Generic;

namespace CALSARIO.Library.Controls.InputBoard
{
    /// <summary>
    /// Ein Feld des Spielbretts: Zeile, Spalte, Buchstabe ('\0' = leer) und die Wörter, die durch das Feld gehen.
    /// </summary>
    public class Field
    {
        public Field(int row, int col)
        {
            Row = row;
            Col = col;
            WordsOfField = new List<Word>();
        }

        public Field(Field field)
            : this(field.Row, field.Col)
        {
            Value = field.Value;
            WordsOfField.AddRange(field.WordsOfField);
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public char Value { get; set; }
        public List<Word> WordsOfField { get; private set; }
    }
}
