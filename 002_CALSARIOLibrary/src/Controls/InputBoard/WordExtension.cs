/*
 * Turns a Word into a StringTuple that pairs its Value with either its translations or its
 * synonyms, each joined into one text by ToSingleText.
 */
using CALSARIO.Library.Collections;

namespace CALSARIO.Library.Controls.InputBoard
{
    public static class WordExtension
    {
        public static StringTuple WordAndTranslationsToStringTuple(this Word word)
        {
            return new StringTuple(word.Value, word.TranslationsOfWord().ToSingleText());
        }

        public static StringTuple WordAndSynonymsToStringTuple(this Word word)
        {
            return new StringTuple(word.Value, word.SynonymsOfWord().ToSingleText());
        }
    }
}
