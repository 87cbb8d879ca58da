using System;
using System.Collections.Generic;
using System.Linq;

using App.Geometry;
using Diagram.Model;
using Geometry;

namespace Routing {
public static partial class GeometryExtensions {

/// <summary>
/// Builds a closed <see cref="Polyline"/> from the corners of <paramref name="box"/>.
/// </summary>
/// <param name="box"> A <see cref="BoundingBox"/>, whose corners are used. </param>
public static Polyline BuildLoopFromSegment(this BoundingBox box)
{
   var min = box.Min;
   var max = box.Max;
   var root = SharedState.Instance.Root.Root;
   var corners = GetCornerPoints(min, max, root);

   // A null corner list yields null, and callers check for it.
   if (corners == null)
      return null;
   var outline = new Polyline { Corners = corners };
   return GeometryExtensions2.CloseLoop(outline, 1e-6);
}

public static Frame2 ToCell(this Vector3D start, List<Vector3D> points) {
   var outline = GeometryExtensions2.CloseLoop (new Polyline { Corners = points }, 1e-6);
   var links = GeometryExtensions3.ToPeriods (outline);
   var bounds = GeometryExtensions3.BoundsOfShapeGroupWrapper (outline);

   return new Frame2 {
      Start = start,
      Cursor = bounds,
      Root = outline,
      Links = links
   };
}
}}
