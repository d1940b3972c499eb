/*
 * Extension helpers that read a child element's value from an XElement by name and fall back to
 * null, English or Guid.Empty when the child is missing or can't be parsed.
 */
using System.Xml.Linq;
using System;
using CALSARIO.Library.Controls.InputBoard;

namespace CALSARIO.Library.Feeds
{
  public static class Extensions
  {
    public static XName ToXName(this string x)
    {
      // The name has no XML namespace, so children in a namespace are not matched.
      return XName.Get(x);
    }

    public static string GetValue(this XElement x, string name)
    {
      XElement element = x.Element(name.ToXName());
      if (element != null) return element.Value;
      return null;
    }

    public static DateTime? GetDateTimeValue(this XElement x, string name)
    {
      XElement element = x.Element(name.ToXName());
      DateTime dateTime;
      // DateTime.TryParse reads the text with the current culture.
      if (element != null && DateTime.TryParse(element.Value, out dateTime)) return dateTime;
      return null;
    }
    public static Language GetLanguageValue(this XElement x, string name)
    {
      XElement element = x.Element(name.ToXName());
      if (element != null) 
      {
        // Only the exact text "DE" gives German; any other value, including lowercase "de", gives
        // English.
        if( element.Value == "DE")
        {
          return Language.German;
        }
        else
        {
          return Language.English;
        }
      }
      return Language.English;
    }

    public static Guid GetGuidValue(this XElement x, string name)
    {
      XElement element = x.Element(name.ToXName());
      Guid guidValue;
      if (element != null && Guid.TryParse(element.Value, out guidValue)) return guidValue;
      return Guid.Empty;
    }
  }
}
