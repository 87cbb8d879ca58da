/*
 * Holds a window's class name, title, handle and timestamp; a new record starts with null text, a
 * zero handle and Timestamp -1.
 */
using System;

namespace Model.Segments
{
    public class WindowRecord
    {
        public string ClassName { get; set; }
        public double Timestamp { get; set; }
        public string Title { get; set; }
        public IntPtr WindowHandle { get; set; }

        public WindowRecord()
        {
            ClassName = null;
            Timestamp = -1;
            Title = null;
            WindowHandle = default;
        }
    }
}
