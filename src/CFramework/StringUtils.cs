/*
 * GetNumStr shortens a number to at most three significant digits plus a unit suffix, for display.
 * Values under 1000 print as they are.
 */
using System.Numerics;

namespace CFramework {
    public static class StringUtils {
        private static readonly string[] UNITS = { "", "K", "M", "B", "T" };

        /// <summary>
        /// A short number for the screen: 999, 1.23K, 45.6M, ... past T the units go aa, ab, ...
        /// </summary>
        public static string GetNumStr(this BigInteger n) {
            if (BigInteger.Abs(n) < 1000) {
                return n.ToString();
            }
            int unit = 0;
            BigInteger whole = n;
            // Divides by 1000 until fewer than seven digits remain, one unit per step. For
            // 1234567: whole becomes 1234 and unit becomes 1.
            while (BigInteger.Abs(whole) >= 1000000) {
                whole /= 1000;
                unit++;
            }
            // The last division is done in double to keep the fraction. 1234 gives 1.234, unit 2
            // (M), printed "1.23M".
            double v = (double)whole / 1000;
            unit++;
            string digits = v >= 100 ? v.ToString("0") : v >= 10 ? v.ToString("0.#") : v.ToString("0.##");
            return digits + UnitName(unit);
        }

        public static string GetNumStr(long n) {
            return GetNumStr(new BigInteger(n));
        }

        private static string UnitName(int unit) {
            if (unit < UNITS.Length) {
                return UNITS[unit];
            }
            int k = unit - UNITS.Length;
            // Past T, two letters count on from aa. Unit 5 is "aa" and unit 6 is "ab"; after "zz"
            // the letters wrap.
            return "" + (char)('a' + k / 26 % 26) + (char)('a' + k % 26);
        }
    }
}
