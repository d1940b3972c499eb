/*
 * Supplies the 26 uppercase letters A to Z as strings; both methods return a new array with the
 * same letters on every call.
 */
namespace CALSARIO.Library.Converters
{
    public class Alphabet
    {
        public static string[] EnglishAlphabet()
        {
            return GermanAlphabet();
        }

        public static string[] GermanAlphabet()
        {
            return new[]
                       {
                           "A", "B", "C", "D", "E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"
                       };
        }
    }
}
