using System.Collections.Generic;
using ScheduleModel;

namespace ItemOperations
{
    // Tests of the review's leader directions (TagExtensions2.4/2.5, TagExtensions4.CreateTagModel).

    public static partial class Geometry
    {
        /// <summary>Whether a planned tag can be placed: it has a head, and its element lies in the rule's view (see <see cref="Matches"/>).</summary>
        public static bool IsValidPlacement(TagElement item, ExclusionRule context) => item.GetSession().GetHeadPoint() != null && IsInView(item, context);
    }

    public static partial class TagDictionaryHelper
    {
        /// <summary>Gives the item its clash set under the key of its element (as it is now set).</summary>
        public static void UpdateTag(TagElement item) => item.GetClashes();
    }

    public static partial class ListExtensions
    {
        /// <summary>Adds the value to the key's list (a new list for a new key).</summary>
        public static void AddToList<K, V>(this Dictionary<K, List<V>> lists, K key, V value)
        {
            if (!lists.TryGetValue(key, out List<V> list)) lists[key] = list = new List<V>();
            list.Add(value);
        }
    }
}
