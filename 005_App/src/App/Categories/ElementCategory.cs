/*
 * Defines a closed set of named negative integer codes, each tagged with two attributes from
 * App.Metadata: a Category string and a Disciplines string array. Member names repeat that data:
 * the Category value, then the single discipline name or "Shared" when more than one discipline is
 * listed, then the digits of the value without its minus sign. Nothing here runs. Code that groups
 * by category or discipline has to read the attributes through reflection on the enum's fields,
 * because a value of this type carries only its integer. The enum is not marked as flags, so its
 * values are not meant to be combined with bitwise operators.
 */
using App.Metadata;

namespace App.Categories;

/// <summary>
/// The underlying type is int by default, and the values here lie between -2009665 and -2000011,
/// well inside int range. default(ElementCategory) is 0, which names no member. An uninitialized
/// field or a cast from 0 therefore gives a value for which Enum.IsDefined returns false and
/// ToString returns "0".
/// </summary>
public enum ElementCategory
{
    /// <summary>
    /// Worked reading of a name: AnnotationInfrastructure2006208 splits into category "Annotation",
    /// discipline "Infrastructure" and the digits 2006208. Its value is -2006208, so
    /// Math.Abs((int)member) equals the digits in the name. Keeping that match when adding a member
    /// lets a maintainer check a name against its value by eye.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006208 = -2006208,
    /// <summary>
    /// Declaration order is not value order: -2006209 is declared after -2006208 and before
    /// -2006170. Enum.GetValues sorts members by the unsigned bit pattern of their values. For
    /// all-negative ints that is ascending signed order, so it starts at -2009665 rather than at
    /// the first declared member.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006209 = -2006209,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006170 = -2006170,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006210 = -2006210,
    /// <summary>
    /// The Category strings used in this enum are "Annotation", "Model", "Analytical" and
    /// "Internal". They are plain string literals, so the compiler does not check them against any
    /// list. A misspelled string would compile and form its own group in any code that groups by
    /// this attribute.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006130 = -2006130,
    /// <summary>
    /// AnnotationShared2000900 lists five disciplines, so its name says "Shared" instead of naming
    /// one. The name alone cannot tell which disciplines apply. Here the list is Architecture,
    /// Structure, Mechanical, Electrical and Piping, without Infrastructure, so a filter on
    /// Infrastructure must read the array rather than trust "Shared".
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000900 = -2000900,
    /// <summary>
    /// An Annotation member followed by a Model member with the same Disciplines list is a common
    /// arrangement here, as with 2008014 and 2008013. The attributes are still attached to each
    /// member separately, so editing one list leaves its neighbour unchanged.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008014 = -2008014,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008013 = -2008013,
    /// <summary>
    /// Four Infrastructure annotation members are declared in a row with values -2001016, -2001017,
    /// -2001015 and -2001012. This shows again that values need not ascend within a group. Code
    /// must not assume adjacent members have adjacent values.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2001016 = -2001016,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2001017 = -2001017,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2001015 = -2001015,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2001012 = -2001012,
    /// <summary>
    /// From here the Structure members largely alternate between Annotation and Analytical. Because
    /// values are explicit, moving a member within the list changes neither its value nor its
    /// attributes. Only code that enumerates fields in declaration order, such as Type.GetFields,
    /// would see a reordering.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009649 = -2009649,
    /// <summary>
    /// "Analytical" and "Annotation" both begin with "An", and "Annotation" also shares its first
    /// letters with neither of the others. Code that derives the category from the member name must
    /// match the whole word, not a short prefix. Reading the Category attribute avoids parsing the
    /// name at all.
    /// </summary>
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009630 = -2009630,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009650 = -2009650,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009633 = -2009633,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009651 = -2009651,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009636 = -2009636,
    /// <summary>
    /// The Mechanical annotation and analytical pair 2001116 and 2001115 sits among Structure
    /// members. Declaration position carries no grouping. Grouping by discipline has to come from
    /// the Disciplines attribute.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2001116 = -2001116,
    [Category("Analytical")]
    [Disciplines(new[] { "Mechanical" })]
    AnalyticalMechanical2001115 = -2001115,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009652 = -2009652,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009639 = -2009639,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009643 = -2009643,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009654 = -2009654,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009641 = -2009641,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2000955 = -2000955,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009657 = -2009657,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009663 = -2009663,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009662 = -2009662,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2000956 = -2000956,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009645 = -2009645,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2000958 = -2000958,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009665 = -2009665,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2000957 = -2000957,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009664 = -2009664,
    /// <summary>
    /// AnalyticalPiping2000983 has value -2000983, which is greater than the Structure values
    /// around it, such as -2009664. Signed comparison puts members with larger digits lower,
    /// because a larger magnitude is a more negative number.
    /// </summary>
    [Category("Analytical")]
    [Disciplines(new[] { "Piping" })]
    AnalyticalPiping2000983 = -2000983,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2001114 = -2001114,
    [Category("Analytical")]
    [Disciplines(new[] { "Piping" })]
    AnalyticalPiping2001113 = -2001113,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009656 = -2009656,
    /// <summary>
    /// "Shared" is used for any list of two or more disciplines, not only the long ones.
    /// AnalyticalShared2008185 lists just Architecture and Mechanical. A test for "applies to
    /// Mechanical" must check membership in the array, not whether the name contains "Mechanical".
    /// </summary>
    [Category("Analytical")]
    [Disciplines(new[] { "Architecture", "Mechanical" })]
    AnalyticalShared2008185 = -2008185,
    [Category("Analytical")]
    [Disciplines(new[] { "Architecture", "Mechanical" })]
    AnalyticalShared2008186 = -2008186,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009655 = -2009655,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009642 = -2009642,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009653 = -2009653,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2009640 = -2009640,
    /// <summary>
    /// AnnotationStructure2009057 is a single-discipline member. Its Disciplines array has length
    /// 1, and the name carries "Structure" directly instead of "Shared". The array length decides
    /// which word the name uses.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009057 = -2009057,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006211 = -2006211,
    /// <summary>
    /// AnnotationElectrical2008127 and similar members use Electrical alone. For a
    /// single-discipline member, both the name and the attribute identify the discipline. If the
    /// two ever disagree after an edit, code reading the attribute and code reading the name will
    /// give different answers.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2001078 = -2001078,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005252 = -2005252,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2005020 = -2005020,
    /// <summary>
    /// ModelShared2003200 lists four disciplines, Architecture, Mechanical, Electrical and Piping,
    /// and omits Structure and Infrastructure. A filter for Structure excludes it even though the
    /// name says "Shared".
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
    ModelShared2003200 = -2003200,
    /// <summary>
    /// The "Internal" category appears on only a few members, and those shown each list all six
    /// discipline strings that occur in this enum: Architecture, Structure, Mechanical, Electrical,
    /// Piping and Infrastructure. Code that hides Internal members must filter on Category, because
    /// a discipline filter would always include them.
    /// </summary>
    [Category("Internal")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    InternalShared2000267 = -2000267,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000268 = -2000268,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001057 = -2001057,
    /// <summary>
    /// ModelShared2001055 lists all six disciplines. Every discipline-based filter that uses
    /// membership in the array selects it.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001055 = -2001055,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006178 = -2006178,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006138 = -2006138,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009056 = -2009056,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2005301 = -2005301,
    /// <summary>
    /// Attribute arguments must be compile-time constants. An array of string literals, as in new[]
    /// { "Architecture", "Structure" }, is allowed. The array is stored in metadata and rebuilt
    /// when the attribute is read, so changing the returned array at runtime does not alter the
    /// declaration.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2006110 = -2006110,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006173 = -2006173,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006133 = -2006133,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006278 = -2006278,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006175 = -2006175,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006135 = -2006135,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006279 = -2006279,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006243 = -2006243,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006241 = -2006241,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006281 = -2006281,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008127 = -2008127,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008126 = -2008126,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008131 = -2008131,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008130 = -2008130,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000537 = -2000537,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005001 = -2005001,
    /// <summary>
    /// Worked comparison: ModelArchitecture2001000 is -2001000 and ModelArchitecture2000038 is
    /// -2000038. So ModelArchitecture2001000 &lt; ModelArchitecture2000038 holds, even though
    /// 2001000 &gt; 2000038. Sorting by enum value reverses the order of the digits in the names.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001000 = -2001000,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005002 = -2005002,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000038 = -2000038,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000550 = -2000550,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2001063 = -2001063,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2000100 = -2000100,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008082 = -2008082,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008081 = -2008081,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008129 = -2008129,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008128 = -2008128,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008133 = -2008133,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008132 = -2008132,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2006100 = -2006100,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2000350 = -2000350,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005012 = -2005012,
    /// <summary>
    /// Three Architecture Annotation and Model pairs follow: 2005012/2000170, 2005025/2000340 and
    /// 2005032/2000171. Paired members need not have nearby values. Code cannot find a member's
    /// partner by adding or subtracting a fixed offset.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000170 = -2000170,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005025 = -2005025,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000340 = -2000340,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005032 = -2005032,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000171 = -2000171,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008084 = -2008084,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008083 = -2008083,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2005028 = -2005028,
    /// <summary>
    /// Worked parse: Enum.TryParse&lt;ElementCategory&gt;("ModelShared2002000") and
    /// TryParse("-2002000") both give this member. TryParse("2002000") also succeeds, but it yields
    /// the undefined value 2002000, because numeric strings are accepted without a range check.
    /// Parsing untrusted input should therefore be followed by Enum.IsDefined.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2002000 = -2002000,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000260 = -2000260,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000223 = -2000223,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2000460 = -2000460,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000023 = -2000023,
    /// <summary>
    /// ModelMechanical2008016 is declared before its annotation neighbour
    /// AnnotationMechanical2008017, reversing the usual Annotation-then-Model order. Neither order
    /// has any effect on values or attributes.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008016 = -2008016,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008017 = -2008017,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2007004 = -2007004,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008005 = -2008005,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008061 = -2008061,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008010 = -2008010,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008153 = -2008153,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008123 = -2008123,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008154 = -2008154,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008124 = -2008124,
    /// <summary>
    /// ModelMechanical2008160 has no Annotation neighbour with a matching list. Not every Model
    /// member has a paired Annotation member, so code must not assume a one-to-one pairing.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008160 = -2008160,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008003 = -2008003,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008000 = -2008000,
    /// <summary>
    /// AnalyticalElectrical2001020 is a single-discipline Analytical member outside Structure. The
    /// Analytical category is not limited to one discipline: Structure, Mechanical, Piping and
    /// Electrical all appear with it.
    /// </summary>
    [Category("Analytical")]
    [Disciplines(new[] { "Electrical" })]
    AnalyticalElectrical2001020 = -2001020,
    /// <summary>
    /// Both this member and ModelShared2001040 list Architecture and Electrical. A member can be
    /// Shared with as few as two disciplines that are not next to each other in the usual list
    /// order.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Electrical" })]
    AnnotationShared2005003 = -2005003,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Electrical" })]
    ModelShared2001040 = -2001040,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Electrical" })]
    AnnotationShared2005004 = -2005004,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Electrical" })]
    ModelShared2001060 = -2001060,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000535 = -2000535,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001064 = -2001064,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001370 = -2001370,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006273 = -2006273,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006271 = -2006271,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001062 = -2001062,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008086 = -2008086,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008085 = -2008085,
    /// <summary>
    /// The Disciplines lists here follow the relative order Architecture, Structure, Mechanical,
    /// Electrical, Piping, Infrastructure. If a consumer compares arrays element by element rather
    /// than as sets, a new list written in another order would not equal one with the same strings.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001051 = -2001051,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001049 = -2001049,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008004 = -2008004,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008020 = -2008020,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008048 = -2008048,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008050 = -2008050,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2005026 = -2005026,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2000032 = -2000032,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001045 = -2001045,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001043 = -2001043,
    /// <summary>
    /// AnnotationStructure2005111 is a single-discipline annotation placed between Shared members.
    /// Its value, -2005111, shares a thousands range with Shared members such as -2005026. Value
    /// ranges do not indicate discipline.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005111 = -2005111,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005007 = -2005007,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001100 = -2001100,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005006 = -2005006,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000080 = -2000080,
    /// <summary>
    /// The enum is not marked [Flags], and its values are not powers of two. Combining members with
    /// | produces an integer that matches no member, and ToString then prints the number instead of
    /// names.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000150 = -2000150,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2005013 = -2005013,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2000151 = -2000151,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000220 = -2000220,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000107 = -2000107,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001065 = -2001065,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001066 = -2001066,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001038 = -2001038,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001036 = -2001036,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009063 = -2009063,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008107 = -2008107,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005255 = -2005255,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005254 = -2005254,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005253 = -2005253,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2005029 = -2005029,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000240 = -2000240,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008088 = -2008088,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008087 = -2008087,
    /// <summary>
    /// Three-discipline list: Architecture, Electrical and Infrastructure. A membership test for
    /// Electrical selects AnnotationShared2005008 and ModelShared2001120. A test for Structure
    /// selects neither.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Electrical", "Infrastructure" })]
    AnnotationShared2005008 = -2005008,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Electrical", "Infrastructure" })]
    ModelShared2001120 = -2001120,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005251 = -2005251,
    /// <summary>
    /// ModelShared2000051 has no adjacent Annotation member with the same list. Its neighbours
    /// 2005251 and 2003410 carry different discipline sets, so Annotation and Model members cannot
    /// be matched purely by position.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2000051 = -2000051,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2003410 = -2003410,
    /// <summary>
    /// AnnotationShared2003405 lists Architecture, Structure and Infrastructure, while the next
    /// member, ModelShared2003400, lists all six disciplines. Attribute lists are chosen per
    /// member, so a Mechanical filter keeps the Model member and drops this annotation.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2003405 = -2003405,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2003400 = -2003400,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000193 = -2000193,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2005027 = -2005027,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical" })]
    AnnotationShared2008233 = -2008233,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical" })]
    ModelShared2008232 = -2008232,
    /// <summary>
    /// Two consecutive annotations, 2000987 and 2000986, carry the same Mechanical and Piping list
    /// with no Model member after them. Runs of same-category members with identical lists are also
    /// possible.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical", "Piping" })]
    AnnotationShared2000987 = -2000987,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical", "Piping" })]
    AnnotationShared2000986 = -2000986,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Piping" })]
    AnnotationShared2005009 = -2005009,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Piping" })]
    ModelShared2001140 = -2001140,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001048 = -2001048,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001046 = -2001046,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008236 = -2008236,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008231 = -2008231,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008213 = -2008213,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008212 = -2008212,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008229 = -2008229,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical" })]
    ModelMechanical2008228 = -2008228,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical", "Piping" })]
    AnnotationShared2008194 = -2008194,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical", "Piping" })]
    ModelShared2008193 = -2008193,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2008204 = -2008204,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical", "Electrical", "Piping" })]
    ModelShared2008203 = -2008203,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008209 = -2008209,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008208 = -2008208,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001073 = -2001073,
    /// <summary>
    /// InternalShared2000095 repeats the six-discipline list seen on the other Internal members.
    /// Excluding "Internal" by category removes it from any discipline view that would otherwise
    /// include it.
    /// </summary>
    [Category("Internal")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    InternalShared2000095 = -2000095,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2005033 = -2005033,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2005022 = -2005022,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008078 = -2008078,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008077 = -2008077,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Infrastructure" })]
    AnnotationShared2001067 = -2001067,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2008151 = -2008151,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005017 = -2005017,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001180 = -2001180,
    /// <summary>
    /// AnnotationShared2000270 and ModelShared2000269 both list all six disciplines. A pair with
    /// the full list behaves the same under any discipline filter.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2000270 = -2000270,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2000269 = -2000269,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000834 = -2000834,
    /// <summary>
    /// Seven Infrastructure annotation members run from here to 2006230, followed by one Model
    /// member. They are not consecutive values: -2006220, -2006222, -2006176 and others are mixed.
    /// Lookups should go by name or value, not by index.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006220 = -2006220,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006222 = -2006222,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006176 = -2006176,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006226 = -2006226,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006171 = -2006171,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006172 = -2006172,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006230 = -2006230,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006131 = -2006131,
    /// <summary>
    /// The Piping members from here interleave Model and Annotation entries, with
    /// ModelPiping2008055 declared first. Reflection over fields returns them in declaration order,
    /// while Enum.GetValues returns them sorted by value.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008055 = -2008055,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008056 = -2008056,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008058 = -2008058,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008059 = -2008059,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008060 = -2008060,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008049 = -2008049,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008155 = -2008155,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008122 = -2008122,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008161 = -2008161,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008047 = -2008047,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008044 = -2008044,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000191 = -2000191,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005021 = -2005021,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001360 = -2001360,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009055 = -2009055,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Piping" })]
    AnnotationShared2008235 = -2008235,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Piping" })]
    ModelShared2008234 = -2008234,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Piping" })]
    AnnotationShared2005010 = -2005010,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Piping" })]
    ModelShared2001160 = -2001160,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005250 = -2005250,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009064 = -2009064,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001269 = -2001269,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001267 = -2001267,
    /// <summary>
    /// AnnotationShared2000133 lists Architecture, Structure and Infrastructure, but the next
    /// member, ModelShared2000126, lists only Architecture and Infrastructure. A Structure filter
    /// keeps this annotation and drops that Model member.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2000133 = -2000133,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Infrastructure" })]
    ModelShared2000126 = -2000126,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2001068 = -2001068,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2000180 = -2000180,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2000560 = -2000560,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000083 = -2000083,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000530 = -2000530,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000710 = -2000710,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2006080 = -2006080,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2006060 = -2006060,
    /// <summary>
    /// InternalShared2006070 sits among Annotation members of the same value range. Category comes
    /// only from its attribute, never from its value.
    /// </summary>
    [Category("Internal")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    InternalShared2006070 = -2006070,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001221 = -2001221,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001220 = -2001220,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2001069 = -2001069,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000266 = -2000266,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2000035 = -2000035,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000480 = -2000480,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
    ModelShared2000160 = -2000160,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001074 = -2001074,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000570 = -2000570,
    /// <summary>
    /// InternalShared2000573 is another Internal member with all six disciplines. Hiding internal
    /// entries has to go through the Category attribute, because its name prefix is the only other
    /// place that category appears.
    /// </summary>
    [Category("Internal")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    InternalShared2000573 = -2000573,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2006000 = -2006000,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000301 = -2000301,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000200 = -2000200,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008080 = -2008080,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008079 = -2008079,
    /// <summary>
    /// ModelShared2000996 lists Architecture and Structure and follows an Electrical pair.
    /// Declaration neighbours share neither category nor disciplines by rule.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2000996 = -2000996,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009058 = -2009058,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001061 = -2001061,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001058 = -2001058,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005016 = -2005016,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Infrastructure" })]
    ModelShared2001260 = -2001260,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2001070 = -2001070,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000485 = -2000485,
    [Category("Model")]
    [Disciplines(new[] { "Mechanical", "Electrical", "Piping" })]
    ModelShared2003600 = -2003600,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005110 = -2005110,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2005014 = -2005014,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001350 = -2001350,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000264 = -2000264,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000263 = -2000263,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000265 = -2000265,
    [Category("Annotation")]
    [Disciplines(new[] { "Piping" })]
    AnnotationPiping2008100 = -2008100,
    [Category("Model")]
    [Disciplines(new[] { "Piping" })]
    ModelPiping2008099 = -2008099,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000941 = -2000941,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000938 = -2000938,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000940 = -2000940,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000942 = -2000942,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2005023 = -2005023,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2000944 = -2000944,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2000120 = -2000120,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    AnnotationShared2006090 = -2006090,
    /// <summary>
    /// AnnotationShared2009005 and AnnotationShared2009021 list Structure and Infrastructure but
    /// not Architecture. Their Model member, ModelShared2009003, carries the same two disciplines.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009005 = -2009005,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009021 = -2009021,
    [Category("Model")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    ModelShared2009003 = -2009003,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005130 = -2005130,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure" })]
    ModelShared2001327 = -2001327,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2005018 = -2005018,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2001330 = -2001330,
    /// <summary>
    /// AnnotationShared2009040 lists Structure and Infrastructure, while ModelShared2009030 two
    /// lines below adds Architecture. An Architecture filter selects the Model member but not this
    /// annotation.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009040 = -2009040,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2009030 = -2009030,
    [Category("Model")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    ModelShared2009017 = -2009017,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009028 = -2009028,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009022 = -2009022,
    [Category("Model")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    ModelShared2009016 = -2009016,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2005019 = -2005019,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2001300 = -2001300,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2005015 = -2005015,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2001320 = -2001320,
    /// <summary>
    /// Three Analytical Structure members run consecutively: -2005204, -2005210 and -2005200. They
    /// show that the Analytical category also appears in the -2005xxx range, not only around
    /// -2009xxx.
    /// </summary>
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2005204 = -2005204,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2005210 = -2005210,
    [Category("Analytical")]
    [Disciplines(new[] { "Structure" })]
    AnalyticalStructure2005200 = -2005200,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009010 = -2009010,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009011 = -2009011,
    [Category("Model")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    ModelShared2009009 = -2009009,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2001104 = -2001104,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009061 = -2009061,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2009060 = -2009060,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2009020 = -2009020,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2009000 = -2009000,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure", "Infrastructure" })]
    AnnotationShared2001355 = -2001355,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2001354 = -2001354,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006276 = -2006276,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006274 = -2006274,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2005030 = -2005030,
    /// <summary>
    /// ModelStructure2001336 is a single-discipline Model member for Structure. Its name uses
    /// "Structure" instead of "Shared" because its Disciplines array has one entry.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Structure" })]
    ModelStructure2001336 = -2001336,
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical", "Piping" })]
    AnnotationShared2001007 = -2001007,
    /// <summary>
    /// AnalyticalShared2001001 is Analytical with two disciplines, Mechanical and Piping. Its name
    /// therefore uses "Shared", matching the rule used for Annotation and Model members.
    /// </summary>
    [Category("Analytical")]
    [Disciplines(new[] { "Mechanical", "Piping" })]
    AnalyticalShared2001001 = -2001001,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008076 = -2008076,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008075 = -2008075,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001042 = -2001042,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001039 = -2001039,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000300 = -2000300,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000280 = -2000280,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2001071 = -2001071,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2001340 = -2001340,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Infrastructure" })]
    AnnotationShared2001103 = -2001103,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Infrastructure" })]
    AnnotationShared2001094 = -2001094,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Infrastructure" })]
    ModelShared2001079 = -2001079,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    AnnotationShared2001054 = -2001054,
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    ModelShared2001052 = -2001052,
    /// <summary>
    /// Three Infrastructure annotations, 2006264, 2006266 and 2006282, precede one Model member,
    /// 2006261. The count of annotations per Model member varies, so code must not assume pairs.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006264 = -2006264,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006266 = -2006266,
    [Category("Annotation")]
    [Disciplines(new[] { "Infrastructure" })]
    AnnotationInfrastructure2006282 = -2006282,
    [Category("Model")]
    [Disciplines(new[] { "Infrastructure" })]
    ModelInfrastructure2006261 = -2006261,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000198 = -2000198,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
    AnnotationShared2000515 = -2000515,
    /// <summary>
    /// InternalShared2000279 is the last Internal member. It again lists all six disciplines,
    /// consistent with the other Internal members shown.
    /// </summary>
    [Category("Internal")]
    [Disciplines(new[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
    InternalShared2000279 = -2000279,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2001072 = -2001072,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    AnnotationShared2005011 = -2005011,
    /// <summary>
    /// ModelShared2000011 has the smallest magnitude in the enum, so -2000011 is its greatest
    /// value. It comes last in Enum.GetValues, because the values are sorted ascending.
    /// </summary>
    [Category("Model")]
    [Disciplines(new[] { "Architecture", "Structure", "Infrastructure" })]
    ModelShared2000011 = -2000011,
    [Category("Annotation")]
    [Disciplines(new[] { "Structure" })]
    AnnotationStructure2009059 = -2009059,
    [Category("Annotation")]
    [Disciplines(new[] { "Architecture" })]
    AnnotationArchitecture2000450 = -2000450,
    [Category("Model")]
    [Disciplines(new[] { "Architecture" })]
    ModelArchitecture2000014 = -2000014,
    [Category("Annotation")]
    [Disciplines(new[] { "Electrical" })]
    AnnotationElectrical2008057 = -2008057,
    [Category("Model")]
    [Disciplines(new[] { "Electrical" })]
    ModelElectrical2008039 = -2008039,
    /// <summary>
    /// To add a member, give an explicit value, both attributes and a name built from the same
    /// parts. A value already in use would make ToString return either name. It would also make a
    /// switch listing both members fail to compile as a duplicate case. Switches over this enum are
    /// not checked for completeness, so a new member silently reaches their default branch.
    /// </summary>
    [Category("Annotation")]
    [Disciplines(new[] { "Mechanical" })]
    AnnotationMechanical2008115 = -2008115,
}
