/*
 * Answers two questions about a rectangular grid of LogicField cells. The first is whether a path
 * of empty cells, moving only up, down, left or right, joins two fields; a depth-first recursion
 * finds it and records the route in LastWayFound. The second is which occupied cells lie in
 * straight runs of one type, in any of eight directions, long enough to clear. Both searches reuse
 * per-instance sets that are cleared at the start of each call, so each call overwrites the
 * previous results.
 */
using System;
using System.Collections.Generic;
using CALSARIO.Library.Collections;
using CALSARIO.Library;


namespace Master_Line.Logic
{
    public class WayFinder
    {
        private LogicField[,] Board { get; set; }
        private int Rows { get; set; }
        private int Cols { get; set; }
        public WayFinder(LogicField[,] board)
        {
            this.Board = board;
            this.Rows = board.GetLength(0);
            this.Cols = board.GetLength(1);
            LastWayFound = new System.Collections.Generic.List<LogicField>();
        }
        private class ShortestPathFinder
        {
            public WayFinder WayFinder { get; private set; }
            public ShortestPathFinder(WayFinder wf)
            {
                WayFinder = wf;
            }
        }
        public bool ExistsWay(LogicField from, LogicField to)
        {
            // Clearing the visited set lets one finder answer many queries.
            visitedFields.Clear();
            LastWayFound.Clear();
            // The route is built as from, then intermediate fields inserted at index 1 as the
            // recursion unwinds, then to appended. Example: from (0,0) to (0,2) through empty
            // (0,1) gives [(0,0),(0,1),(0,2)].
            LastWayFound.Add(from);
            var found = ExistsWayF(from, to);
            LastWayFound.Add(to);
            // On failure the list is emptied so it does not hold only the two endpoints.
            if (found == false)
                LastWayFound.Clear();
            return found;
        }
        CALSARIO.Library.Collections.HashSet<LogicField> visitedFields = new CALSARIO.Library.Collections.HashSet<LogicField>();
        public System.Collections.Generic.List<LogicField> LastWayFound { get; private set; }
       

