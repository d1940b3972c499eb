/*
 * Keeps a string-keyed bag of arbitrary objects whose dictionary is created only on the first
 * AddAttribute call. Every reader tolerates it still being null: lookups report absent,
 * GetAttribute yields null and AllAttributes yields an empty array.
 */
using System.Collections.Generic;





namespace CALSARIO.Library.Collections

{
    public class Attributable

    {

        private Dictionary<string, object> attributes;



        public void AddAttribute(string key, object value)

        {

            if (attributes == null)

                attributes = new Dictionary<string, object>();



            // An existing key is overwritten rather than rejected, so this works as add-or-set.
            if (!attributes.ContainsKey(key))

                attributes.Add(key, value);

            else

                attributes[key] = value;



        }



        public void DeleteAttribute(string key)

        {

            if (attributes == null)

                return;



            if (attributes.ContainsKey(key))

                attributes.Remove(key);

        }



        public bool ContainsAttribute(string key)

        {

            return ((attributes != null) ? attributes.ContainsKey(key) : false);

        }



        public object GetAttribute(string key)

        {

            return ((attributes != null && attributes.ContainsKey(key)) ? attributes[key] : null);

        }



        public IEnumerable<KeyValuePair<string, object>> AllAttributes()

        {

            // The live dictionary is handed out, so callers see later changes and must not add or
            // delete while enumerating it.
            if (attributes != null)

                return attributes;

            else

                return new KeyValuePair<string, object>[0];

        }

    }

}
