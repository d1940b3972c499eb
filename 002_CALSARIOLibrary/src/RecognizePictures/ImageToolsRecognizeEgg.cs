/*
 * Wraps an ExtendedImage in the base recognizer without adding members.
 */
using ImageTools;
using ImageTools.Filtering;
using ImageTools.Filtering.Convolution;

namespace CALSARIO.Library.RecognizePictures
{
	public class ImageToolsRecognizeEgg : ImageToolsRecognizeBase
	{
		public ImageToolsRecognizeEgg(ExtendedImage image)
			: base(image)
		{
		}
	}
}