        private bool ExistsWayF(LogicField from, LogicField to)
        {
            // The target is reached only through a neighbor whose FieldType is None, so to must be
            // empty, while the type of from is never checked.
            if (from == to)
                return true;
            // Marking before exploring stops the recursion from circling through empty cells; the
            // route found is the first one in depth-first order, not the shortest.
            visitedFields.Add(from);
            foreach (var field in Neighbors(from))
            {
                if (!visitedFields.Contains(field)
                    && field.FieldType == LogicFieldType.None
                    && ExistsWayF(field, to))
                {
                    // Deeper fields are inserted first and later ones go in front of them, which
                    // leaves the list in order from the start to the target.
                    if (field != to)
                        LastWayFound.Insert(1, field);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Yields up to four orthogonal neighbors in the order up, down, left, right; edge and
        /// corner cells yield fewer.
        /// </summary>
        public IEnumerable<LogicField> Neighbors(LogicField field)
        {
            if (field.Row > 0)
                yield return Board[field.Row - 1, field.Col];
            if (field.Row < Rows - 1)
                yield return Board[field.Row + 1, field.Col];
            if (field.Col > 0)
                yield return Board[field.Row, field.Col - 1];
            if (field.Col < Cols - 1)
                yield return Board[field.Row, field.Col + 1];
        }
        /// <summary>
        /// Covers all eight directions; returns null when the step leaves the board or the
        /// direction is not one of the enum values.
        /// </summary>
        public LogicField GetNeighbor(LogicField field, Direction direction)
        {
            switch (direction)
            {
                case Direction.Left:
                    return Neighbor(field.Row, field.Col - 1);
                case Direction.UpperLeft:
                    return Neighbor(field.Row - 1, field.Col - 1);
                case Direction.Upper:
                    return Neighbor(field.Row - 1, field.Col);
                case Direction.UpperRight:
                    return Neighbor(field.Row - 1, field.Col + 1);
                case Direction.Right:
                    return Neighbor(field.Row, field.Col + 1);
                case Direction.LowerRight:
                    return Neighbor(field.Row + 1, field.Col + 1);
                case Direction.Lower:
                    return Neighbor(field.Row + 1, field.Col);
                case Direction.LowerLeft:
                    return Neighbor(field.Row + 1, field.Col - 1);
                default:
                    return null;
            }
        }
        public LogicField Neighbor(int row, int col)
        {
            // Returns null for coordinates outside the board.
            if (row < Rows && row >= 0 && col < Cols && col >= 0)
                return Board[row, col];
            return null;
        }
        public enum Direction
        {
            Left = 0,
            UpperLeft = 1,
            Upper = 2,
            UpperRight = 3,
            Right = 4,
            LowerRight = 5,
            Lower = 6,
            LowerLeft = 7
        }

        CALSARIO.Library.Collections.HashSet<LogicField> toRemove = new CALSARIO.Library.Collections.HashSet<LogicField>();
        /// <summary>
        /// Every occupied cell is scanned in all eight directions, so each line is found from both
        /// of its ends; the dictionary keeps each cell once. Example: equal types at columns 2, 3
        /// and 4 with howManyInARow 3 give [2,3,4] going Right from column 2 and [4,3,2] going Left
        /// from column 4, and three cells are returned.
        /// </summary>
        public System.Collections.Generic.List<LogicField> FieldsToRemove(int howManyInARow)
        {
            toRemove.Clear();
            var fieldsToRemoveDic = new Dictionary<LogicField, bool>();
            List<LogicField> fieldsToRemove = new List<LogicField>();
            var directions = DirectionsToArray();
            CALSARIO.Library.Extensions.TwoDimensionsRowCols(Rows, Cols,
                (row, col) =>
                {
                    if (Board[row, col].FieldType != LogicFieldType.None)
                    {
                        foreach (var direction in directions)
                        {
                            fieldsToRemove.Clear();
                            TryFindFieldsOfSameTypeInARow(Board[row, col], direction, fieldsToRemove);
                            if (fieldsToRemove.Count >= howManyInARow)
                            {
                                foreach (var field in fieldsToRemove)
                                {
                                    if (fieldsToRemoveDic.ContainsKey(field) == false)
                                        fieldsToRemoveDic.Add(field, true);
                                }
                            }
                        }
                    }
                }
            );
            // The scratch list is reused as the result and refilled from the dictionary, whose
            // enumeration order is not specified.
            fieldsToRemove.Clear();
            foreach (var kvp in fieldsToRemoveDic)
            {
                fieldsToRemove.Add(kvp.Key);                
            }
            return fieldsToRemove;
        }

        private void TryFindFieldsOfSameTypeInARow(LogicField field, Direction direction, List<LogicField> fieldsToRemove)
        {
            // The starting cell counts toward the run, so a lone cell gives a run of length 1.
            if (field.FieldType != LogicFieldType.None)
            {
                fieldsToRemove.Add(field);
                TryToFindFieldsOfSameType(field.FieldType, GetNeighbor(field, direction), direction, fieldsToRemove);
            }
        }
        private void TryToFindFieldsOfSameType(LogicFieldType fieldType, LogicField field, Direction direction, List<LogicField> fieldsToRemove)
        {
            // The run stops at the board edge, where GetNeighbor returns null, or at the first
            // cell of another type.
            if (field != null && field.FieldType == fieldType)
            {
                fieldsToRemove.Add(field);
                TryToFindFieldsOfSameType(fieldType, GetNeighbor(field, direction), direction, fieldsToRemove);
            }
        }
        /// <summary>
        /// Returns a new array on each call, in the enum's order.
        /// </summary>
        public static Direction[] DirectionsToArray()
        {
            return new[] {
                Direction.Left, Direction.UpperLeft, Direction.Upper, Direction.UpperRight,
                Direction.Right, Direction.LowerRight, Direction.Lower, Direction.LowerLeft
            };
        }

    }
}
