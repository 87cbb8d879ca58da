/*
 * Declares a family of attribute classes, each carrying one label and a fixed set of small integer
 * settings. Descriptor holds seven integer properties that default to zero, plus an abstract
 * Label. Each subclass overrides only the properties it needs, using constant values, and gets its
 * Label text from a StringTable method. Code that reads one of these attributes sees zero for
 * every property the subclass leaves alone. The classes share no mutable state, and each instance
 * fixes its values when it is constructed.
 */
using Annotations2;
using App.Core;
using Contouring.Text;

namespace Annotations4
{
    /// <summary>
    /// Sets Rank to 1 and leaves Index, Offset, Width, Height, Depth and Level at the base value of
    /// 0.
    /// </summary>
    public class RankLabelItem : Descriptor
    {
        public override int Rank { get; } = 1;
        /// <summary>
        /// The initializer runs on every construction, so each new instance calls StringTable again
        /// rather than sharing one string. That includes each instance created when attributes are
        /// read through reflection.
        /// </summary>
        public override string Label { get; } = StringTable.aYg();
    }

    public class RankLabelEntry : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYH();
    }

    /// <summary>
    /// Base for every class in this file. Each subclass must supply Label, while the seven integer
    /// properties are virtual and fall back to readonly fields that only ever hold 0. Several
    /// subclasses carry AttributeUsage, which C# accepts only on Attribute types, so this
    /// inheritance chain derives from Attribute.
    /// </summary>
    public abstract class Descriptor : DescriptionAttributeBase, IAmount, IValued
    {
        /// <summary>
        /// These fields are readonly and set only here, so the base getters always return 0.
        /// Overriding a getter in a subclass bypasses its field entirely.
        /// </summary>
        private readonly int indexValue = 0;
        private readonly int rankValue = 0;
        private readonly int offsetValue = 0;
        private readonly int widthValue = 0;
        private readonly int heightValue = 0;
        private readonly int depthValue = 0;
        private readonly int levelValue = 0;
        /// <summary>
        /// Abstract, so a concrete subclass cannot compile without providing its own Label.
        /// </summary>
        public abstract string Label { get; }
        /// <summary>
        /// A subclass can override these getters with a get-only auto-property. The override gets
        /// its own backing field and leaves the base field unused.
        /// </summary>
        public virtual int Index { get => indexValue; }
        public virtual int Rank { get => rankValue; }
        public virtual int Offset { get => offsetValue; }
        public virtual int Width { get => widthValue; }
        public virtual int Height { get => heightValue; }
        public virtual int Depth { get => depthValue; }
        /// <summary>
        /// In this file only IndexLevelTag and LevelLabelTag override Level. No class overrides
        /// Height, so Height reads 0 on every class here.
        /// </summary>
        public virtual int Level { get => levelValue; }
    }

    /// <summary>
    /// Restricts this attribute to properties. Classes without their own AttributeUsage take the
    /// usage declared further up the inheritance chain, because AttributeUsage is itself inherited.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IndexOffsetLabelEntry : Descriptor
    {
        /// <summary>
        /// Reading this attribute gives Index 1 and Offset -2. Rank, Width, Height, Depth and Level
        /// all read 0 from the base.
        /// </summary>
        public override int Index { get; } = 1;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aYh();
    }

    /// <summary>
    /// Only Depth differs from the base, and it is 1.
    /// </summary>
    public class DepthLabelItem : Descriptor
    {
        public override int Depth { get; } = 1;
        public override string Label { get; } = StringTable.aYI();
    }

    public class LabelOnlyItem : Descriptor
    {
        /// <summary>
        /// Overrides nothing but Label, so all seven integers read 0.
        /// </summary>
        public override string Label { get; } = StringTable.aYi();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IndexOffsetLabelRecord : Descriptor
    {
        public override int Index { get; } = 1;
        /// <summary>
        /// Differs from IndexOffsetLabelEntry only in this Offset (-1 instead of -2) and in its
        /// Label source.
        /// </summary>
        public override int Offset { get; } = -1;
        public override string Label { get; } = StringTable.aYJ();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class DepthLabelRecord : Descriptor
    {
        public override int Depth { get; } = 1;
        public override string Label { get; } = StringTable.aYj();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class LabelRecord : Descriptor
    {
        /// <summary>
        /// Label-only like LabelOnlyItem, but limited to properties by the AttributeUsage above.
        /// </summary>
        public override string Label { get; } = StringTable.aam();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class OffsetTitleRecord : Descriptor
    {
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aYK();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class OffsetLabelRecord : Descriptor
    {
        public override int Offset { get; } = -1;
        public override string Label { get; } = StringTable.aYk();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IndexLabelRecord : Descriptor
    {
        /// <summary>
        /// Index is 2 here but 1 in IndexLabelEntry below. Both leave every other integer at 0.
        /// </summary>
        public override int Index { get; } = 2;
        public override string Label { get; } = StringTable.aYL();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IndexLabelEntry : Descriptor
    {
        public override int Index { get; } = 1;
        public override string Label { get; } = StringTable.aYl();
    }

    public class RankCaptionItem : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYM();
    }

    public class LabelEntry : Descriptor
    {
        public override string Label { get; } = StringTable.aYm();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexLabelRecord : Descriptor
    {
        public override int Rank { get; } = 1;
        /// <summary>
        /// Negative values are allowed: Index is -3 while Rank is 1.
        /// </summary>
        public override int Index { get; } = -3;
        public override string Label { get; } = StringTable.aYN();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class FullRecord : Descriptor
    {
        /// <summary>
        /// Sets four of the seven integers: Rank -1, Index -2, Offset 3 and Width 2. Height, Depth
        /// and Level stay at 0.
        /// </summary>
        public override int Rank { get; } = -1;
        public override int Index { get; } = -2;
        public override int Offset { get; } = 3;
        public override int Width { get; } = 2;
        public override string Label { get; } = StringTable.aeu();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class FullEntry : Descriptor
    {
        public override int Rank { get; } = -1;
        /// <summary>
        /// Matches FullRecord except for Index (-3 rather than -2) and its Label source.
        /// </summary>
        public override int Index { get; } = -3;
        public override int Offset { get; } = 3;
        public override int Width { get; } = 2;
        public override string Label { get; } = StringTable.aYn();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class WidthLabelEntry : Descriptor
    {
        public override int Width { get; } = 1;
        public override string Label { get; } = StringTable.amB();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexOffsetLabelRecord : Descriptor
    {
        /// <summary>
        /// Rank 1, Index 2, Offset -2. RankIndexOffsetLabelEntry, RankIndexOffsetBadge and
        /// RankIndexOffsetPlate carry the same three numbers and differ only in their Label.
        /// </summary>
        public override int Rank { get; } = 1;
        public override int Index { get; } = 2;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aoc();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexOffsetLabelEntry : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Index { get; } = 2;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aYO();
    }
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankOffsetLabelRecord : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Offset { get; } = -3;
        public override string Label { get; } = StringTable.aYo();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexOffsetSpan : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Index { get; } = 2;
        /// <summary>
        /// Relative to RankIndexOffsetLabelRecord, only Offset changes, to -3.
        /// </summary>
        public override int Offset { get; } = -3;
        public override string Label { get; } = StringTable.Nk();
    }
    /// <summary>
    /// Each class from here through RankLabelLegend sets exactly one integer, Rank or Depth, to 1,
    /// besides its Label.
    /// </summary>
    public class RankLabelSpan : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYP();
    }


    public class RankLabelCard : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYp();
    }

    public class RankLabelPanel : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYQ();
    }

    public class RankLabelNote : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYq();
    }

    public class RankLabelHeading : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYR();
    }

    public class RankLabelTitle : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aYr();
    }

    public class DepthLabelCard : Descriptor
    {
        public override int Depth { get; } = 1;
        public override string Label { get; } = StringTable.aYS();
    }

    public class DepthLabelPanel : Descriptor
    {
        public override int Depth { get; } = 1;
        public override string Label { get; } = StringTable.aYs();
    }

    public class RankLabelFrame : Descriptor
    {
        public override int Rank { get; } = 1;
        /// <summary>
        /// Reads its Label from the same StringTable method as RankLabelPanel, yet remains a
        /// distinct attribute type.
        /// </summary>
        public override string Label { get; } = StringTable.aYQ();
    }

    public class RankLabelLegend : Descriptor
    {
        public override int Rank { get; } = 1;
        /// <summary>
        /// Likewise reads its Label from the same StringTable method as RankLabelNote.
        /// </summary>
        public override string Label { get; } = StringTable.aYq();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexOffsetTag : Descriptor
    {
        public override int Rank { get; } = 1;
        /// <summary>
        /// Index is 1 here, where the RankIndexOffset classes above use 2.
        /// </summary>
        public override int Index { get; } = 1;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aet();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankOffsetLabelTag : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aYT();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class OffsetLabelTag : Descriptor
    {
        public override int Offset { get; } = -1;
        public override string Label { get; } = StringTable.aYt();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IndexLevelTag : Descriptor
    {
        /// <summary>
        /// One of the two classes that set Level; it pairs Level 1 with Index -2.
        /// </summary>
        public override int Index { get; } = -2;
        public override int Level { get; } = 1;
        public override string Label { get; } = StringTable.aYU();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IndexLabelTag : Descriptor
    {
        public override int Index { get; } = 1;
        public override string Label { get; } = StringTable.aBA();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class LevelLabelTag : Descriptor
    {
        public override int Level { get; } = 1;
        public override string Label { get; } = StringTable.aYu();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankLabelTag : Descriptor
    {
        public override int Rank { get; } = 1;
        public override string Label { get; } = StringTable.aBB();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class LabelTag : Descriptor
    {
        public override string Label { get; } = StringTable.aYV();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexLabelTag : Descriptor
    {
        public override int Rank { get; } = 1;
        /// <summary>
        /// Index -2 with Rank 1. RankIndexLabelPlate uses Index -1 and RankIndexLabelBadge uses -3,
        /// both with the same Rank.
        /// </summary>
        public override int Index { get; } = -2;
        public override string Label { get; } = StringTable.aYv();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexLabelPlate : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Index { get; } = -1;
        public override string Label { get; } = StringTable.aYW();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class LabelPlate : Descriptor
    {
        /// <summary>
        /// Only Label is overridden, so every integer property reads 0.
        /// </summary>
        public override string Label { get; } = StringTable.aYw();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexLabelBadge : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Index { get; } = -3;
        public override string Label { get; } = StringTable.aYX();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexOffsetBadge : Descriptor
    {
        public override int Rank { get; } = 1;
        public override int Index { get; } = 2;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aYx();
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class RankIndexOffsetPlate : Descriptor
    {
        /// <summary>
        /// Same Rank, Index and Offset as RankIndexOffsetBadge; only the Label source differs.
        /// </summary>
        public override int Rank { get; } = 1;
        public override int Index { get; } = 2;
        public override int Offset { get; } = -2;
        public override string Label { get; } = StringTable.aYY();
    }
}
