/*
 * Declares a public class in this namespace that has no members.
 */
namespace CALSARIO.Library.SearchService
{
    public class SearchServiceResult
    {
    }
}
