using System;
using System.Runtime.InteropServices;

namespace Model.Segments
{
    /// <summary>
    /// P/Invoke for Win32 SetForegroundWindow. It returns false when Windows refuses the foreground
    /// change.
    /// </summary>
    public class NativeMethods
    {
        /// Key to DLL class for revit UI control invokation.
        [DllImport("USER32.DLL", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr handle);
    }
}
