/*
 * Shows Wikipedia search results inside an embedded web browser, using the German or English
 * search page chosen by the given language.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using CALSARIO.Library.Controls.InputBoard;

namespace CALSARIO.Library.Controls
{
	public partial class WikiSearch : UserControl
	{
        private const string WikiUrlDe = "http://de.wikipedia.org/w/index.php?title=Spezial%3ASuche&search={0}";
        private const string WikiUrlEn = "http://en.wikipedia.org/w/index.php?title=Special%3ASearch&search={0}";
		public WikiSearch()
		{
			// Required to initialize variables
			InitializeComponent();

            
		}

        public void SearchWiki(Language language, string searchFor)
        {
            // Spaces become '+', the query-string form of a space; other characters are escaped for
            // the query string.
            searchFor = Uri.EscapeDataString(searchFor).Replace("%20", "+");
            string url = null;
            if (language == InputBoard.Language.English)
            {
                url = string.Format(WikiUrlEn, searchFor);
            }
            else if (language == InputBoard.Language.German)
            {
                url = string.Format(WikiUrlDe, searchFor);
            }
            // Any language other than English or German leaves url null, and the browser is not
            // touched.
            if (!String.IsNullOrEmpty(url))
            {
                this.webBrowser.Navigate(new Uri(url));
            }

            
        }
	}
}
