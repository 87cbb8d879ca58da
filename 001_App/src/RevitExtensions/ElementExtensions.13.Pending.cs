// Members of ElementExtensions.13.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Diagnostics;
using Geometry;
using LineSegment = Geometry.LineSegment;
using Mapping;
using Model;
using Options;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        public static Curve2 GetFamilyInstanceGeometry(this FamilyInstance familyInstance, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);
            Curve2 geometry = null;
            var category = (BuiltInCategory)(int)GetIntegerId(familyInstance.Category.Id);
            if (GetCategories(typeof(ShipmentRecord)).Contains(category))
            {
                geometry = GetColumnSegment(familyInstance, config);
            }
            else if (GetCategories(typeof(LedgerEntry)).Contains(category))
            {
                geometry = GetBoundingSegment(familyInstance, config);
            }
            else if (GetCategories(typeof(IPivotBinding)).Contains(category))
            {
                geometry = GetCurveBasedGeometry(familyInstance, config);
            }

            return geometry;
        }
    }
}
