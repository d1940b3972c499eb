/*
 * Mirrors four user settings between SettingsManager and the page's controls: values are read into
 * the check boxes and name box each time the page is navigated to and written back when it is
 * left, so changes are saved only on leaving.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using CALSARIO.Library.Controls;
using Master_Line.Logic;
using Coding4Fun.Phone.Controls;
using CALSARIO.Library;
using Mogade;
using Master_Line.Languages;

namespace Master_Line
{
    public partial class Settings : PhoneApplicationPage
    {
        // Konstruktor
        public Settings()
        {
            InitializeComponent();            
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            disableFieldAnimation.IsChecked     = SettingsManager.Instance.GetAnimationDisabled();
            vibrateOnImpossibleWay.IsChecked    = SettingsManager.Instance.GetVibrateWhenImpossible();
            PlayerName.Text                     = SettingsManager.Instance.GetUserName();
            useOnlineHighScore.IsChecked        = SettingsManager.Instance.GetUseOnlineHighscore();
 	         base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            SettingsManager.Instance.SetAnimationDisabled(disableFieldAnimation.IsChecked.Bool());
            SettingsManager.Instance.SetVibrateWhenImpossible(vibrateOnImpossibleWay.IsChecked.Bool());
            // An empty name box is stored as the localized default name from Language.Player
            // rather than as an empty string.
            SettingsManager.Instance.SetUserName(string.IsNullOrEmpty(PlayerName.Text) ? Master_Line.Languages.Language.Player : PlayerName.Text);
            SettingsManager.Instance.SetUseOnlineHighscore(useOnlineHighScore.IsChecked.Bool());
 	         base.OnNavigatedFrom(e);
        }

        private void PlayerName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter moves focus to the page itself, taking it off the name box; the name is
                // still saved only when the page is left.
                Focus();
            }
        }
    }
}
