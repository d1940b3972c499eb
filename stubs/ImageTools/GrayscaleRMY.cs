// Stands in for ImageTools.Filtering.GrayscaleRMY: gray = 0.5 R + 0.419 G + 0.081 B, alpha kept.
using System;

namespace ImageTools.Filtering
{
    public class GrayscaleRMY
    {
        public void Apply(ImageBase target, ImageBase source, Rectangle rectangle)
        {
            for (int y = rectangle.Y; y < rectangle.Y + rectangle.Height; y++)
            {
                for (int x = rectangle.X; x < rectangle.X + rectangle.Width; x++)
                {
                    int i = (y * source.PixelWidth + x) * 4;
                    byte gray = (byte)Math.Min(255, Math.Round(0.5 * source.Pixels[i] + 0.419 * source.Pixels[i + 1] + 0.081 * source.Pixels[i + 2]));
                    target.Pixels[i] = target.Pixels[i + 1] = target.Pixels[i + 2] = gray;
                    target.Pixels[i + 3] = source.Pixels[i + 3];
                }
            }
        }
    }
}
