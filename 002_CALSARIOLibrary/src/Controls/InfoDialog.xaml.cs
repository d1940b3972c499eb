/*
 * Shows a message prompt with a header, a text or arbitrary content, and a don't-show-again
 * checkbox, but only if the SettingsManager still allows the message with the given id. Each
 * static show call builds a dialog through the private constructor. That constructor keeps the
 * SettingsManager and message id on the instance, so the static completion handler can reach them
 * through the prompt's Body. When the prompt completes with Ok, the handler writes the inverted
 * checkbox state back as the message's show flag, so a checked box suppresses the message on later
 * calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Coding4Fun.Phone.Controls;

namespace CALSARIO.Library.Controls
{
    public partial class InfoDialog : UserControl
    {
        #region .ctors
        /// <summary>
        /// Konstruktor. Erstellt eine neue Instanz der InfoDialog-Klasse.
        /// </summary>
        public InfoDialog()
        {
            InitializeComponent();
        }

        private SettingsManager SettingsManager { get; set; }
        private string MsgID { get; set; }
        private InfoDialog(SettingsManager sm, string msgId)
            : this()
        {
            SettingsManager = sm;
            MsgID = msgId;
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Text variant: fills InfoText; a null or empty header keeps the header defined in XAML.
        /// </summary>
        public static void ShowInfoDialog(SettingsManager sm, string msgId, string text, string header = null, bool dontShowAgainActivated = false)
        {
            if (sm.GetShowMessage_CALSARIO_Library(msgId))
            {
                InfoDialog info = new InfoDialog(sm, msgId);
                info.DontShowAigainCB.IsChecked = dontShowAgainActivated; //default

                if (!String.IsNullOrEmpty(header))
                    info.HeaderText.Text = header;

                info.InfoText.Text = text;
                var mp = new MessagePrompt() { Body = info };
                mp.Completed += new EventHandler<PopUpEventArgs<String, PopUpResult>>(mp_Completed);
                mp.Show();
            }
        }

        /// <summary>
        /// Content variant: the ContentPresenter is made visible and receives the content, while
        /// InfoText stays unset.
        /// </summary>
        public static void ShowInfoDialog(SettingsManager sm, string msgId, object content, string header = null, bool dontShowAgainActivated = false)
        {
            if (sm.GetShowMessage_CALSARIO_Library(msgId))
            {
                InfoDialog info = new InfoDialog(sm, msgId);
                info.DontShowAigainCB.IsChecked = dontShowAgainActivated; //default

                if (!String.IsNullOrEmpty(header))
                    info.HeaderText.Text = header;

                info.ContentPresenter.Visibility = System.Windows.Visibility.Visible;
                info.ContentPresenter.Content = content; // adds the content to the contentpresenter
                var mp = new MessagePrompt() { Body = info };
                mp.Completed += new EventHandler<PopUpEventArgs<String, PopUpResult>>(mp_Completed);
                mp.Show();
            }
        }

        private static void mp_Completed(object sender, PopUpEventArgs<String, PopUpResult> e)
        {
            MessagePrompt mp = sender as MessagePrompt;
            // Detaches the static handler from this prompt once it has fired; a fresh subscription
            // is made for each prompt shown.
            mp.Completed -= new EventHandler<PopUpEventArgs<String, PopUpResult>>(mp_Completed);
            // Only Ok updates the setting; any other result leaves the message enabled as it was.
            if (e.PopUpResult == PopUpResult.Ok)
            {
                var info = mp.Body as InfoDialog;
                info.SettingsManager.SetShowMessage_CALSARIO_Library(info.MsgID, !Extensions.Bool(info.DontShowAigainCB.IsChecked));
            }
        }
        #endregion
    }
}
