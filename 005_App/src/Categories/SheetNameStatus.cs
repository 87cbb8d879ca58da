/*
 * Declares SheetNameStatus, whose seven members take the values 0 to 6 in declaration order.
 */
namespace Categories
{
    public enum SheetNameStatus
    {
        cl, cj, cJ, cL, cK, ci, ck,
    }
}
