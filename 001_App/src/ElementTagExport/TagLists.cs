using System.Collections.Generic;

namespace ElementTagExport
{
    /// <summary>
    /// Holds the tags and elements gathered from one view. Every list starts empty, not null, so
    /// callers can enumerate or add without a null check.
    /// </summary>
    public class TagLists
    {
        /// <summary>
        /// Récupére l'information à propose des RoomTag contenu dans la vue 
        /// </summary>
        public virtual List<Autodesk.Revit.DB.Architecture.RoomTag> RoomTags
        {
            get { return roomTags; }
            set { roomTags = value; }
        }

        /// <summary>
        /// Récupére l'information à propose des SpaceTag contenu dans la vue 
        /// </summary>
        public virtual List<Autodesk.Revit.DB.Mechanical.SpaceTag> SpaceTags
        {
            get { return spaceTags; }
            set { spaceTags = value; }
        }

        /// <summary>
        /// Backing fields are hidden from the debugger so only the public properties show when
        /// inspecting an instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.Architecture.RoomTag> roomTags = new List<Autodesk.Revit.DB.Architecture.RoomTag>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.Mechanical.SpaceTag> spaceTags = new List<Autodesk.Revit.DB.Mechanical.SpaceTag>();

        public TagLists()
        {
        }

        /// <summary>
        /// Récupére l'information à propose des textNotes contenu dans la vue 
        /// </summary>
        public virtual List<Autodesk.Revit.DB.TextNote> TextNotes
        {
            get { return textNotes; }
            set { textNotes = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.TextNote> textNotes = new List<Autodesk.Revit.DB.TextNote>();

        /// <summary>
        /// Récupére l'information à propose des ElementId de la vue 
        /// </summary>
        public virtual List<Autodesk.Revit.DB.ElementId> ElementIds
        {
            get { return elementIds; }
            set { elementIds = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.ElementId> elementIds = new List<Autodesk.Revit.DB.ElementId>();

        /// <summary>
        /// The tagged element ids above under the name ExcludeRedundantRunElements reads them by
        /// (ids already tagged split a run).
        /// </summary>
        public virtual List<Autodesk.Revit.DB.ElementId> AlreadyTaggedIds
        {
            get { return ElementIds; }
            set { ElementIds = value; }
        }

        /// <summary>
        /// Récupére l'information à propose des IndependentTag contenu dans la vue 
        /// </summary>
        public virtual List<Autodesk.Revit.DB.IndependentTag> IndependentTags
        {
            get { return independentTags; }
            set { independentTags = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Autodesk.Revit.DB.IndependentTag> independentTags = new List<Autodesk.Revit.DB.IndependentTag>();

        /// <summary>
        /// Records built from the collected elements; like the other lists it starts empty, never
        /// null.
        /// </summary>
        public virtual List<ElementRecord> Entries
        {
            get { return entries; }
            set { entries = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ElementRecord> entries = new List<ElementRecord>();
    }
}
