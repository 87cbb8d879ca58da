/*
 * Defines the abstract base class shared by the description-carrying attributes, along with small
 * attributes that each hold a label, category, group or path binding. Each stores its constructor
 * arguments in properties with private setters, so values are fixed once the attribute is built.
 * PathModeAttribute can be repeated on any target, while the label and category attributes apply
 * only to properties.
 */
using System;
using System.Linq;

namespace Annotations2
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LabelAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        public LabelAttribute(string label) => Label = label;

        private string label = Contouring.Text.StringTable.GetString1();

        public virtual string Label
        {
            get => label;

            private set { label = value; }
        }
    }

    /// <summary>
    /// Abstract, so it is never instantiated itself. Sibling attributes create its subclasses
    /// through Activator.CreateInstance, which requires the subclass to have a public parameterless
    /// constructor.
    /// </summary>
    public abstract class DescriptionAttributeBase : Attribute, App.Core.IAmount, App.Core.IValued
    {
        private readonly string description = Contouring.Text.StringTable.GetString1();

        public virtual string Description
        {
            get => description;
        }

        /// <summary>
        /// Leaves description at the value from StringTable.GetString1().
        /// </summary>
        public DescriptionAttributeBase()
        {
        }

        public DescriptionAttributeBase(string description) => this.description = description;
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class CategoryTagAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        public CategoryTagAttribute(string category) => Category = category;

        private string category = Contouring.Text.StringTable.GetString1();

        public virtual string Category
        {
            get => category;

            private set { category = value; }
        }
    }

    /// <summary>
    /// Applicable to any target, but only once per element.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class GroupAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        public GroupAttribute(string group) => Group = group;

        private string group = Contouring.Text.StringTable.GetString1();

        public virtual string Group
        {
            get => group;

            private set { group = value; }
        }
    }

    /// <summary>
    /// Binds a path to a BindingMode2 with an optional suffix, and can be applied several times per
    /// element.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class PathModeAttribute : Attribute, App.Core.IAmount, App.Core.IValued
    {
        /// <summary>
        /// An omitted suffix becomes the empty default literal, which replaces the field
        /// initializer.
        /// </summary>
        public PathModeAttribute(string path, xc0142dcb58edea32.BindingMode2 mode, string suffix = "")
        {
            Path = path;
            Mode = mode;
            Suffix = suffix;
        }

        private string path = Contouring.Text.StringTable.GetString1();

        public virtual string Path
        {
            get => path;

            private set { path = value; }
        }

        private xc0142dcb58edea32.BindingMode2 mode;

        public virtual xc0142dcb58edea32.BindingMode2 Mode
        {
            get => mode;

            private set { mode = value; }
        }

        private string suffix = Contouring.Text.StringTable.GetString1();

        public virtual string Suffix
        {
            get => suffix;

            private set { suffix = value; }
        }
    }

    /// <summary>
    /// Carries no data, so its presence on a property is the only information it gives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyMarkerAttribute2 : Attribute, App.Core.IAmount, App.Core.IValued
    {
    }
}
