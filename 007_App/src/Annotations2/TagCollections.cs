/*
 * Gathers six kinds of annotation data into separate lists: room tags, space tags, text notes,
 * element ids, independent tags and tag bounds. Each list starts empty, so a getter returns a
 * usable list unless a caller has assigned null through the setter. The getters hand out the live
 * list, so adding through one changes this object's state. A setter swaps the reference and leaves
 * any list a caller already holds untouched.
 */
namespace Annotations2
{
    using System.Collections.Generic;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.UI;
    using Model;
    using ModelBases;
    using ShapeModels;
    using Autodesk.Revit.DB.Visual;
    using System.Data.SqlTypes;
    using UnitsNet;
    using System.Windows.Forms;
    using System.Windows;
    using Application = Autodesk.Revit.ApplicationServices.Application;
    using Autodesk.Revit.DB.Structure;

    public class TagCollections
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<RoomTag> roomTags = new List<RoomTag>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<SpaceTag> spaceTags = new List<SpaceTag>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TextNote> textNotes = new List<TextNote>();

        /// <summary>
        /// The ids are kept apart from the typed lists, and nothing here keeps them in step. An id
        /// may or may not match an element in the other lists, and duplicate ids are allowed.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ElementId> elementIds = new List<ElementId>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<IndependentTag> independentTags = new List<IndependentTag>();

        /// <summary>
        /// Exposed through the property named Annotations; its items are TagBounds values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TagBounds> annotations = new List<TagBounds>();

        public virtual List<RoomTag> RoomTags
        {
            get
            {
                return this.roomTags;
            }
            set
            {
                this.roomTags = value;
            }
        }

        public virtual List<SpaceTag> SpaceTags
        {
            get
            {
                return this.spaceTags;
            }
            set
            {
                this.spaceTags = value;
            }
        }

        public virtual List<TextNote> TextNotes
        {
            get
            {
                return this.textNotes;
            }
            set
            {
                this.textNotes = value;
            }
        }

        public virtual List<ElementId> ElementIds
        {
            get
            {
                return this.elementIds;
            }
            set
            {
                this.elementIds = value;
            }
        }

        public virtual List<IndependentTag> IndependentTags
        {
            get
            {
                return this.independentTags;
            }
            set
            {
                this.independentTags = value;
            }
        }

        public virtual List<TagBounds> Annotations
        {
            get
            {
                return this.annotations;
            }
            set
            {
                this.annotations = value;
            }
        }
    }
}
