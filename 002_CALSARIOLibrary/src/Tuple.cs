/*
 * Mutable holders for two or three values. The three-value holder extends the two-value one, so it
 * can be passed wherever a pair is expected.
 */
using System;

namespace CALSARIO.Library
{
    public class Tuple <T1, T2>
    {
        /// <summary>
        /// Leaves both values at their type defaults until the setters assign them.
        /// </summary>
        public Tuple()
        {
        }

        public Tuple(T1 value1, T2 value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        public T1 Value1 { get; set; }

        public T2 Value2 { get; set; }
    }
    public class Tuple<T1, T2, T3> : Tuple<T1,T2>
    {
        public Tuple()
        {
        }

        public Tuple(T1 value1, T2 value2, T3 value3):base(value1,value2)
        {
            Value3 = value3;
        }

        public T3 Value3 { get; set; }
    }
    public class StringTuple : Tuple<string, string>
    {
        public StringTuple(string value1, string value2) : base(value1, value2)
        {
        }
    }
}
