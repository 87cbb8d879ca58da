/*
 * Declares the option enums for views, sheets, exports, styles, parameters and element categories.
 * In every enum here, ElementClass included, each member's value equals its numeric suffix, and
 * only ElementClass pins values and leaves gaps. Casting an int to any of them is unchecked, so an
 * out-of-range number becomes an unnamed value rather than an error.
 */
namespace Settings.Options
{
    /// <summary>
    /// ViewFilterMode has fourteen members, Mode0 = 0 to Mode13 = 13.
    /// </summary>
    public enum ViewFilterMode
    {
        Mode0,

        Mode1,

        Mode2,

        Mode3,

        Mode4,

        Mode5,

        Mode6,

        Mode7,

        Mode8,

        Mode9,

        Mode10,

        Mode11,

        Mode12,

        Mode13
    }

    /// <summary>
    /// ExportFormat runs Format0 = 0 to Format6 = 6.
    /// </summary>
    public enum ExportFormat
    {
        Format0,

        Format1,

        Format2,

        Format3,

        Format4,

        Format5,

        Format6
    }

    public enum SheetState
    {
        State0,

        State1,

        State2,

        State3
    }

    public enum LineStyle
    {
        Style0,

        Style1,

        Style2,

        Style3,

        Style4
    }

    /// <summary>
    /// ColorScheme has ten schemes, Scheme0 = 0 to Scheme9 = 9.
    /// </summary>
    public enum ColorScheme
    {
        Scheme0,

        Scheme1,

        Scheme2,

        Scheme3,

        Scheme4,

        Scheme5,

        Scheme6,

        Scheme7,

        Scheme8,

        Scheme9
    }

    /// <summary>
    /// ElementKind and WorksetKind both hold Kind0 to Kind14, but they are distinct types and need
    /// a cast to convert.
    /// </summary>
    public enum ElementKind
    {
        Kind0,

        Kind1,

        Kind2,

        Kind3,

        Kind4,

        Kind5,

        Kind6,

        Kind7,

        Kind8,

        Kind9,

        Kind10,

        Kind11,

        Kind12,

        Kind13,

        Kind14
    }

    public enum PatternType
    {
        Pattern0,

        Pattern1,

        Pattern2,

        Pattern3,

        Pattern4,

        Pattern5,

        Pattern6,

        Pattern7
    }

    public enum FillMode
    {
        Fill0,

        Fill1,

        Fill2,

        Fill3
    }

    /// <summary>
    /// ParameterGroup has 33 members, so its named values are 0 to 32, with Group32 the highest.
    /// </summary>
    public enum ParameterGroup
    {
        Group0,

        Group1,

        Group2,

        Group3,

        Group4,

        Group5,

        Group6,

        Group7,

        Group8,

        Group9,

        Group10,

        Group11,

        Group12,

        Group13,

        Group14,

        Group15,

        Group16,

        Group17,

        Group18,

        Group19,

        Group20,

        Group21,

        Group22,

        Group23,

        Group24,

        Group25,

        Group26,

        Group27,

        Group28,

        Group29,

        Group30,

        Group31,

        Group32
    }

    public enum TextAlignment
    {
        Align0,

        Align1,

        Align2,

        Align3,

        Align4,

        Align5,

        Align6,

        Align7,

        Align8,

        Align9,

        Align10
    }

    /// <summary>
    /// ViewDetailLevel2 has 22 levels, Level0 = 0 to Level21 = 21, and is a separate type from
    /// App.Core.DetailLevelKind, which has five; a cast between them keeps the number.
    /// </summary>
    public enum ViewDetailLevel2
    {
        Level0,

        Level1,

        Level2,

        Level3,

        Level4,

        Level5,

        Level6,

        Level7,

        Level8,

        Level9,

        Level10,

        Level11,

        Level12,

        Level13,

        Level14,

        Level15,

        Level16,

        Level17,

        Level18,

        Level19,

        Level20,

        Level21
    }

    /// <summary>
    /// ViewType2 has fifteen members, View0 = 0 to View14 = 14.
    /// </summary>
    public enum ViewType2
    {
        View0,

        View1,

        View2,

        View3,

        View4,

        View5,

        View6,

        View7,

        View8,

        View9,

        View10,

        View11,

        View12,

        View13,

        View14
    }

    public enum WorksetKind
    {
        Kind0,

        Kind1,

        Kind2,

        Kind3,

        Kind4,

        Kind5,

        Kind6,

        Kind7,

        Kind8,

        Kind9,

        Kind10,

        Kind11,

        Kind12,

        Kind13,

        Kind14
    }

    /// <summary>
    /// ParameterId spans 41 values, Id0 = 0 to Id40 = 40.
    /// </summary>
    public enum ParameterId
    {
        Id0,

        Id1,

        Id2,

        Id3,

        Id4,

        Id5,

        Id6,

        Id7,

        Id8,

        Id9,

        Id10,

        Id11,

        Id12,

        Id13,

        Id14,

        Id15,

        Id16,

        Id17,

        Id18,

        Id19,

        Id20,

        Id21,

