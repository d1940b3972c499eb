/*
 * Maps numbers to factors relative to a known range, given either as sample values or as a min,
 * max and average. A value's position between Min and Max is rescaled into the span
 * NormalizationFactor to 1, and can then be clamped or inverted.
 */
using System.Linq;

namespace CALSARIO.Library.Statistics
{
    public class FactorHelper
    {
        private double[] Values { get; set; }

        public double Min { get; private set; }

        public double Max { get; private set; }

        public double Average { get; private set; }

        public double MinMaxDiff { get; private set; }

        private double normalizationFactor = 0.4;
        public double NormalizationFactor
        {
            get
            {
                return normalizationFactor;
            }
            set
            {
                this.normalizationFactor = value;
            }
        }

        /// <summary>
        /// Null or empty input leaves Min, Max and MinMaxDiff at 0, so every factor is then 0.
        /// </summary>
        public FactorHelper(params double[] initialValues)
        {
            this.Values = initialValues;
            if (initialValues != null && initialValues.Length > 0)
            {
                this.Min = initialValues.Min();
                this.Max = initialValues.Max();
                this.Average = initialValues.Average();
                this.MinMaxDiff = Max - Min;
            }
        }

        public FactorHelper(double min, double max, double avg)
        {
            this.Min = min;
            this.Max = max;
            this.Average = avg;
            this.MinMaxDiff = Max - Min;
        }

        public double[] FactorForValues(params double[] input)
        {
            if (input == null)
            {
                return null;
            }
            return input.Select(d => { return FactorForValue(d); }).ToArray();
        }

        /// <summary>
        /// Example with the values 2, 4 and 10: Min is 2 and MinMaxDiff is 8, so the value 6 gives
        /// (6 − 2) / 8 = 0.5, normalized to 0.5 × 0.6 + 0.4 = 0.7. Zero returns 0 by default; with
        /// the flag false, zero maps to v = 0 and so to 0.4. Values outside Min..Max are not
        /// clamped here.
        /// </summary>
        public double FactorForValue(double value, bool factorIs0dWhenValueIs0d = true)
        {
            if (Max == 0 || MinMaxDiff == 0)
            {
                return 0;
            }
            if (value == 0 && factorIs0dWhenValueIs0d == true)
            {
                return 0;
            }
            double v = value == 0 ? 0 : value - Min;
            return Normalize(v / MinMaxDiff);
        }

        /// <summary>
        /// Clamps the factor into the range minValue to maxValue. With bounds 0.5 and 0.9, a factor
        /// of 0.7 stays 0.7 and 0.95 becomes 0.9.
        /// </summary>
        public double FactorForValue(double value, double minValue, double maxValue)
        {
            double factor = FactorForValue(value);
            if (factor < minValue)
            {
                return minValue;
            }
            if (factor > maxValue)
            {
                return maxValue;
            }
            return factor;
        }

        /// <summary>
        /// Inverts the clamped factor, so 0.7 gives 0.3 and larger values give smaller factors.
        /// </summary>
        public double FactorForValueOpposite(double value, double minValue, double maxValue)
        {
            double factor = FactorForValue(value, minValue, maxValue);
            return 1 - factor;
        }

        /// <summary>
        /// Linear map of 0..1 onto NormalizationFactor..1; with 0.4, an input of 0 gives 0.4 and an
        /// input of 1 gives 1.
        /// </summary>
        private double Normalize(double input)
        {
            return input * (1 - NormalizationFactor) + NormalizationFactor;
        }
    }
}
