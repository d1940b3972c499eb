/*
 * Every instance returns the same static Language object, so all bindings share one set of
 * strings.
 */
using System.Windows;

namespace CALSARIO.Library.Languages
{
    public class LocalizedStrings
    {
        private static Language _localizedString = new Language();

        public Language LocalizedString
        { get { return _localizedString; } }
    }
}
