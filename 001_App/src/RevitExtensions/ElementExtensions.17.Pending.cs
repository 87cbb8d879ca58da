// Members of ElementExtensions.17.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using App.Contracts3;
using App.Geometry;
using Diagnostics;
using Geometry;
using Mapping;
using Mechanics;
using Metadata;
using Model;
using Model.Groups;
using Model.Ports;
using Options;
using Resources;
using Shared.Codes;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns the pose of the closed outline of a truss.
        /// </summary>
        /// <param name="tr"></param>
        /// <returns></returns>
        public static Pose GetTrussOutline(this Truss tr, ConfigRoot Settings = null)
        {
            if (tr is null)
            {
                Logger.DebugAdd(StringTable.EmptyTruss());
                return null;
            }
            Settings = ModelExtensions.EnsureRoot(Settings);
            List<Vector3D> consolidated = new List<Vector3D>();
            // Joint points are not deduplicated here. The closed-loop test and the pose creation
            // work on the raw concatenation, with Settings.Ratio as the tolerance.
            foreach (Curve c in tr.Curves)
            {
                consolidated.AddRange(c.Tessellate().Select(pt => (Vector3D)pt));
            }

            // An open truss outline yields null and is logged, never a partial pose.
            if (!GeometryExtensions3.IsClosedLoop(consolidated, Settings.Ratio))
            {
                Logger.DebugAdd(StringTable.NotClosedProfile());
                return null;
            }
            else
                return GeometryExtensions.CreatePose(consolidated, Settings.Ratio);
        }
    }
}
