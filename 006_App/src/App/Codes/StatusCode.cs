/*
 * Declares five status values, numbered 0 to 4 in declaration order.
 */
namespace App.Codes
{
    public enum StatusCode
    {
        Open,
        Closed,
        Draft,
        Final,
        Void,
    }
}
