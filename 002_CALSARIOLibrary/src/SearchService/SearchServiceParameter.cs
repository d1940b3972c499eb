/*
 * Declares an empty class with only a public parameterless constructor.
 */
namespace CALSARIO.Library.SearchService
{
    public class SearchServiceParameter
    {
        public SearchServiceParameter()
        { }
    }
}
