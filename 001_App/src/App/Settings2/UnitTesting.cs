/*
 * Defines property-only attributes that each derive from SchemaEntryBase and fix a set of schema
 * values by overriding some of Order, Width, Offset, Priority and Key2 with constants held in
 * private readonly fields. None of the classes declares a constructor or a settable member, so
 * every use of a given attribute carries the same values. Any of those five members a class does
 * not override keeps whatever SchemaEntryBase supplies. The classes share no state and can be
 * applied independently of one another.
 */
using System;

namespace App.Settings2
{
    /// <summary>
    /// Restricted to properties, and with no AllowMultiple setting a property can carry at most one
    /// instance of this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FullRangeAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Overrides Order, Width, Offset and Key2 but not Priority, which therefore comes from the
        /// base class.
        /// </summary>
        public override int Order => order;
        public override int Width => width;
        public override int Offset => offset;
        public override string Key2 => key;

        /// <summary>
        /// Hidden from debugger variable windows, so each value shows once, through its overriding
        /// property, rather than twice.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int order = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int width = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int offset = -3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "Int";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SingleStepAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Overrides only Offset and Key2, so every other schema value is inherited.
        /// </summary>
        public override int Offset => offset;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int offset = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "Long";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class QuadrantAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Sets Priority and Key2 only.
        /// </summary>
        public override int Priority => priority;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = 4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "String";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TriStateAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Same shape as QuadrantAttribute plus an Offset override, giving Priority 1 and Offset
        /// -1.
        /// </summary>
        public override int Priority => priority;
        public override int Offset => offset;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int offset = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "Color";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TripleAttribute : SchemaEntryBase
    {
        /// <summary>
        /// TripleAttribute and TripleLabelAttribute override the same two members with the same
        /// priority of 3 and differ only in Key2, so code telling them apart must read Key2.
        /// </summary>
        public override int Priority => priority;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = 3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "Bool";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TripleLabelAttribute : SchemaEntryBase
    {
        public override int Priority => priority;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = 3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "Boolnull";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TripleSignedAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Keeps the Triple pair's priority of 3 and adds Offset -1, as TriStateAttribute does.
        /// </summary>
        public override int Priority => priority;
        public override int Offset => offset;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = 3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int offset = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "XYZ";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SixAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Priority 6 with its own Key2; nothing else is overridden.
        /// </summary>
        public override int Priority => priority;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = 6;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "Double";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class LabelOnlyAttribute : SchemaEntryBase
    {
        /// <summary>
        /// The only attribute here that overrides Key2 alone, leaving Order, Width, Offset and
        /// Priority to the base class.
        /// </summary>
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "DateTime";

    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SignedQuadAttribute : SchemaEntryBase
    {
        /// <summary>
        /// Overrides every member the other attributes touch except Width: Order 1, Priority -1 and
        /// Offset -2.
        /// </summary>
        public override int Order => order;
        public override int Priority => priority;
        public override int Offset => offset;
        public override string Key2 => key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int order = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int priority = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int offset = -2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string key = "BoundingBoxXYZ";

    }
}
