/*
 * Exposes a public static list of names, seeded with one entry from StringTable.Vn() when the
 * class is first used.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI.Selection;
using Autodesk.Internal.Windows;
using Microsoft.Win32;
using Contouring.Text;

namespace App.Geometry
{
    public class NameRegistry
    {
        /// <summary>
        /// Any caller can add or remove entries, and every user sees the change.
        /// </summary>
        public static List<string> KnownNames = new List<string> {
            StringTable.Vn()
        };
    }
}
