using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

using App.Codes;
using App.ElementExport;
using App.Strings;
using CategoryEditor;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using KeyHelpers;
using ScheduleModel;
using Sessions;
using SettingsModels;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {

        /// <summary>
        /// Create the two diagonals of a cross centred on the given point.
        /// </summary>
        private static List<Line> CreateCrossLines(this XYZ center, XYZ right, XYZ up)
        {
            XYZ topRight = center + right + up;
            XYZ bottomLeft = center - right - up;
            // The two diagonals meet at the center; for right (0.5,0,0) and up (0,0.5,0) at the
            // origin they run from (0.5,0.5) to (-0.5,-0.5) and from (-0.5,0.5) to (0.5,-0.5).
            Line first = Line.CreateBound(topRight, bottomLeft);
            XYZ topLeft = center - right + up;
            XYZ bottomRight = center + right - up;
            Line second = Line.CreateBound(topLeft, bottomRight);
            return new List<Line>() { first, second };
        }
    }
}
