/*
 * Declares a callback that takes an int index and returns nothing, so any result must flow through
 * captured state.
 */
namespace Comparers
{
    public delegate void IndexCallback(int index);
}
