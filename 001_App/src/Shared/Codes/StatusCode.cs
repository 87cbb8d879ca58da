/*
 * Numeric codes in three runs, 0 to 8, 10 to 12 and 115 to 126, plus 214. The numbers 9, 13 to 114
 * and 127 to 213 have no name, yet a cast such as (StatusCode)9 still compiles, and its ToString
 * gives "9".
 */
namespace Shared.Codes
{
    public enum StatusCode
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
        Value6 = 6,
        Value7 = 7,
        Value8 = 8,
        Value10 = 10,
        Value11 = 11,
        Value12 = 12,
        Value115 = 115,
        Value116 = 116,
        Value117 = 117,
        Value118 = 118,
        Value119 = 119,
        Value120 = 120,
        Value121 = 121,
        Value122 = 122,
        Value123 = 123,
        Value124 = 124,
        Value125 = 125,
        Value126 = 126,
        Value214 = 214
    }
}
