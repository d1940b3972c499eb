/*
 * Downloads a feed as a string with WebClient and, when the download finishes, parses it into
 * FeedEntry objects and passes the sorted list to a callback. GetFeedsAsync stores the callback in
 * a field and then starts the download. The completion handler reads that field, so it calls the
 * callback set by the most recent GetFeedsAsync call. A failed download or a feed that does not
 * parse gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace CALSARIO.Library.Feeds
{
    public class FeedReader
    {
        private Action<List<FeedEntry>> completed;


        public void GetFeedsAsync(string url, Action<List<FeedEntry>> completed)
        {
            this.completed = completed;

            var wc = new WebClient();
            wc.DownloadStringCompleted += wc_DownloadStringCompleted;
            // The url must be absolute, or the Uri constructor throws before any download starts.
            wc.DownloadStringAsync(new Uri(url, UriKind.Absolute));
        }

        void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            var items = new List<FeedEntry>();
            if (e.Error==null)
            {
                try
                {
                    var stringReader = new StringReader(e.Result);
                    XDocument doc = XDocument.Load(stringReader);

                    // Only Entry elements beneath an CALSARIO element are read, and Entry elements
                    // elsewhere in the document are ignored.
                    IEnumerable<FeedEntry> result = from x in doc.Descendants("CALSARIO").Descendants("Entry")
                                                    select new FeedEntry
                                                    {
                                                        Description = x.GetValue("Description"),
                                                        EntryDate = x.GetDateTimeValue("EntryDate"),
                                                        ExternalLink = x.GetValue("ExternalLink"),
                                                        ImageLinkUrl = x.GetValue("ImageLinkUrl"),
                                                        ImageSourceUrl = x.GetValue("ImageSourceUrl"),
                                                        ImageTitle = x.GetValue("ImageTitle"),
                                                        Language = x.GetLanguageValue("Language"),
                                                        TargetApplication = x.GetValue("TargetApplication"),
                                                        Title = x.GetValue("Title"),
                                                        UniqueEntryId = x.GetGuidValue("UniqueEntryId")
                                                    };
                    // AddRange runs the query, so each entry's fields are read here, and Sort then
                    // orders the list in place by FeedEntry.Comparer.
                    items.AddRange(result);
                    items.Sort(FeedEntry.Comparer);

                  
                    completed(items);
                }
                catch (Exception)
                {
                    // A feed that does not parse gives an empty list too.
                    completed(new List<FeedEntry>());
                }
            }
            else
            {
                // On a download error the callback still runs, with the empty list.
                completed(items); 
            }
        }
    }
}
