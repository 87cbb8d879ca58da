/*
 * Bundles six lists: room tags, space tags, text notes, element ids, independent tags and level
 * entries.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using System.Collections.Generic;

namespace Projects
{
    public class TagLists
    {
        public virtual List<RoomTag> RoomTags { get; set; }
        public virtual List<SpaceTag> SpaceTags { get; set; }
        public virtual List<TextNote> TextNotes { get; set; }
        public virtual List<ElementId> ElementIds { get; set; }
        public virtual List<IndependentTag> IndependentTags { get; set; }
        public virtual List<LevelEntry> Entries { get; set; }

        /// <summary>
        /// Each list is created empty here, so a new instance can be added to or iterated at once;
        /// only a later setter call can leave one null.
        /// </summary>
        public TagLists()
        {
            RoomTags = new List<RoomTag>();
            SpaceTags = new List<SpaceTag>();
            TextNotes = new List<TextNote>();
            ElementIds = new List<ElementId>();
            IndependentTags = new List<IndependentTag>();
            Entries = new List<LevelEntry>();
        }
    }
}
