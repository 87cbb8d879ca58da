/*
 * Derives from EntityBase without adding any members of its own.
 */
namespace Configuration4
{
    public class PlainItem : App.Contracts3.EntityBase
    {
    }
}
