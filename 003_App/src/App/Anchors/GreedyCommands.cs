/*
 * Declares plain data holders in three namespaces. Each class keeps its values in private fields
 * and exposes them through virtual get/set properties, with no validation, computation or calls
 * between members. The records that implement Curve2 and IGeometryItem pair a NodeRef with a
 * double marked by the Annotations4.LabelRecord attribute, while the other classes are flat sets
 * of numbers. BoxValues in App.Entries implements ItemEntry, so it can be stored in the ItemEntry
 * lists the other records hold. Since no member depends on another, properties can be set in any
 * order.
 */
using System.Collections.Generic;
using RecordContracts;
using App.Labels;
using App.Core;
using x11e40a10c50fdcfe;
using App.Layouts;
using App.Entries;
using Annotations4;
using Contouring.Text;

namespace App.Anchors
{
    /// <summary>
    /// All thirteen doubles default to 0, so a new instance reports ScaleX, ScaleY, ScaleZ and
    /// Opacity as 0 until a caller assigns them.
    /// </summary>
    public class TransformValues : EntityBase, StressSet, IResettable, IValued, IAmount
    {
        private double scaleX;
        private double scaleY;
        private double scaleZ;
        private double rotationX;
        private double rotationY;
        private double rotationZ;
        private double translationX;
        private double translationY;
        private double translationZ;
        private double shearX;
        private double shearY;
        private double shearZ;
        private double opacity;
        /// <summary>
        /// Every property is virtual, so a subclass may override an accessor and bypass the backing
        /// field entirely.
        /// </summary>
        public virtual double ScaleX { get => scaleX; set => scaleX = value; }
        public virtual double ScaleY { get => scaleY; set => scaleY = value; }
        public virtual double ScaleZ { get => scaleZ; set => scaleZ = value; }
        public virtual double RotationX { get => rotationX; set => rotationX = value; }
        public virtual double RotationY { get => rotationY; set => rotationY = value; }
        public virtual double RotationZ { get => rotationZ; set => rotationZ = value; }
        public virtual double TranslationX { get => translationX; set => translationX = value; }
        public virtual double TranslationY { get => translationY; set => translationY = value; }
        public virtual double TranslationZ { get => translationZ; set => translationZ = value; }
        public virtual double ShearX { get => shearX; set => shearX = value; }
        public virtual double ShearY { get => shearY; set => shearY = value; }
        public virtual double ShearZ { get => shearZ; set => shearZ = value; }
        public virtual double Opacity { get => opacity; set => opacity = value; }
    }
    /// <summary>
    /// Both flags start false, so a new instance reads IsVisible and IsLocked as false until they
    /// are set.
    /// </summary>
    public class SelectionRecord : EntityBase, Curve2, IGeometryItem, IValued
    {
        /// <summary>
        /// Starts as a fresh NodeRef so a new record never has a null Origin, though the setter
        /// stores any value it is given, including null.
        /// </summary>
        private NodeRef origin = new NodeRef();
        private double weight;
        private ViewMode mode;
        private bool isVisible;
        private bool isLocked;
        private double priority;

        public virtual NodeRef Origin { get => origin; set => origin = value; }
        /// <summary>
        /// Fully qualified for consistency with App.Records2, where the bare name would bind to a
        /// class rather than this attribute.
        /// </summary>
        [Annotations4.LabelRecord]
        public virtual double Weight { get => weight; set => weight = value; }
        public virtual ViewMode Mode { get => mode; set => mode = value; }
        public virtual bool IsVisible { get => isVisible; set => isVisible = value; }
        public virtual bool IsLocked { get => isLocked; set => isLocked = value; }
        public virtual double Priority { get => priority; set => priority = value; }

    }
    /// <summary>
    /// Same NodeRef-plus-labelled-double pattern as SelectionRecord, reduced to one extra enum
    /// value.
    /// </summary>
    public class BoundsRecord : EntityBase, Curve2, IGeometryItem, IValued
    {
        private NodeRef anchor = new NodeRef();
        private double length;
        private ShapeKind kind;

        public virtual NodeRef Anchor { get => anchor; set => anchor = value; }
        [Annotations4.LabelRecord]
        public virtual double Length { get => length; set => length = value; }
        public virtual ShapeKind Kind { get => kind; set => kind = value; }
    }
    /// <summary>
    /// Four doubles describing edges sit beside a label and a list; nothing checks that Left does
    /// not exceed Right or Top relates to Bottom in any way.
    /// </summary>
    public class ItemRecord : EntityBase, Curve2, IGeometryItem, IValued
    {
        private NodeRef pivot = new NodeRef();
        private double left;
        private double top;
        /// <summary>
        /// The default label is fetched from StringTable once per instance, at construction.
        /// </summary>
        private string label = StringTable.GetString1();
        private double right;
        private double bottom;
        private List<ItemEntry> items = new List<ItemEntry>();