        Id22,

        Id23,

        Id24,

        Id25,

        Id26,

        Id27,

        Id28,

        Id29,

        Id30,

        Id31,

        Id32,

        Id33,

        Id34,

        Id35,

        Id36,

        Id37,

        Id38,

        Id39,

        Id40
    }

    /// <summary>
    /// ViewOrientation has five members, Orientation0 = 0 to Orientation4 = 4.
    /// </summary>
    public enum ViewOrientation
    {
        Orientation0,

        Orientation1,

        Orientation2,

        Orientation3,

        Orientation4
    }

    /// <summary>
    /// ElementCategoryKind spans 39 values, Category0 = 0 to Category38 = 38.
    /// </summary>
    public enum ElementCategoryKind
    {
        Category0,

        Category1,

        Category2,

        Category3,

        Category4,

        Category5,

        Category6,

        Category7,

        Category8,

        Category9,

        Category10,

        Category11,

        Category12,

        Category13,

        Category14,

        Category15,

        Category16,

        Category17,

        Category18,

        Category19,

        Category20,

        Category21,

        Category22,

        Category23,

        Category24,

        Category25,

        Category26,

        Category27,

        Category28,

        Category29,

        Category30,

        Category31,

        Category32,

        Category33,

        Category34,

        Category35,

        Category36,

        Category37,

        Category38
    }

    /// <summary>
    /// Only some numbers have names: Class3 and Class4 follow Class2 as 3 and 4, Class8 follows
    /// Class7, Class11 follows Class10, and Class19 to Class24 follow Class18 as 19 to 24. The
    /// numbers 1, 5, 6, 9, 12, 14 to 17 and 25 to 32 have no name, so Enum.IsDefined is false for
    /// them.
    /// </summary>
    public enum ElementClass
    {
        Class0,

        Class2 = 2,

        Class3,

        Class4,

        Class7 = 7,

        Class8,

        Class10 = 10,

        Class11,

        Class13 = 13,

        Class18 = 18,

        Class19,

        Class20,

        Class21,

        Class22,

        Class23,

        Class24,

        Class33 = 33
    }

    /// <summary>
    /// ViewScaleMode has nine members, Scale0 = 0 to Scale8 = 8.
    /// </summary>
    public enum ViewScaleMode
    {
        Scale0,

        Scale1,

        Scale2,

        Scale3,

        Scale4,

        Scale5,

        Scale6,

        Scale7,

        Scale8
    }

    /// <summary>
    /// BuiltInParameterGroup2 spans 43 values, Param0 = 0 to Param42 = 42.
    /// </summary>
    public enum BuiltInParameterGroup2
    {
        Param0,

        Param1,

        Param2,

        Param3,

        Param4,

        Param5,

        Param6,

        Param7,

        Param8,

        Param9,

        Param10,

        Param11,

        Param12,

        Param13,

        Param14,

        Param15,

        Param16,

        Param17,

        Param18,

        Param19,

        Param20,

        Param21,

        Param22,

        Param23,

        Param24,

        Param25,

        Param26,

        Param27,

        Param28,

        Param29,

        Param30,

        Param31,

        Param32,

        Param33,

        Param34,

        Param35,

        Param36,

        Param37,

        Param38,

        Param39,

        Param40,

        Param41,

        Param42
    }

    public enum ViewDisplayStyle
    {
        Style0,

        Style1,

        Style2,

        Style3,

        Style4,

        Style5,

        Style6,

        Style7,

        Style8,

        Style9
    }

    /// <summary>
    /// ViewSheetKind has 22 members, Sheet0 = 0 to Sheet21 = 21.
    /// </summary>
    public enum ViewSheetKind
    {
        Sheet0,

        Sheet1,

        Sheet2,

        Sheet3,

        Sheet4,

        Sheet5,

        Sheet6,

        Sheet7,

        Sheet8,

        Sheet9,

        Sheet10,

        Sheet11,

        Sheet12,

        Sheet13,

        Sheet14,

        Sheet15,

        Sheet16,

        Sheet17,

        Sheet18,

        Sheet19,

        Sheet20,

        Sheet21
    }

    /// <summary>
    /// ElementParameterType is the largest enum here, with 51 members from Type0 = 0 to Type50 =
    /// 50.
    /// </summary>
    public enum ElementParameterType
    {
        Type0,

        Type1,

        Type2,

        Type3,

        Type4,

        Type5,

        Type6,

        Type7,

        Type8,

        Type9,

        Type10,

        Type11,

        Type12,

        Type13,

        Type14,

        Type15,

        Type16,

        Type17,

        Type18,

        Type19,

        Type20,

        Type21,

        Type22,

        Type23,

        Type24,

        Type25,

        Type26,

        Type27,

        Type28,

        Type29,

        Type30,

        Type31,

        Type32,

        Type33,

        Type34,

        Type35,

        Type36,

        Type37,

        Type38,

        Type39,

        Type40,

        Type41,

        Type42,

        Type43,

        Type44,

        Type45,

        Type46,

        Type47,

        Type48,

        Type49,

        Type50
    }
}
