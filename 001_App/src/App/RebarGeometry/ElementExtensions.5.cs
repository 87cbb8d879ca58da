using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using App.Settings;
using Configuration2;
using Diagram.Model;
using ElementTagExport;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {










    }
}
