/*
 * Tests the feed reader and the news page against a local host that serves XML files from disk.
 * Serve writes the files into a fresh temp folder, starts a server on it and sets the feed base
 * URI environment variable to that server, so the reader and page fetch what the test wrote. Read
 * turns the reader's callback into a blocking call with a two-second limit. PumpUntil and OpenNews
 * drive the phone dispatcher until the page shows the expected text. The variable is never reset,
 * so a test relying on it must call Serve first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using CALSARIO.Library.Feeds;
using Xunit;

namespace MasterLine.Tests
{
    public class FeedTests
    {
        /// <summary>Writes the feed files into a new folder and serves them on 127.0.0.1 as the feed host.</summary>
        private static FeedServer.FeedServer Serve(params string[] nameAndXml)
        {
            // A GUID in "N" form (32 hex digits) gives each call its own folder, so tests never
            // see each other's files.
            var folder = Path.Combine(Path.GetTempPath(), "feeds-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Arguments come in name/content pairs. An odd count throws on the missing content at
            // i + 1.
            for (int i = 0; i < nameAndXml.Length; i += 2)
                File.WriteAllText(Path.Combine(folder, nameAndXml[i]), nameAndXml[i + 1]);
            var server = new FeedServer.FeedServer(folder);
            // This is set after the server exists so BaseUri holds its real port. The tests then
            // read Consts.GetGeneralNewsUri() and get the served file.
            Environment.SetEnvironmentVariable("CALSARIO_FEED_BASE_URI", server.BaseUri);
            return server;
        }

        private static string Feed(params string[] entries)
        {
            // For example, Feed("<Title>x</Title>") gives
            // "<News><CALSARIO><Entry><Title>x</Title></Entry></CALSARIO></News>". Each argument
            // becomes one Entry.
            return "<News><CALSARIO>" + string.Concat(entries.Select(e => "<Entry>" + e + "</Entry>")) + "</CALSARIO></News>";
        }

        private static List<FeedEntry> Read(string url)
        {
            // got stays null if no callback comes within the two seconds, so a hung reader fails
            // the caller's assertion instead of blocking the test.
            List<FeedEntry> got = null;
            var done = new ManualResetEventSlim();
            // The callback may run on another thread. Setting the event after the write to got
            // makes that write visible once Wait returns.
            new FeedReader().GetFeedsAsync(url, l => { got = l; done.Set(); });
            done.Wait(TimeSpan.FromSeconds(2));
            return got;
        }

        private static void PumpUntil(Func<bool> done)
        {
            // Pumps the dispatcher in 20 ms slices for up to two seconds. It returns even if the
            // condition never holds, and the caller's assertions then fail.
            var end = DateTime.UtcNow.AddSeconds(2);
            while (!done() && DateTime.UtcNow < end)
                Deployment.Current.Dispatcher.PumpFor(TimeSpan.FromMilliseconds(20));
        }

        /// <summary>Opens the news page of Master Line (symbol ML) and lets both feeds arrive.</summary>
        private static Phone.PhoneHost OpenNews(string shownWhenLoaded)
        {
            var phone = TestPhone.Start();
            FeedPage.NavigateToFeedPage(phone.CurrentPage.NavigationService, "Master Line", "ML");
            // Callers pass text that only the app's own feed contains, so its appearance shows
            // that feed has been loaded and drawn.
            PumpUntil(() => phone.Screen().Contains(shownWhenLoaded));
            return phone;
        }

        private static void TapAppBar(Phone.PhoneHost phone, string text)
        {
            // An app bar line carries its tap id between the first '[' and ']'. A line holding
            // "[7]" and AppBarButton "Back" taps "7". First throws if no button has that text.
            var line = phone.Screen().Split('\n').First(l => l.Contains("AppBarButton \"" + text + "\""));
            phone.Tap(line.Substring(line.IndexOf('[') + 1, line.IndexOf(']') - line.IndexOf('[') - 1));
        }

        [Fact]
        public void ReaderParsesTheFeedSortedByDate()
        {
            // Replace adds an entry directly under News, outside the inner element, which must not
            // be read. The file lists Late before Early, so the expected order shows entries are
            // sorted by ascending date.
            using (Serve("a.xml", Feed("<Title>Late</Title><EntryDate>2012-05-01</EntryDate><Language>DE</Language><TargetApplication>All</TargetApplication><UniqueEntryId>6f1c1d7e-2b43-4a4e-9d7a-1b2c3d4e5f60</UniqueEntryId>",
                                        "<Title>Early</Title><Description>d</Description><EntryDate>2012-01-01</EntryDate><Language>EN</Language>").Replace("<News>", "<News><Entry><Title>Outside</Title></Entry>")))
            {
                var list = Read(Consts.GetGeneralNewsUri());
                Assert.Equal(new[] { "Early", "Late" }, list.Select(e => e.Title));
                // "DE" maps to German. TargetApplication is kept as its raw string, and the GUID
                // is parsed from its text.
                Assert.Equal(CALSARIO.Library.Controls.InputBoard.Language.German, list[1].Language);
                Assert.Equal("All", list[1].TargetApplication);
                Assert.Equal(new Guid("6f1c1d7e-2b43-4a4e-9d7a-1b2c3d4e5f60"), list[1].UniqueEntryId);
            }
        }

        [Fact]
        public void DescriptionMarkupGivesRunsAndPlainText()
        {
            // Start sets up the phone environment that the accent brush below is read from.
            TestPhone.Start();
            // "[a:x]" gives an accent-coloured run, "[b:x]" a bold run and "[ab:x]" both. Text
            // outside brackets becomes plain runs, giving seven runs here.
            var entry = new FeedEntry { Description = "Hi [a:red] [b:bold] [ab:both]: end" };
            var runs = entry.DescriptionRuns;
            Assert.Equal(new[] { "Hi ", "red", " ", "bold", " ", "both", ": end" }, runs.Select(r => r.Text));
            var accent = CALSARIO.Library.PhoneResourceBrushes.PhoneAccentBrush;
            Assert.NotNull(accent);
            Assert.Equal(new object[] { null, accent, null, null, null, accent, null }, runs.Select(r => (object)r.Foreground));
            Assert.Equal(new[] { false, false, false, true, false, true, false }, runs.Select(r => r.FontWeight.Equals(FontWeights.Bold)));
            // DescriptionBlank keeps the text of every run with the markup removed.
            Assert.Equal("Hi red bold both: end", entry.DescriptionBlank);
        }

        [Fact]
        public void NewsPageShowsTheFeedsFiltersGoesBackAndSendsFeedback()
        {
            // a.xml is the general feed and ML.xml is the app's feed, named by the symbol passed
            // to the page.
            using (Serve("a.xml", Feed("<Title>Library news</Title><Description>For [a:all] apps</Description><EntryDate>2012-03-01</EntryDate><Language>EN</Language><TargetApplication>All</TargetApplication>"),
                         "ML.xml", Feed("<Title>Master Line news</Title><EntryDate>2012-02-01</EntryDate><Language>EN</Language><TargetApplication>ML</TargetApplication>")))
            {
                var phone = OpenNews("Master Line news");
                var screen = phone.Screen();
                Assert.Equal("Master Line", TestPhone.TextOf(phone, "ApplicationTitle"));
                Assert.Contains("\"Library news\"", screen);
                Assert.Contains("\"For all apps\"", screen);

                // Each button limits the list to one feed: the app button hides general news, and
                // the general button hides app news.
                phone.Tap("appNewsButton");
                Assert.Contains("Master Line news", phone.Screen());
                Assert.DoesNotContain("Library news", phone.Screen());
                phone.Tap("generalNewsButton");
                Assert.Contains("Library news", phone.Screen());
                Assert.DoesNotContain("Master Line news", phone.Screen());

                TapAppBar(phone, CALSARIO.Library.Languages.Language.Feedback);
                // The Feedback button records an e-mail whose subject is FeedbackAbout formatted
                // with the app's display name.
                Assert.Contains("E-mail: to office@company.example, subject \"" + string.Format(CALSARIO.Library.Languages.Language.FeedbackAbout, "Master Line") + "\"", Microsoft.Phone.PhoneOutput.History);
                TapAppBar(phone, CALSARIO.Library.Languages.Language.Back);
                Assert.Equal("/MainPage.xaml", phone.Frame.CurrentSource.OriginalString);
                TestPhone.NoErrors();
            }
        }

        [Fact]
        public void NewsPageShowsOnlyEntriesInThePhonesLanguage()
        {
            // The German entry must be hidden and the English one shown. "App news" has no
            // Language element and still appears, because a missing language defaults to English.
            using (Serve("a.xml", Feed("<Title>Meldung</Title><Language>DE</Language><TargetApplication>All</TargetApplication>", "<Title>News</Title><Language>EN</Language><TargetApplication>All</TargetApplication>"),
                         "ML.xml", Feed("<Title>App news</Title><TargetApplication>ML</TargetApplication>")))
            {
                var phone = OpenNews("App news");
                Assert.Contains("\"News\"", phone.Screen());
                Assert.DoesNotContain("Meldung", phone.Screen());
                TestPhone.NoErrors();
            }
        }

        [Fact]
        public void NewsPageStillShowsTheAppsNewsWhenTheGeneralFeedIsBad()
        {
            // The general feed is cut off mid-entry. The app feed must still show and no error may
            // be reported.
            using (Serve("a.xml", "<News><CALSARIO><Entry>", "ML.xml", Feed("<Title>App news</Title><TargetApplication>ML</TargetApplication>")))
            {
                var phone = OpenNews("App news");
                Assert.Contains("App news", phone.Screen());
                TestPhone.NoErrors();
            }
        }

        [Fact]
        public void NewsStayBusyAndLoadOnceUntilBothFeedsHaveArrived()
        {
            // Port 0 gets a free loopback port. The listener accepts the request but never
            // answers, which keeps the general feed pending.
            var feedHost = new TcpListener(IPAddress.Loopback, 0);
            feedHost.Start();
            Environment.SetEnvironmentVariable("CALSARIO_FEED_BASE_URI", "http://127.0.0.1:" + ((IPEndPoint)feedHost.LocalEndpoint).Port + "/");
            var news = new FeedsPageViewModel();
            news.LoadFeedEntries("ML", CALSARIO.Library.Controls.InputBoard.Language.English);
            // AcceptTcpClient blocks until the first load's request connects.
            using (feedHost.AcceptTcpClient())
            {
                // the general feed is asked for and not answered yet
                Deployment.Current.Dispatcher.PumpFor(TimeSpan.FromMilliseconds(300));
                // A second load while the first is pending must not start a new request. Pending
                // staying false for two seconds proves no new connection arrived.
                news.LoadFeedEntries("ML", CALSARIO.Library.Controls.InputBoard.Language.English);
                Assert.False(SpinWait.SpinUntil(feedHost.Pending, 2000));
                Assert.True(Microsoft.Phone.Shell.SystemTray.ProgressIndicator.IsVisible);
                // The listener stops and the accepted client is closed when the using block ends,
                // so the pending request fails. The view model must then finish and hide the
                // progress indicator.
                feedHost.Stop();
            }
            PumpUntil(() => !Microsoft.Phone.Shell.SystemTray.ProgressIndicator.IsVisible);
            Assert.False(Microsoft.Phone.Shell.SystemTray.ProgressIndicator.IsVisible);
        }

        [Theory]
        [InlineData("a.xml")]
        [InlineData("missing.xml")]
        public void ABadFeedOrAFailedDownloadGivesAnEmptyList(string name)
        {
            // "a.xml" is truncated XML and "missing.xml" names no file. Both must give an empty
            // list rather than null.
            using (var server = Serve("a.xml", "<News><CALSARIO><Entry><Title>cut off"))
                Assert.Empty(Read(server.BaseUri + name));
        }

        [Fact]
        public void AMissingElementGivesItsDefault()
        {
            using (Serve("a.xml", Feed("<Title>Only a title</Title>")))
            {
                var entry = Read(Consts.GetGeneralNewsUri()).Single();
                Assert.Null(entry.Description);
                // With a null Description, DescriptionBlank is "" and DescriptionRuns holds one
                // empty run, not an empty list.
                Assert.Equal("", entry.DescriptionBlank);
                Assert.Equal(new[] { "" }, entry.DescriptionRuns.Select(r => r.Text));
                Assert.Null(entry.TargetApplication);
                // A missing Language gives English, a missing id gives Guid.Empty, and EntryDate
                // is nullable and left null.
                Assert.Equal(CALSARIO.Library.Controls.InputBoard.Language.English, entry.Language);
                Assert.Equal(Guid.Empty, entry.UniqueEntryId);
                Assert.Null(entry.EntryDate);
            }
        }
    }
}
