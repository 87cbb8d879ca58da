/*
 * Describes a project document with an owning frame definition, a format and a list of
 * DocumentItem entries, each item holding a curve segment as its Parent. Owner and Format start as
 * null, while Items starts as an empty list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ModelBases;
using WorkspaceMarkers;
using xb6ac13f9b7a28cc1;
using RecordContracts;

namespace Workspace
{
	public class ProjectDocument : ModelBase, ITrackable, IChangeNotifier, IEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeModels.FrameDefinition owner = null;

        public virtual ShapeModels.FrameDefinition Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DocumentFormats.NamedItem format = null;

        public virtual DocumentFormats.NamedItem Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<DocumentItem> items = new List<DocumentItem>();

        /// <summary>
        /// Items is not null on a new document, so entries can be added at once. The getter returns
        /// the list object itself, so callers who add to it change this document. The setter can
        /// replace the list, including with null.
        /// </summary>
        public virtual List<DocumentItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }
    }

    public class DocumentItem : ModelBase, IListEntry, ElementFilterItem, IEntity, IValidatable, ITrackable, IChangeNotifier
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeModels.CurveSegment parent = null;

        /// <summary>
        /// Parent starts as null on a new item and is stored as given.
        /// </summary>
        public virtual ShapeModels.CurveSegment Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
    }
}
