/*
 * Declares twenty-two code enums, CodeGroupA to CodeGroupV. Every one except CodeGroupG numbers
 * its members by declaration order starting at 0, so each ValueN equals N. Casting an int outside
 * a group's range still compiles and yields an unnamed value, which Enum.IsDefined reports as
 * false.
 */
namespace Codes
{
    /// <summary>
    /// CodeGroupA has 51 members, Value0 to Value50, with the values 0 to 50.
    /// </summary>
    public enum CodeGroupA
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21, Value22, Value23, Value24, Value25, Value26, Value27, Value28, Value29,
        Value30, Value31, Value32, Value33, Value34, Value35, Value36, Value37, Value38, Value39,
        Value40, Value41, Value42, Value43, Value44, Value45, Value46, Value47, Value48, Value49,
        Value50,
    }

    /// <summary>
    /// CodeGroupB has 15 members with the values 0 to 14.
    /// </summary>
    public enum CodeGroupB
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14,
    }

    /// <summary>
    /// CodeGroupC has 15 members with the values 0 to 14, the same count as CodeGroupB. The two are
    /// still distinct types and need a cast to convert between them.
    /// </summary>
    public enum CodeGroupC
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14,
    }

    /// <summary>
    /// CodeGroupD has 41 members with the values 0 to 40.
    /// </summary>
    public enum CodeGroupD
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21, Value22, Value23, Value24, Value25, Value26, Value27, Value28, Value29,
        Value30, Value31, Value32, Value33, Value34, Value35, Value36, Value37, Value38, Value39,
        Value40,
    }

    public enum CodeGroupE
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    /// <summary>
    /// CodeGroupF has 39 members with the values 0 to 38.
    /// </summary>
    public enum CodeGroupF
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21, Value22, Value23, Value24, Value25, Value26, Value27, Value28, Value29,
        Value30, Value31, Value32, Value33, Value34, Value35, Value36, Value37, Value38,
    }

    /// <summary>
    /// CodeGroupG is the only group with explicit, gapped values. It holds 17 members between 0 and
    /// 33. For example, (CodeGroupG)1 and (CodeGroupG)5 have no name, and ToString returns "1" and
    /// "5". default(CodeGroupG) is Value0.
    /// </summary>
    public enum CodeGroupG
    {
        Value0 = 0, Value2 = 2, Value3 = 3, Value4 = 4, Value7 = 7, Value8 = 8,
        Value10 = 10, Value11 = 11, Value13 = 13, Value18 = 18, Value19 = 19, Value20 = 20,
        Value21 = 21, Value22 = 22, Value23 = 23, Value24 = 24, Value33 = 33,
    }

    public enum CodeGroupH
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8,
    }

    /// <summary>
    /// CodeGroupI has 43 members with the values 0 to 42.
    /// </summary>
    public enum CodeGroupI
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21, Value22, Value23, Value24, Value25, Value26, Value27, Value28, Value29,
        Value30, Value31, Value32, Value33, Value34, Value35, Value36, Value37, Value38, Value39,
        Value40, Value41, Value42,
    }

    public enum CodeGroupJ
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
    }

    /// <summary>
    /// CodeGroupK has 22 members with the values 0 to 21.
    /// </summary>
    public enum CodeGroupK
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21,
    }

    /// <summary>
    /// CodeGroupL has 14 members with the values 0 to 13.
    /// </summary>
    public enum CodeGroupL
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13,
    }

    public enum CodeGroupM
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6,
    }

    public enum CodeGroupN
    {
        Value0, Value1, Value2, Value3,
    }

    public enum CodeGroupO
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public enum CodeGroupP
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
    }

    /// <summary>
    /// CodeGroupQ has 15 members with the values 0 to 14.
    /// </summary>
    public enum CodeGroupQ
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14,
    }

    public enum CodeGroupR
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7,
    }

    public enum CodeGroupS
    {
        Value0, Value1, Value2, Value3,
    }

    /// <summary>
    /// CodeGroupT has 33 members with the values 0 to 32.
    /// </summary>
    public enum CodeGroupT
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21, Value22, Value23, Value24, Value25, Value26, Value27, Value28, Value29,
        Value30, Value31, Value32,
    }

    /// <summary>
    /// CodeGroupU has 11 members with the values 0 to 10.
    /// </summary>
    public enum CodeGroupU
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10,
    }

    /// <summary>
    /// CodeGroupV has 22 members with the values 0 to 21, the same count as CodeGroupK.
    /// </summary>
    public enum CodeGroupV
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11, Value12, Value13, Value14, Value15, Value16, Value17, Value18, Value19,
        Value20, Value21,
    }
}
