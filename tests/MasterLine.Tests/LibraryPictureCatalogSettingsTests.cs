/*
 * Checks the library's picture, catalog and settings helpers against the phone host: grayscale
 * conversion on a small hand-built pixel grid and on an ImageTools image, rendering a control to a
 * PNG in isolated storage, the app catalog and its store link, and settings that persist across a
 * restart. The tests that touch storage or the screen start a PhoneHost first, and the settings
 * test wipes the store so it begins empty.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using CALSARIO.Library;
using CALSARIO.Library.Controls.AppCatalog;
using CALSARIO.Library.ImageProcessing;
using CALSARIO.Library.Languages;
using CALSARIO.Library.RecognizePictures;
using ImageTools;
using Microsoft.Phone;
using Phone;
using Xunit;

namespace MasterLine.Tests
{
    public class LibraryPictureCatalogSettingsTests
    {
        /// <summary>
        /// A one-row picture: pixel x of the row sits at Grid[x, 0], so PixelsX is the row length
        /// and PixelsY is 1.
        /// </summary>
        private class Pixels : RecognizeBase
        {
            public readonly Color[,] Grid;
            public Pixels(params Color[] row) { Grid = new Color[row.Length, 1]; for (int x = 0; x < row.Length; x++) Grid[x, 0] = row[x]; }
            public override Color this[int x, int y] { get { return Grid[x, y]; } set { Grid[x, y] = value; } }
            public override int PixelsX { get { return Grid.GetLength(0); } }
            public override int PixelsY { get { return Grid.GetLength(1); } }
        }

        private class Settings : SettingsManager
        {
            /// <summary>
            /// Reads "name" with "nobody" as the fallback when the key is absent, which the tests
            /// use to tell a stored value from a missing one.
            /// </summary>
            public string Name { get { return TryGetValue("name", "nobody"); } set { SaveValue("name", value); } }
            public bool Has(string key) { return ContainsKey(key); }
            public void Forget(string key) { RemoveKey(key); }
            /// <summary>
            /// The flag methods are non-public, so they are found by name through reflection: "Get"
            /// gives GetShowMessage_CALSARIO_Library and "Set" gives
            /// SetShowMessage_CALSARIO_Library, and args are passed through unchanged.
            /// </summary>
            public object Flag(string method, params object[] args) { return typeof(SettingsManager).GetMethod(method + "ShowMessage_CALSARIO_Library", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, args); }
        }

        [Fact]
        public void GrayscaleAveragesTheChannelsAndKeepsAlpha()
        {
            // The first pixel averages to (90 + 120 + 150) / 3 = 120 with its alpha of 255 kept;
            // the second already has equal channels and alpha 128, so it must come back unchanged.
            var picture = new Pixels(Color.FromArgb(255, 90, 120, 150), Color.FromArgb(128, 250, 250, 250));
            picture.ToGrayscale();
            Assert.Equal(Color.FromArgb(255, 120, 120, 120), picture.Grid[0, 0]);
            Assert.Equal(Color.FromArgb(128, 250, 250, 250), picture.Grid[1, 0]);
        }

        [Theory]
        [InlineData(1, 255)]
        [InlineData(0, 90)]
        public void GrayscaleDivisorCapsAt255AndZeroLeavesThePicture(double divisor, byte red)
        {
            // With divisor 1 the red channel is expected to reach the 255 ceiling, and with
            // divisor 0 the pixel is expected to keep its red of 90.
            var picture = new Pixels(Color.FromArgb(255, 90, 120, 150));
            picture.ToGrayscale(divisor);
            Assert.Equal(red, picture.Grid[0, 0].R);
        }

        [Fact]
        public void ImageToolsGrayscaleRMYGraysTheTargetAndKeepsTheSource()
        {
            var image = new ExtendedImage(2, 1);
            // Two RGBA pixels: (200, 100, 50, 255) and a black pixel whose alpha is 7.
            new byte[] { 200, 100, 50, 255, 0, 0, 0, 7 }.CopyTo(image.Pixels, 0);
            var egg = new ImageToolsRecognizeEgg(image);
            egg.TargetImageToGrayscaleRMY();
            // 0.5 * 200 + 0.419 * 100 + 0.081 * 50 = 145.95
            Assert.Equal(new byte[] { 146, 146, 146, 255, 0, 0, 0, 7 }, egg.TargetImage.Pixels);
            // The source still holds 200, so the grayscale work went into a separate target image.
            Assert.Equal(200, image.Pixels[0]);
        }

        [Fact]
        public void ControlRenderWritesThePngAndGivesItsIsostoreAddress()
        {
            new PhoneHost().StartControl(typeof(TestControl));
            var control = new TestControl { Width = 173, Height = 99 };
            var uri = new ControlRender().CreateImageInSharedShellContent(control, "tile.png");
            Assert.Equal("isostore:/Shared/ShellContent/tile.png", uri.OriginalString);
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var reader = new BinaryReader(store.OpenFile("Shared/ShellContent/tile.png", FileMode.Open)))
            {
                var head = reader.ReadBytes(24);
                // The first four bytes are the start of the PNG signature, and bytes 16 to 23 are
                // the big-endian width and height from the IHDR chunk, which must match the
                // control's 173 by 99 size.
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, head.Take(4));
                Assert.Equal(new byte[] { 0, 0, 0, 173, 0, 0, 0, 99 }, head.Skip(16));
            }
        }

        [Fact]
        public void CatalogListsAppsWithDescriptionsAndOpensTheBuyPage()
        {
            var items = AppCatalogDataSource.Items().ToList();
            Assert.Equal(16, items.Count);
            Assert.All(items, i => Assert.False(string.IsNullOrEmpty(i.AppDescription)));
            // Asking for the list with an app id gives one item fewer than the full 16.
            Assert.Equal(15, AppCatalogDataSource.Items(AppCatalogDataSource.APP_Master_Lines).Count());
            var item = AppCatalogDataSource.Item(AppCatalogDataSource.APP_Master_Lines);
            Assert.Equal(Language.APP_Description_Master_Lines, item.AppDescription);

            // The history is cleared first so the single entry checked afterwards can only come
            // from opening the buy page.
            PhoneOutput.Clear();
            AppCatalogDataSource.OpenMarketplaceBuyApp(AppCatalogDataSource.APP_Master_Lines);
            Assert.Equal(new[] { "Store: detail page of Applications \"" + item.AppId + "\"" }, PhoneOutput.History);
        }

        [Theory]
        [InlineData(AppCatalogDataSource.APP_Master_Lines, true)]
        [InlineData(AppCatalogDataSource.APP_Metro_Dictate, false)]
        [InlineData(AppCatalogDataSource.APP_Time_Line, false)]
        [InlineData("Unknown", false)]
        public void HasAppIdOnlyForListedAppsWithAnId(string app, bool expected)
        {
            Assert.Equal(expected, AppCatalogDataSource.HasAppId(app));
        }

        [Fact]
        public void SettingsKeepValuesUniqueIdAndMessageFlagsAcrossRestarts()
        {
            TestPhone.WipeStore();
            new PhoneHost().StartControl(typeof(TestControl));
            var settings = new Settings();
            Assert.Equal("nobody", settings.Name);
            // A message flag that was never set reads as true.
            Assert.Equal(true, settings.Flag("Get", "intro"));
            settings.Name = "Ada";
            settings.Flag("Set", "intro", false);
            var id = settings.UniqueId();
            Assert.Equal(id, settings.UniqueId());
            settings.Save();

            // A second host stands for a restart; only what Save wrote to the store can be read
            // back by the new Settings instance.
            new PhoneHost().StartControl(typeof(TestControl));
            var again = new Settings();
            Assert.Equal("Ada", again.Name);
            Assert.Equal(id, again.UniqueId());
            Assert.Equal(false, again.Flag("Get", "intro"));
            // A key that was never set still reads as true after the restart, so the false for
            // "intro" comes from the store.
            Assert.Equal(true, again.Flag("Get", "other"));
            again.Forget("name");
            Assert.False(again.Has("name"));
            // Once the key is removed, the getter falls back to its default again.
            Assert.Equal("nobody", again.Name);
        }
    }
}
