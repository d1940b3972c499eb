/*
 * Declares an empty class with only a public parameterless constructor.
 */
namespace CALSARIO.Library.LiveTiles
{
    public class LiveTileHelper
    {
        public LiveTileHelper()
        {}
    }
}
