/*
 * Reversible string scrambling: the text is UTF-8 encoded, each byte is XORed with the password's
 * UTF-8 bytes repeated in a cycle, and the result is Base64 encoded. DecryptXOR runs the same
 * steps in reverse, because XOR with the same key undoes itself.
 */
using System;



using System.Text;


using System.Windows;

using System.Windows.Controls;


using System.Windows.Ink;



using System.Windows.Media.Animation;



namespace CALSARIO.Library.Crypto

{
    public static class XOr

    {



        private static byte[] XORText(byte[] input, string pwd)

        {

            if (input == null)

                throw new ArgumentNullException("input");



            if (pwd == null)

                throw new ArgumentNullException("pwd");



            // Works on a copy so the caller's array is left unchanged.
            byte[] output = (byte[])input.Clone();

            byte[] pwdbytes = Encoding.UTF8.GetBytes(pwd);



            for (int i = 0, j = 0; i < output.Length; i++)

            {

                output[i] = (byte)(output[i] ^ pwdbytes[j]);

                // The key index wraps: with a 3-byte password, input bytes 0, 3 and 6 all use key
                // byte 0.
                j = (j + 1) % pwdbytes.Length;

            }

            return output;

        }



        private static string ToBase64String(byte[] bts)

        {

            return Convert.ToBase64String(bts);

        }



        private static byte[] ToByteFromString64(string base64string)

        {

            return Convert.FromBase64String(base64string);

        }



        public static string EncryptXOR(string input, string pwd)

        {

            return ToBase64String(XORText(Encoding.UTF8.GetBytes(input), pwd));

        }



        public static string DecryptXOR(string inputBase64, string pwd)

        {

            // Input that is not valid Base64 throws FormatException here.
            var result = XORText(ToByteFromString64(inputBase64), pwd);

            return Encoding.UTF8.GetString(result, 0, result.Length);

        }

    }

}
