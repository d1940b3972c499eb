using System;
using System.Security.Cryptography;
using System.Text;

namespace CALSARIO.Library.Crypto
{
    public static class HashCode
    {
        /// <summary>
        /// Calculates the hash value based on the password.
        /// </summary>
        /// <param name="password">the password.</param>
        /// <returns>the base64 sha1 hash value of the password.</returns>
        public static string CalculateHash(this string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }
            else
            {
                var passwordByteArray = Encoding.Unicode.GetBytes(password);
                var hash = new SHA1Managed().ComputeHash(passwordByteArray);

                return Convert.ToBase64String(hash);
            }
        }

        /// <summary>
        /// Calculates the hash value in base 64 of the password and compares it to the existing hash value.
        /// </summary>
        /// <param name="password">the password.</param>
        /// <param name="hashCodeOfPassword">the hash code based upon the password that is used for comparison.</param>
        /// <returns>true, if the calculated hash equals to the submitted hash; otherwise false.</returns>
        public static bool CalculateHashAndCompare(this string password, string hashCodeOfPassword)
        {
            if (hashCodeOfPassword == null)
            {
                hashCodeOfPassword = string.Empty;
            }

            return password.CalculateHash() == hashCodeOfPassword;
        }
    }
}
