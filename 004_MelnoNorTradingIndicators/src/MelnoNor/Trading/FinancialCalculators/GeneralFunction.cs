using System;
using System.Collections.Generic;

namespace MelnoNor.Trading.FinancialCalculators
{
    /// <summary>
    /// Helpers shared by the calculators.
    /// </summary>
    public static class GeneralFunction
    {
        /// <summary>
        /// True when n is a prime number; numbers below 2 are not.
        /// </summary>
        public static bool IsPrime(long n)
        {
            if (n < 2) return false;
            for (long d = 2; d * d <= n; d++)
            {
                if (n % d == 0) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A column of values, one per bar index; indexes never written read as 0. The callers name the
    /// column and time each value, but only the values are read back.
    /// </summary>
    public class Field
    {
        private readonly double[] values;

        public Field(int size, string name)
        {
            values = new double[size];
        }

        public void Value(int i, DateTime t, double v)
        {
            values[i] = v;
        }

        /// <summary>
        /// The value at i, or 0 when i lies outside the column (for example i = -1).
        /// </summary>
        public double ValueEx(int i)
        {
            return i >= 0 && i < values.Length ? values[i] : 0;
        }
    }
}
