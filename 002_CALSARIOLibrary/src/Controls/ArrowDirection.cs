/*
 * Eight directions in clockwise order starting at Up, with implicit values 0 to 7.
 */
namespace CALSARIO.Library.Controls
{
    public enum ArrowDirection
    {
        Up,
        UpRight,
        Right,
        DownRight,
        Down,
        DownLeft,
        Left,
        UpLeft
    }
}
