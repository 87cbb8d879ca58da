/*
 * Declares attribute types that attach descriptive metadata to constructors, methods, properties
 * or classes. None of them has behavior of its own: each constructor copies its arguments into
 * fields, and each getter returns them. Several of the attributes can carry a nested
 * DescriptionAttributeBase. That nested attribute is either passed in directly or created by
 * reflection from a Type, but only when that Type is a concrete subclass. String fields start from
 * Contouring.Text.StringTable.GetString1() and keep that value unless a constructor replaces it.
 */
using System;

namespace Annotations2
{
    /// <summary>
    /// Combines a base description with a list of strings, and can be applied more than once to the
    /// same member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public class ValuesAttribute : DescriptionAttributeBase, App.Core.IAmount
    {
        /// <summary>
        /// Starts as an empty array, so Values is never null even when a constructor gets no array
        /// or a null array.
        /// </summary>
        private readonly string[] values = new string[0];

        public virtual string[] Values
        {
            get => values;
        }

        public ValuesAttribute()
        {
        }

        /// <summary>
        /// A null argument leaves the empty array in place, so callers can enumerate Values without
        /// checking for null.
        /// </summary>
        public ValuesAttribute(string[] values)
        {
            if (values != null)
                this.values = values;
        }

        /// <summary>
        /// The description goes to the base class, and the array is optional. For example,
        /// [Values("d")] gives Description "d" and zero values.
        /// </summary>
        public ValuesAttribute(string description, string[] values = null)
            : base(description)
        {
            if (values != null)
                this.values = values;
        }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public class NoteAttribute : DescriptionAttributeBase, App.Core.IAmount
    {
        public NoteAttribute()
        {
        }

        public NoteAttribute(string description) : base(description)
        {
        }
    }

    /// <summary>
    /// Holds a string key and value, with optional options and an optional nested description
    /// attribute, and can be applied repeatedly to constructors and methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public class KeyValueAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        public KeyValueAttribute(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, then stores the options.
        /// </summary>
        public KeyValueAttribute(string key, string value, xc0142dcb58edea32.ConfigOptions options)
            : this(key, value) => this.options = options;

        /// <summary>
        /// Creates Inner only for a non-abstract type that derives from DescriptionAttributeBase.
        /// For example, typeof(NoteAttribute) yields a new NoteAttribute through its parameterless
        /// constructor, while typeof(string) or typeof(DescriptionAttributeBase) leaves Inner null.
        /// Activator.CreateInstance throws if the type has no public parameterless constructor.
        /// </summary>
        public KeyValueAttribute(string key, string value, System.Type innerType)
            : this(key, value)
        {
            if (innerType != null && typeof(DescriptionAttributeBase).IsAssignableFrom(innerType) && !innerType.IsAbstract)
                inner = (DescriptionAttributeBase)Activator.CreateInstance(innerType);
        }

        /// <summary>
        /// Runs the reflection check of the Type overload, then stores the options.
        /// </summary>
        public KeyValueAttribute(string key, string value, System.Type innerType, xc0142dcb58edea32.ConfigOptions options)
            : this(key, value, innerType) => this.options = options;

        /// <summary>
        /// Assigns all four fields directly instead of chaining. Attribute syntax cannot pass a
        /// DescriptionAttributeBase instance, so this overload can only be reached by constructing
        /// the attribute in code.
        /// </summary>
        public KeyValueAttribute(string key, string value, DescriptionAttributeBase inner, xc0142dcb58edea32.ConfigOptions options)
        {
            this.key = key;
            this.value = value;
            this.inner = inner;
            this.options = options;
        }

        /// <summary>
        /// Every constructor assigns key, so this initializer value is always replaced during
        /// construction.
        /// </summary>
        private readonly string key = Contouring.Text.StringTable.GetString1();

        public virtual string Key
        {
            get => key;
        }

        private readonly string value = Contouring.Text.StringTable.GetString1();

        public virtual string Value
        {
            get => value;
        }

        private readonly DescriptionAttributeBase inner;

        public virtual DescriptionAttributeBase Inner
        {
            get => inner;
        }

        private readonly xc0142dcb58edea32.ConfigOptions options;

        public virtual xc0142dcb58edea32.ConfigOptions Options
        {
            get => options;
        }
    }

    /// <summary>
    /// Pairs a text label with an object value and an optional nested description attribute, and
    /// can be applied repeatedly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public class LabeledValueAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        public LabeledValueAttribute(string text, object value, DescriptionAttributeBase nested = null)
        {
            Text = text;
            Value = value;
            this.nested = nested;
        }

