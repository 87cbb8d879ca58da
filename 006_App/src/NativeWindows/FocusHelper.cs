using System;

namespace NativeWindows
{
    /// <summary>Gives the focus back to the host window when a tool window closes.</summary>
    public static class FocusHelper
    {
        public static void ActivateOwner(IntPtr ownerHandle)
        {
            if (ownerHandle != IntPtr.Zero)
                Model.Segments.NativeMethods.SetForegroundWindow(ownerHandle);
        }
    }
}
