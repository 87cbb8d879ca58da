/*
 * Plain data holders for documents, tables and item lists, each exposing virtual get/set
 * properties over private backing fields. Every backing field starts as a new instance, except
 * ProfiledItem.Mode, which starts as DisplayMode.zE, so a newly built object returns non-null
 * values until a caller assigns null. The classes share no state and call nothing; they differ
 * only in which of IAnchored, IValued and IDocument they implement and which properties they hold.
 * The single-Segment classes have the same layout, with only the property name changed.
 */
using Geometry.Model;
using App.Records;
using xce21333f43a47249;
using App.Core;

namespace App.Wrappers
{
    /// <summary>
    /// Pairs a Point2 with a Segment and, unlike the single-list classes, also implements
    /// IDocument; ProfiledItem and HeaderedTable follow the same shape.
    /// </summary>
    public class Document2 : IAnchored, IValued, IDocument
    {
        public virtual Point2 Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }
        public virtual Segment Entries
        {
            get { return entries; }
            set { entries = value; }
        }
        /// <summary>
        /// Both fields start non-null, so Metadata and Entries can be read on a new instance
        /// without a null check.
        /// </summary>
        private Point2 metadata = new Point2(); private Segment entries = new Segment();
    }
    /// <summary>
    /// Holds one Segment, and each instance creates its own, so two new objects never start with
    /// the same tags.
    /// </summary>
    public class TaggedItem : IAnchored, IValued
    {
        public virtual Segment Tags
        {
            get { return tags; }
            set { tags = value; }
        }
        private Segment tags = new Segment();
    }
    public class LabeledItem : IAnchored, IValued
    {
        public virtual Segment Labels
        {
            get { return labels; }
            set { labels = value; }
        }
        private Segment labels = new Segment();
    }
    /// <summary>
    /// Same layout as TaggedItem; assigning Notes replaces the whole Segment rather than changing
    /// the one already held.
    /// </summary>
    public class NotedItem : IAnchored, IValued
    {
        public virtual Segment Notes
        {
            get { return notes; }
            set { notes = value; }
        }
        private Segment notes = new Segment();
    }
    /// <summary>
    /// The only class here that does not implement IAnchored; it groups two Point2 values, two
    /// CenterWrapper values and a Vector, all created on construction.
    /// </summary>
    public class DetailedItem : IDocument, IValued
    {
        public virtual Point2 Details
        {
            get { return details; }
            set { details = value; }
        }
        public virtual CenterWrapper Primary
        {
            get { return primary; }
            set { primary = value; }
        }
        public virtual CenterWrapper Secondary
        {
            get { return secondary; }
            set { secondary = value; }
        }
        public virtual Point2 Summary
        {
            get { return summary; }
            set { summary = value; }
        }
        public virtual Vector State
        {
            get { return state; }
            set { state = value; }
        }
        /// <summary>
        /// Primary and Secondary get separate CenterWrapper objects, so assigning through one
        /// property never changes what the other returns.
        /// </summary>
        private Point2 details = new Point2(); private CenterWrapper primary = new CenterWrapper(); private CenterWrapper secondary = new CenterWrapper(); private Point2 summary = new Point2(); private Vector state = new Vector();
    }
    public class AliasedItem : IAnchored, IValued
    {
        public virtual Segment Aliases
        {
            get { return aliases; }
            set { aliases = value; }
        }
        private Segment aliases = new Segment();
    }
    /// <summary>
    /// Adds a DisplayMode to the Point2-plus-Segment shape of Document2.
    /// </summary>
    public class ProfiledItem : IAnchored, IValued, IDocument
    {
        public virtual Point2 Profile
        {
            get { return profile; }
            set { profile = value; }
        }
        public virtual Segment Links
        {
            get { return links; }
            set { links = value; }
        }
        public virtual DisplayMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        /// <summary>
        /// Mode starts as DisplayMode.zE until a caller sets it.
        /// </summary>
        private Point2 profile = new Point2(); private Segment links = new Segment(); private DisplayMode mode = DisplayMode.zE;
    }
    public class OwnedItem : IAnchored, IValued
    {
        public virtual Segment Owners
        {
            get { return owners; }
            set { owners = value; }
        }
        private Segment owners = new Segment();
    }
    public class GroupedItem : IAnchored, IValued
    {
        public virtual Segment Groups
        {
            get { return groups; }
            set { groups = value; }
        }
        private Segment groups = new Segment();
    }
    public class RoleItem : IAnchored, IValued
    {
        public virtual Segment Roles
        {
            get { return roles; }
            set { roles = value; }
        }
        private Segment roles = new Segment();
    }
    public class KeyedItem : IAnchored, IValued
    {
        public virtual Segment Keys
        {
            get { return keys; }
            set { keys = value; }
        }
        private Segment keys = new Segment();
    }
    /// <summary>
    /// Header and Rows follow the Document2 pattern, with one Point2 and one Segment, both non-null
    /// on construction.
    /// </summary>
    public class HeaderedTable : IAnchored, IValued, IDocument
    {
        public virtual Point2 Header
        {
            get { return header; }
            set { header = value; }
        }
        public virtual Segment Rows
        {
            get { return rows; }
            set { rows = value; }
        }
        private Point2 header = new Point2(); private Segment rows = new Segment();
    }
    /// <summary>
    /// ColumnSet, CellSet and RangeSet each wrap a single Segment under a different property name.
    /// </summary>
    public class ColumnSet : IAnchored, IValued
    {
        public virtual Segment Columns
        {
            get { return columns; }
            set { columns = value; }
        }
        private Segment columns = new Segment();
    }
    public class CellSet : IAnchored, IValued
    {
        public virtual Segment Cells
        {
            get { return cells; }
            set { cells = value; }
        }
        private Segment cells = new Segment();
    }
    /// <summary>
    /// A setter may store null, and the getter then returns null, so the non-null start lasts only
    /// until such an assignment.
    /// </summary>
    public class RangeSet : IAnchored, IValued
    {
        public virtual Segment Ranges
        {
            get { return ranges; }
            set { ranges = value; }
        }
        private Segment ranges = new Segment();
    }
}
