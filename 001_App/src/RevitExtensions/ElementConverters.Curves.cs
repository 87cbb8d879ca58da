/*
 * Converts the app's own geometry types into Revit API curves, curve lists, curve loops and BRep
 * faces. The ToCurve overloads build one Revit curve per shape. The ToCurves overloads may split a
 * shape into several pieces, so closed shapes arrive as halves. EdgeToCurve and EdgeCurves use
 * dynamic dispatch to pick the overload that matches the runtime type. The BRep helpers rely on
 * EdgeCurves to turn boundary curves into builder edges. Failures are logged through
 * Diagnostics.Logger and come back as false or null, or as a simpler fallback curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Geometry;

using static System.Math;

namespace RevitExtensions;

public static partial class ElementConverters
{
   //BReps

   private static bool TryAddSurfaceFace(this BRepBuilder builder, Geometry.SampleSet surface)
   {
      // A surface that the shared helper reports as closed, at a tolerance of 1E-6, is rejected
      // before any builder call is made.
      if (App.Geometry.GeometryExtensions3.IsShapeClosed(surface, 1E-6))
      {
         Diagnostics.Logger.RecordError(Resources.StringTable.MW());
         return false;
      }
      
      try
      {
         //Setup create face
         
         var rowsCols = App.Geometry.GeometryExtensions3.GetGridCounts(surface);
         var wts      = new double[rowsCols[0]][];
         var pts      = new XYZ[rowsCols[0]][];

         // Each knot vector gets its first and last values repeated once, so [0,0,0,1,1,1] becomes
         // [0,0,0,0,1,1,1,1]. Ys feed the u direction and Zs feed the v direction.
         var uw = new List<double>(surface.Ys);
         uw.Insert(0, uw.First());
         uw.Add(uw.Last());

         var vw = new List<double>(surface.Zs);
         vw.Insert(0, vw.First());
            vw.Add(vw.Last());

         for (var i = 0; i < rowsCols[0]; i++)
         {
            pts[i] = new XYZ[rowsCols[1]];
            wts[i] = new double[rowsCols[1]];

            for (var j = 0; j < rowsCols[1]; j++)
            {
               pts[i][j] = surface.Points[j + rowsCols[1] * i].ToXyz();
               wts[i][j] = surface.Xs[j + rowsCols[1] * i];
            }
         }

         // Flattening the rows again keeps the same row-major order as Points, so each control
         // point stays paired with its weight.
         var ctrls = new List<XYZ>();
         foreach (var xyzs in pts)
         {
            ctrls.AddRange(xyzs);
         }

         var wtList = new List<double>();
         foreach (var ws in wts)
         {
            wtList.AddRange(ws);
         }

         // Width and Height are passed as the u and v degrees. False means the orientation is not
         // reversed, and null means no surface envelope.
         var fNurb = BRepBuilderSurfaceGeometry.CreateNURBSSurface(surface.Width, surface.Height, uw, vw, ctrls, wtList, false, null);

         
         //make the face
         BRepBuilderGeometryId builtFace = builder.AddFace(fNurb, false);
         
         // Each Edges entry becomes one loop on the face. Its First curve is expanded, each piece
         // is converted through EdgeCurves, and every resulting curve becomes its own edge with a
         // forward co-edge, in order.
         foreach (var fl in surface.Edges)
         {
            BRepBuilderGeometryId newBuilderLoop = builder.AddLoop(builtFace);
            foreach (var crv in App.Geometry.GeometryExtensions3.ExpandInstrument(fl.First))
            {
               var curves = crv.EdgeCurves();
               foreach (var curve in curves)
               {
                  BRepBuilderGeometryId builderEdge = builder.AddEdge(BRepBuilderEdgeGeometry.Create(curve));
                  builder.AddCoEdge(newBuilderLoop, builderEdge, false);
               }
            }

            builder.FinishLoop(newBuilderLoop);
         }

         // Segments are handled the same way as Edges, so both collections add loops to the same
         // face before it is finished.
         foreach (var fl in surface.Segments)
         {
            BRepBuilderGeometryId newBuilderLoop = builder.AddLoop(builtFace);
            foreach (var crv in App.Geometry.GeometryExtensions3.ExpandInstrument(fl.First))
            {
               var                           curves      = crv.EdgeCurves();
               foreach (var curve in curves)
                  {
                     BRepBuilderGeometryId builderEdge = builder.AddEdge(BRepBuilderEdgeGeometry.Create(curve));
                     builder.AddCoEdge(newBuilderLoop, builderEdge, false);
                  }
            }

            builder.FinishLoop(newBuilderLoop);
         }
         
         //and we shouldn't forget to make the face....
         builder.FinishFace(builtFace);
      }
      catch
      {
         // An exception from any step above is logged here and reported as false instead of
         // propagating.
         Diagnostics.Logger.RecordError(Resources.StringTable.Mw());
         return false;
      }
      
      return true;
   }
   /// <summary>
   /// Collects the expanded boundary into a CurveLoop first, because only a whole loop can be
   /// tested for orientation about the normal. It flips the loop when the direction differs from
   /// the one requested, then adds edges in the resulting order. For example, a clockwise loop with
   /// counterClockwise set to true gets flipped.
   /// </summary>
   private static void AddOrientedLoop(this BRepBuilder builder, BRepBuilderGeometryId faceId,  XYZ normal, Geometry.Curve2 boundary, bool counterClockwise)
   {
      var cL = new CurveLoop();
      foreach (var crv in App.Geometry.GeometryExtensions3.ExpandInstrument(boundary))
      {
         foreach (var c in crv.EdgeCurves())
         {
            cL.Append(c);
         }
      }
      if (counterClockwise != cL.IsCounterclockwise(normal)) cL.Flip();
      
      var loopId = builder.AddLoop(faceId);
      
      foreach (var c in cL)
      {
         var ed = builder.AddEdge(BRepBuilderEdgeGeometry.Create(c));
         builder.AddCoEdge(loopId, ed, false);
      }

      builder.FinishLoop(loopId);
   }
   
   
   
   
   
   // Handlers
   //Bounded geometry
   public static Plane ToPlane(this Mechanics.Frame2 frame)
   {
      // The plane origin comes from the frame's Rotation member, and the basis comes from the
      // normalized AxisX and AxisY.
      XYZ origin = frame.Rotation.ToXyz();
      XYZ xDir   = frame.AxisX.ToXyz().Normalize();
      XYZ yDir   = frame.AxisY.ToXyz().Normalize();
      return Plane.CreateByOriginAndBasis(origin, xDir, yDir);
   }

   public static Line ToCurve(this Geometry.LineSegment segment) => Line.CreateBound(segment.First.ToXyz(), segment.Second.ToXyz());

   public static Arc ToCurve(this Geometry.CircularArc arc)
   {
      // The radius goes through ConvertFromInternal with the Length spec, while the angles are
      // passed on unchanged as radians.
      var rX = arc.Radius.ConvertFromInternal(SpecTypeId.Length);
      return Arc.Create(arc.Frame.ToPlane(), rX, arc.StartAngle, arc.EndAngle);
   }

   public static Curve ToCurve(this Geometry.Circle circle)
   {
      // The circle becomes a single Arc from 0 to 2π on a plane built from its normalized axis.
      // The radius is read from Angle and converted as a length.
      var       rX = circle.Angle.ConvertFromInternal(SpecTypeId.Length);
      Plane     p  = Plane.CreateByNormalAndOrigin(circle.Axis.ToXyz().Normalize(), circle.Origin.ToXyz());
      var       a  = Arc.Create(p, rX, 0, 2 * PI);
      return a;
   }

   /// <summary>
   /// The ellipse is created as a full 0 to 2π curve. The `as` gives null if the created curve is
   /// not an Ellipse.
   /// </summary>
   public static Ellipse ToCurve(this Geometry.Ellipse2 ellipse)
      => Ellipse.CreateCurve(ellipse.Center.ToXyz(),
                             ellipse.MajorRadius.ConvertFromInternal(SpecTypeId.Length),
                             ellipse.MinorRadius.ConvertFromInternal(SpecTypeId.Length),
                             ellipse.MajorAxis.ToXyz().Normalize(),
                             ellipse.MinorAxis.ToXyz().Normalize(),
                             0,
                             2 * PI) as Ellipse; //DO NOT USE CAST

   public static Curve ToCurve(this Geometry.ParametricCurve spline)
   {
      // Open chains are logged and return null, so callers must handle a null curve.
      if (spline.IsOpenChain())
      {
         Diagnostics.Logger.RecordError(Resources.StringTable.MX());
         return null;
      }
      // A two-point spline is converted as a straight line through the LineSegment overload.
      if (spline.Points.Count == 2) return new Geometry.LineSegment() { First = spline.Points[0], Second = spline.Points[1] }.ToCurve();
      // The knots are padded at both ends the same way as the surface knots above.
      var                           uKnots    = spline.Parameters.ToList();
      uKnots.Insert(0, uKnots[0]);
      uKnots.Add(uKnots[uKnots.Count - 1]);
      var                           ctrlPts   = spline.Points.Select(pt => pt.ToXyz()).ToList();

         try
         {
            // GetSpanCount supplies the degree argument of NurbSpline.CreateCurve.
            return NurbSpline.CreateCurve(spline.GetSpanCount(), uKnots, ctrlPts, spline.Weights);
         }
         catch
         {
            // The fallback keeps only control points whose weight is within 1E-6 of 1, then fits a
            // non-periodic Hermite spline through them. Weights [1, 0.7, 1] keep the first and
            // third points.
            Diagnostics.Logger.RecordWarning(Resources.StringTable.Mx());
            var ctrlPtsF = new List<XYZ>();
            for (var i = 0; i < ctrlPts.Count; i++)
            {
               if (Abs(1 - spline.Weights[i]) <= 1E-6) ctrlPtsF.Add(ctrlPts[i]);
            }
            return HermiteSpline.Create(ctrlPtsF, false);
         }
   }

   /// <summary>
   /// Only a two-corner polyline converts to one curve; any other count is reported and returns
   /// null.
   /// </summary>
   public static Curve ToCurve(this Geometry.Polyline polyline)
   {
      if (polyline.Corners.Count == 2)
         return Line.CreateBound(polyline.Corners[0].ToXyz(), polyline.Corners[1].ToXyz());
      FamilyLoaderExtensions.ReportNoneSelected();
      return null;
   }
   
   /// <summary>
   /// A composite converts only when its expansion yields exactly one curve; otherwise it is
   /// reported and returns null.
   /// </summary>
   public static Curve ToCurve(this Geometry.CompositeCurve composite)
   {
      var loop = composite.ExpandInstrument().ToList();
      if (loop.Count == 1) return loop[0].EdgeToCurve();
      FamilyLoaderExtensions.ReportNoneSelected();
      return null;
   }
   
   /// <summary>
   /// The dynamic cast picks the ToCurve overload by runtime type. A type without a matching
   /// overload fails when it is bound at runtime.
   /// </summary>
   public static Curve EdgeToCurve(this Geometry.Curve2 curve) => ToCurve((dynamic)curve);

   public static CurveArray ToCurveArray(this Geometry.Curve2 curve)
   {
      var cA = new CurveArray();
      // This goes through EdgeCurves, so closed shapes are appended as split pieces.
      foreach (var c in curve.EdgeCurves()) cA.Append(c);
      return cA;
   }
   
   // Curve options,
   //We can use functions to trim out colinear curves if we wants.
   public static List<Curve> ToCurves(this Geometry.LineSegment segment) => new() { segment.ToCurve() };

   public static List<Curve> ToCurves(this Geometry.CircularArc arc)
   {
      //If we have an arc that is seated well, we would like to split it in two ourselves. 
      if (2 * PI - arc.EndAngle + arc.StartAngle < 2 * PI / 3600)
      {
         var rX  = arc.Radius.ConvertFromInternal(SpecTypeId.Length);
         var c   = arc.Frame.Rotation.ToXyz();
         var x   = arc.Frame.AxisX.ToXyz().Normalize();
         var y   = arc.Frame.AxisY.ToXyz().Normalize();
         // The second half arc uses the negated axes, so it covers the opposite half of the same
         // circle.
         var arc1 = Arc.Create(c, rX, 0, PI, x, y);
         var arc2 = Arc.Create(c, rX, 0, PI, -x, -y);
         return new List<Curve>() { arc1, arc2 };
      }
      
      return new List<Curve> { arc.ToCurve() };
   } 

   /// <summary>
   /// A circle is always returned as two half arcs. The second reuses the first arc's directions,
   /// negated, so the two meet at both ends.
   /// </summary>
   public static List<Curve> ToCurves(this Geometry.Circle circle)
   {
      var rX         = circle.Angle.ConvertFromInternal(SpecTypeId.Length);
      var c = circle.Origin.ToXyz();
      var norm    = circle.Axis.ToXyz().Normalize();
      var plane      = Plane.CreateByNormalAndOrigin(norm, c);
      var arc        = Arc.Create(plane, rX, 0, PI);
      var arc2       = Arc.Create(c, rX, 0, PI, -arc.XDirection, -arc.YDirection);
      return new List<Curve>() { arc, arc2 };
   }

   /// <summary>
   /// The ellipse is split into halves at π, covering 0 to π and π to 2π.
   /// </summary>
   public static List<Curve> ToCurves(this Geometry.Ellipse2 ellipse) => new()
                                                                               {
                                                                                  Ellipse.CreateCurve(ellipse.Center.ToXyz(),
                                                                                                      ellipse.MajorRadius.ConvertFromInternal(
                                                                                                                              SpecTypeId.Length),
                                                                                                      ellipse.MinorRadius.ConvertFromInternal(
                                                                                                                              SpecTypeId.Length),
                                                                                                      ellipse.MajorAxis.ToXyz().Normalize(),
                                                                                                      ellipse.MinorAxis.ToXyz().Normalize(),
                                                                                                      0,
                                                                                                      PI),
                                                                                  Ellipse.CreateCurve(ellipse.Center.ToXyz(),
                                                                                                      ellipse.MajorRadius.ConvertFromInternal(
                                                                                                                              SpecTypeId.Length),
                                                                                                      ellipse.MinorRadius.ConvertFromInternal(
                                                                                                                              SpecTypeId.Length),
                                                                                                      ellipse.MajorAxis.ToXyz().Normalize(),
                                                                                                      ellipse.MinorAxis.ToXyz().Normalize(),
                                                                                                      PI,
                                                                                                      2 * PI)
                                                                               };

   public static List<Curve> ToCurves(this Geometry.ParametricCurve spline)
   {
      // Two points again short-circuit to a single line.
      if (spline.Points.Count == 2) return new List<Curve>() { new Geometry.LineSegment() { First = spline.Points[0], Second = spline.Points[1] }.ToCurve() };

      var uKnots = spline.Parameters.ToList();
      uKnots.Insert(0, uKnots[0]);
      uKnots.Add(uKnots[uKnots.Count - 1]);
      var ctrlPts = 
         spline.Points
          .Select(pt => pt.ToXyz())
           .ToList();
  
      try
      {
         var curve = NurbSpline.CreateCurve(spline.GetSpanCount(), uKnots, ctrlPts, spline.Weights);
         // When the curve's ends nearly coincide, it is split at its parameter midpoint.
         // Parameters 0 and 1 give the bounds [0, 0.5] and [0.5, 1].
         if (curve.GetEndPoint(0).DistanceTo(curve.GetEndPoint(1)) <= 0.0001595272235916) //Guards against Revit Bug :(
         {
            var e0     = curve.GetEndParameter(0);
            var e1     = curve.GetEndParameter(1);
            // Separate deep clones let each MakeBound call trim its own copy without affecting the
            // other.
            var crvTwo = Diagnostics.Cloner.DeepClone(curve);
            var crvOne = Diagnostics.Cloner.DeepClone(curve);
            crvOne.MakeBound(e0, (e0 + e1) * 0.5);
            crvTwo.MakeBound((e0 + e1) * 0.5, e1);
            return new List<Curve>() { crvOne, crvTwo };
         }
         else
            return new List<Curve>() { curve };
      }
      catch
      {
         // If the NURBS cannot be built, the spline is sampled at 101 evenly spaced parameters,
         // from 0 to 1 in steps of 0.01, and the samples are joined by 100 straight lines.
         Diagnostics.Logger.RecordWarning(Resources.StringTable.MY());
         var ctrl = new List<XYZ>();
         const int div = 100;
         for (var i = 0; i <= div; i++)
         {
            var p = (double) i / div;
            ctrl.Add(App.Geometry.GeometryExtensions3.PointAtParameter(spline, p, true).ToXyz());
         }

         var crvs = new List<Curve>();
         for (var i = 1; i < ctrl.Count; i++)
         {
            crvs.Add(Line.CreateBound(ctrl[i - 1], ctrl[i]));
         }

         return crvs;
      }
   }
   
   public static List<Curve> ToCurves(this Geometry.CompositeCurve composite)
   {
      // Each flattened piece is converted through EdgeCurves, and the results are concatenated in
      // order.
      var boundLoops = composite.FlattenInstruments();
      var crvs = new List<Curve>();
      foreach (var loop in boundLoops) crvs.AddRange(loop.EdgeCurves());
      return crvs;
   }

   public static List<Curve> ToCurves(this Geometry.Polyline polyline)
   {
      // ToPeriods breaks the polyline into pieces, and each piece is converted with ToCurve and
      // cast to Curve.
      var lines = polyline.ToPeriods();
      return lines.Select(t => (Curve)t.ToCurve()).ToList();
   }
   
   /// <summary>
   /// Dispatch works as in EdgeToCurve, but targets the list-returning ToCurves overloads.
   /// </summary>
   public static List<Curve> EdgeCurves(this Geometry.Curve2 curve) => ToCurves((dynamic)curve);

   /// <summary>
   /// The curves are appended in order. CurveLoop.Append expects each curve to start where the
   /// previous one ended.
   /// </summary>
   public static CurveLoop ToCurveLoop(this Geometry.Curve2 curve)
   {
      var cL = new CurveLoop();
      var crvs = curve.EdgeCurves();
      foreach (var c in crvs)
      {
         cL.Append(c);
      }

      return cL;
   }
}
