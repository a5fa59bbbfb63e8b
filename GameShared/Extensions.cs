/*
 * Extension helpers that format numbers with invariant-culture thousands separators and turn
 * strings into a lowercase hex SHA-512 digest.
 */
using System.Security.Cryptography;
using System.Text;
using System;
using System.Globalization;

namespace GameShared
{
    public static class Extensions
    {
        public static string Pretty(this float f, int decimals = 2)
        {
            var decimalsText = new string('#', decimals);

            // Decimals are optional: 1234.567f with 2 gives "1,234.57", and 1234f gives "1,234".
            return f.ToString("#,##0." + decimalsText, CultureInfo.InvariantCulture);
        }
        public static string Pretty(this int i)
        {
            return i.ToString("#,##0", CultureInfo.InvariantCulture);
        }

        public static string CalculateSHA512(this string input)
        {
            using (SHA512 hash = new SHA512Managed())
            {
                var hashedInputBytes = hash.ComputeHash(Encoding.UTF8.GetBytes(input));

                // The 64 hash bytes become 128 lowercase hex characters once BitConverter's dashes
                // are removed.
                var hexText = BitConverter.ToString(hashedInputBytes).Replace("-", "").ToLower();

                return hexText;
            }
        }
    }
}
