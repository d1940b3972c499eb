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
                var temp = new Dictionary<TKey, GroupingLayer<TKey, TElement>>();
                foreach (var g in groupedItems)
                {
                    temp.Add(g.Key, g);
                }

                foreach (var key in whishedGroups)
                {
                    if (!temp.ContainsKey(key))
                    {
                        temp.Add(key, new GroupingLayer<TKey, TElement>(key, null));
                    }
                }
                foreach (var key in whishedGroups)
                {
                    if (temp.ContainsKey(key))
                    {
                        Add(temp[key]);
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
