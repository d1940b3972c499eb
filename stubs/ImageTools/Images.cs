// Stands in for ImageTools' ImageBase, ExtendedImage and Rectangle: an RGBA pixel array, 4 bytes a pixel.
namespace ImageTools
{
    public class ImageBase
    {
        public ImageBase(int width, int height)
        {
            PixelWidth = width;
            PixelHeight = height;
            Pixels = new byte[width * height * 4];
        }

        public ImageBase(ImageBase other)
        {
            PixelWidth = other.PixelWidth;
            PixelHeight = other.PixelHeight;
            Pixels = (byte[])other.Pixels.Clone();
        }

        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }

        /// <summary>Row by row, each pixel as R, G, B, A.</summary>
        public byte[] Pixels { get; private set; }
    }

    /// <summary>
    /// This stub is only a pixel buffer with Clone. The ImageTools ExtendedImage also loads images
    /// from streams or URIs and holds animation frames.
    /// </summary>
    public class ExtendedImage : ImageBase
    {
        public ExtendedImage(int width, int height) : base(width, height) { }
        public ExtendedImage(ExtendedImage other) : base(other) { }

        public ExtendedImage Clone() { return new ExtendedImage(this); }
    }

    public struct Rectangle
    {
        public Rectangle(int x, int y, int width, int height) : this()
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}

namespace ImageTools.Filtering.Convolution { internal class ConvolutionNamespace { } }
