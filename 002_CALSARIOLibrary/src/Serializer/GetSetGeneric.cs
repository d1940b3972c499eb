/*
 * Gives untyped get and set access to one property or field of type T with value type TR. It wraps
 * the member in strongly typed delegates, created once, behind the object-based Get and Set
 * overrides of GetSet. Property accessors are bound directly as open-instance delegates, while
 * fields go through FieldInfo reflection calls.
 */
using System.Reflection;

namespace CALSARIO.Library.Serializer
{
    public class GetSetGeneric<T, TR> : GetSet
    {
        #region delegates for fast get-set access
        public delegate TR GetValue(T obj);
        public delegate void SetValue(T obj, TR value);

        GetValue _get;
        SetValue _set;
        #endregion

        #region constructors
        public GetSetGeneric(PropertyInfo info)
        {
            this.Name = info.Name;
            this.Info = info;
            // IEnumerable is looked up by name ignoring case, so any collection type, and also
            // string, marks the member as a collection.
            this.CollectionType = Info.PropertyType.GetInterface("IEnumerable", true) != null;

            var getMethod = info.GetGetMethod();
            var setMethod = info.GetSetMethod();

            // Binds the getter as a delegate that takes the instance as its first argument. This
            // needs a public instance getter whose types fit T and TR; otherwise CreateDelegate
            // throws.
            this._get = (GetValue)System.Delegate.CreateDelegate(typeof(GetValue), getMethod);

            // A read-only property leaves _set null, so calling Set on it throws
            // NullReferenceException.
            if (setMethod != null)
            {
                this._set = (SetValue)System.Delegate.CreateDelegate(typeof(SetValue), setMethod);
            }
        }

        public GetSetGeneric(FieldInfo info)
        {
            this.Name = info.Name;
            this.FieldInfo = info;

            this._get = new GetValue(this.GetFieldValue);
            this._set = new SetValue(this.SetFieldValue);
            this.CollectionType = FieldInfo.FieldType.GetInterface("IEnumerable", true) != null;
        }

        //with some overhead : finding properties/members is slow, do it mannually if you can
        public GetSetGeneric(string name)
        {
            this.Name = name;
   
            MethodInfo getMethod;
            MethodInfo setMethod = null;

            var type = typeof(T);

            var prop = type.GetProperty(name);
            if (prop != null)
            {
                this.Info = prop;
                this.CollectionType = Info.PropertyType.GetInterface("IEnumerable", true) != null;

                getMethod = prop.GetGetMethod();
                setMethod = prop.GetSetMethod();

                this._get = (GetValue)System.Delegate.CreateDelegate(typeof(GetValue), getMethod);

                if (setMethod != null)
                {
                    this._set = (SetValue)System.Delegate.CreateDelegate(typeof(SetValue), setMethod);
                }
            }
            else
            {
                // When no public property has this name, a public field is tried. If that is
                // missing too, FieldInfo is null and reading FieldType throws.
                this.FieldInfo = typeof(T).GetField(Name);
                this._get = new GetValue(this.GetFieldValue);
                this._set = new SetValue(this.SetFieldValue);
                this.CollectionType = FieldInfo.FieldType.GetInterface("IEnumerable", true) != null;
            }
        }

        #endregion

        #region private get-set for FieldInfo implementation

        private TR GetFieldValue(T obj)
        {
            return (TR)FieldInfo.GetValue(obj);
        }

        private void SetFieldValue(T obj, TR value)
        {
            FieldInfo.SetValue(obj, value);
        }
        #endregion

        /// <summary>
        /// The casts throw InvalidCastException if item is not a T, or, in Set, if value is not a
        /// TR.
        /// </summary>
        public override object Get(object item)
        {
            return _get((T)item);
        }

        public override void Set(object item, object value)
        {
            _set((T)item, (TR)value);
        }
    }
}
