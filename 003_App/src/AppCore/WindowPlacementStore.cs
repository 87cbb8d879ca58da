/*
 * Converts a window's placement to an XML string and back. SaveWindowPlacement reads the placement
 * with GetWindowPlacement and serializes the struct with the shared XmlSerializer.
 * RestoreWindowPlacement deserializes such a string, adjusts three fields and applies it with
 * SetWindowPlacement. The string from Save is meant as the input to Restore.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using System;

namespace AppCore
{
    public static class WindowPlacementStore
    {
        #region Constants
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;

        private static Encoding encoding = new UTF8Encoding();

        /// <summary>
        /// A single serializer for WindowPlacement is built once and shared by both methods.
        /// </summary>
        private static XmlSerializer serializer = new XmlSerializer(typeof(WindowPlacement));
        #endregion

        #region DllImports
        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        private static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement placement);
        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacement placement);
        #endregion

        #region Persistency/Serialization
        /// <summary>
        /// A null or empty string leaves the window as it is. XML that cannot be deserialized
        /// raises InvalidOperationException, which is swallowed, so the window is not changed.
        /// </summary>
        public static void RestoreWindowPlacement(System.IntPtr hWnd, System.String placementXml)
        {
            if (string.IsNullOrEmpty(placementXml))
            {
                return;
            }
            else
            {
                System.Byte[] bytes = encoding.GetBytes(placementXml);
                try
                {
                    using (System.IO.MemoryStream reader = new System.IO.MemoryStream(bytes))
                    {
                        WindowPlacement placement = (WindowPlacement)serializer.Deserialize(reader);
                        // Before the placement is applied, aG receives the marshalled size of the
                        // struct and ag is cleared. A value of 2 in aH becomes 1, and any other
                        // value is kept.
                        placement.aG = System.Runtime.InteropServices.Marshal.SizeOf(typeof(WindowPlacement));
                        placement.ag = 0x0000000;

                        placement.aH = (placement.aH == 0x00000002) ? 0x00000001 : placement.aH;
                        SetWindowPlacement(hWnd, ref placement);
                    }
                }
                catch (System.InvalidOperationException)
                {
                }
            }
        }

        public static System.String SaveWindowPlacement(System.IntPtr hWnd)
        {
            WindowPlacement placement = new WindowPlacement();
            // The Boolean result of GetWindowPlacement is not checked. On failure the zeroed
            // struct from the line above is serialized.
            GetWindowPlacement(hWnd, out placement);

            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(memStream, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(writer, placement);
                // The stream is written as UTF-8 by the XmlTextWriter and decoded back with a
                // UTF-8 encoding.
                System.Byte[] buffer = memStream.ToArray();
                return encoding.GetString(buffer);
            }
        }
        #endregion
    }
    /// <summary>
    /// Plain serializable value types with public fields and full constructors.
    /// </summary>
    [Serializable]
    public struct Bounds
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        public Bounds(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
    [Serializable]
    public struct Dimensions
    {
        public int Width;
        public int Height;
        public Dimensions(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
