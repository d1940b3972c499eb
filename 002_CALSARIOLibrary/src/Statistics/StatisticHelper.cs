/*
 * Provides extension methods that reduce a sequence to averages, minima, maxima and sums of a
 * value chosen by a selector. It also offers a centred moving average over an array and an average
 * of per-key totals. Throughout, a value of exactly zero is treated as missing: it is skipped when
 * counting for an average and, by default, left out of min and max. The short overloads only
 * forward to the fuller ones, which also return the sum through an out parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALSARIO.Library.Statistics
{
    public static class StatisticHelper
    {
        public static double CalculateAverage<T>(this IEnumerable<T> en, Func<T, double> entry)
        {
            double sum;
            return CalculateAverage(en, entry, out sum);
        }

        public static decimal CalculateAverage<T>(this IEnumerable<T> en, Func<T, decimal> entry)
        {
            decimal sum;
            return CalculateAverage(en, entry, out sum);
        }
        public static double[] CalculateAverage<T>(this IEnumerable<T> en, int countMultipleElements, Func<T, double[]> entry)
        {
            double[] sums;
            return CalculateAverage(en, countMultipleElements, entry, out sums);
        }

        /// <summary>
        /// Zeros add nothing to the sum and are not counted, so 2, 0, 4 gives sum 6, count 2 and
        /// average 3. If every value is zero or the sequence is empty, count is 0 and the sum, then
        /// 0, is returned instead of dividing.
        /// </summary>
        public static double CalculateAverage<T>(this IEnumerable<T> en, Func<T, double> entry, out double _sum)
        {
            int count = 0;
            double sum = 0.0;

            double x;
            foreach (T item in en)
            {
                x = entry(item);
                if (x != 0.0) count++;
                sum += x;
            }
            _sum = sum;
            return count == 0 ? sum : sum / count;
        }

        /// <summary>
        /// Same rule as the double version, using decimal arithmetic.
        /// </summary>
        public static decimal CalculateAverage<T>(this IEnumerable<T> en, Func<T, decimal> entry, out decimal _sum)
        {
            int count = 0;
            decimal sum = 0;

            decimal x;
            foreach (T item in en)
            {
                x = entry(item);
                if (x != 0) count++;
                sum += x;
            }
            _sum = sum;
            return count == 0 ? sum : sum / count;
        }
        /// <summary>
        /// Averages each index of the selector's arrays separately, skipping zeros per index. Every
        /// returned array must have at least countMultipleElements items, or indexing throws. For
        /// rows {1,0} and {3,2} with two elements, the result is {2, 2}.
        /// </summary>
        public static double[] CalculateAverage<T>(this IEnumerable<T> en, int countMultipleElements, Func<T, double[]> entry, out double[] _sums)
        {
            int[] counts = new int[countMultipleElements];
            double[] sums = new double[countMultipleElements];

            double[] items;
            foreach (T item in en)
            {
                items = entry(item);
                for (int i = 0; i < countMultipleElements; i++)
                {
                    if (items[i] != 0.0) counts[i]++;
                    sums[i] += items[i];
                }
            }
            _sums = sums;
            double[] returnValue = new double[countMultipleElements];
            for (int i = 0; i < countMultipleElements; i++)
            {
                returnValue[i] = counts[i] == 0 ? sums[i] : sums[i] / counts[i];
            }
            return returnValue;
        }

        /// <summary>
        /// Uses the default ignore0D of true, so zero never becomes the minimum.
        /// </summary>
        public static double CalculateMin<T>(this IEnumerable<T> en, Func<T, double> entry)
        {
            double min;
            double tmp;  //Not needed
            CalculateMinAndMax(en, entry, out min, out tmp);
            return min;
        }

        public static double CalculateMax<T>(this IEnumerable<T> en, Func<T, double> entry)
        {
            double max;
            double tmp; //Not needed
            CalculateMinAndMax(en, entry, out tmp, out max);
            return max;
        }

        /// <summary>
        /// The first value that is not skipped seeds both min and max. If none is kept, whether the
        /// sequence is empty or holds only zeros while ignore0D is true, both come back as 0. With
        /// ignore0D on, the values 0, 5, -2 give min -2 and max 5.
        /// </summary>
        public static void CalculateMinAndMax<T>(this IEnumerable<T> en, Func<T, double> entry, out double _min, out double _max, bool ignore0D = true)
        {
            double min = 0.0;
            double max = 0.0;
            bool first = true;

            double x;

            foreach (T item in en)
            {
                x = entry(item);
                if (x == 0.0 && ignore0D)
                {
                }
                else
                {
                    if (first)
                    {
                        min = max = x;
                        first = false;
                    }
                    else
                    {
                        if (x < min)
                        {
                            min = x;
                        }
                        if (x > max)
                        {
                            max = x;
                        }
                    }
                }
            }

            _min = min;
            _max = max;
        }

        /// <summary>
        /// Sum, count, min and max share one pass and one skip rule. Unlike CalculateAverage, zeros
        /// count toward the average when ignore0D is false, and with nothing kept the average is 0.
        /// </summary>
        public static void CalculateMinAndMaxAndAvgAndSum<T>(this IEnumerable<T> en, Func<T, double> entry, out double _min,
            out double _max, out double _avg, out double _sum, bool ignore0D = true)
        {
            double min = 0.0;
            double max = 0.0;
            double sum = 0.0;
            int sumCount = 0;
            bool first = true;

            double x;

            foreach (T item in en)
            {
                x = entry(item);
                if (x == 0.0 && ignore0D)
                {
                }
                else
                {
                    sumCount++;
                    sum += x;
                    if (first)
                    {
                        min = max = x;
                        first = false;
                    }
                    else
                    {
                        if (x < min)
                        {
                            min = x;
                        }
                        if (x > max)
                        {
                            max = x;
                        }
                    }
                }
            }

            _min = min;
            _max = max;
            _avg = sumCount > 0 ? sum / sumCount : 0;
            _sum = sum;
        }


        /// <summary>
        /// Each output i from window to Length-window-1 is the mean of the 2*window+1 inputs
        /// centred on i, optionally skipping zeros, and the first and last window entries stay 0.
        /// With 12 inputs and window 5, only positions 5 and 6 are filled, each from 11 values.
        /// Input shorter than or exactly 2*window comes back as all zeros.
        /// </summary>
        public static double[] FloatingAverage(double[] input, int window = 5, bool ignore0d = true)
        {
            double[] work = new double[input.Length];
            if (input.Length >= window * 2)
            {
                double sum;
                int count;
                for (int i = window; i < input.Length - window; i++)
                {
                    count = 0;
                    sum = 0.0;
                    for (int j = i - window; j <= i + window; j++)
                    {
                        if (input[j] != 0.0 || !ignore0d)
                        {
                            sum += input[j];
                            count++;
                        }
                    }

                    work[i] = count > 0 ? sum / count : 0;
                }
            }


            return work;
        }

        /// <summary>
        /// Sums the non-zero values the action yields for each key across all sub-elements,
        /// skipping null elements and null sub-elements, then averages those totals over the number
        /// of keys. For A=2, A=4 and B=3, that is (6 + 3) / 2 = 4.5. With no non-zero value at all,
        /// the result is 0.
        /// </summary>
        public static decimal MultidimensionalAverageOverSum<TKey, TElement, TSubElement>(this IEnumerable<TElement> input, Func<TElement, IEnumerable<TSubElement>> subStructure, OutputAction<TSubElement, TKey, decimal> action)
        {
            Dictionary<TKey, decimal> dict = new Dictionary<TKey, decimal>();

            TKey outKey;
            decimal outValue;

            foreach (TElement element in input)
            {
                if (element != null)
                {
                    foreach (TSubElement subElement in subStructure(element))
                    {
                        if (subElement != null)
                        {
                            action(subElement, out outKey, out outValue);
                            if (outValue != 0.00M)
                            {
                                if (!dict.ContainsKey(outKey)) dict.Add(outKey, 0.00M);
                                dict[outKey] = dict[outKey] + outValue;
                            }
                        }
                    }
                }
            }

            if (dict.Count == 0) return 0.00M;
            var sum = dict.Sum(kvp => kvp.Value);           
            return sum / dict.Count;


        }
    }
}
