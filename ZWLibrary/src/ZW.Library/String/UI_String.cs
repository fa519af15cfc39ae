/*
 * String helpers for chunking, emptiness checks, reversal and fixed-point formatting with a chosen
 * decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Library
{
    public static class UI_String
    {
        public static IEnumerable<String> Split(this String str, int length)
        {
             // The chunk count is a ceiling division: "abcdefg" with length 3 gives (7+2)/3 = 3
             // chunks, "abc", "def" and "g"; an empty string gives none, and length must be
             // positive.
             return Enumerable.Range(0, (str.Length + length - 1) / length).Select(i => str.Substring(i * length, Math.Min(length, str.Length - i * length)));
        }


        public static bool IsEmpty(this String str)
        {
            if (str.Length == 0)
            {
                return true;
            }
            return false;
        }

        public static String Reverse(this String str)
        {
            char[] c = str.ToCharArray();
            Array.Reverse(c);
            return new string(c);
        }



        public static string Rtos(double val, String decSeparator, int precision)
        {
            NumberFormatInfo f = new NumberFormatInfo();

            f.NumberDecimalSeparator = decSeparator;
            f.NumberDecimalDigits = precision;
            f.NumberGroupSeparator = "";

            // Example: Rtos(3.14159, ",", 2) returns "3,14".
            return val.ToString("F", f);

        }
    }
}
