/*
 * Game modes by size: plain, timed, rotated and auto-rotate sets, stored as their integer values
 * when saved.
 */
namespace Master_Line.Logic
{
    public enum GameType
    {
        ML_Easy = 10,
        ML_Normal = 20,
        ML_Hard = 30,
        ML_Easy_Time = 40,
        ML_Normal_Time = 50,
        ML_Hard_Time = 60,
        ML_Rotated_Easy = 70,
        ML_Rotated_Normal = 80,
        ML_Rotated_Hard = 90,
        ML_Auto_Rotate_Easy = 100,
        ML_Auto_Rotate_Normal = 110
    }
}
