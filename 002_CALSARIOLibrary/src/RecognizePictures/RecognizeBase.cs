/*
 * Abstract pixel grid whose subclasses supply the storage through the indexer and the two sizes.
 * The shared grayscale routine reads and rewrites every pixel through that indexer.
 */
using System.Windows.Media;

namespace CALSARIO.Library.RecognizePictures
{
    public abstract class RecognizeBase
    {
        public abstract Color this[int x, int y] { get; set; }
        public abstract int PixelsX { get; }
        public abstract int PixelsY { get; }

        /// <summary>
        /// Divides R+G+B by divisior and caps the result at 255. For example, (90,120,150) divided
        /// by 3 gives 120. A zero divisor returns without touching any pixel.
        /// </summary>
        public void ToGrayscale(double divisior)
        {
            if (divisior == 0)
                return;
            for (int x = 0; x < this.PixelsX; x++)
            {
                for (int y = 0; y < this.PixelsY; y++)
                {
                    Color c = this[x, y];
                    int gray = (int)((c.R + c.G + c.B) / divisior);
                    byte bytegray = (byte)(gray > 255 ? 255 : gray);
                    this[x, y] = new Color() { A = c.A, R = bytegray, G = bytegray, B = bytegray };
                }
            }
        }
        /// <summary>
        /// The default divisor of 3 gives the plain channel mean.
        /// </summary>
        public void ToGrayscale()
        {
            ToGrayscale(3);
        }
    }
}