        public virtual NodeRef Pivot { get => pivot; set => pivot = value; }
        [Annotations4.LabelRecord]
        public virtual double Left { get => left; set => left = value; }
        public virtual double Top { get => top; set => top = value; }
        public virtual double Right { get => right; set => right = value; }
        public virtual string Label { get => label; set => label = value; }
        public virtual double Bottom { get => bottom; set => bottom = value; }
        /// <summary>
        /// The getter returns the stored list itself, so a caller adding or removing entries
        /// changes this record directly; the setter swaps the reference without copying.
        /// </summary>
        public virtual List<ItemEntry> Items { get => items; set => items = value; }


    }
    public class ProfileRecord : EntityBase, Curve2, IGeometryItem, IValued
    {
        private NodeRef center = new NodeRef();
        private double radius;
        private ProfileKind shape;
        /// <summary>
        /// Start and End use different types, Extents and Bounds, and each is created new per
        /// instance so neither is null on a fresh record.
        /// </summary>
        private Extents start = new Extents();
        private Bounds end = new Bounds();

        public virtual NodeRef Center { get => center; set => center = value; }
        [Annotations4.LabelRecord]
        public virtual double Radius { get => radius; set => radius = value; }
        public virtual ProfileKind Shape { get => shape; set => shape = value; }
        public virtual Extents Start { get => start; set => start = value; }
        public virtual Bounds End { get => end; set => end = value; }
    }
    /// <summary>
    /// Each double carries exactly one rule attribute: Gamma, Epsilon and Theta take RuleChi, the
    /// other seven take RuleAlt, and any code reading these attributes sees that split.
    /// </summary>
    public class CoordinateValues : EntityBase, LoadSet, IResettable, IValued
    {
        private double alpha;
        private double beta;
        private double gamma;
        private double delta;
        private double epsilon;
        private double zeta;
        private double eta;
        private double theta;
        private double iota;
        private double kappa;

        [RuleAlt]
        public virtual double Alpha { get => alpha; set => alpha = value; }
        [RuleAlt]
        public virtual double Beta { get => beta; set => beta = value; }
        [RuleChi]
        public virtual double Gamma { get => gamma; set => gamma = value; }
        [RuleAlt]
        public virtual double Delta { get => delta; set => delta = value; }
        [RuleChi]
        public virtual double Epsilon { get => epsilon; set => epsilon = value; }

        [RuleAlt]
        public virtual double Zeta { get => zeta; set => zeta = value; }
        [RuleAlt]
        public virtual double Eta { get => eta; set => eta = value; }
        [RuleChi]
        public virtual double Theta { get => theta; set => theta = value; }
        [RuleAlt]
        public virtual double Iota { get => iota; set => iota = value; }
        [RuleAlt]
        public virtual double Kappa { get => kappa; set => kappa = value; }
    }
    /// <summary>
    /// Same interface set as TransformValues, with thirteen unchecked doubles named A through M
    /// that all start at 0.
    /// </summary>
    public class OffsetValues : EntityBase, StressSet, IResettable, IValued, IAmount
    {
        private double offsetA;
        private double offsetB;
        private double offsetC;
        private double offsetD;
        private double offsetE;
        private double offsetF;
        private double offsetG;
        private double offsetH;
        private double offsetI;
        private double offsetJ;
        private double offsetK;
        private double offsetL;
        private double offsetM;


        public virtual double OffsetA { get => offsetA; set => offsetA = value; }
        public virtual double OffsetB { get => offsetB; set => offsetB = value; }
        public virtual double OffsetC { get => offsetC; set => offsetC = value; }
        public virtual double OffsetD { get => offsetD; set => offsetD = value; }
        public virtual double OffsetE { get => offsetE; set => offsetE = value; }
        public virtual double OffsetF { get => offsetF; set => offsetF = value; }
        public virtual double OffsetG { get => offsetG; set => offsetG = value; }
        public virtual double OffsetH { get => offsetH; set => offsetH = value; }
        public virtual double OffsetI { get => offsetI; set => offsetI = value; }
        public virtual double OffsetJ { get => offsetJ; set => offsetJ = value; }
        public virtual double OffsetK { get => offsetK; set => offsetK = value; }
        public virtual double OffsetL { get => offsetL; set => offsetL = value; }
        public virtual double OffsetM { get => offsetM; set => offsetM = value; }
    }
}

