/*
 * Copies property values by reflection from one object to another of the same type, for properties
 * marked with DuplicateAttribute.
 */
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
    /// <summary>
    /// Only public properties of the static type T that have both a getter and a setter are copied,
    /// including non-public accessors. When condition is given, it decides per attribute whether
    /// the copy happens.
    /// </summary>
    public static void CopyInto<T>(this T original, T copyInto, Func<DuplicateAttribute, bool> condition = null, object locker = null)
    {
      Type attributeType = typeof(DuplicateAttribute);
      Type t = typeof(T);
      var pInfos = t.GetProperties();
      foreach (var p in pInfos)
      {
        var getter = p.GetGetMethod(true);
        var setter = p.GetSetMethod(true);
        if (getter != null && setter != null)
        {

          // A property with several matching attributes is set once per passing attribute, each
          // time with the same value. Reference-type values are assigned as the same reference, so
          // both objects share them.
          foreach (DuplicateAttribute a in p.GetCustomAttributes(attributeType, true))
          {
            if (condition == null)
            {
              setter.Invoke(copyInto, new object[] { getter.Invoke(original, null) });
            }
            else
            {
              if (condition(a))
              {
                setter.Invoke(copyInto, new object[] { getter.Invoke(original, null) });
              }
            }
          }
        }
      }
    }
  }
}
