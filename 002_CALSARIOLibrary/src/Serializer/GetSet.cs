/*
 * Abstract base that holds reflected member metadata; subclasses implement Get and Set to read or
 * write that member.
 */
using System.Reflection;

namespace CALSARIO.Library.Serializer
{
	public abstract class GetSet
	{
		public PropertyInfo Info;
		public string Name;		//naam van de property
		public FieldInfo FieldInfo;
		public object Vanilla;
		public bool CollectionType;
		public abstract object Get(object item);
		public abstract void Set(object item, object value);
	}
}
