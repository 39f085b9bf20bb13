/*
 * Parses a signed number string in one base into a long, then writes it out in another base,
 * taking digits from the shared 36-character table. Instances come only from the two Create
 * overloads, which cast the NumberBases value to int; the NumberingSchemes arguments are not used.
 */
using System;

namespace RennoLor.com.Framework.Convert
{
    /// <summary>
    /// Converts number strings from one base to another (bases 2 to 36).
    /// </summary>
    public class Converter
    {
        const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        int fromBase;
        int toBase;

        Converter(int fromBase, int toBase)
        {
            this.fromBase = fromBase;
            this.toBase = toBase;
        }

        public static Converter Create(NumberBases fromBase, NumberingSchemes fromScheme, int toBase, NumberingSchemes toScheme)
        {
            return new Converter((int)fromBase, toBase);
        }

        public static Converter Create(int fromBase, NumberingSchemes fromScheme, NumberBases toBase, NumberingSchemes toScheme)
        {
            return new Converter(fromBase, (int)toBase);
        }

        public string Convert(string value)
        {
            bool negative = value.StartsWith("-");
            long n = 0;
            // The sign is stripped before parsing, and upper-casing makes "ff" and "FF" parse the
            // same.
            foreach (char c in value.Substring(negative ? 1 : 0).ToUpperInvariant())
            {
                int d = digits.IndexOf(c);
                if (d < 0 || d >= fromBase)
                    throw new FormatException("Invalid digit '" + c + "'.");
                // checked makes a value past long.MaxValue throw OverflowException instead of
                // wrapping.
                n = checked(n * fromBase + d);
            }
            string result = "";
            // The do-while emits at least one digit, so zero or an empty input gives "0". For
            // example, "-1F" from base 16 parses as 1*16+15 = 31, which becomes "11111" in base 2
            // and is returned as "-11111".
            do
            {
                result = digits[(int)(n % toBase)] + result;
                n /= toBase;
            } while (n > 0);
            return negative ? "-" + result : result;
        }
    }
}
