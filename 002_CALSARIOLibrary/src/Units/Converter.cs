/*
 * Converts weights and lengths between units by going through a base unit, kilograms or meters,
 * and supplies localized display names for the units from the Language resources. Equal source and
 * target units return the value untouched. A unit the switches do not list converts to or from 0.
 */
using System;

namespace CALSARIO.Library.Units
{
    public static class Converter
    {
        /// <summary>
        /// Math.Round rounds midpoints to the even digit by default. For example, 10 pounds gives
        /// 4.5359237 kg, rounded to 4.54.
        /// </summary>
        public static double ConvertAndRound(double value, WeightUnit sourceUnit, WeightUnit targetUnit, int decimalPlaces = 2)
        {
            return System.Math.Round(Convert(value,sourceUnit, targetUnit), decimalPlaces);
        }

        /// <summary>
        /// With only kilograms and pounds listed, a real conversion is a single multiplication,
        /// because one leg of the trip through kilograms is the identity case.
        /// </summary>
        public static double Convert(double value, WeightUnit sourceUnit, WeightUnit targetUnit)
        {
            if (sourceUnit == targetUnit)
                return value;

            return KilogramToTargetWeight(ToKilogram(value, sourceUnit), targetUnit);
        }

        private static double KilogramToTargetWeight(double value, WeightUnit targetUnit)
        {
            switch (targetUnit)
            {
                case WeightUnit.Kilogram:
                    return value;
                case WeightUnit.Pound:
                    // This factor is close to the reciprocal of 0.45359237 used in ToKilogram, so
                    // converting there and back returns nearly the start value.
                    return value * 2.204622622;
                default:
                    return 0;
            }
        }

        private static double ToKilogram(double value, WeightUnit sourceUnit)
        {
            switch (sourceUnit)
            {
                case WeightUnit.Kilogram:
                    return value;
                case WeightUnit.Pound:
                    return value *0.45359237;
                default:
                    return 0;
            }
        }


        public static double ConvertAndRound(double value, SizeUnit sourceUnit, SizeUnit targetUnit, int decimalPlaces = 2)
        {
            return System.Math.Round(Convert(value, sourceUnit, targetUnit), decimalPlaces);
        }

        /// <summary>
        /// For example, 6 feet becomes 6 * 0.3048 = 1.8288 m, then 182.88 cm. The factors back from
        /// meters to feet and inches are rounded reciprocals, so a round trip may differ in the
        /// last digits.
        /// </summary>
        public static double Convert(double value, SizeUnit sourceUnit, SizeUnit targetUnit)
        {
            if (sourceUnit == targetUnit)
                return value;

            return MeterToTargetSize(ToMeter(value, sourceUnit), targetUnit);
        }

        private static double ToMeter(double value, SizeUnit sourceUnit)
        {
            switch (sourceUnit)
            {
                case SizeUnit.Meter:
                    return value;
                case SizeUnit.Feet:
                    return value * 0.3048;
                case SizeUnit.Inch:
                    return value * 0.0254;
                case SizeUnit.Centimeter:
                    return value * 0.01;
                default:
                    return 0;
            }
        }

        private static double MeterToTargetSize(double value, SizeUnit targetUnit)
        {
            switch (targetUnit)
            {
                case SizeUnit.Meter:
                    return value;
                case SizeUnit.Feet:
                    return value * 3.2808399;
                case SizeUnit.Inch:
                    return value * 39.3700787;
                case SizeUnit.Centimeter:
                    return value * 100;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Unlisted units yield an empty string rather than a resource text.
        /// </summary>
        public static string TextForUnit(SizeUnit unit)
        {
            switch (unit)
            {
                case SizeUnit.Feet:
                    return Languages.Language.UnitSizeFeet;
                case SizeUnit.Meter:
                    return Languages.Language.UnitSizeM;
                case SizeUnit.Inch:
                    return Languages.Language.UnitSizeInch;
                case SizeUnit.Centimeter:
                    return Languages.Language.UnitSizeCM;
                default:
                    return string.Empty;
            }
        }

        public static string TextForUnit(WeightUnit unit)
        {
            switch (unit)
            {
                case WeightUnit.Kilogram:
                    return Languages.Language.UnitWeightKG;
                case WeightUnit.Pound:
                    return Languages.Language.UnitWeightPound;
                default:
                    return string.Empty;
            }

        }

        /// <summary>
        /// Returns the short resource texts; only weight units have a short form here.
        /// </summary>
        public static string TextForUnitShort(WeightUnit unit)
        {
            switch (unit)
            {
                case WeightUnit.Kilogram:
                    return Languages.Language.UnitWeightKG_Short;
                case WeightUnit.Pound:
                    return Languages.Language.UnitWeightPound_Short;
                default:
                    return string.Empty;
            }
        }
 
    }
}
