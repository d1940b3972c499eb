/*
 * Search returns a newly constructed SearchServiceResult without reading its parameter.
 */
namespace CALSARIO.Library.SearchService
{
  public class SearchService
  {
    public SearchService()
    {
    }

    public SearchServiceResult Search(SearchServiceParameter parameter)
    {
      return new SearchServiceResult();
    }
  }
}
