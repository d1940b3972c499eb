/*
 * Unit enums for weight, length and time. Only TimeUnit starts with Undef, so its default value
 * means no unit.
 */
namespace CALSARIO.Library.Units
{
    public enum WeightUnit
    {
        Kilogram,
        Pound
    }

    public enum SizeUnit
    {
        Meter,
        Feet,
        Inch,
        Centimeter
    }

    public enum TimeUnit
    {
        Undef,
        Year,
        Month,
        Week,
        Day,
        Hour,
        Minute,
        Second,
        Millisecond
    }
}
