/*
 * Holds the game's grid of LogicField objects, sized by game type, and builds a WayFinder over
 * that same array. It offers row-major traversal, queries by field type, an empty/full check, and
 * binary save and load of the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALSARIO.Library;

namespace Master_Line.Logic
{
    public class LogicBoard
    {
        public GameType GameType { get; private set; }

        /// <summary>
        /// Indexed [row, col], with row count as dimension 0. The WayFinder is constructed with
        /// this array.
        /// </summary>
        private LogicField[,] LogicFields { get; set; }

        public WayFinder WayFinder { get; private set; }

        /// <summary>
        /// Dimensions come from ParameterForGameType, and an unlisted type yields a 0 by 0 grid.
        /// Each cell is created knowing its own row and column.
        /// </summary>
        public LogicBoard(GameType gameType)
        {
            GameType = gameType;
            LogicFields = new LogicField[ParameterForGameType.RowCount(gameType), ParameterForGameType.ColCount(gameType)];

            CALSARIO.Library.Extensions.TwoDimensionsRowCols(GetRows(), GetCols(), (row, col) =>
            {
                LogicFields[row, col] = new LogicField(row, col);
            });

            WayFinder = new WayFinder(LogicFields);
        }

        /// <summary>
        /// The WayFinder is created after Load, because it needs the loaded array.
        /// </summary>
        public LogicBoard(BinaryReader br)
        {
            Load(br);
            WayFinder = new WayFinder(LogicFields);
        }

        /// <summary>
        /// Visits cells row by row, column by column. Save writes in this order.
        /// </summary>
        public void ForEachLogicalField(Action<int, int, LogicField> action)
        {
            for (int row = 0; row < LogicFields.GetLength(0); row++)
            {
                for (int col = 0; col < LogicFields.GetLength(1); col++)
                {
                    action.Invoke(row, col, LogicFields[row, col]);
                }
            }
        }

        /// <summary>
        /// Returns a new list in row-major order, which is empty when no field matches.
        /// </summary>
        public List<LogicField> LogicFieldsWithFieldType(LogicFieldType fieldType)
        {
            List<LogicField> result = new List<LogicField>();

            ForEachLogicalField((row, col, field) => 
            {
                if (field.FieldType == fieldType)
                {
                    result.Add(field);
                }
            });

            return result;
        }

        public int GetRows()
        {
            return LogicFields.GetLength(0);
        }

        public int GetCols()
        {
            return LogicFields.GetLength(1);
        }

        /// <summary>
        /// Both flags start true and each cell clears one: an occupied cell clears the empty flag,
        /// an empty cell clears the full flag. A mixed board gives false and false; a 0 by 0 board
        /// leaves both true.
        /// </summary>
        public void ContainsOnlyNonEmptyOrEmptyFields(out bool containsOnlyNonEmptyFields, out bool containsOnlyEmptyFields)
        {
            containsOnlyNonEmptyFields = true;
            containsOnlyEmptyFields = true;

            for (int row = 0; row < LogicFields.GetLength(0); row++)
            {
                for (int col = 0; col < LogicFields.GetLength(1); col++)
                {
                    if (LogicFields[row, col].FieldType != LogicFieldType.None)
                    {
                        containsOnlyEmptyFields = false;
                    }
                    else
                    {
                        containsOnlyNonEmptyFields = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the row and column counts, then one LogicField per cell, then the game type. The
        /// cell order from TwoDimensionsRowCols must match the order Save wrote.
        /// </summary>
        private void Load(BinaryReader br)
        {
            int rows = br.ReadInt32();
            int cols = br.ReadInt32();
            LogicFields = new LogicField[rows, cols];

            CALSARIO.Library.Extensions.TwoDimensionsRowCols(rows, cols, (row, col) =>
            {
                LogicFields[row, col] = new LogicField(br);
            });

            GameType = (GameType)br.ReadInt32();
        }

        public void Save(BinaryWriter br)
        {
            br.Write(LogicFields.GetLength(0));
            br.Write(LogicFields.GetLength(1));

            this.ForEachLogicalField((row, col, field) =>
            {
                field.Save(br);
            });

            br.Write((int)GameType);
        }
    }
}
