// Stand-in for the Coding4Fun Windows Phone Toolkit's MessagePrompt and RoundButton, written from
// their callers: the prompt shows its title, message and body with OK (and Cancel) over the page,
// and raises Completed with the user's choice; Back on the page cancels it.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Phone.Controls;

namespace Coding4Fun.Phone.Controls
{
    public enum PopUpResult { Cancelled, NoResponse, UserDismissed, Ok }

    /// <summary>
    /// This stub carries only PopUpResult. The toolkit's PopUpEventArgs also carries a Result of
    /// type T and an Error.
    /// </summary>
    public class PopUpEventArgs<T, TPopUpResult> : EventArgs
    {
        public TPopUpResult PopUpResult { get; set; }
    }

    public class MessagePrompt : UserControl
    {
        private Popup popup;
        private PhoneApplicationPage page;

        public string Title { get; set; }
        public string Message { get; set; }
        public object Body { get; set; }
        public bool IsCancelVisible { get; set; }
        public bool IsOpen { get { return popup != null && popup.IsOpen; } }

        public event EventHandler<PopUpEventArgs<string, PopUpResult>> Completed;

        public void Show()
        {
            var panel = new StackPanel();
            if (!string.IsNullOrEmpty(Title)) panel.Children.Add(new TextBlock { Name = "Title", Text = Title });
            if (!string.IsNullOrEmpty(Message)) panel.Children.Add(new TextBlock { Name = "Message", Text = Message });
            var body = Body as UIElement;
            if (body != null) panel.Children.Add(body);
            else if (Body != null) panel.Children.Add(new TextBlock { Text = Body.ToString() });
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            var ok = new Button { Name = "OK", Content = "ok" };
            ok.Click += (s, e) => Hide(PopUpResult.Ok);
            buttons.Children.Add(ok);
            if (IsCancelVisible)
            {
                var cancel = new Button { Name = "Cancel", Content = "cancel" };
                cancel.Click += (s, e) => Hide(PopUpResult.Cancelled);
                buttons.Children.Add(cancel);
            }
            panel.Children.Add(buttons);
            Content = panel;
            var frame = Application.Current == null ? null : Application.Current.RootVisual as PhoneApplicationFrame;
            page = frame == null ? null : frame.Content as PhoneApplicationPage;
            if (page != null) page.BackKeyPress += OnBackKeyPress;
            popup = new Popup { Child = this };
            popup.IsOpen = true;
        }

        public void Hide()
        {
            Hide(PopUpResult.UserDismissed);
        }

        private void OnBackKeyPress(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide(PopUpResult.Cancelled);
        }

        private void Hide(PopUpResult result)
        {
            if (popup == null) return;
            popup.IsOpen = false;
            popup = null;
            if (page != null) page.BackKeyPress -= OnBackKeyPress;
            page = null;
            var h = Completed;
            if (h != null) h(this, new PopUpEventArgs<string, PopUpResult> { PopUpResult = result });
        }
    }

    /// <summary>
    /// This stub adds nothing to Button. The toolkit's RoundButton draws a round button that shows
    /// an image.
    /// </summary>
    public class RoundButton : Button
    {
    }
}
