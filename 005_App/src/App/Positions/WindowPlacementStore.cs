/*
 * Saves a window's placement as an XML string and restores it later, round-tripping PositionPair
 * through XmlSerializer and the user32 placement calls. SerializeWindowPlacement reads the
 * placement into the struct and serializes it, and RestoreWindowPlacement deserializes it,
 * overwrites several fields, then applies it. ScreenRect and ScreenPoint are simple serializable
 * coordinate holders.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml;

namespace App.Positions
{
    public static class WindowPlacementStore
    {
        #region Dll Imports

        [DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref PositionPair windowPlacement);

        [DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hwnd, out PositionPair lpwndpl);

        #endregion
        // Used for deserialization
        const int SW_SHOWNORMAL = 1;
        const int SW_SHOWMINIMIZED = 2;

        static Encoding encoding = new UTF8Encoding();
        /// <summary>
        /// Created once and shared by both methods because the serialized type never changes.
        /// </summary>
        static XmlSerializer serializer = new XmlSerializer(typeof(PositionPair));

        public static void RestoreWindowPlacement(IntPtr hwnd, string placement)
        {
            // A null or empty string leaves the window exactly as it is.
            if (string.IsNullOrEmpty(placement)) return;  // First can be null!

            PositionPair wp;
            var bytes = encoding.GetBytes(placement);
            try
            {
                using (var memoryStream = new MemoryStream(bytes))
                {
                    wp = (PositionPair)serializer.Deserialize(memoryStream);
                }
                // X and Y are overwritten before the call, with X set to the marshalled size of
                // the struct, so their values in the XML have no effect.
                wp.X = Marshal.SizeOf(typeof(PositionPair));
                wp.Y = 0;
                // A stored value of 2 is replaced with 1, so a restore never reapplies the
                // minimized value; every other value passes through unchanged.
                wp.Z = (wp.Z == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : wp.Z);
                SetWindowPlacement(hwnd, ref wp);
            }
            catch (InvalidOperationException)
            {
                // Parsing placement XML failed. Fail silently.
            }
        }

        public static string SerializeWindowPlacement(IntPtr hwnd)
        {
            PositionPair wp = default(PositionPair);
            GetWindowPlacement(hwnd, out wp);
            using (var textWriter = new MemoryStream())
            {
                using (var xmlWriter = new XmlTextWriter(textWriter, Encoding.UTF8))
                {
                    serializer.Serialize(xmlWriter, wp);
                    var bytes = textWriter.ToArray();
                    // Decodes with the same UTF-8 encoding that RestoreWindowPlacement uses, so
                    // the returned string can be passed back to it unchanged.
                    return encoding.GetString(bytes);
                }
            }
        }
    }

    [Serializable]
    public struct ScreenRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public ScreenRect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            this.Right = right;
            Bottom = bottom;
        }
    }

    [Serializable]
    public struct ScreenPoint
    {
        public int X;
        public int Y;

        public ScreenPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
