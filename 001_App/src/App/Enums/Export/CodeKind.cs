/*
 * Three codes with pinned values 0, 1 and 2, so reordering members keeps their numbers.
 */
namespace App.Enums.Export
{
    public enum CodeKind
    {
        Code0 = 0,
        Code1 = 1,
        Code2 = 2
    }
}
