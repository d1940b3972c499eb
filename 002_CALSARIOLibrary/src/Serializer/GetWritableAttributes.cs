/*
 * Lists the properties and fields of an object whose values are worth writing out. A value is
 * skipped when it is null, an empty collection, or equal to the value in a default instance of the
 * same type. Per type, reflection accessors and one default instance are built once and cached in
 * static dictionaries under locks. The accessor cache keeps a separate set for each serializer
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALSARIO.Library.Serializer
{

	public class GetWritableAttributes
	{
		/// <summary>
		/// Per type, this holds three slots, one per checksum and ignore-ids mode. Each slot holds
		/// two arrays: property accessors at index 0 and field accessors at index 1.
		/// </summary>
		private static readonly Dictionary<RuntimeTypeHandle, GetSet[][][]> PropertyAccess = new Dictionary<RuntimeTypeHandle, GetSet[][][]>();
		/// <summary>
		/// Holds one default instance per type; each accessor compares against the value read from
		/// it.
		/// </summary>
		private static readonly Dictionary<RuntimeTypeHandle, object> Vanilla = new Dictionary<RuntimeTypeHandle, object>();

		// The public methods for using this class.
		public static Entry[] GetProperties(object obj)
		{
			RuntimeTypeHandle type = obj.GetType().TypeHandle;
			GetSet[][] accessors = GetAccessors(type);
			// A property is kept only if its value is non-null, is not an empty collection, and
			// does not Equal the default value. An int property that is 0 both here and in the
			// default instance is therefore left out.
			return (from pair in (from getSet in accessors[0]
							   select new AccessorValuePair<GetSet, object>(getSet, getSet.Get(obj))).Where(pair =>
																				   													   pair.Value != null &&
																				   													   (!(pair.Value is ICollection) || ((ICollection)pair.Value).Count > 0) && !pair.Value.Equals(pair.Accessor.Vanilla)).ToArray()
					select new Entry
					{
						PropertyInfo = pair.Accessor.Info,
						MustHaveName = true,
						Value = pair.Value,
					}).ToArray();
		}

		public static Entry[] GetFields(object obj)
		{
			RuntimeTypeHandle type = obj.GetType().TypeHandle;
			GetSet[][] accessors = GetAccessors(type);
			return (from pair in (from getSet in accessors[1]
							   select new AccessorValuePair<GetSet, object>(getSet, getSet.Get(obj))).Where(pair =>
																				   													   pair.Value != null &&
																				   													   (!(pair.Value is ICollection) || ((ICollection)pair.Value).Count > 0) && !pair.Value.Equals(pair.Accessor.Vanilla)).ToArray()
					select new Entry
					{
						FieldInfo = pair.Accessor.FieldInfo,
						MustHaveName = true,
						Value = pair.Value,
					}).ToArray();
		}

		private static object GetVanilla(RuntimeTypeHandle type)
		{
			object ret;

			lock (Vanilla)
			{
				if (!Vanilla.TryGetValue(type, out ret))
				{
					// The instance is created once per type under the lock and reused by every
					// later lookup.
					ret = SilverlightSerializer.CreateObject(Type.GetTypeFromHandle(type));
					Vanilla[type] = ret;
				}
			}
			return ret;
		}

		// anonymous class for storing results
		private class AccessorValuePair<T, U>
		{
			public AccessorValuePair(T accessor, U value)
			{
				this.Accessor = accessor;
				this.Value = value;
			}

			public readonly T Accessor;
			public readonly U Value;
		}



		private static GetSet[][] GetAccessors(RuntimeTypeHandle type)
		{
			lock (PropertyAccess)
			{
				// The mode maps to a slot: without checksum it is 0, with checksum it is 1, and
				// with checksum plus IgnoreIds it is 2. Ignoring ids without checksum still gives
				// 0.
				int index = (SilverlightSerializer.IsChecksum ? 1 : 0) + (SilverlightSerializer.IsChecksum && SilverlightSerializer.IgnoreIds ? 1 : 0);
				GetSet[][][] arrOp;
				if (!PropertyAccess.TryGetValue(type, out arrOp))
				{
					arrOp = new GetSet[3][][];
					PropertyAccess[type] = arrOp;
				}

				GetSet[][] ret = arrOp[index];
				if (ret == null)
				{
					// GetVanilla takes the Vanilla lock while PropertyAccess is held, so these two
					// locks are always taken in that order here.
					object vanilla = GetVanilla(type);
					List<GetSet> list = new List<GetSet>();
					IEnumerable<PropertyInfo> p = SilverlightSerializer.GetPropertyInfo(type);
					foreach (var propInfo in p)
					{
						Type genericClass = typeof(GetSetGeneric<,>);
						Type constructedClass = genericClass.MakeGenericType(Type.GetTypeFromHandle(type), propInfo.PropertyType);
						var getSet = (GetSet)Activator.CreateInstance(constructedClass, propInfo);
						// Each accessor stores the member's default value once, so the filters
						// above compare with Equals instead of reading the default instance again.
						getSet.Vanilla = getSet.Get(vanilla);
						list.Add(getSet);
					}
					ret = new GetSet[2][];
					ret[0] = list.ToArray();
					list.Clear();

					var f = SilverlightSerializer.GetFieldInfo(type);
					foreach (var fieldInfo in f)
					{
						Type genericClass = typeof(GetSetGeneric<,>);
						Type constructedClass = genericClass.MakeGenericType(Type.GetTypeFromHandle(type), fieldInfo.FieldType);
						var getSet = (GetSet)Activator.CreateInstance(constructedClass, fieldInfo);
						getSet.Vanilla = getSet.Get(vanilla);
						list.Add(getSet);
					}
					ret[1] = list.ToArray();
					arrOp[index] = ret;
				}
				return ret;
			}
		}
	}
}
