using System.IO.IsolatedStorage;
using System.Linq;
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
            PhoneOutput.Clear();
            var host = new PhoneHost();
            host.Start(typeof(Master_Line.App));
            return host;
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
