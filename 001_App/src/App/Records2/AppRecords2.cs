/*
 * Two view-kind enums numbered by position: ViewKindA runs Kind0 = 0 to Kind11 = 11, ViewKindB
 * Kind0 to Kind2.
 */
namespace App.Records2
{
    public enum ViewKindA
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

        Kind11
    }

    public enum ViewKindB
    {
        Kind0,

        Kind1,

        Kind2
    }
}
