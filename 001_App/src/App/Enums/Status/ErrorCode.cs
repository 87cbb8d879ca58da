/*
 * Three error codes with pinned values 0 to 2; default(ErrorCode) is Code0.
 */
namespace App.Enums.Status
{
    public enum ErrorCode
    {
        Code0 = 0,

        Code1 = 1,

        Code2 = 2
    }
}
