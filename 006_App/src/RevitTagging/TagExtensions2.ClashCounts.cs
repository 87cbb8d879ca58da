using System.Collections.Generic;
using System.Linq;
using App.ElementExport;
using ScheduleModel;

namespace RevitTagging
{
    /// <summary>
    /// The review rows' tag clash counts (AssignClashCounts, which the dialog handler calls, and
    /// TagAssignment).
    /// </summary>
    public static partial class TagExtensions2
    {
        // assign Tag Clash Size for each Tag  
        public static void AssignClashCounts(this List<TagViewEntry> entries)
        {
            // Items is filled before AddTyped runs over it, so every entry's style is registered
            // before counts are read.
            var assignment = new TagAssignment();
            assignment.Items = entries.Select(x => x.TagStyle).ToList();
            assignment.Items.ForEach(assignment.AddTyped);

            foreach (TagViewEntry entry in entries)
            {
                foreach (TagElement tagStyle in assignment.Items)
                {
                    // Entries sharing a style each receive the same leader count; the loop keeps
                    // scanning, so a repeated style sets the count again with the same value.
                    if (entry.TagStyle != tagStyle) continue;

                    entry.TagClashCount = TagExtensions3.GetLeaderCount(tagStyle);
                }
            }
        }
	private sealed class TagAssignment
	{
		public List<TagElement> Items;

		internal void AddTyped(TagElement tag)
		{
			// Adds with ItemMode.Typed whatever mode the request carries.
			ItemOperations.Geometry.Append(tag, Items, ItemMode.Typed, true);
		}
	}

    }
}
