/*
 * Names five detail levels, numbered by position from Level0 = 0 to Level4 = 4.
 */
namespace App.Core
{
    public enum DetailLevelKind
    {
        Level0,

        Level1,

        Level2,

        Level3,

        Level4
    }
}
