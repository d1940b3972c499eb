/*
 * Exposes one shared Language instance through an instance property, so every LocalizedStrings
 * object hands out the same static object, created once when the class is first used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Master_Line;
using System.Resources;
using System.Windows.Resources;

namespace Master_Line.Languages
{
    public class LocalizedStrings
    {
        private static Language _localizedString = new Language();

        public Language LocalizedString
        {
            get
            {
                return _localizedString;
            }
        }
    }
}
