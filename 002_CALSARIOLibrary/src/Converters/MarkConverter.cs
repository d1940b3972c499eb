/*
 * Upper-cases a string and maps a lone Ä, Ö, Ü or ß to a plain letter; any other input comes back
 * only upper-cased.
 */
using System;


namespace CALSARIO.Library.Converters
{
    public static class MarkConverter
    {
        public static string ConvertToMarkfreeVersion(string input)
        {
            // A null input throws here; upper-casing first lets lower-case ä, ö and ü match.
            input = input.ToUpper();
            switch (input)
            {
                case "Ä":
                    return "A";
                case "Ö":
                    return "O";
                case "Ü":
                    return "U";
                case "ß":
                    return "S";
                default:
                    return input;
            }
        }
    }
}
