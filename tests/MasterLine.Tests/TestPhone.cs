using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Phone;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MasterLine.Tests
{
    /// <summary>Starts the game as the phone does, on a fresh install unless told otherwise.</summary>
    public static class TestPhone
    {
        public static void WipeStore()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (var file in store.GetFileNames())
                    store.DeleteFile(file);
        }

        public static PhoneHost Start(bool freshInstall = true)
        {
            foreach (var popup in Popup.OpenPopups) popup.IsOpen = false;
            Deployment.Current.Dispatcher.PumpUntilIdle(System.TimeSpan.FromSeconds(5));
            Deployment.Current.Dispatcher.UnhandledExceptions.Clear();
            if (freshInstall) WipeStore();
            // Each test's online scores in a leaderboard store of its own.
            if (freshInstall) System.Environment.SetEnvironmentVariable("MOGADE_SCORES_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MasterLine.Tests", System.Guid.NewGuid() + ".jsonl"));
            // A new start of the phone is a new process: no high scores loaded yet.
            typeof(Master_Line.HighScore.HighScoreManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PhoneOutput.Clear();
            var host = new PhoneHost();
            host.Start(typeof(Master_Line.App));
            return host;
        }

        /// <summary>Hosts one new control of a type on an empty page, as the phone's --control does.</summary>
        public static T Host<T>(out PhoneHost phone) where T : UIElement
        {
            foreach (var popup in Popup.OpenPopups) popup.IsOpen = false;
            Deployment.Current.Dispatcher.UnhandledExceptions.Clear();
            PhoneOutput.Clear();
            phone = new PhoneHost();
            phone.StartControl(typeof(T));
            return (T)phone.CurrentPage.Content;
        }

        /// <summary>An element and everything below it, shown or not.</summary>
        public static IEnumerable<DependencyObject> All(DependencyObject d)
        {
            yield return d;
            foreach (var c in HostServices.Children(d))
                foreach (var x in All(c)) yield return x;
        }

        public static string TextOf(PhoneHost host, string name)
        {
            return ((TextBlock)host.Find(name)).Text;
        }

        public static void NoErrors()
        {
            Assert.Empty(Deployment.Current.Dispatcher.UnhandledExceptions);
        }
    }
}
