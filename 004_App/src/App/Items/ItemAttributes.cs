/*
 * Declares attribute types that mark properties, each a subclass of ItemBase that fixes a few
 * integer settings and a title to constant values. Every class follows one pattern: a private
 * readonly field with an initializer backs a get-only override. Because of that, the values are
 * set by the type and cannot be passed where the attribute is applied. Members a class does not
 * override keep whatever ItemBase returns. Each retrieval through reflection builds new instances,
 * and each instance calls its StringResources method during construction to fill its title.
 */
using System;
using System.Diagnostics;
using App.Resources;
namespace App.Items
{
    /// <summary>
    /// Applying AttributeUsage compiles only on classes derived from System.Attribute, so ItemBase
    /// must derive from it. Limiting the target to properties makes placing this on a class or
    /// method a compile error. There is no constructor parameter and no settable member, so it is
    /// written bare, as [OrderedRange].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OrderedRangeAttribute : ItemBase
    {
        /// <summary>
        /// DebuggerBrowsable Never hides the backing field from debugger variable windows. The
        /// value then appears once, through the Index override, instead of also as a field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        /// <summary>
        /// Level is 1 here. Index and Level being positive while Offset is negative is a
        /// combination several types below repeat.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        /// <summary>
        /// The title is fetched from StringResources when the instance is constructed, not on each
        /// read of Title. An instance therefore keeps the string it got at construction even if the
        /// resource call would later return something else.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.aFi();
        public override string Title => _title;
    }

