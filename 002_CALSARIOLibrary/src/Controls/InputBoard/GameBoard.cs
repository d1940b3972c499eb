/*
 * Holds a rectangular grid of Field cells into which words are written along rows or columns, and
 * reads and writes that grid in a binary format. Each cell keeps one character and the list of
 * Word objects that cover it, so a cell where two words cross lists both. Save numbers each word
 * the first time it is met in a row-major walk and writes each word once with its synonyms and
 * translations. It then writes every cell with its character and the numbers of its words. Load
 * reads the same layout back and rebuilds shared Word references through a number-to-word
 * dictionary. DoForEachField is the common row-major walk used by the queries and by the
 * numbering.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace CALSARIO.Library.Controls.InputBoard
{
    public class GameBoard
    {
        /// <summary>
        /// Written as the first value of every saved board.
        /// </summary>
        public const int GameBoardFileFormatVersion = 1;
        public int tmp_BoardSize;
        public int tmp_BoardNumber;
        public string tmp_Language;
        public readonly int Rows;
        public readonly int Cols;
        /// <summary>
        /// Indexed [row, col]. The setter is private, so the array is not replaced from outside,
        /// but its fields are changed through the indexer and the Add methods.
        /// </summary>
        public Field[,] Board
        {
            get;
            private set;
        }

        /// <summary>
        /// Gives every cell a new Field carrying its row and column, so no cell is null after
        /// construction.
        /// </summary>
        public GameBoard(int rows, int cols)
        {
            this.Rows = rows;
            this.Cols = cols;
            this.Board = new Field[rows, cols];
            for (int i = 0; i < this.Board.GetLength(0); i++)
            {
                for (int y = 0; y < this.Board.GetLength(1); y++)
                {
                    this.Board[i, y] = new Field(i, y);
                }
            }
        }

        public GameBoard(GameBoard gameBoard)
            : this(gameBoard.Rows, gameBoard.Cols)
        {
            for (int i = 0; i < gameBoard.Board.GetLength(0); i++)
            {
                for (int y = 0; y < gameBoard.Board.GetLength(1); y++)
                {
                    this.Board[i, y] = new Field(gameBoard.Board[i, y]);
                }
            }
        }

        /// <summary>
        /// Returns the Field itself, so changes to it affect the board. Indexes outside the grid
        /// throw IndexOutOfRangeException.
        /// </summary>
        public Field this[int row, int col]
        {
            get
            {
                return this.Board[row, col];
            }
        }

        /// <summary>
        /// Characters of one row from left to right; empty cells give '\0'.
        /// </summary>
        public char[] CharsInRows(int row)
        {
            char[] result = new char[Board.GetLength(1)];
            for (int j = 0; j < Board.GetLength(1); j++)
                result[j] = Board[row, j].Value;
            return result;
        }

        public char[] CharsInCol(int col)
        {
            char[] result = new char[Board.GetLength(0)];
            for (int j = 0; j < Board.GetLength(0); j++)
                result[j] = Board[j, col].Value;
            return result;
        }

        /// <summary>
        /// Writes w.Value rightwards from startPos and adds w to each covered cell's word list. The
        /// caller must keep startPos + w.Value.Length within Cols, or the array access throws
        /// partway after earlier cells were already changed. A crossing word overwrites the shared
        /// cell's character, and both words remain in its list.
        /// </summary>
        public void AddWordInRow(int row, Word w, int startPos)
        {
            for (int i = 0; i < w.Value.Length; i++)
            {
                Board[row, startPos + i].Value = w.Value[i];
                Board[row, startPos + i].WordsOfField.Add(w);
            }
        }

        /// <summary>
        /// Column counterpart of AddWordInRow: writes downward from row startPos under the same
        /// bounds rule.
        /// </summary>
        public void AddWordInCol(int col, Word w, int startPos)
        {
            for (int i = 0; i < w.Value.Length; i++)
            {
                Board[startPos + i, col].Value = w.Value[i];
                Board[startPos + i, col].WordsOfField.Add(w);
            }
        }

        /// <summary>
        /// Draws the grid as text between separator lines of 2 × Cols + 1 dashes. With 3 columns
        /// each row reads like |A| |C| under a line of 7 dashes, with empty cells shown as spaces.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Environment.NewLine);
            sb.Append(new string('-', (this.Board.GetLength(1) * 2) + 1));
            sb.Append(Environment.NewLine);
            for (int i = 0; i < this.Board.GetLength(0); i++)
            {
                sb.Append("|");
                for (int y = 0; y < this.Board.GetLength(1); y++)
                {
                    sb.Append(this.Board[i, y].Value == default(char) ? ' ' : this.Board[i, y].Value);
                    sb.Append("|");
                }
                sb.Append(Environment.NewLine);
                sb.Append(new string('-', (this.Board.GetLength(1) * 2) + 1));
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Calls action once per cell, row by row and left to right, passing the row, the column
        /// and the Field.
        /// </summary>
        public void DoForEachField(Action<int, int, Field> action)
        {
            for (int i = 0; i < this.Board.GetLength(0); i++)
            {
                for (int y = 0; y < this.Board.GetLength(1); y++)
                {
                    action(i, y, this.Board[i, y]);
                }
            }
        }

        /// <summary>
        /// Collects each word once, in the order it is first met by the row-major walk;
        /// List.Contains makes the cost grow with the square of the word count.
        /// </summary>
        public List<Word> WordsInField()
        {
            List<Word> r = new List<Word>();
            DoForEachField((row, col, field) =>
            {
                if (field.WordsOfField.Count > 0)
                {
                    foreach (Word w in field.WordsOfField)
                    {
                        if (!r.Contains(w))
                        {
                            r.Add(w);
                        }
                    }
                }
            });
            return r;
        }

        /// <summary>
        /// Numbers words from 0 in the order first met. A word covering several cells keeps the
        /// number from its first cell, so Save can refer to it by that number from every cell.
        /// </summary>
        private Dictionary<Word, int> CreateWordToNumber()
        {
            int count = 0;
            Dictionary<Word, int> dic = new Dictionary<Word, int>();
            DoForEachField((row, col, field) =>
            {
                foreach (Word w in field.WordsOfField)
                {
                    if (!(dic.ContainsKey(w)))
                    {
                        dic.Add(w, count++);
                    }
                }
            });
            return dic;
        }

        /// <summary>
        /// Writes the string, the language as Int32, and an attribute flag followed by a count and
        /// the strings. When repeat is true, it also writes a flag and count followed by each
        /// synonym, then the same for translations. Those nested words are written with repeat
        /// false, so their own synonyms and translations are not stored and the recursion stops at
        /// one level.
        /// </summary>
        private void SaveWord(BinaryWriter br, Word w, bool repeat = true)
        {
            br.Write(w.Value);
            br.Write((Int32)w.LanguageInformation);
            if (w.Attributes != null && w.Attributes.Length > 0)
            {
                br.Write(true);
                br.Write(w.Attributes.Length);
                foreach (string s in w.Attributes)
                {
                    br.Write(s);
                }
            }
            else
            {
                br.Write(false);
            }
            if (repeat)
            {
                if (w.CountSynonyms > 0)
                {
                    br.Write(true);
                    br.Write(w.CountSynonyms);
                    foreach (Word wSynon in w.SynonymsOfWord())
                    {
                        SaveWord(br, wSynon, false);
                    }
                }
                else
                {
                    br.Write(false);
                }
                if (w.CountTranslations > 0)
                {
                    br.Write(true);
                    br.Write(w.CountTranslations);
                    foreach (Word wTrlnt in w.TranslationsOfWord())
                    {
                        SaveWord(br, wTrlnt, false);
                    }
                }
                else
                {
                    br.Write(false);
                }
            }
        }

        /// <summary>
        /// Disposing the BinaryWriter also closes the stream. Strings and chars are written in
        /// UTF-16, which Load(Stream) matches.
        /// </summary>
        public void Save(Stream stream)
        {
            using (BinaryWriter br = new BinaryWriter(stream, Encoding.Unicode))
            {
                this.Save(br);
            }
        }

        /// <summary>
        /// Layout: version, Rows, Cols, the word count, then each word number followed by its word.
        /// Then comes one bool per cell in row-major order; true is followed by the character, the
        /// count of its words and their numbers. A cell whose character is '\0' is written as a
        /// lone false, so any words in its list are not stored.
        /// </summary>
        public void Save(BinaryWriter br)
        {
            Dictionary<Word, int> dic = CreateWordToNumber();
            br.Write(GameBoardFileFormatVersion);
            br.Write(Rows);
            br.Write(Cols);
            br.Write(dic.Count);
            foreach (KeyValuePair<Word, int> kvp in dic)
            {
                br.Write(kvp.Value);
                SaveWord(br, kvp.Key);
            }
            for (int row = 0; row < this.Board.GetLength(0); row++)
            {
                for (int col = 0; col < this.Board.GetLength(1); col++)
                {
                    if (this.Board[row, col].Value == default(char))
                    {
                        br.Write(false);
                    }
                    else
                    {
                        br.Write(true);
                        br.Write(this.Board[row, col].Value);
                        br.Write(this.Board[row, col].WordsOfField.Count);
                        foreach (Word w in this.Board[row, col].WordsOfField)
                        {
                            br.Write(dic[w]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the layout SaveWord writes, in the same order; the repeat flag must match the one
        /// used when writing, or the stream falls out of step. Words read as synonyms or
        /// translations come back with no synonyms or translations of their own.
        /// </summary>
        private static Word LoadWord(BinaryReader br, bool repeat = true)
        {
            string value = br.ReadString();
            
            Language l = (Language)(br.ReadInt32());

            Word w = new Word(value, null);
            w.LanguageInformation = l;

            if (br.ReadBoolean())
            {
                int countAttributes = br.ReadInt32();
                string[] attributes = new string[countAttributes];
                for (int i = 0; i < attributes.Length; i++)
                {
                    attributes[i] = br.ReadString();
                }
                w.Attributes = attributes;
            }
            if (repeat)
            {
                if (br.ReadBoolean())
                {
                    int countSynons = br.ReadInt32();
                    Word[] wordsSynon = new Word[countSynons];
                    for (int i = 0; i < countSynons; i++)
                    {
                        wordsSynon[i] = LoadWord(br, false);
                    }
                    w.AddSynonym(wordsSynon);
                }
                if (br.ReadBoolean())
                {
                    int countTrlnts = br.ReadInt32();
                    Word[] wordsTrlnt = new Word[countTrlnts];
                    for (int i = 0; i < countTrlnts; i++)
                    {
                        wordsTrlnt[i] = LoadWord(br, false);
                    }
                    w.AddTranslation(wordsTrlnt);
                }
            }
            return w;
        }

        public static GameBoard Load(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return Load(fs);
            }
        }

        /// <summary>
        /// Disposing the reader closes the stream; Encoding.Unicode matches the encoding used by
        /// Save(Stream).
        /// </summary>
        public static GameBoard Load(Stream stream)
        {
            using (BinaryReader br = new BinaryReader(stream, Encoding.Unicode))
            {
                return GameBoard.Load(br);
            }
        }

        /// <summary>
        /// Reads all words into a number-to-word dictionary first. Then, for each cell flagged
        /// true, it sets the character and adds words by number, so a word shared by crossing cells
        /// is one object again. A cell number missing from the word table throws
        /// KeyNotFoundException.
        /// </summary>
        public static GameBoard Load(BinaryReader br)
        {
            int version = br.ReadInt32();
            int rows = br.ReadInt32();
            int cols = br.ReadInt32();
            int amountWords = br.ReadInt32();
            Dictionary<int, Word> dicNrToWord = new Dictionary<int, Word>();
            for (int i = 0; i < amountWords; i++)
            {
                int nr = br.ReadInt32();
                Word w = LoadWord(br);
                dicNrToWord.Add(nr, w);
            }
            GameBoard result = new GameBoard(rows, cols);
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (br.ReadBoolean())
                    {
                        char c = br.ReadChar();
                        result.Board[row, col].Value = c;
                        int amountWordsOfField = br.ReadInt32();
                        for (int i = 0; i < amountWordsOfField; i++)
                        {
                            result.Board[row, col].WordsOfField.Add(dicNrToWord[br.ReadInt32()]);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Counts cells covered by at least one word; a cell with a character but an empty word
        /// list is not counted.
        /// </summary>
        public int AmountOfActiveFields()
        {
            int count = 0;
            DoForEachField((row, col, field) =>
            {
                if (field.WordsOfField.Count > 0)
                {
                    count++;
                }
            });
            return count;
        }
    }
}
