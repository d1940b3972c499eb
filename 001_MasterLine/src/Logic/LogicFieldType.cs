/*
 * None is an empty field; I1 to I6 are piece kinds.
 */
namespace Master_Line.Logic
{
    public enum LogicFieldType
    {
        None = 0,
        I1 = 1,
        I2 = 2,
        I3 = 3,
        I4 = 4,
        I5 = 5,
        I6 = 6,
    }
}
