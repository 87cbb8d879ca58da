/*
 * CodeA and CodeB have the same six members, 0 to 5, but are distinct types; a cast maps by
 * number, so CodeA.Code3 becomes CodeB.Code3.
 */
namespace Shared.Codes
{
    public enum CodeA
    {
        Code0 = 0,

        Code1,

        Code2,

        Code3,

        Code4,

        Code5
    }

    public enum CodeB
    {
        Code0 = 0,

        Code1,

        Code2,

        Code3,

        Code4,

        Code5
    }
}
