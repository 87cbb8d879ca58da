/*
 * Three length units numbered by position, Unit0 = 0 to Unit2 = 2.
 */
namespace App.Enums.Flags
{
    public enum LengthUnit2
    {
        Unit0,

        Unit1,

        Unit2
    }
}
