/*
 * Marker attributes for a serializer. The code shown only declares them and their allowed targets;
 * SerializerAttribute is the only one that carries data, the type it serializes.
 */
using System;


namespace CALSARIO.Library.Serializer
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class)]
	public class DoNotSerialize:Attribute {}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class DoNotChecksum : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class SerializerId : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateUsingEvent:Attribute {}

	/// <summary>
	/// AllowMultiple lets one class carry this attribute several times, once for each type it
	/// serializes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,AllowMultiple=true)]
	public class SerializerAttribute:Attribute
	{
		internal Type SerializesType;
		public SerializerAttribute(Type serializesType)
		{
			this.SerializesType=serializesType;
		}
	}
}
