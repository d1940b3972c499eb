/*
 * Builds feed addresses: the general feed has a fixed address under the feed base address, and an
 * app's own feed puts the app's symbol in the file name.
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
        private const string DefaultFeedBaseUri = @"http://www.feeds-host.example/news/";
        // The setting CALSARIO_FEED_BASE_URI (an environment variable, e.g. http://127.0.0.1:8080/)
        // points the feeds at another host; without it the default address is used.
        private static string FeedBaseUri { get { return System.Environment.GetEnvironmentVariable("CALSARIO_FEED_BASE_URI") ?? DefaultFeedBaseUri; } }
        private static string UriToGeneralNews { get { return FeedBaseUri + "a.xml"; } }
        private static string UriToSpecificNews { get { return FeedBaseUri + "{0}.xml"; } }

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
