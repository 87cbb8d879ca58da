/*
 * Holds element ids as plain 64-bit numbers in a list that starts empty, rather than as Revit
 * ElementId objects.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ElementModel;

namespace SettingsModels
{
    public class ElementIdSelection
    {
        public List<long> ElementIds { get => elementIds; set => elementIds = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<long> elementIds = new List<long>();
    }
}
