/*
 * Declares three persistable entity types that hold data and do no work of their own. A record
 * keeps a pair of Route values alongside scheduling, weighting, styling and detail references; a
 * link ties a curve to a target style and an axis style; and a collection groups Route entries
 * with SampleBatch lines and a summary reference. Every property is a virtual pass-through to a
 * private field with no validation, events or cross-field checks, so callers have to keep any
 * consistency between values themselves. Reference fields start as null, and lists start empty.
 */
using System.Collections.Generic;
using System.Diagnostics;

using App.Contracts3;
using App.Quoting;
using App.Settings2;
using App.Styling;
using Geometry;
using Model.Nodes;
using Pricing;
using Records4;
using Transforms;
using Storage;

namespace App.Models3
{
    public partial class DataRecord : EntityBase, Contact, IDescribable, IRecord, IEditable, IRange<Route>, IEntity, IStorable
    {
        /// <summary>
        /// Hidden from debugger variable windows so an inspected object shows PrimaryKey once
        /// instead of both the field and the property; the same attribute on each backing field
        /// below does the same for its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Route primaryKey = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Route secondaryKey = null;

        /// <summary>
        /// Starts null and stays null until assigned; the setter stores any Route it is given,
        /// including null, and does not compare it with SecondaryKey.
        /// </summary>
        public virtual Route PrimaryKey
        {
            get => primaryKey;
            set => primaryKey = value;
        }

        public virtual Route SecondaryKey
        {
            get => secondaryKey;
            set => secondaryKey = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisMetrics schedule = null;

        /// <summary>
        /// Typed as an interface, so any implementation can be stored; it is null on a new record.
        /// </summary>
        public virtual IAnalysisMetrics Schedule
        {
            get => schedule;
            set => schedule = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0D;

        /// <summary>
        /// Starts at 0 and accepts any double, including negative, NaN or infinite values, because
        /// the setter does no range check.
        /// </summary>
        [TitleEntry]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label2 rules = null;

        public virtual Label2 Rules
        {
            get => rules;
            set => rules = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FillKind category = FillKind.None;

        /// <summary>
        /// Starts at FillKind.None instead of null, so reading it on a new record never gives null.
        /// </summary>
        public virtual FillKind Category
        {
            get => category;
            set => category = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BorderStyle2 owner = null;

        public virtual BorderStyle2 Owner
        {
            get => owner;
            set => owner = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PivotPair detail = null;

        public virtual PivotPair Detail
        {
            get => detail;
            set => detail = value;
        }
    }

    public partial class RecordLink : EntityBase, Contact, IDescribable, IRecord, IOriginated, IEntity, IStorable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 anchor = null;

        /// <summary>
        /// Anchor, Target and Origin19 all start null, and nothing here requires them to be set
        /// together.
        /// </summary>
        public virtual Curve2 Anchor
        {
            get => anchor;
            set => anchor = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BorderStyle2 target = null;

        public virtual BorderStyle2 Target
        {
            get => target;
            set => target = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AxisStyle origin19 = null;

        public virtual AxisStyle Origin19
        {
            get => origin19;
            set => origin19 = value;
        }
    }

    public partial class RecordCollection : EntityBase, IFilled, IEntity, IRecord, IEditable, IGroupNode<Route, SampleBatch>, IStorable
    {
        /// <summary>
        /// Created per instance, so each new collection has its own empty list; the getter hands
        /// out that same list, so items a caller adds change the collection directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Route> entries = new List<Route>();

        /// <summary>
        /// The setter replaces the list reference outright, null included, so after an outside
        /// assignment Entries can no longer be assumed non-null.
        /// </summary>
        public virtual List<Route> Entries
        {
            get => entries;
            set => entries = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SampleBatch> lines = new List<SampleBatch>();

        /// <summary>
        /// The element types of Entries and Lines match the Route and SampleBatch type arguments of
        /// IGroupNode.
        /// </summary>
        public virtual List<SampleBatch> Lines
        {
            get => lines;
            set => lines = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEdgeReference summary = null;

        public virtual IEdgeReference Summary
        {
            get => summary;
            set => summary = value;
        }
    }
}
