/*
 * Data-only entity classes derived from EntityBase that hold values in private fields behind
 * virtual get/set properties. Composition runs through property types: Order holds Shelf items and
 * Batch objects, Batch holds two Shelf lists, Group holds IdList members, and Measurement holds a
 * Vector. Every list is created per instance in a field initializer, so two new instances never
 * share a collection. Fields without initializers, such as labels, enums and the Group owner,
 * start null or at their enum's zero value.
 */
using System;
using System.Collections.Generic;
using Annotations4;
using App.Core;
using App.Reporting;
using Contouring.Sampling;
using Contouring.Text;
using Entities;
using Geometry.Model;

namespace Contouring.Model
{
    #region ###################################################################################################################Revit
    /// <summary>
    /// Ids is a fresh empty list per instance. The getter returns that list itself, so callers edit
    /// it in place; duplicates and insertion order are kept as added.
    /// </summary>
    public class IdList : EntityBase, Entity, IResettable, IValued
    {
        public virtual List<int> Ids { get => ids; set => ids = value; }
        List<int> ids = new List<int>();
    }
    /// <summary>
    /// Origin starts as a new Vector owned by this instance, so its components read 0.0. Unit
    /// starts at default(UnitKind). Only Weight carries IndexLabelTag.
    /// </summary>
    public class Measurement : EntityBase, Entity, IResettable, IValued
    {
        public virtual Vector Origin { get => origin; set => origin = value; }
        [IndexLabelTag]
        public virtual double Weight { get => weight; set => weight = value; }
        private double weight;
        public virtual UnitKind Unit { get => unit; set => unit = value; }
        Vector origin = new Vector();
        UnitKind unit;
    }
    /// <summary>
    /// Contents is typed as Curve3 but begins as a new Polyline, so Contents is non-null on a new
    /// Shelf unless a caller assigns null.
    /// </summary>
    public class Shelf : EntityBase, Entity, IResettable, IValued, ICollectionOwner, global::IConvertible, Coordinate, IGeometryItem
    {
        public virtual Curve3 Contents { get => contents; set => contents = value; }
        Curve3 contents = new Polyline();
    }
    public class Group : EntityBase, Entity, IResettable, IValued
    {
        /// <summary>
        /// Owner has no initializer and stays null until assigned; nothing here ties Owner to the
        /// Members list.
        /// </summary>
        public virtual MeshSource Owner { get => owner; set => owner = value; }
        private MeshSource owner;
        public virtual List<IdList> Members { get => members; set => members = value; }
        List<IdList> members = new List<IdList>();
    }
    public class Batch : EntityBase, Entity, IResettable, IValued, ElementGroup<Shelf>, global::IConvertible, Shape, IGeometryItem, DataSource
    {
        public virtual List<Shelf> Shelves { get => shelves; set => shelves = value; }
        List<Shelf> shelves = new List<Shelf>();
        /// <summary>
        /// The global:: prefix matters here. Inside Contouring.Model, the bare name Label2 resolves
        /// to the Label2 class declared later in this file. Without the prefix, Header, Footer and
        /// Order.Stamp would refer to that other type.
        /// </summary>
        public virtual global::Charting.Filters.Label2 Header { get => header; set => header = value; }
        private global::Charting.Filters.Label2 header;
        public virtual double Total { get => total; set => total = value; }
        double total;
        /// <summary>
        /// A list kept separate from Shelves. Nothing checks membership across the two, so the same
        /// Shelf can sit in both.
        /// </summary>
        public virtual List<Shelf> ExtraShelves { get => extraShelves; set => extraShelves = value; }
        List<Shelf> extraShelves = new List<Shelf>();
        public virtual ComponentFlag Status { get => status; set => status = value; }
        ComponentFlag status;
        public virtual global::Charting.Filters.Label2 Footer { get => footer; set => footer = value; }
        global::Charting.Filters.Label2 footer;
       
    }
    /// <summary>
    /// Items holds Shelf objects directly, while Batches holds Batch objects that carry their own
    /// shelf lists; nothing keeps the two in step.
    /// </summary>
    public class Order : EntityBase, Entity, IResettable, IValued, CompositeElement<Shelf, Batch>, global::IConvertible, Shape, IGeometryItem, DataSource
    {
        public virtual List<Shelf> Items { get => items; set => items = value; }
        List<Shelf> items = new List<Shelf>();
        public virtual List<Batch> Batches { get => batches; set => batches = value; }
        List<Batch> batches = new List<Batch>();
        public virtual List<string> Notes { get => notes; set => notes = value; }
        List<string> notes = new List<string>();
        public virtual global::Charting.Filters.Label2 Stamp { get => stamp; set => stamp = value; }
        global::Charting.Filters.Label2 stamp;
        /// <summary>
        /// Priority has no initializer and starts at default(FeatureKind).
        /// </summary>
        public virtual FeatureKind Priority { get => priority; set => priority = value; }
        FeatureKind priority;
    }
    /// <summary>
    /// Seven lists and six nested objects (Summary, Footnote, Legend, Scale, Layout and a Polyline
    /// Style) are created per instance, and Title comes from StringTable.GetString1() at
    /// construction. Kind is therefore the only field left unset, at default(DisplayKind).
    /// </summary>
    public class Record : EntityBase, Entity, IResettable, IValued, IPinHolder, global::IConvertible, Shape, IGeometryItem
    {

