using System.Linq;
using Microsoft.Phone;
using Xunit;

namespace MasterLine.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsPlayTimeAndTheOnlineMessageOnlyOnce()
        {
            var phone = TestPhone.Start();
            Assert.Equal("/MainPage.xaml", phone.Frame.CurrentSource.OriginalString);
            Assert.Contains("00:00:00", TestPhone.TextOf(phone, "absolutePlayTime"));
            Assert.Single(PhoneOutput.History, h => h.StartsWith("MessageBox:"));
            Assert.DoesNotContain("GirlyEditionText", phone.Screen());

            phone.Deactivate();
            var again = TestPhone.Start(freshInstall: false);
            Assert.DoesNotContain(PhoneOutput.History, h => h.StartsWith("MessageBox:"));
            TestPhone.NoErrors();
        }

        [Fact]
        public void PlayOpensGameTypePageAndBackOnStartPageClosesTheApp()
        {
            var phone = TestPhone.Start();
            phone.Tap("startGameButton");
            Assert.Equal("/SelectGameType.xaml", phone.Frame.CurrentSource.OriginalString);
            phone.Back();
            Assert.Equal("/MainPage.xaml", phone.Frame.CurrentSource.OriginalString);
            phone.Back();
            Assert.True(phone.Closed);
            TestPhone.NoErrors();
        }
    }
}
