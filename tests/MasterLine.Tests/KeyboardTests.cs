/*
 * Hosts the library's controls one at a time on the phone through Host<T> and drives them with
 * taps and slides. The events they raise are recorded into lists and compared in order. The tests
 * cover MyButton's clicks and brushes, the highlight controller that shows the key under a sliding
 * finger, both on-screen keyboards and their switch to English, the orientation strip, and the
 * wiki search's browser navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CALSARIO.Library;
using CALSARIO.Library.Controls;
using CALSARIO.Library.Controls.InputBoard;
using Microsoft.Phone;
using Phone;
using Xunit;
using static MasterLine.Tests.TestPhone;

namespace MasterLine.Tests
{
    /// <summary>The library's on-screen keyboards, buttons, the orientation strip and the wiki search, hosted on the phone.</summary>
    public class KeyboardTests
    {
        internal static TextBlock Text(DependencyObject root, string text)
        {
            // First throws when no TextBlock has exactly this text.
            return All(root).OfType<TextBlock>().First(t => t.Text == text);
        }

        [Fact]
        public void MyButtonClicksOncePerPressOrReleaseAndShowsItsLooks()
        {
            PhoneHost phone;
            var button = Host<MyButton>(out phone);
            var root = (Grid)button.FindName("LayoutRoot");
            button.Description = "Q";
            int clicks = 0;
            Brush pressed = null;
            button.OnClick += (s, e) => clicks++;
            // The brush is captured on press, so the test can check the active accent brush shown
            // while the finger is down.
            button.MouseLeftButtonDown += (s, e) => pressed = root.Background;

            phone.Tap("descriptionText");
            // One tap gives one click, and the background returns to the normal accent brush
            // afterwards.
            Assert.Equal(1, clicks);
            Assert.Same(PhoneResourceBrushes.PhoneAccentBrushAct, pressed);
            Assert.Same(PhoneResourceBrushes.PhoneAccentBrush, root.Background);
            Assert.Contains("descriptionText \"Q\"", phone.Screen());

            // Clicking on press changes when the click fires, not how often: the next tap still
            // adds just one click.
            button.ClickOnMouseDown = true;
            phone.Tap("descriptionText");
            Assert.Equal(2, clicks);

            // A disabled button ignores the tap and shows the disable brush.
            button.IsEnabled = false;
            phone.Tap("descriptionText");
            Assert.Equal(2, clicks);
            Assert.Same(PhoneResourceBrushes.PhoneDisableBrush, root.Background);
            TestPhone.NoErrors();
        }

        [Fact]
        public void HighlightShowsTheButtonUnderTheFingerAndClicksTheLastOneOnLeaving()
        {
            PhoneHost phone;
            var page = Host<StackPanel>(out phone);
            var controller = new ButtonHighlightController();
            var keys = new StackPanel();
            var a = new MyButton { Description = "A" };
            var b = new MyButton { Description = "B", IsClickInGroupEnabled = true };
            keys.Children.Add(a);
            keys.Children.Add(b);
            page.Children.Add(controller);
            page.Children.Add(keys);
            // The controller is given the panel and the two buttons it tracks.
            controller.SetMyButtonCollection(keys, a, b);
            var clicked = new List<string>();
            a.OnClick += (s, e) => clicked.Add("A");
            b.OnClick += (s, e) => clicked.Add("B");
            string underFingerOnA = null, underFingerOnB = null;
            // The screen is captured as the finger enters each button, to see whether the descText
            // highlight is up at that moment.
            a.MouseEnter += (s, e) => underFingerOnA = phone.Screen();
            b.MouseEnter += (s, e) => underFingerOnB = phone.Screen();

            // One slide from A onto B, then the finger leaves.
            HostServices.RaiseSlide(a, b);

            // The highlight shows for B but not for A. Only B is clicked, and the highlight is
            // gone once the finger has left.
            Assert.DoesNotContain("descText", underFingerOnA);
            Assert.Contains("descText \"B\"", underFingerOnB);
            Assert.Equal(new[] { "B" }, clicked);
            Assert.DoesNotContain("descText", phone.Screen());
            TestPhone.NoErrors();
        }

        [Fact]
        public void VirtualKeyboardRaisesLettersAndSpecialKeysAndEnglishHidesGermanLetters()
        {
            PhoneHost phone;
            var keyboard = Host<VirtualKeyboard>(out phone);
            var entered = new List<string>();
            keyboard.OnEnterSomethingOnVirtualKeyboard += (s, e) => entered.Add(e.InputText);
            keyboard.OnEnterSpecialKeyOnVirtualKeyboard += (s, e) => entered.Add(e.SpecialKey.ToString());

            phone.Tap("qButton");
            phone.Tap("aeButton");
            phone.Tap(All(keyboard).OfType<Button>().Single(x => (string)x.Content == "←"));
            phone.Tap(Text(keyboard, "?"));
            phone.Tap("goRightButton");
            // Each letter key raises its text, "aeButton" raising "Ä"; the arrow, question mark
            // and go-right keys raise special keys instead.
            Assert.Equal(new[] { "Q", "Ä", "Backspace", "Help", "GoRightOrDown" }, entered);

            // After switching to English the German letters disappear, and the key named yButton
            // enters "Z".
            keyboard.SetLanguage(Language.English);
            var screen = phone.Screen();
            Assert.DoesNotContain("\"Ä\"", screen);
            Assert.DoesNotContain("\"ß\"", screen);
            Assert.Contains("yButton", screen);
            phone.Tap("yButton");
            Assert.Equal("Z", entered.Last());
            TestPhone.NoErrors();
        }

        [Fact]
        public void VirtualKeyboardExRaisesLettersAndArrowsAndEnglishHidesGermanLetters()
        {
            PhoneHost phone;
            var keyboard = Host<VirtualKeyboardEx>(out phone);
            var entered = new List<string>();
            keyboard.OnEnterSomethingOnVirtualKeyboard += (s, e) => entered.Add(e.InputText);
            keyboard.OnEnterSpecialKeyOnVirtualKeyboard += (s, e) => entered.Add(e.SpecialKey.ToString());

            phone.Tap(Text(keyboard, "Q"));
            // Tapping a key's text raises it, and the entered letter also shows in the keyboard's
            // entry text.
            Assert.Contains("KeyboardEntryText \"Q\"", phone.Screen());
            phone.Tap(Text(keyboard, "ß"));
            phone.Tap(Text(keyboard, "◄"));
            phone.Tap(Text(keyboard, "►"));
            Assert.Equal(new[] { "Q", "ß", "GoLeftOrUp", "GoRightOrDown" }, entered);

            // In English the umlauts and ß are hidden, and a "-" key is shown instead.
            keyboard.SetLanguage(Language.English);
            var screen = phone.Screen();
            foreach (var german in new[] { "Ä", "Ö", "Ü", "ß" })
                Assert.DoesNotContain("TextBlock \"" + german + "\"", screen);
            Assert.Contains("TextBlock \"-\"", screen);
            TestPhone.NoErrors();
        }

        [Fact]
        public void OrientationStripRaisesOrientationAndItsKeys()
        {
            PhoneHost phone;
            var strip = Host<HorizVerticSelection>(out phone);
            var raised = new List<string>();
            strip.OrientationChanged += (s, e) => raised.Add(e.SelectedOrientation.ToString());
            strip.ButtonClick += (s, e) => raised.Add(e.SpecialKey.ToString());

            phone.Tap("verticalRB");
            phone.Tap("horizontalRB");
            phone.Tap("helpBtn");
            phone.Tap("saveWordBtn");
            strip.SaveWordEnabled = false;
            // With saving words disabled, the second save tap raises nothing, so only one
            // SynonymPlus is recorded.
            phone.Tap("saveWordBtn");

            Assert.Equal(new[] { "Vertical", "Horizontal", "Help", "SynonymPlus" }, raised);
            // Vertical is shown unchecked once horizontal has been chosen.
            Assert.Contains("verticalRB \"[ ] VC\"", phone.Screen());
            TestPhone.NoErrors();
        }

        [Theory]
        [InlineData(Language.German, "WebBrowser: http://de.wikipedia.org/w/index.php?title=Spezial%3ASuche&search=Blauer+Himmel")]
        [InlineData(Language.English, "WebBrowser: http://en.wikipedia.org/w/index.php?title=Special%3ASearch&search=Blauer+Himmel")]
        public void WikiSearchSendsTheTermToTheSearchAddressOfTheLanguage(Language language, string shown)
        {
            PhoneHost phone;
            var search = Host<WikiSearch>(out phone);
            // The search navigates the hosted WebBrowser once, to the language's search address
            // with the term encoded, a space becoming '+'.
            search.SearchWiki(language, "Blauer Himmel");
            Assert.Equal(new[] { shown }, PhoneOutput.History);
            Assert.Contains("WebBrowser webBrowser", phone.Screen());
            TestPhone.NoErrors();
        }
    }
}
