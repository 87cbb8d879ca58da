/*
 * Declares five view sizes or shapes, valued 0 to 4 in order.
 */
namespace App.Modes
{
    public enum ViewMode
    {
        Small,
        Medium,
        Large,
        Wide,
        Tall,
    }
}
