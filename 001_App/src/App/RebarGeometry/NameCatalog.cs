/*
 * Exposes a static default name list, starting with one entry from the string resource table.
 */
using System.Security.Policy;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Resources;

namespace App.RebarGeometry
{
    public  class NameCatalog
    {
        public static List<string> DefaultNames = new List<string>() { StringTable.Vr() };
    }
}
