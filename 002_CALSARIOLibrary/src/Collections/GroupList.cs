/*
 * Wraps a sequence of grouping layers as a list, either in their incoming order or reordered to
 * follow a requested key array. When keys are given, the groups are indexed by key, and every
 * requested key without a group gets a new empty layer built with a null element source. The list
 * is then filled in requested order, so groups whose key is not requested are left out.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALSARIO.Library.Collections
{
    public class GroupList<TKey, TElement> : List<GroupingLayer<TKey, TElement>>
    {
        public GroupList(IEnumerable<GroupingLayer<TKey, TElement>> groupedItems, TKey[] whishedGroups = null)
        {
            if (whishedGroups == null)
            {
                foreach (var g in groupedItems)
                {
                    Add(g);
                }
            }
            else
            {
                var groupsByKey = new Dictionary<TKey, GroupingLayer<TKey, TElement>>();
                foreach (var g in groupedItems)
                {
                    // Duplicate keys among the groups make Dictionary.Add throw.
                    groupsByKey.Add(g.Key, g);
                }

                foreach (var key in whishedGroups)
                {
                    if (!groupsByKey.ContainsKey(key))
                    {
                        groupsByKey.Add(key, new GroupingLayer<TKey, TElement>(key, null));
                    }
                }
                foreach (var key in whishedGroups)
                {
                    if (groupsByKey.ContainsKey(key))
                    {
                        Add(groupsByKey[key]);
                    }
                }
            }
        }

        private static GroupingLayer<TKey, TElement> CreateGroup(IGrouping<TKey, TElement> gr)
        {
            return new GroupingLayer<TKey, TElement>(gr);
        }
    }
}
