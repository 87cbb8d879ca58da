/*
 * Groups twenty-one settable parts under one record: wrappers, tables, sets and item types. Each
 * field starts with a new instance of its type, so every part is non-null on a new bundle and
 * stays so unless a setter assigns null. The parts are independent of each other, and nothing here
 * keeps them in step.
 */
using App.Wrappers;
using Geometry.Model;
using App.Core;
using App.Models4;

namespace App.Records
{
    public class RecordBundle : EntityBase, IRecord, IValued
    {
        /// <summary>
        /// Center holds a PositionWrapper, which creates its own Position and Meta when it is
        /// built.
        /// </summary>
        private PositionWrapper center = new PositionWrapper();


        /// <summary>
        /// The property names do not match the field types: Position holds a ProfiledItem, Cursor
        /// holds an OriginWrapper, Origin holds a HeaderedTable and Pivot holds a Document2.
        /// </summary>
        private ProfiledItem position = new ProfiledItem();


        private OriginWrapper cursor = new OriginWrapper();


        private HeaderedTable origin = new HeaderedTable();


        private Document2 pivot = new Document2();


        private NotedItem noted = new NotedItem();


        private KeyedItem keyed = new KeyedItem();


        private FrameWrapper frame = new FrameWrapper();


        private RangeSet ranges = new RangeSet();


        private OwnedItem owned = new OwnedItem();


        /// <summary>
        /// PivotSegment holds a PivotWrapper and is separate from Pivot, which holds a Document2;
        /// replacing one leaves the other unchanged.
        /// </summary>
        private PivotWrapper pivotSegment = new PivotWrapper();


        private ColumnSet columns = new ColumnSet();


        private TaggedItem tagged = new TaggedItem();


        private GroupedItem grouped = new GroupedItem();


        /// <summary>
        /// AxisWrapper, FrameWrapper, PivotWrapper, VertexWrapper and CursorWrapper each create a
        /// Segment of their own, so building a new bundle also builds those segments.
        /// </summary>
        private AxisWrapper axis = new AxisWrapper();


        private CellSet cells = new CellSet();


        private LabeledItem labeled = new LabeledItem();


        private RoleItem role = new RoleItem();


        private VertexWrapper vertex = new VertexWrapper();


        private AliasedItem aliased = new AliasedItem();


        /// <summary>
        /// CursorSegment holds a CursorWrapper and is separate from Cursor, which holds an
        /// OriginWrapper; each has its own Segment.
        /// </summary>
        private CursorWrapper cursorSegment = new CursorWrapper();


        /// <summary>
        /// Each setter swaps a whole part. Each getter returns the stored instance, so changing a
        /// part's own properties changes this bundle directly.
        /// </summary>
        public virtual PositionWrapper Center
        {
            get => center;
            set => center = value;
        }


        public virtual ProfiledItem Position
        {
            get => position;
            set => position = value;
        }


        public virtual OriginWrapper Cursor
        {
            get => cursor;
            set => cursor = value;
        }


        public virtual HeaderedTable Origin
        {
            get => origin;
            set => origin = value;
        }


        public virtual Document2 Pivot
        {
            get => pivot;
            set => pivot = value;
        }


        public virtual NotedItem Noted
        {
            get => noted;
            set => noted = value;
        }


        public virtual KeyedItem Keyed
        {
            get => keyed;
            set => keyed = value;
        }


        public virtual FrameWrapper Frame
        {
            get => frame;
            set => frame = value;
        }


        public virtual RangeSet Ranges
        {
            get => ranges;
            set => ranges = value;
        }


        public virtual OwnedItem Owned
        {
            get => owned;
            set => owned = value;
        }


        public virtual PivotWrapper PivotSegment
        {
            get => pivotSegment;
            set => pivotSegment = value;
        }


        public virtual ColumnSet Columns
        {
            get => columns;
            set => columns = value;
        }


        public virtual TaggedItem Tagged
        {
            get => tagged;
            set => tagged = value;
        }


        public virtual GroupedItem Grouped
        {
            get => grouped;
            set => grouped = value;
        }


        public virtual AxisWrapper Axis
        {
            get => axis;
            set => axis = value;
        }


        public virtual CellSet Cells
        {
            get => cells;
            set => cells = value;
        }


        public virtual LabeledItem Labeled
        {
            get => labeled;
            set => labeled = value;
        }


        public virtual RoleItem Role
        {
            get => role;
            set => role = value;
        }


        public virtual VertexWrapper Vertex
        {
            get => vertex;
            set => vertex = value;
        }


        public virtual AliasedItem Aliased
        {
            get => aliased;
            set => aliased = value;
        }


        public virtual CursorWrapper CursorSegment
        {
            get => cursorSegment;
            set => cursorSegment = value;
        }
    }
}
