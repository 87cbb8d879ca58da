// Closure classes of ElementConverters.2.cs moved out unchanged: they do not compile yet (see the
// README, Part 001) and nothing calls them; the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        private sealed partial class NonTemplateViewFilter
        {
            /// <summary>
            /// A sheet matches only when it is neither a template nor a placeholder and its number
            /// equals Source.Text exactly, so the comparison is case-sensitive and ignores
            /// surrounding spaces in neither value.
            /// </summary>
            internal bool MatchesSheetNumber(Autodesk.Revit.DB.ViewSheet w) => !w.IsTemplate && !w.IsPlaceholder && w.SheetNumber == Source.Text;
        }

        private sealed class SweepContext
        {
            public Geometry.Vector3 Mode;
            public Func<Geometry.ConstraintGroup, Geometry.Curve2> Mapper;

            internal Geometry.Curve2 Transform(Geometry.ConstraintGroup w) => App.Geometry.GeometryExtensions2.Translate(w.Parent, Mode);
        }

        private sealed class PlanarFaceContext
        {
            public Geometry.BoundingBox Origin;

            /// <summary>
            /// Bounds within 1e-06 of Origin count as the same, so only shapes whose bounds differ
            /// beyond that tolerance are kept.
            /// </summary>
            internal bool IsDistinctPoint(Geometry.CompositeCurve w) => !App.Geometry.GeometryExtensions3.BoundsEqual(App.Geometry.GeometryExtensions3.BoundsOfShapeGroup(w), Origin, 1e-06);
        }
    }
}
