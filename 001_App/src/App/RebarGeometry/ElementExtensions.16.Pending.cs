// Members of ElementExtensions.16.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        private sealed partial class DelegateCache
        {
            internal bool IsDashSegment(Autodesk.Revit.DB.LinePatternSegment ay)
            {
                // Keeps only gap segments of a line pattern. The dash and dot segments are the
                // rest.
                return ay.Type == Autodesk.Revit.DB.LinePatternSegmentType.Space;
            }

            internal bool IsDashSegmentCheck(Autodesk.Revit.DB.LinePatternSegment ay)
            {
                return ay.Type == Autodesk.Revit.DB.LinePatternSegmentType.Space;
            }
        }
    }
}
