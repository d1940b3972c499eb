/*
 * Hosts one UIElement in contentStackPanel beneath an X button and reports clicks on that button
 * through ClickClose. Assigning new content replaces whatever the panel held. The control never
 * hides or removes itself, so a subscriber to ClickClose must do that.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace CALSARIO.Library.Controls
{
    public partial class CloseableControl : UserControl
    {
        /// <summary>
        /// The change callback clears the panel and then adds the new element, so the panel shows
        /// at most one child, and setting null simply empties it. The element must not already have
        /// a parent elsewhere, because Silverlight allows an element only one parent.
        /// </summary>
        public static DependencyProperty ClosableContentProperty =
            DependencyProperty.Register("CloseableContent", typeof (UIElement), typeof (CloseableControl),
                                        new PropertyMetadata(new PropertyChangedCallback((depObj, e) =>
                                                                                             {
                                                                                                 var contentPanel =
                                                                                                     (depObj as
                                                                                                      CloseableControl).
                                                                                                         contentStackPanel;
                                                                                                 // Clearing first detaches the previous element, so
                                                                                                 // that element can be hosted somewhere else
                                                                                                 // afterward.
                                                                                                 contentPanel.
                                                                                                     Children.Clear();
                                                                                                 if (e.NewValue!=null)
                                                                                                 {
                                                                                                     contentPanel.
                                                                                                         Children.Add(
                                                                                                         e.NewValue as
                                                                                                         UIElement);
                                                                                                 }
                                                                                             }))
                );

        public CloseableControl()
        {
            InitializeComponent();
        }
      
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber a click has no effect.
            if (ClickClose != null)
            {
                ClickClose(this, EventArgs.Empty); 
            }
        }

        /// <summary>
        /// Both accessors go through ClosableContentProperty, so setting this property runs the
        /// change callback that fills the panel.
        /// </summary>
        public UIElement ClosableContent
        {
            get { return (UIElement)GetValue(ClosableContentProperty); }
            set { SetValue(ClosableContentProperty, value); }
        }

        public event EventHandler ClickClose;
    }
}
