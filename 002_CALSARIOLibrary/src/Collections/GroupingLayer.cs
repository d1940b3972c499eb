using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALSARIO.Library.Collections
{
    /// <summary>
    /// Eine Gruppe mit Schlüssel und ihren Elementen (z.B. für gruppierte Listen); null als Elemente gibt eine leere Gruppe.
    /// </summary>
    public class GroupingLayer<TKey, TElement> : IGrouping<TKey, TElement>
    {
        private readonly List<TElement> elements;

        public GroupingLayer(TKey key, IEnumerable<TElement> elements)
        {
            Key = key;
            this.elements = elements == null ? new List<TElement>() : new List<TElement>(elements);
        }

        public GroupingLayer(IGrouping<TKey, TElement> grouping)
            : this(grouping.Key, grouping)
        {
        }

        public TKey Key { get; private set; }

        public IEnumerator<TElement> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
