/*
 * Shows the news feed for one app, lets the user switch between that app's news and general news,
 * and opens an email draft for feedback. Callers navigate here through NavigateToFeedPage, which
 * passes the app name and symbol in the query string. OnNavigatedTo reads them back, shows the
 * name as the title and asks the view model to load entries for the symbol in the current UI
 * language. The view model is created before the XAML loads and becomes the DataContext, and the
 * filter buttons call into it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;
using Microsoft.Phone.Tasks;
using CALSARIO.Library.Languages;


namespace CALSARIO.Library.Feeds
{
    public partial class FeedPage : PhoneApplicationPage
    {
        /// <summary>
        /// Recipient of every feedback draft, used by both the page button and FeedbackEMailDirect.
        /// </summary>
        const string FeedbackEmailTarget = "office@company.example";
        const string AppNameKey = "AppName";
        const string AppSymbolKey = "AppSymbol";

        private FeedsPageViewModel ViewModel { get; set; }
        private string AppName { get; set; }
        private string AppSymbol { get; set; }
        private string AppLanguage { get; set; }

        /// <summary>
        /// Both values travel as query-string parameters whose keys must match AppNameKey and
        /// AppSymbolKey.
        /// </summary>
        public static void NavigateToFeedPage(NavigationService ns, string appName, string appSymbol)
        {
            ns.Navigate(new Uri("/CALSARIO.Library;component/Feeds/FeedPage.xaml?AppName=" + appName + "&AppSymbol="+ appSymbol, UriKind.Relative));

        }

        // Konstruktor
        public FeedPage()
        {
            this.ViewModel = new FeedsPageViewModel();
            InitializeComponent();
            LocalizeAppBar();
            this.DataContext = this.ViewModel;
        
        }

        /// <summary>
        /// Relies on the button order in the page's application bar: index 0 is back and index 1 is
        /// feedback, so reordering the XAML would label the wrong buttons.
        /// </summary>
        private void LocalizeAppBar()
        {
            (ApplicationBar.Buttons[0] as ApplicationBarIconButton).Text = Languages.Language.Back;
            (ApplicationBar.Buttons[1] as ApplicationBarIconButton).Text = Languages.Language.Feedback;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // A missing parameter yields an empty string, so the title is blank and the feed loads
            // with an empty symbol.
            if (NavigationContext.QueryString.ContainsKey(AppNameKey))
            {
                AppName = NavigationContext.QueryString[AppNameKey];
            }
            else
            {
                AppName = String.Empty;
            }
            if (NavigationContext.QueryString.ContainsKey(AppSymbolKey))
            {
                AppSymbol = NavigationContext.QueryString[AppSymbolKey];
            }
            else
            {
                AppSymbol = String.Empty;
            }
            ApplicationTitle.Text = AppName;
            AppLanguage = Languages.Language.LanguageKey;
            this.ViewModel.LoadFeedEntries(this.AppSymbol, AppLanguage.ToLanguage());
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // Does nothing when there is no page to return to.
            if (NavigationService.CanGoBack)
                NavigationService.GoBack();
        }



        private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();
            emailComposeTask.To = FeedbackEmailTarget;
            emailComposeTask.Subject = string.Format(Languages.Language.FeedbackAbout, AppName);
            emailComposeTask.Show();
        }

        /// <summary>
        /// Builds the same draft as the page's feedback button, for callers that have no FeedPage
        /// instance.
        /// </summary>
        public static void FeedbackEMailDirect(string appName)
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask();
            emailComposeTask.To = FeedbackEmailTarget;
            emailComposeTask.Subject = string.Format(Languages.Language.FeedbackAbout, appName);
            emailComposeTask.Show();

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.FilterAppNews(this.AppSymbol);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.ViewModel.FilterGeneralNews();
        }
    }
}
