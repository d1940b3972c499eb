using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;
using CALSARIO.Library.Persistence;
using System.Reflection;

namespace CALSARIO.Library.Persistence
{
  public static class CopyIntoHelper
  {
    public static void CopyInto<T>(this T original, T copyInto, Func<DuplicateAttribute, bool> condition = null, object locker = null)
    {
      Type ta = typeof(DuplicateAttribute);
      Type t = typeof(T);
      var pInfos = t.GetProperties();
      foreach (var p in pInfos)
      {
        var g = p.GetGetMethod(true);
        var s = p.GetSetMethod(true);
        if (g != null && s != null)
        {

          foreach (DuplicateAttribute a in p.GetCustomAttributes(ta, true))
          {
            if (condition == null)
            {
              s.Invoke(copyInto, new object[] { g.Invoke(original, null) });
            }
            else
            {
              if (condition(a))
              {
                s.Invoke(copyInto, new object[] { g.Invoke(original, null) });
              }
            }
          }
        }
      }
    }
  }
}
