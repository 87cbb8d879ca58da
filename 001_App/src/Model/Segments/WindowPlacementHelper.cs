/*
 * Turns a window's placement into XML text and back. SaveWindowPlacement reads the placement into
 * a Segment with GetWindowPlacement and serializes it. RestoreWindowPlacement deserializes such
 * text and applies it with SetWindowPlacement. Both share one UTF-8 encoding and one
 * XmlSerializer, so text saved by one is what the other reads.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Model.Segments
{
    /// <summary>
    /// Window managment specifically for revit, save window state to string
    /// </summary>
    public static class WindowPlacementHelper
    {
        #region win32 serialize

        /// <summary>
        /// Show-state values compared against and written to Depth when restoring.
        /// </summary>
        private const int ShowNormal = 1; // SW_SHOWNORMAL

        private const int ShowMinimized = 2; // SW_SHOWMINIMIZED

        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref Segment lpwndpl);

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, out Segment lpwndpl);

        public static void RestoreWindowPlacement(IntPtr handle, string rect)
        {
            // Null or empty text leaves the window unchanged.
            if (string.IsNullOrEmpty(rect))
                return;

            Segment windowplacement = default;
            var byteArray = TextEncoding.GetBytes(rect);

            // Text that is not serialized Segment XML makes Deserialize throw
            // InvalidOperationException, which is caught so the window keeps its current
            // placement.
            try
            {
                using (var memoryStream = new MemoryStream(byteArray))
                {
                    windowplacement = (Segment)PlacementSerializer.Deserialize(memoryStream);
                }

                // Column is set to the marshalled size of Segment and Row to zero before the
                // structure goes to SetWindowPlacement, whatever the saved text held.
                windowplacement.Column = Marshal.SizeOf(typeof(Segment));
                windowplacement.Row = 0;
                // A window saved while minimized (Depth 2) comes back with Depth 1, shown
                // normally; every other value is applied as saved.
                windowplacement.Depth = (windowplacement.Depth == ShowMinimized ? ShowNormal : windowplacement.Depth);

                _ = SetWindowPlacement(handle, ref windowplacement);
            }
            catch (System.InvalidOperationException)
            {
                // An error occurred during deserialization.
            }
        }

        public static string SaveWindowPlacement(IntPtr handle)
        {
            Segment windowplacement = default;
            _ = GetWindowPlacement(handle, out windowplacement);

            using (var memoryStream = new MemoryStream())
            {
                using (var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    PlacementSerializer.Serialize(xmlTextWriter, windowplacement);
                    var byteArray = memoryStream.ToArray();
                    return TextEncoding.GetString(byteArray);
                }
            }
        }

        private static Encoding TextEncoding = new UTF8Encoding();
        private static XmlSerializer PlacementSerializer = new XmlSerializer(typeof(Segment));
        #endregion
    }

    /// <summary>
    /// Win32 Structures
    /// </summary>
    [Serializable]
    public struct Bounds
    {
        /// <summary>
        /// Fields are assigned out of declaration order, but each of the four takes its matching
        /// argument.
        /// </summary>
        public Bounds(int left, int top, int right, int bottom)
        {
            Left = left;
            // win32 uses 0,0 for top left corner
            this.Right = right;
            Bottom = bottom;

            Top = top;
        }
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    [Serializable]
    public struct Offset
    {
        public Offset(int x, int y)
        {
            this.X = x;
            Y = y;
        }
        public int X;

        public int Y;
    }
}
