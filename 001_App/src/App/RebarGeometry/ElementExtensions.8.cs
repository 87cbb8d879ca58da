using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

using App.Contracts3;
using App.Geometry;
using App.Settings;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

    }
}