        /// <summary>
        /// Follows the same rule as KeyValueAttribute: only a concrete subclass of
        /// DescriptionAttributeBase is instantiated, and any other Type leaves Nested null.
        /// </summary>
        public LabeledValueAttribute(string text, object value, System.Type nestedType = null)
        {
            Text = text;
            Value = value;
            if (nestedType != null && typeof(DescriptionAttributeBase).IsAssignableFrom(nestedType) && !nestedType.IsAbstract)
                nested = (DescriptionAttributeBase)Activator.CreateInstance(nestedType);
        }

        private string text = Contouring.Text.StringTable.GetString1();

        public virtual string Text
        {
            get => text;
            private set { text = value; }
        }

        private object value;

        public virtual object Value
        {
            get => value;
            private set { this.value = value; }
        }

        private readonly DescriptionAttributeBase nested;

        public virtual DescriptionAttributeBase Nested
        {
            get => nested;
        }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public class DisplayTextAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        /// <summary>
        /// Pairs a name with the text used to display it, and derives that text from the name when
        /// no display text is given.
        /// </summary>
        public DisplayTextAttribute(string name, string display = null)
        {
            // Derivation runs only when display is omitted and name is non-null. An explicit
            // display text, even an empty one, is kept exactly as given.
            if (display == null && name != null)
            {
                // An empty name gives empty display text, and a single character is upper-cased on
                // its own. Longer names have their first character upper-cased and keep the rest,
                // so "color" becomes "Color" and "ID" stays "ID". char.ToUpper uses the current
                // culture.
                if (name.Length == 0)
                    display = name;
                else if (name.Length == 1)
                    display = char.ToUpper(name[0]).ToString();
                else
                    display = char.ToUpper(name[0]) + name.Substring(1);
            }
            // Both properties are assigned unconditionally. A null name therefore leaves both Name
            // and Display null, replacing the initializers.
            Name = name;
            Display = display;
        }

        private string name = Contouring.Text.StringTable.GetString1();

        public virtual string Name
        {
            get => name;
            private set { name = value; }
        }

        private string display = Contouring.Text.StringTable.GetString1();

        public virtual string Display
        {
            get => display;
            private set { display = value; }
        }
    }

    /// <summary>
    /// Carries an order number, a format and a prefix for a method, with an optional nested
    /// description attribute, and can be applied repeatedly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class OrderedPatternAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        public OrderedPatternAttribute(int order, string format, string prefix)
        {
            Order = order;
            Format = format;
            Prefix = prefix;
        }

        /// <summary>
        /// Chains to the three-argument constructor, then creates Inner by the same
        /// concrete-subclass reflection rule used elsewhere in the file.
        /// </summary>
        public OrderedPatternAttribute(int order, string format, string prefix, System.Type innerType)
            : this(order, format, prefix)
        {
            if (innerType != null && typeof(DescriptionAttributeBase).IsAssignableFrom(innerType) && !innerType.IsAbstract)
                inner = (DescriptionAttributeBase)Activator.CreateInstance(innerType);
        }

        /// <summary>
        /// Sets the fields directly without chaining, and stores the given inner instance as
        /// passed, including null.
        /// </summary>
        public OrderedPatternAttribute(int order, string format, string prefix, DescriptionAttributeBase inner, System.Type extraType)
        {
            Order = order;
            Format = format;
            Prefix = prefix;
            this.inner = inner;
        }

        private int order;

        public virtual int Order
        {
            get => order;
            private set { order = value; }
        }

        private string format = Contouring.Text.StringTable.GetString1();

        public virtual string Format
        {
            get => format;
            private set { format = value; }
        }

        private string prefix = Contouring.Text.StringTable.GetString1();

        public virtual string Prefix
        {
            get => prefix;
            private set { prefix = value; }
        }

        private readonly DescriptionAttributeBase inner;

        public virtual DescriptionAttributeBase Inner
        {
            get => inner;
        }
    }

    /// <summary>
    /// Carries no data, so its presence on a class is the only information it gives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClassMarkerAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class CaptionAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        /// <summary>
        /// When the argument is omitted, Caption is set to the empty default literal, which
        /// replaces the field's initializer value.
        /// </summary>
        public CaptionAttribute(string caption = "") => Caption = caption;

        private string caption = Contouring.Text.StringTable.GetString1();

        public virtual string Caption
        {
            get => caption;

            private set { caption = value; }
        }
    }
}
