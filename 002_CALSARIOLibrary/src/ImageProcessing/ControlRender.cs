/*
 * Renders a UserControl to a PNG file in the application's isolated storage and returns an
 * isostore URI for it. SavePNGToIsolatedStorage creates or overwrites the file. RenderAsPNG lays
 * the control out at its explicit Width and Height and passes it to ControlToPng for encoding, and
 * the resulting stream is copied into the file.
 */
using System;

using System.Collections.Generic;



using System.Windows.Controls;

using System.Windows;


using System.IO;

using System.IO.IsolatedStorage;



namespace CALSARIO.Library.ImageProcessing

{
    public class ControlRender

    {

        public Uri CreateImage(UserControl content, string pngTargetFileName)

        {



            SavePNGToIsolatedStorage(content, pngTargetFileName);

            return new Uri("isostore:/" + pngTargetFileName, UriKind.Absolute); 

        }



        public Uri CreateImageInSharedShellContent(UserControl content, string pngTargetFileName)

        {

            // The path has no leading slash, since CreateImage prefixes "isostore:/"; "tile.png"
            // becomes "isostore:/Shared/ShellContent/tile.png".
            return CreateImage(content, string.Format("Shared/ShellContent/{0}", pngTargetFileName));

        }



        private static Stream RenderAsPNG(UserControl content)

        {

            var size = new Size(content.Width, content.Height);

            var point = new Point(0, 0);

            



            // Measure and Arrange run before rendering, so the control has a layout at its set
            // Width and Height even if it was never shown.
            content.Measure(size);

            content.Arrange(new Rect(point, size));        



           return ControlToPng.RenderAsPNGStream(content);

        }



        private static void SavePNGToIsolatedStorage(UserControl content, string fileName)

        {

            var store = IsolatedStorageFile.GetUserStoreForApplication();            



            using (var fileStream = new IsolatedStorageFileStream(fileName , FileMode.Create, store))

            {

                using (var pngStream = RenderAsPNG(content))

                {

                    pngStream.CopyTo(fileStream);

                }

            }

        }

    }

}
