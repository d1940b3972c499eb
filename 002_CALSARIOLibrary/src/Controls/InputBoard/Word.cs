/*
 * Models a vocabulary word with its string value, optional attributes, a language, and two kinds
 * of links to other words: synonyms and translations. Both link lists are private and are changed
 * only through the Add and Remove methods, which by default keep the relation mutual, so that A
 * listing B implies B lists A. The RemoveMeFrom methods unlink this word from its partners' lists
 * but leave its own lists untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class Word
    {
        public Word(String value, String[] attributes = null)
        {
            // A null or empty value is rejected; a value made only of spaces is accepted.
            if (String.IsNullOrEmpty(value))
                throw new ArgumentException("value has to have a non empty value!");

            Value = value;
            Synonyms = new List<Word>();
            Translations = new List<Word>();
            Attributes = attributes;
            // Only the space character counts here; tabs or other whitespace do not set the flag.
            ContainsWhiteSpace = (Value.IndexOf(' ') != -1);
        }

        private List<Word> Synonyms { get; set; }

        public int CountSynonyms
        { get { return Synonyms.Count; } }

        public IEnumerable<Word> SynonymsOfWord()
        {
            return Synonyms;
        }

        public void RemoveSynonym(Word w, bool removeInSynonymWords = true)
        {
            if (Synonyms.Contains(w))
            {
                if(removeInSynonymWords)
                {
                    // With the flag false, only this side is unlinked, and w still lists this
                    // word.
                    w.Synonyms.Remove(this);
                }
                Synonyms.Remove(w);
            }
        }

        public void RemoveMeFromSynonyms()
        {
            foreach (var synonym in Synonyms)
            {
                if (synonym.Synonyms.Contains(this))
                {
                    synonym.Synonyms.Remove(this);
                }
            }
        }

        public void AddSynonym(Word w, bool addSelfToOtherSynonym = true)
        {
            if (!Synonyms.Contains(w))
                Synonyms.Add(w);
            // The back-link is added even when w was already in this list, so a one-sided pair
            // becomes mutual.
            if (addSelfToOtherSynonym)
                if (!w.Synonyms.Contains(this))
                    w.Synonyms.Add(this);
        }

        public void AddSynonym(IEnumerable<Word> words)
        {
            foreach (var item in words)
            {
                AddSynonym(item);
            }
        }

        private List<Word> Translations { get; set; }

        public IEnumerable<Word> TranslationsOfWord()
        {
            return Translations;
        }

        public int CountTranslations
        { get { return Translations.Count; } }

        public void AddTranslation(Word w)
        {
            if (!Translations.Contains(w))
                Translations.Add(w);
            // The recursive call adds this word to w's list and then finds w already here, so the
            // recursion stops after one level.
            if (!w.Translations.Contains(this))
                w.AddTranslation(this);
        }

        public void AddTranslation(IEnumerable<Word> words)
        {
            foreach (var item in words)
            {
                AddTranslation(item);
            }
        }

        public void RemoveTranslation(Word w)
        {
            // Unlike RemoveSynonym, both sides are always unlinked, and List.Remove ignores
            // entries that are missing.
            Translations.Remove(w);
            w.Translations.Remove(this);
        }

        /// <summary>
        /// Removes this word from all word, which are a translation to this one.
        /// Hint: This does not delete this word, but deletes the reference 
        /// of this on to other words.
        /// </summary>
        public void RemoveMeFromTranslations()
        {
            foreach (var translation in Translations)
            {
                translation.Translations.Remove(this);
            }
        }

        public String Value { get; private set; }
        public String[] Attributes { get; set; }

        public bool ContainsWhiteSpace { get; private set; }

        public override string ToString()
        { return Value; }

        public Language LanguageInformation { get; set; }

        public String[] SynonymsToStringArray()
        {
            var res = new String[Synonyms.Count];
            for (var i = 0; i < res.Length; i ++)
            {
                res[i] = Synonyms[i].Value;
            }
            return res;
        }
    }
}
