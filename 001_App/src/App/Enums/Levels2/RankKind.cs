/*
 * Seven ranks numbered by position, from Rank0 = 0 to Rank6 = 6.
 */
namespace App.Enums.Levels2
{
    public enum RankKind
    {
        Rank0,

        Rank1,

        Rank2,

        Rank3,

        Rank4,

        Rank5,

        Rank6
    }
}