namespace App.Records2
{
    /// <summary>
    /// Shares its name with the Annotations4.LabelRecord attribute; within App.Records2 the bare
    /// name LabelRecord resolves to this class, because types in the enclosing namespace take
    /// precedence over ones imported by using directives.
    /// </summary>
    public class LabelRecord : EntityBase, ITitled, IResettable, IValued
    {
        private string title = StringTable.GetString1();
        private double width;
        private double height;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can enumerate Children on a new
        /// instance without a null check.
        /// </summary>
        private List<ItemEntry> children = new List<ItemEntry>();

        public virtual string Title { get => title; set => title = value; }
        public virtual double Width { get => width; set => width = value; }
        public virtual double Height { get => height; set => height = value; }
        public virtual List<ItemEntry> Children { get => children; set => children = value; }


    }
    /// <summary>
    /// Combines the titled interfaces of LabelRecord with the geometry interfaces of the
    /// App.Anchors records.
    /// </summary>
    public class GroupRecord : EntityBase, ITitled, IResettable, IValued, Curve2, IGeometryItem
    {
        private NodeRef header = new NodeRef();
        private double size;
        private LayoutKind layout;
        private double depth;
        private List<ItemEntry> entries = new List<ItemEntry>();

        public virtual NodeRef Header { get => header; set => header = value; }
        /// <summary>
        /// Qualified with Annotations4 because an unqualified LabelRecord here would bind to the
        /// App.Records2.LabelRecord class above, which is not an attribute.
        /// </summary>
        [Annotations4.LabelRecord]
        public virtual double Size { get => size; set => size = value; }
        public virtual LayoutKind Layout { get => layout; set => layout = value; }
        public virtual List<ItemEntry> Entries { get => entries; set => entries = value; }
        public virtual double Depth { get => depth; set => depth = value; }
    }
    /// <summary>
    /// Holds only one list, which starts empty; assigning null through the setter leaves Notes null
    /// for later readers.
    /// </summary>
    public class ListHolder : EntityBase, ITitled, IResettable, IValued
    {
        private List<ItemEntry> notes = new List<ItemEntry>();

        public virtual List<ItemEntry> Notes { get => notes; set => notes = value; }
    }
    public class FilterRecord : EntityBase, ITitled, IResettable, IValued, Curve2, IGeometryItem
    {
        private NodeRef summary = new NodeRef();
        /// <summary>
        /// Although named like a tally, the field is a double, so fractional values are stored
        /// exactly as given.
        /// </summary>
        private double count;
        private FilterKind filter;
        private double ratio;
        private double score;
        private List<ItemEntry> matches = new List<ItemEntry>();

        public virtual NodeRef Summary { get => summary; set => summary = value; }
        [Annotations4.LabelRecord]
        public virtual double Count { get => count; set => count = value; }
        public virtual FilterKind Filter { get => filter; set => filter = value; }
        public virtual List<ItemEntry> Matches { get => matches; set => matches = value; }
        /// <summary>
        /// Ratio is the only member in this file tagged RuleAltGamma.
        /// </summary>
        [RuleAltGamma]
        public virtual double Ratio { get => ratio; set => ratio = value; }
        public virtual double Score { get => score; set => score = value; }
    }
}

namespace App.Entries
{
    /// <summary>
    /// Setters store each bound as given, so nothing here keeps MinX at or below MaxX, the Y and Z
    /// pairs ordered, or StartTime at or before EndTime, and both flags start false.
    /// </summary>
    public class BoxValues : EntityBase, ItemEntry, IResettable, IValued
    {
        private double minX;
        private double maxX;
        private double minY;
        private double maxY;
        private double minZ;
        private double maxZ;
        private double startTime;
        private double endTime;
        private double mass;
        private bool isActive;
        private bool isEnabled;

        public virtual double MinX { get => minX; set => minX = value; }
        public virtual double MaxX { get => maxX; set => maxX = value; }
        public virtual double MinY { get => minY; set => minY = value; }
        public virtual double MaxY { get => maxY; set => maxY = value; }
        public virtual double MinZ { get => minZ; set => minZ = value; }
        public virtual double MaxZ { get => maxZ; set => maxZ = value; }
        public virtual double StartTime { get => startTime; set => startTime = value; }
        public virtual double EndTime { get => endTime; set => endTime = value; }
        public virtual double Mass { get => mass; set => mass = value; }
        public virtual bool IsActive { get => isActive; set => isActive = value; }
        public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }
    }
}
