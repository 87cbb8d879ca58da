// The commands' catalogue helpers (report column units, constants named in plug-in names).
using System;
using System.Globalization;
using App.Scheduling;
using Autodesk.Revit.DB;

namespace RevitToolsCore
{
    public static class CommandCatalog
    {
        /// <summary>A constant's text as it stands in names (invariant culture).</summary>
        public static string GetConstant(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
