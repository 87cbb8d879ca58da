/*
 * Five operation modes numbered by position, Mode0 = 0 to Mode4 = 4.
 */
namespace App.Enums.Misc
{
    public enum OperationMode
    {
        Mode0,

        Mode1,

        Mode2,

        Mode3,

        Mode4
    }
}
