// Stand-in for the main file of SilverlightSerializer (the serializer whose helper files are in
// 002_CALSARIOLibrary/src/Serializer), written from its callers there: it creates objects and lists
// the writable members it would store, and it holds the checksum switches. The marker attributes
// live in the library, so they are recognised here by their names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALSARIO.Library.Serializer
{
    public static class SilverlightSerializer
    {
        public static bool IsChecksum;
        public static bool IgnoreIds;

        public static object CreateObject(Type type)
        {
            return Activator.CreateInstance(type);
        }

        public static IEnumerable<PropertyInfo> GetPropertyInfo(RuntimeTypeHandle typeHandle)
        {
            return Type.GetTypeFromHandle(typeHandle).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && Stored(p))
                .ToArray();
        }

        public static IEnumerable<FieldInfo> GetFieldInfo(RuntimeTypeHandle typeHandle)
        {
            return Type.GetTypeFromHandle(typeHandle).GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !f.IsInitOnly && Stored(f))
                .ToArray();
        }

        private static bool Stored(MemberInfo member)
        {
            var names = member.GetCustomAttributes(true).Select(a => a.GetType().Name).ToArray();
            return !names.Contains("DoNotSerialize")
                && !(IsChecksum && names.Contains("DoNotChecksum"))
                && !(IsChecksum && IgnoreIds && names.Contains("SerializerId"));
        }
    }

    /// <summary>A member the serializer writes: its property or field, its value, and whether its name is stored.</summary>
    public class Entry
    {
        public PropertyInfo PropertyInfo;
        public FieldInfo FieldInfo;
        public bool MustHaveName;
        public object Value;
    }
}
