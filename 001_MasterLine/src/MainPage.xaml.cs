/*
 * Start page. Each time it is shown, it refreshes the total play time, shows the label for the
 * current edition and, once only, shows the online-play message. Its buttons navigate to game
 * selection, settings or the high scores, open a prompt holding a HelpControl (help), start a
 * feedback e-mail, or open the store's publisher and rating pages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Advertising.Mobile.UI;
using Master_Line.Languages;
using CALSARIO.Library.Controls;
using CALSARIO.Library.Controls.AppCatalog;
using CALSARIO.Library.Feeds;
using CALSARIO.Library;
using Coding4Fun.Phone.Controls;

namespace Master_Line
{
	public partial class MainPage : PhoneApplicationPage
	{
		// Konstruktor
		public MainPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// OnNavigatedTo runs on every arrival, including returns with Back, so the play time shown
		/// stays current.
		/// </summary>
		protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
		{
			this.absolutePlayTime.Text = string.Format(Master_Line.Languages.Language.AbsolutePlaytime, SettingsManager.Instance.GetAbsolutePlayTime().TimeSpanToHoursMinutesSeconds());
			// All three labels are collapsed first, so exactly one ends up visible, or none for
			// StandardEdition.
			GirlyEditionText.Visibility = StarEditionText.Visibility = ChildrenEditionText.Visibility = Visibility.Collapsed;
			if (App.MetroLinesType == App.AppType.GirlyEdition)
				GirlyEditionText.Visibility = Visibility.Visible;

			if (App.MetroLinesType == App.AppType.StarEdition)
				StarEditionText.Visibility = Visibility.Visible;

			if (App.MetroLinesType == App.AppType.ChildrenEdition)
				ChildrenEditionText.Visibility = Visibility.Visible;

			if (SettingsManager.Instance.ShowChangePlayerNameMessage)
			{
				MessageBox.Show(Master_Line.Languages.Language.OnlinePlayMessage);
				// The flag is cleared right after the message, so later visits skip it.
				SettingsManager.Instance.ShowChangePlayerNameMessage = false;
			}

			base.OnNavigatedTo(e);
		}

		private void startGameButton_Click(object sender, RoutedEventArgs e)
		{
			this.NavigationService.Navigate(new Uri("/SelectGameType.xaml", UriKind.Relative));
		}

		private void settingsButton_Click(object sender, RoutedEventArgs e)
		{
			this.NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
		}

		private void highScoreButton_Click(object sender, RoutedEventArgs e)
		{
			this.NavigationService.Navigate(new Uri("/HighScores.xaml", UriKind.Relative));
		}

		private void helpButton_Click(object sender, RoutedEventArgs e)
		{
			// The prompt's body is a new HelpControl each time the button is pressed.
			HelpControl control = new HelpControl();

			MessagePrompt prompt = new MessagePrompt();
			prompt.Body = control;

			prompt.Show();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			FeedPage.FeedbackEMailDirect(Master_Line.Languages.Language.AppName);
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			AppCatalogDataSource.OpenMarketplaceShowPublisherApps();
		}

		private void Button_Click_2(object sender, RoutedEventArgs e)
		{
			AppCatalogDataSource.OpenMarketplaceRateApp();
		}
	}
}
