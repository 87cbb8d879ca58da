/*
 * Declares the enumerations that act as setting values: grouping styles, angle filters, yes/no
 * switches, target and host kinds, and dimension choices. It also declares keys that name
 * parameters of each kind and a start option in a nested namespace. Except where a value is set
 * explicitly, each member's number is its position, so the first member is the default.
 */
using System.Reflection;

namespace Fentetor.Data
{
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum TagGroupStyle
    {
        /// <summary>
        /// Undefined is 0, so an unset field of this type reads as Undefined.
        /// </summary>
        Undefined,
        Room,
        Space,
        Distance,
        NoGrouping,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum LeaderGroupStyle
    {
        Aligned,
        Multileader,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum AngleInView
    {
        /// <summary>
        /// AllAngles is 0 and therefore the default; the four fixed angles take the values 1 to 4.
        /// </summary>
        AllAngles,
        At0Degree,
        At90Degrees,
        At180Degrees,
        At270Degrees,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum TagNestedComponents
    {
        /// <summary>
        /// No is 0 and Yes is 1, so the value maps directly to a 0/1 flag; the next two enums use
        /// the same layout.
        /// </summary>
        No,
        Yes,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum ExcludeElementsNotOnViewLevel
    {
        No,
        Yes,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum TagLinkedElements
    {
        No,
        Yes,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum TagTargetType
    {
        /// <summary>
        /// Invalid is declared last and so equals 4; the default value is TagIndividualHosts, not
        /// Invalid.
        /// </summary>
        TagIndividualHosts,
        TagGroupedHosts,
        TagVerticalHosts,
        TagTypicalHosts,
        Invalid,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum HostContainerType
    {
        Room,
        Space,
        Location,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum GridDimensionAnchor
    {
        ShortestGrid,
        LongestGrid,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum ColumnDimensionStyle
    {
        EdgesToGrid,
        EdgesOnly,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum ParameterRole
    {
        /// <summary>
        /// PlaceHolder is 0, so it is the role of any uninitialised value.
        /// </summary>
        PlaceHolder,
        Instance,
        Type,
        System,
        RevitFilter,
        SelectionSet,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum TagCheckScope
    {
        ActiveView,
        AllViews
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum FactoryParameter
    {
        /// <summary>
        /// In this enum and the next two key enums, Undefined is 0, so a default key reads as
        /// unset.
        /// </summary>
        Undefined,
        Category,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum TextParameter
    {
        Undefined,
        AvoidDuplicatedTagsWithin,
        MinLength,
        AngleInViewTolerance,
    }

    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum EnumParameter
    {
        Undefined,
        /// <summary>
        /// These members share their names with the enum types above, but they are separate values
        /// in this enum.
        /// </summary>
        TagLinkedElements,
        AngleInView,
        TagNestedComponents,
        ExcludeElementsNotOnViewLevel,
    }

        [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum UnderlayDiscipline
    {
        /// <summary>
        /// Common is pinned to 0; the others take 1 to 5 by position, so reordering them would
        /// change their numbers.
        /// </summary>
        Common = 0,
        Architecture,
        Structure,
        Mechanical,
        Electrical,
        Piping,
    }
}

namespace Fentetor.Data.Enums
{
    /// <summary>
    /// This type lives in Fentetor.Data.Enums, so callers need that namespace in addition to
    /// Fentetor.Data; DetectFromView is 0 and the default.
    /// </summary>
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public enum SettingsStartOption
    {
        DetectFromView,
        StartFromScratch,
    }
}
