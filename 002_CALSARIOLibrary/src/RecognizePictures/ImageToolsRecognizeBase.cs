/*
 * Abstract base that keeps an input image and a cloned working image. TargetImageToGrayscaleRMY
 * runs the GrayscaleRMY filter over the full source size, passing TargetImage and then SourceImage
 * to Apply.
 */
using ImageTools;
using ImageTools.Filtering;

namespace CALSARIO.Library.RecognizePictures
{
    public abstract class ImageToolsRecognizeBase
    {
        protected ExtendedImage SourceImage { get; private set; }

        public ExtendedImage TargetImage { get; private set; }

        protected ImageToolsRecognizeBase(ExtendedImage image)
        {
            SourceImage = image;
            TargetImage = image.Clone();
        }

        public void TargetImageToGrayscaleRMY()
        {
             GrayscaleRMY filter = new GrayscaleRMY();
             filter.Apply(TargetImage, SourceImage, new ImageTools.Rectangle(0, 0, SourceImage.PixelWidth, SourceImage.PixelHeight));
        }

    }
}
