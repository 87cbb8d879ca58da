/*
 * Defines attribute classes that attach metadata to methods and properties: a name, tag,
 * description, groups, categories, view families and types, disciplines and several string keys.
 * Most of them store their constructor arguments in readonly fields and expose them through
 * read-only properties, so the values are fixed once the attribute is built. Several derive from
 * Annotations5 attributes and pass the same arguments on to the base constructor.
 * CategoryAttribute chooses one of three ScopeBase lists by the element type of its params array,
 * and those list classes copy their input into read-only collections. BindingValue and
 * TypedBinding wrap a single string into a binding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Levels;
using App.Scheduling;
using Autodesk.Revit.DB;
using Bindings;
using Core;

namespace App.Options
{
    /// <summary>
    /// Carries one OptionFlags value. It has no AttributeUsage, so the defaults apply: it may go on
    /// any target, but only once per target.
    /// </summary>
    public class DisciplineAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly OptionFlags _category;

        public OptionFlags Discipline => _category;

        public DisciplineAttribute(OptionFlags category)
        {
            _category = category;
        }
    }

    /// <summary>
    /// The alias goes to the base NameAttribute and is also kept here, so Name returns it
    /// unchanged, null included.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class CommandNameAttribute : Annotations5.NameAttribute, IDescribed2, IDescribable
    {
        private readonly string _alias;
        public virtual string Name => _alias;
        public CommandNameAttribute(string alias) : base(alias) => _alias = alias;
    }

    /// <summary>
    /// Takes a snapshot of the given schedule fields. ToList copies the sequence, so later changes
    /// to the source do not show in Disciplines, and a null sequence throws ArgumentNullException.
    /// </summary>
    public class DisciplineList : ScopeBase, IDescribed2, IDescribable
    {
        public virtual ReadOnlyCollection<ScheduleField> Disciplines => _allowedCategories;

        public DisciplineList(IEnumerable<ScheduleField> categories)
        {
            _allowedCategories = null;
            _allowedCategories = new ReadOnlyCollection<ScheduleField>(categories.ToList());
        }

        private readonly ReadOnlyCollection<ScheduleField> _allowedCategories;
    }

    /// <summary>
    /// Uses the same snapshot pattern as DisciplineList, for built-in categories; order and
    /// duplicates are kept as given.
    /// </summary>
    public class CategoryList : ScopeBase, IDescribed2, IDescribable
    {
        public virtual ReadOnlyCollection<BuiltInCategory> Categories => _allowedCategories;

        public CategoryList(IEnumerable<BuiltInCategory> categories)
        {
            _allowedCategories = new ReadOnlyCollection<BuiltInCategory>(categories.ToList());
        }

        private readonly ReadOnlyCollection<BuiltInCategory> _allowedCategories;
    }

    /// <summary>
    /// Copies the category types the same way, so the collection is fixed once it is constructed.
    /// </summary>
    public class CategoryTypeList : ScopeBase, IDescribed2, IDescribable
    {
        public virtual ReadOnlyCollection<CategoryType> CategoryTypes => _allowedCategories;

        public CategoryTypeList(IEnumerable<CategoryType> categories)
        {
            _allowedCategories = new ReadOnlyCollection<CategoryType>(categories.ToList());
        }

        private readonly ReadOnlyCollection<CategoryType> _allowedCategories;
    }

    /// <summary>
    /// With the parameterless constructor, TargetType is null and IsOptional is false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class TargetTypeAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly Type _outputType = null;
        private readonly bool _requiresView = false;

        public TargetTypeAttribute()
        {
        }

        public TargetTypeAttribute(Type outputType, bool requiresView)
        {
            _requiresView = requiresView;
            _outputType = outputType;
        }

        public virtual Type TargetType => _outputType;

        /// <summary>
        /// Returns the requiresView argument given to the two-argument constructor.
        /// </summary>
        public virtual bool IsOptional => _requiresView;
    }

    /// <summary>
    /// The label goes to the base Annotations5 GroupAttribute and is also returned as Tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class TagAttribute : Annotations5.GroupAttribute, IDescribed2, IDescribable
    {
        private readonly string _label;
        public virtual string Tag => _label;

        public TagAttribute(string label) : base(label) => _label = label;
    }

    /// <summary>
    /// The text goes to the base LabelAttribute2 and is also returned as Description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class DescriptionAttribute2 : Annotations5.LabelAttribute2, IDescribed2, IDescribable
    {
        private readonly string _description;
        public virtual string Description => _description;

        public DescriptionAttribute2(string description) : base(description) => _description = description;
    }

    /// <summary>
    /// AllowMultiple lets one method carry several groups, each holding one breadcrumb. The
    /// constructor replaces the string.Empty initializer, so a null argument gives a null Group.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class GroupAttribute : Attribute, IDescribed2, IDescribable
    {
        public virtual string Group => _breadcrumb;
        private readonly string _breadcrumb = string.Empty;

        public GroupAttribute(string breadcrumb) => _breadcrumb = breadcrumb;
    }

    /// <summary>
    /// Applies only to properties. IsRequired returns the requiresConnection argument and IsDefault
    /// returns the requiresHelix argument. Both default to false, so a bare [Flag] sets neither.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class FlagAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly bool _requiresConnection;
        private readonly bool _requiresHelix;
        public virtual bool IsRequired => _requiresConnection;

        public virtual bool IsDefault => _requiresHelix;

        public FlagAttribute(bool requiresConnection = false, bool requiresHelix = false)
        {
            _requiresConnection = requiresConnection;
            _requiresHelix = requiresHelix;
        }
    }

    /// <summary>
    /// Adds no data of its own; its AttributeUsage limits it to methods, once per method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class MarkerAttribute : Annotations5.MarkerAttribute, IDescribed2, IDescribable
    {
        public MarkerAttribute()
        {
        }
    }

    /// <summary>
    /// The compiler picks the constructor from the element type of the arguments after the name.
    /// BuiltInCategory values give a CategoryList, CategoryType values give a CategoryTypeList, and
    /// ScheduleField values give a DisciplineList. AllowMultiple lets a method list several
    /// features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CategoryAttribute : Annotations5.ElementGroupAttribute, IDescribed2, IDescribable
    {
        public virtual string Name { get; private set; } = string.Empty;

        public virtual ScopeBase Scope => _categories;

        public CategoryAttribute(string featureName, params BuiltInCategory[] categories) : base(featureName, categories)
        {
            Name = featureName;
            _categories = new CategoryList(categories);
        }

        public CategoryAttribute(string featureName, params CategoryType[] types) : base(featureName, types)
        {
            Name = featureName;
            _categories = new CategoryTypeList(types);
        }

        /// <summary>
        /// The base receives an empty BuiltInCategory array here, so the disciplines reach only the
        /// DisciplineList in Scope and not the base attribute.
        /// </summary>
        public CategoryAttribute(string featureName, params ScheduleField[] disciplines) : base(featureName, new BuiltInCategory[0])
        {
            Name = featureName;
            _categories = new DisciplineList(disciplines);
        }

        private readonly ScopeBase _categories;
    }

    /// <summary>
    /// Holds up to three optional names. First is featureName, Second is testFeatureName and Third
    /// is previewFeatureName; any name left out stays null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class LabelAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly string _featureName;
        private readonly string _testFeatureName;
        private readonly string _previewFeatureName;

        public virtual string First => _featureName;

        public virtual string Second => _testFeatureName;

        public virtual string Third => _previewFeatureName;

        public LabelAttribute(string featureName = null, string testFeatureName = null, string previewFeatureName = null)
        {
            _featureName = featureName;
            _testFeatureName = testFeatureName;
            _previewFeatureName = previewFeatureName;
        }
    }

    /// <summary>
    /// Value returns the regpath argument unchanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class ValueAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly string _regPath;
        public virtual string Value => _regPath;

        public ValueAttribute(string regpath) => _regPath = regpath;
    }

    /// <summary>
    /// Both strings also go to the base LabelAttribute. subKey defaults to an empty string rather
    /// than null, so Secondary is empty when only regpath is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class PairAttribute : Annotations5.LabelAttribute, IDescribed2, IDescribable
    {
        private readonly string _regPath;
        private readonly string _subKey;
        public virtual string Primary => _regPath;

        public virtual string Secondary => _subKey;

        public PairAttribute(string regpath, string subKey = "") : base(regpath, subKey)
        {
            _regPath = regpath;
            _subKey = subKey;
        }
    }

    /// <summary>
    /// Key returns the updatepath argument unchanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class KeyAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly string _updatePath;
        public virtual string Key => _updatePath;

        public KeyAttribute(string updatepath) => _updatePath = updatepath;
    }

    /// <summary>
    /// Token returns the tooltabpath argument unchanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class TokenAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly string _tooltabPath;
        public virtual string Token => _tooltabPath;

        public TokenAttribute(string tooltabpath) => _tooltabPath = tooltabpath;
    }

    /// <summary>
    /// Each ScheduleSort is cast to int and then to Model.Options.Layer for the base, so the base
    /// sees the same numeric values under the other enum. For example, a ScheduleSort with value 3
    /// becomes Layer 3. Disciplines returns the original array itself, and a null array makes
    /// Array.ConvertAll throw ArgumentNullException.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class DisciplineListAttribute : Annotations5.DisciplineAttribute, IDescribed2, IDescribable
    {
        private readonly ScheduleSort[] _disciplines;
        public virtual ScheduleSort[] Disciplines => _disciplines;

        public DisciplineListAttribute(params ScheduleSort[] disciplines) : base(System.Array.ConvertAll(disciplines, d => (global::Model.Options.Layer)(int)d)) => _disciplines = disciplines;
    }

    /// <summary>
    /// Value is the constructor string; the constructor replaces the string.Empty initializer.
    /// </summary>
    public class BindingValue : BindingValueBase, IDescribed2, IDescribable
    {
        public string Value => _discipline;

        public BindingValue(string discipline) => _discipline = discipline;

        private readonly string _discipline = string.Empty;
    }

    /// <summary>
    /// The separator argument becomes the BindingValue passed to the base, together with the panel
    /// and section names and LevelSide.Value0.
    /// </summary>
    public class TypedBinding : BindingBase
    {
        public TypedBinding(string panelName, string sectionName, string separator) : base(panelName, sectionName, new BindingValue(separator), LevelSide.Value0)
        {
        }
    }

    /// <summary>
    /// ReadOnlyCollection wraps the params array without copying it. If a caller passes an explicit
    /// array and later writes to it, ViewFamilies shows the change, and a null array throws
    /// ArgumentNullException.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ViewFamilyAttribute : Attribute, IDescribed2, IDescribable, IOptionLabel
    {
        public virtual string Name => _breadcrumb;

        public virtual ReadOnlyCollection<ViewFamily> ViewFamilies { get; }

        public ViewFamilyAttribute(string featureName, params ViewFamily[] viewFamilies)
        {
            _breadcrumb = featureName;
            ViewFamilies = new ReadOnlyCollection<ViewFamily>(viewFamilies);
        }

        private readonly string _breadcrumb = string.Empty;
    }

    /// <summary>
    /// Pairs a name and an OptionChoice policy with the listed view types. The view types array is
    /// wrapped without copying, as in ViewFamilyAttribute, and AllowMultiple lets a method carry
    /// several of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ViewTypeAttribute : Attribute, IDescribed2, IDescribable, IOptionLabel
    {
        public virtual string Name => _breadcrumb;

        public virtual OptionChoice Policy => _viewMode;

        public virtual ReadOnlyCollection<ViewType> ViewTypes { get; }

        public ViewTypeAttribute(string featureName, OptionChoice viewModes, params ViewType[] viewTypes)
        {
            _breadcrumb = featureName;
            _viewMode = viewModes;
            ViewTypes = new ReadOnlyCollection<ViewType>(viewTypes);
        }

        private readonly string _breadcrumb = string.Empty;

        private readonly OptionChoice _viewMode = OptionChoice.Value0;
    }
}
