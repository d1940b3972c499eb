/*
 * Adds a NavigationService extension that goes back to the previous page when there is one, or
 * otherwise opens the game-type selection page.
 */
using System;
using System.Windows.Navigation;
using System.Windows;
using System.Windows.Controls;
using Master_Line.Game;

namespace Master_Line
{
    public static class Extensions
    {
        public static void NavigateBackOrHome(this NavigationService ns)
        {
            if (ns.CanGoBack)
                ns.GoBack();
            else
                ns.Navigate(new Uri("/SelectGameType.xaml", UriKind.Relative));
        }
    }
}