        public virtual List<string> Names { get => names; set => names = value; }
        List<string> names = new List<string>();
        public virtual List<EntryInfo> Entries { get => entries; set => entries = value; }
        List<EntryInfo> entries = new List<EntryInfo>();
        public virtual List<RowInfo> Rows { get => rows; set => rows = value; }
        List<RowInfo> rows = new List<RowInfo>();
        public virtual List<ColumnInfo> Columns { get => columns; set => columns = value; }
        List<ColumnInfo> columns = new List<ColumnInfo>();
        public virtual List<CellInfo> Cells { get => cells; set => cells = value; }
        List<CellInfo> cells = new List<CellInfo>();
        public virtual List<MarkInfo> Marks { get => marks; set => marks = value; }
        List<MarkInfo> marks = new List<MarkInfo>();
        public virtual List<RemarkInfo> Remarks { get => remarks; set => remarks = value; }
        List<RemarkInfo> remarks = new List<RemarkInfo>();
        public virtual Tolerance Summary { get => summary; set => summary = value; }
        Tolerance summary = new Tolerance();
        public virtual FootnoteInfo Footnote { get => footnote; set => footnote = value; }
        FootnoteInfo footnote = new FootnoteInfo();
        public virtual LegendInfo Legend { get => legend; set => legend = value; }
        LegendInfo legend = new LegendInfo();
        public virtual ScaleInfo Scale { get => scale; set => scale = value; }
        ScaleInfo scale = new ScaleInfo();
        public virtual string Title { get => title; set => title = value; }
        string title = StringTable.GetString1();
        public virtual DisplayKind Kind { get => kind; set => kind = value; }
        DisplayKind kind;
        public virtual Point2 Layout { get => layout; set => layout = value; }
        Point2 layout = new Point2();
        public virtual Curve3 Style { get => style; set => style = value; }
        Curve3 style = new Polyline();
    }
    /// <summary>
    /// This is the Label2 that unqualified references in Contouring.Model bind to, distinct from
    /// Charting.Filters.Label2. Unlike the other classes in this file, it does not implement
    /// Entity. Text is initialised from StringTable.GetString1(), and Format begins as a new
    /// Polyline.
    /// </summary>
    public class Label2 : EntityBase, IPinHolder, IResettable, IValued, global::IConvertible, Shape, IGeometryItem
    {
        String text = StringTable.GetString1();
        Curve3 format = new Polyline();

        public virtual String Text { get => text; set => text = value; }
        public virtual Curve3 Format { get => format; set => format = value; }
    }
    #endregion
}