    /// <summary>
    /// Index 1 and Offset -2 match OrderedRange, but Level is left to ItemBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RangeBoundAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BGz();
        public override string Title => _title;
    }

    /// <summary>
    /// Overrides only Offset and Title. Its Offset of -1 differs from the -2 used by every other
    /// type that sets Offset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MinimumOnlyAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -1;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgA();
        public override string Title => _title;
    }

    /// <summary>
    /// One of only two types here that override Priority, the other being SingleLabel. This one
    /// pairs Priority 1 with a Level of -2.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReverseRangeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -2;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _priority = 1;
        public override int Priority => _priority;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bga();
        public override string Title => _title;
    }

    /// <summary>
    /// Sets Level to 1 and nothing else numeric. Index, Offset and Priority come from ItemBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SingleOrderAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.aBn();
        public override string Title => _title;
    }

    /// <summary>
    /// Priority 1 with no Level override, unlike ReverseRange, which sets both.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SingleLabelAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _priority = 1;
        public override int Priority => _priority;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgB();
        public override string Title => _title;
    }

    /// <summary>
    /// Index 1 alone, the same numbers as the Basic types further down. The difference is that this
    /// one is restricted to properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryLabelAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.aBQ();
        public override string Title => _title;
    }

    /// <summary>
    /// Supplies only a title. Every number comes from ItemBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LabelOnlyAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgb();
        public override string Title => _title;
    }

    /// <summary>
    /// Index 1 with Level -2. It sets no Offset, so reading Offset yields the ItemBase value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FullRangeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -2;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgC();
        public override string Title => _title;
    }

    /// <summary>
    /// Same shape as FullRange but with Level -1.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SpanRangeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgc();
        public override string Title => _title;
    }

    /// <summary>
    /// Title only, like LabelOnly, but backed by a different resource call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NameOnlyAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgD();
        public override string Title => _title;
    }

    /// <summary>
    /// Level -3 is the lowest Level any type in this set returns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TripleStepAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -3;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgd();
        public override string Title => _title;
    }

    /// <summary>
    /// QuadStep and QuadLabel return the same Index 1, Level 2 and Offset -2. Only the
    /// StringResources method behind Title tells them apart.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class QuadStepAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 2;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgE();
        public override string Title => _title;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class QuadLabelAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 2;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bge();
        public override string Title => _title;
    }

    /// <summary>
    /// Index 1, Level 1 and Offset -2 are exactly the values of OrderedRange. Code that must
    /// distinguish the two has to look at the type or the title, not these numbers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TripleRangeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgF();
        public override string Title => _title;
    }

    /// <summary>
    /// Without its own AttributeUsage, this class inherits the usage declared on ItemBase, because
    /// AttributeUsage is inherited. If ItemBase declares none, the default of all targets applies,
    /// so unlike the types above it may be allowed on members other than properties.
    /// </summary>
    public class BasicLabelAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgf();
        /// <summary>
        /// Each of the eight Basic types sets Index to 1. The only per-type difference is which
        /// resource call fills this field.
        /// </summary>
        public override string Title => _title;
    }

    /// <summary>
    /// Same Index as BasicLabel, so a consumer sorting or grouping by Index cannot separate them.
    /// </summary>
    public class BasicNameAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgG();
        public override string Title => _title;
    }

    /// <summary>
    /// Inherits its allowed targets from ItemBase, as every other Basic type does.
    /// </summary>
    public class BasicTextAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgg();
        public override string Title => _title;
    }

    /// <summary>
    /// Index 1 and a resource-backed title. Level, Offset, Priority and Min all fall through to
    /// ItemBase.
    /// </summary>
    public class BasicTitleAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgH();
        public override string Title => _title;
    }

    /// <summary>
    /// A new instance calls its title method again, so each reflection lookup repeats that call.
    /// </summary>
    public class BasicCaptionAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgh();
        public override string Title => _title;
    }

    /// <summary>
    /// Same Index 1 pattern as the other Basic types, with its own resource call.
    /// </summary>
    public class BasicHintAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgI();
        public override string Title => _title;
    }

    /// <summary>
    /// Index 1 and a title. It has no property-only restriction of its own.
    /// </summary>
    public class BasicSummaryAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgi();
        public override string Title => _title;
    }

    /// <summary>
    /// The last of the eight Basic types. It matches the other seven in every number.
    /// </summary>
    public class BasicDetailAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgJ();
        public override string Title => _title;
    }

    /// <summary>
    /// ExtendedRange, ExtendedStep and ExtendedSpan return identical values: Index 1, Level -1,
    /// Offset -2, and a title from the same Bgj call. Only the attribute type itself separates
    /// them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedRangeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgj();
        public override string Title => _title;
    }

    /// <summary>
    /// Title only. ExtendedText uses the same CE call, so the two expose identical data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedNameAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.CE();
        public override string Title => _title;
    }

    /// <summary>
    /// Level 4 is the highest Level in this set. Nothing else numeric is overridden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FourthStepAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 4;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgK();
        public override string Title => _title;
    }

    /// <summary>
    /// Level 3 and a title. It sits between PairRange's 2 and FourthStep's 4.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ThirdStepAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 3;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgk();
        public override string Title => _title;
    }

    /// <summary>
    /// Same four values as ExtendedRange, title call included.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedStepAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgj();
        public override string Title => _title;
    }

    /// <summary>
    /// Title only, read from its own resource call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedNoteAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.BgL();
        public override string Title => _title;
    }

    /// <summary>
    /// Level 2 and Offset -2 like the Quad types, but with no Index override.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PairRangeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = 2;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.nM();
        public override string Title => _title;
    }

    /// <summary>
    /// Matches ExtendedName exactly, since both read their title from CE.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedTextAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.CE();
        public override string Title => _title;
    }

    /// <summary>
    /// A third type with the Index 1, Level -1, Offset -2 and Bgj title combination.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedSpanAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _index = 1;
        public override int Index => _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _level = -1;
        public override int Level => _level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _offset = -2;
        public override int Offset => _offset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgj();
        public override string Title => _title;
    }

    /// <summary>
    /// One of the two types here that override Min. This one returns 1 and leaves Index, Level,
    /// Offset and Priority to ItemBase.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedCodeAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _min = 1;
        public override int Min => _min;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.aoA();
        public override string Title => _title;
    }

    /// <summary>
    /// Min -1 is the only negative Min in this set; ExtendedCode returns 1 instead.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SentinelAttribute : ItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _min = -1;
        public override int Min => _min;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title = StringResources.Bgl();
        public override string Title => _title;
    }
}
