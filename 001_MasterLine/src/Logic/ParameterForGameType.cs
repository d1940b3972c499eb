/*
 * Maps each game type to its rules: board size, number of piece kinds, minimum line length, pieces
 * spawned per turn, countdown start time and time bonus. Any type not listed in a switch falls
 * through to zero, or to a zero TimeSpan.
 */
using CALSARIO.Library;
using System;

namespace Master_Line.Logic
{
    public static class ParameterForGameType
    {
        /// <summary>
        /// Only the timed modes have a start time: 20, 25 or 30 seconds. All others get zero.
        /// </summary>
        public static TimeSpan TimeSpanToStart(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.ML_Easy_Time:
                    return new TimeSpan(0, 0, 20);
                case GameType.ML_Normal_Time:
                    return new TimeSpan(0, 0, 25);
                case GameType.ML_Hard_Time:
                    return new TimeSpan(0, 0, 30);
            }
            return new TimeSpan();
        }
        /// <summary>
        /// Bonus seconds are score / 7 for Easy and Normal timed and score / 6 for Hard timed,
        /// using integer division: 150 points in ML_Hard_Time give 25 s, and 5 points give 0 s.
        /// Non-timed modes get zero.
        /// </summary>
        public static TimeSpan TimeSpanToAddForSolvingRow(GameType gameType, int score)
        {
            switch (gameType)
            {
                case GameType.ML_Easy_Time:
                    return new TimeSpan(0, 0, score / 7);
                case GameType.ML_Normal_Time:
                    return new TimeSpan(0, 0, score / 7);
                case GameType.ML_Hard_Time:
                    return new TimeSpan(0, 0, score / 6);
            }
            return new TimeSpan();
        }
        /// <summary>
        /// Boards are square, with sizes of 4, 6 or 8 matching ColCount. An unlisted type gives
        /// zero rows.
        /// </summary>
        public static int RowCount(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.ML_Easy:
                case GameType.ML_Easy_Time:
                case GameType.ML_Rotated_Easy:
                case GameType.ML_Auto_Rotate_Easy:
                    return 4;
                case GameType.ML_Normal:
                case GameType.ML_Normal_Time:
                case GameType.ML_Rotated_Normal:
                case GameType.ML_Auto_Rotate_Normal:
                    return 6;
                case GameType.ML_Hard:
                case GameType.ML_Hard_Time:
                case GameType.ML_Rotated_Hard:
                    return 8;
            }
            return 0;
        }

        public static int ColCount(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.ML_Easy:
                case GameType.ML_Easy_Time:
                case GameType.ML_Rotated_Easy:
                case GameType.ML_Auto_Rotate_Easy:
                    return 4;
                case GameType.ML_Normal:
                case GameType.ML_Normal_Time:
                case GameType.ML_Rotated_Normal:
                case GameType.ML_Auto_Rotate_Normal:
                    return 6;
                case GameType.ML_Hard:
                case GameType.ML_Hard_Time:
                case GameType.ML_Rotated_Hard:
                    return 8;
            }
            return 0;
        }

        /// <summary>
        /// Highest piece kind used, from 4 to 6. Six matches I6, the last value of LogicFieldType.
        /// </summary>
        public static int DifferentFieldTypes(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.ML_Easy:
                case GameType.ML_Easy_Time:
                case GameType.ML_Rotated_Easy:
                case GameType.ML_Auto_Rotate_Easy:
                    return 4;
                case GameType.ML_Normal:
                case GameType.ML_Normal_Time:
                case GameType.ML_Rotated_Normal:
                case GameType.ML_Auto_Rotate_Normal:
                    return 5;
                case GameType.ML_Hard:
                case GameType.ML_Hard_Time:
                case GameType.ML_Rotated_Hard:
                    return 6;
            }
            return 0;
        }

        /// <summary>
        /// Minimum line length that is removed; Game also scores 100 for each field beyond it.
        /// </summary>
        public static int HowManyInARow(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.ML_Easy:
                case GameType.ML_Easy_Time:
                case GameType.ML_Rotated_Easy:
                case GameType.ML_Auto_Rotate_Easy:
                    return 3;
                case GameType.ML_Normal:
                case GameType.ML_Normal_Time:
                case GameType.ML_Rotated_Normal:
                case GameType.ML_Auto_Rotate_Normal:
                    return 4;
                case GameType.ML_Hard:
                case GameType.ML_Hard_Time:
                case GameType.ML_Rotated_Hard:
                    return 5;
            }
            return 0;
        }

        /// <summary>
        /// Three for every listed type. Zero gives an empty array, so no pieces spawn.
        /// </summary>
        public static int RandomAppearNumber(GameType gameType)
        {
            switch (gameType)
            {
                case GameType.ML_Easy:
                case GameType.ML_Easy_Time:
                case GameType.ML_Rotated_Easy:
                case GameType.ML_Auto_Rotate_Easy:
                    return 3;
                case GameType.ML_Normal:
                case GameType.ML_Normal_Time:
                case GameType.ML_Rotated_Normal:
                case GameType.ML_Auto_Rotate_Normal:
                    return 3;
                case GameType.ML_Hard:
                case GameType.ML_Hard_Time:
                case GameType.ML_Rotated_Hard:
                    return 3;
            }
            return 0;
        }

        /// <summary>
        /// Random.Next's upper bound is exclusive, so kinds range from 1 to differentFieldTypes
        /// inclusive: Normal yields I1 to I5 and never None. It uses the shared GState.Random.
        /// </summary>
        public static LogicFieldType[] RandomAppearNumberDirectType(GameType gameType)
        {
            int differentFieldTypes = DifferentFieldTypes(gameType);

            LogicFieldType[] arrayToReturn = new LogicFieldType[RandomAppearNumber(gameType)];

            for (int i = 0; i < arrayToReturn.Length; i++)
            {
                arrayToReturn[i] = (LogicFieldType)GState.Random.Next(1, differentFieldTypes + 1);
            }

            return arrayToReturn;
        }

    }
}
