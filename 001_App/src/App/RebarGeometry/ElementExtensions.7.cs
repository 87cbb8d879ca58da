using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Contracts3;
using App.Features;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Configuration2;
using ElementTagExport;
using Resources;
using RevitExtensions;
using Routing;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {








    }
}
