/*
 * Produces a random eight-digit number and derives a code of at most eight characters from it by
 * hashing its decimal text twice.
 */
using System;
using System.Security.Cryptography;

namespace CALSARIO.Library.Crypto
{
    public class RandomSecurityID
    {
        public static int CalculateRandomSalt()
        {
            var bytes = new byte[4];
            new RNGCryptoServiceProvider().GetBytes(bytes);
            var value = BitConverter.ToUInt32(bytes, 0);
            // The remainder lies in 0..89999999, so adding 10000000 gives 10000000..99999999,
            // always eight digits.
            return (int)(value % 90000000u) + 10000000;
        }

        public static string CalculateResetCode(int salt)
        {
            var preCode = HashCode.CalculateHash(salt.ToString());
            var resetCode = HashCode.CalculateHash(preCode);

            // Hashes of eight characters or fewer are returned whole.
            if (resetCode.Length <= 8)
            {
                return resetCode;
            }
            else
            {
                return resetCode.Substring(0, 8);
            }
        }
    }
}
