/*
 * Declares five display states, valued 0 to 4 in declaration order.
 */
namespace App.Codes
{
    public enum DisplayMode
    {
        Ready,
        Waiting,
        Running,
        Paused,
        Stopped,
    }
}
