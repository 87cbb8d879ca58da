/*
 * Declares plain entity records that each derive from EntityBase and hold only auto-properties
 * with no logic of their own. Most of them also implement IEdgeReference, IEntity, IRecord and
 * Presentation.IDescribed, and point at an IAnalysisBase through one or two properties. The
 * records link to each other only in two places: ChannelRecord holds an IRange, which RangeRecord
 * or MeasurementRecord can fill, and GroupRecord owns a list of ScaleRecord items. Every property
 * is virtual and most classes are partial, so derived types can override members and other partial
 * declarations can add to a class.
 */
using System;
using System.Collections.Generic;
using Annotations3;
using App.Contracts3;
using App.Settings2;
using Pricing;

namespace Pricing
{



    public partial class ProfileRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        /// <summary>
        /// Overrides the Description that EntityBase declares, which is how the record exposes the
        /// text required by Presentation.IDescribed.
        /// </summary>
        public override string Description { get; set; }

        /// <summary>
        /// A new record starts as Direction0 and Side1 (the Mode default below) unless a caller
        /// sets them, and most of the other edge-referencing records here use the same pair of
        /// defaults.
        /// </summary>
        public virtual EdgeDirection Kind { get; set; } = EdgeDirection.Direction0;

        [SettingProfile05]
        public virtual double Width { get; set; }

        [SettingProfile05]
        public virtual double Height { get; set; }

        [SettingProfile05]
        public virtual double Depth { get; set; }

        [SettingProfile05]
        public virtual double Offset { get; set; }

        [SettingProfile05]
        public virtual double Scale { get; set; }

        /// <summary>
        /// Ratio carries no SettingProfile05 attribute, so any code that looks for that attribute
        /// will pass over this property while still seeing Width through Scale.
        /// </summary>
        public virtual double Ratio { get; set; }

        public virtual EdgeSide Mode { get; set; } = EdgeSide.Side1;

        public virtual IAnalysisBase Origin4 { get; set; }
    }



    public partial class ChannelRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }

        [SettingProfile05]
        public virtual double Weight { get; set; }

        public virtual IAnalysisBase Anchor { get; set; }


        public virtual EdgeSide Direction { get; set; } = EdgeSide.Side1;

        /// <summary>
        /// The property is typed as the interface, so either RangeRecord (Minimum and Maximum) or
        /// MeasurementRecord (Start, Middle and Finish) can be assigned, and it stays null until
        /// one is set.
        /// </summary>
        public virtual IRange Range { get; set; }

        public virtual EdgeDirection Alignment { get; set; } = EdgeDirection.Direction0;
    }



    /// <summary>
    /// Both values are plain doubles, and nothing here requires Minimum to be less than or equal to
    /// Maximum.
    /// </summary>
    public class RangeRecord : EntityBase, IRange, IEntity, IRecord
    {

        [SettingProfile05]
        public virtual double Minimum { get; set; }

        [SettingProfile05]
        public virtual double Maximum { get; set; }
    }



    /// <summary>
    /// This is a second IRange shape with three values, and no ordering between them is enforced
    /// here.
    /// </summary>
    public class MeasurementRecord : EntityBase, IRange, IEntity, IRecord
    {

        [SettingProfile05]
        public virtual double Start { get; set; }

        [SettingProfile05]
        public virtual double Middle { get; set; }

        [SettingProfile05]
        public virtual double Finish { get; set; }
    }



    public partial class ScaleRecord : EntityBase
    {

        public virtual IAnalysisBase Pivot { get; set; }

        /// <summary>
        /// Factor is the only property in this file marked TitleEntry, and its explicit 0 default
        /// is the same as the double default.
        /// </summary>
        [TitleEntry]
        public virtual double Factor { get; set; } = 0;

        [SettingProfile05]
        public virtual double Bias { get; set; } = 0;

    }


    public partial class GroupRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }

        public virtual IAnalysisBase Position { get; set; }

        /// <summary>
        /// The list is created with the record, so a new GroupRecord has zero items rather than a
        /// null list, although a caller can still assign null through the setter.
        /// </summary>
        public virtual List<ScaleRecord> Items { get; set; } = new List<ScaleRecord>();

        public virtual EdgeSide Orientation { get; set; } = EdgeSide.Side1;
    }



    public partial class LevelRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {

        public override string Description { get; set; }

        public virtual EdgeKind Unit { get; set; } = EdgeKind.Edge0;

        /// <summary>
        /// Count starts at 1 rather than 0, and its setter does not check for zero or negative
        /// values.
        /// </summary>
        public virtual int Count { get; set; } = 1;

        public virtual IAnalysisBase Reference2 { get; set; }
    }



    public partial class PointRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }

        [SettingProfile05]
        public virtual double Left { get; set; }

        [SettingProfile05]
        public virtual double Top { get; set; }

        public virtual IAnalysisBase Center { get; set; }


        public virtual EdgeDirection Shape { get; set; } = EdgeDirection.Direction0;

        [SettingProfile05]
        public virtual double Near { get; set; }

        [SettingProfile05]
        public virtual double Far { get; set; }

        [SettingProfile05]
        public virtual double Distance { get; set; }

        public virtual EdgeSide Facing { get; set; } = EdgeSide.Side1;

    }



    public partial class ExtentRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }


        [SettingProfile05]
        public virtual double Length { get; set; }

        public virtual IAnalysisBase Bounds { get; set; }

        public virtual EdgeDirection Form { get; set; } = EdgeDirection.Direction0;

        [SettingProfile05]
        public virtual double Thickness { get; set; }

        [SettingProfile05]
        public virtual double Breadth { get; set; }

        [SettingProfile05]
        public virtual double Slope { get; set; }

        public virtual EdgeSide Sense { get; set; } = EdgeSide.Side1;
    }



    public partial class SegmentRecord : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }

        public virtual IAnalysisBase Start { get; set; }

        public virtual IAnalysisBase End { get; set; }

        [SettingProfile05]
        public virtual double Duration { get; set; }

        public virtual EdgeDirection Style { get; set; } = EdgeDirection.Direction0;

        /// <summary>
        /// Note is the only string here besides Description, and nothing checks it, so it may be
        /// null or empty.
        /// </summary>
        public virtual string Note { get; set; }

        [SettingProfile05]
        public virtual double Lower { get; set; }

        [SettingProfile05]
        public virtual double Upper { get; set; }

        [SettingProfile05]
        public virtual double Ceiling { get; set; }

        [SettingProfile05]
        public virtual double Floor { get; set; }

        [SettingProfile05]
        public virtual double Gain { get; set; }

        /// <summary>
        /// Loss carries no SettingProfile05 attribute, so code that looks for that attribute will
        /// see Gain but not Loss.
        /// </summary>
        public virtual double Loss { get; set; }

        public virtual EdgeSide Trend { get; set; } = EdgeSide.Side1;

    }
}
