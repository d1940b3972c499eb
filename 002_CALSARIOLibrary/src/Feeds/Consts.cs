/*
 * Builds feed addresses: the general feed has a fixed address, and an app's own feed puts the
 * app's symbol in the file name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Feeds
{
    public static class Consts
    {
        public const string AppSymbolGeneralNews = "All";
        private const string UriToGeneralNews = @"http://www.feeds-host.example/news/a.xml";
        private const string UriToSpecificNews = @"http://www.feeds-host.example/news/{0}.xml";

        public static string GetSpecificNewsUri(string appSymbol)
        {
            // For example, appSymbol "Abc" gives .../news/Abc.xml, and the symbol is inserted as
            // given, without escaping.
            return string.Format(UriToSpecificNews, appSymbol);
        }

        public static string GetGeneralNewsUri()
        {
            return UriToGeneralNews;
        }
    }
}
