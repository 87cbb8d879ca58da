/*
 * Splits curves at block points and maps geometry through a 4x4 matrix. A composite curve is first
 * expanded into its segments; each segment goes through SplitItem, which uses dynamic dispatch to
 * reach the SplitAtIntersections overload for its runtime type, and the pieces are then re-chained
 * into composites wherever no block point separates them. The TransformBy overloads each build a
 * new object rather than changing their input, and container types recurse into their members
 * through TransformItem, which also dispatches on runtime type. Arcs, circles and ellipses keep
 * their analytic form only under a rotation or uniform scaling; any other matrix turns them into
 * parametric curves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;



namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Splits the curve where block points touch it. Sub curves that are not separated by a block point
        /// are chained into composite curves.
        /// If input is null, null is returned
        /// </summary>
        /// <param name="_curve">Input curve</param>
        /// <param name="_blockPts">Points at which the curve is split</param>
        /// <returns>Split curves</returns>
        public static List<Curve2> SplitAtIntersections(this CompositeCurve _curve, List<Vector3D> _blockPts, double _angleTol = 1E-6)
        {
            // Distances are compared squared, so _angleTol acts as a distance tolerance; for
            // example, 1E-6 gives 1E-12 here.
            var blockSegSqLenTol = _angleTol * _angleTol;

            if (_curve == null || _blockPts == null)
            {
                return null;
            }
            else if (_blockPts.Count == 0)
            {
                // The returned list holds the input curve itself, not a copy.
                return new List<Curve2>() { _curve };
            }

            List<Curve2> curves = new List<Curve2>();

            var segs = GeometryExtensions3.ExpandInstrument(_curve).ToList();
            // Near-duplicate block points are merged first, so one touch point does not split a
            // segment twice.
            var blockSegs = GeometryExtensions.CollapseClusters(_blockPts, _angleTol);
            // This is the open chain of sub segments that are not yet separated by a block point.
            // It carries over from one segment to the next and is emitted when a block point ends
            // it.
            CompositeCurve prevPolySeg = null;
            // foreach seg in curve...
            for (int i = 0; i < segs.Count; i++)
            {
                // Get sub segments for this seg
                var seg = segs[i];
                // SplitItem returns an empty list for a segment type that has no specific
                // overload, because the Curve2 fallback returns null.
                var subSegs = seg.SplitItem(blockSegs, _angleTol);

                if (subSegs.Count == 0)
                {
                    Logger.Warn(String.Format(StringTable.CachedString849(), seg.GetType()));
                    continue;
                }

                // The chain is broken before this segment when a point from the first sub segment
                // (GetValue) lies on a block point. It is broken after this segment when the end
                // point of the last sub segment does.
                var prevSubSegEnd = GeometryExtensions3.GetValue(subSegs.First());
                var thisSubSegBegin = GeometryExtensions3.EndPoint(subSegs.Last());

                // Circumcstances under which the seg chain will be broken
                var prevSegBlocked = blockSegs.Any(x => GeometryExtensions3.DistanceSquared(x, prevSubSegEnd) < blockSegSqLenTol);
                var thisSegBlocked = blockSegs.Any(x => GeometryExtensions3.DistanceSquared(x, thisSubSegBegin) < blockSegSqLenTol);

                // foreach sub seg...
                for (int j = 0; j < subSegs.Count; j++)
                {
                    // seg chains are broken by block segs.

                    var subSeg = subSegs[j];
                    // Only the last sub segment can be blocked at its end by thisSegBlocked. Sub
                    // segments before it already end at interior block points.
                    bool thisSubSegBlocked = j == subSegs.Count - 1 && thisSegBlocked;
                    // Only the first sub segment can be blocked at its start.
                    bool prevSubSegBlocked = j == 0 && prevSegBlocked;

                    // sub seg is blocked at its start: unlink previous poly line, add prev line
                    if (prevSubSegBlocked)
                    {
                        // Before unlinking, add connected seg if leftover
                        if (prevPolySeg != null)
                        {
                            // Don't create spline if it's just a line
                            if (prevPolySeg.Curves.Count == 1)
                            {
                                // A chain of one curve is emitted as that curve, not wrapped in a
                                // composite.
                                curves.Add(prevPolySeg.Curves[0]);
                            }
                            else
                            {
                                curves.Add(prevPolySeg);
                            }
                        }
                        // The chain is cleared whether or not it was emitted, so the next sub
                        // segment starts a fresh chain.
                        prevPolySeg = null;
                    }

                    // add seg separately if this sub seg is blocked at end OR it's not the last one
                    // otherwise if previous seg is leftover, add this to that and then add
                    if (thisSubSegBlocked || j != subSegs.Count - 1)
                    {
                        // A sub segment that ends at a block point closes the chain it extends. It
                        // is appended, and the whole chain is emitted as one composite.
                        if (prevPolySeg != null)
                        {
                            prevPolySeg.Curves.Add(subSeg);
                            curves.Add(prevPolySeg);
                            prevPolySeg = null;
                        }
                        else
                        {
                            curves.Add(subSeg);
                        }
                    }
                    // Otherwise add to chain.
                    else
                    {
                        // Only the last sub segment of a segment, with no block point at its end,
                        // reaches this branch, so the chain can run on into the next segment. For
                        // example, two segments with no block point between them end up in one
                        // composite.
                        if (prevPolySeg != null)
                            prevPolySeg.Curves.Add(subSeg);
                        else
                            prevPolySeg = new CompositeCurve() { Curves = new List<Curve2>() { subSeg } };
                    }
                }
            }

            // If previous seg is leftover, add it
            if (prevPolySeg != null)
            {
                // For a closed curve, whose first value and end point are within tolerance, the
                // open chain at the end continues into the first emitted curve across the seam. It
                // is therefore prefixed to that curve's expanded segments instead of being emitted
                // separately.
                if (GeometryExtensions3.DistanceSquared(GeometryExtensions3.FirstAvailableValue(_curve), GeometryExtensions3.EndPoint(_curve)) < blockSegSqLenTol && curves.Count > 0)
                {
                    // If this is a loop, then prevPolySeg is joined with the first curve
                    // and replaces it at the beginning of the list.
                    prevPolySeg.Curves.AddRange(GeometryExtensions3.ExpandInstrument(curves[0]));
                    // The merged chain takes the first slot, so the order of the output still
                    // follows the curve.
                    curves[0] = prevPolySeg;
                }
                else
                {
                    // Don't create spline if it's just a line
                    if (prevPolySeg.Curves.Count == 1)
                    {
                        curves.Add(prevPolySeg.Curves[0]);
                    }
                    else
                    {
                        curves.Add(prevPolySeg);
                    }
                }
            }

            return curves;
        }

        public static List<Polyline> SplitAtIntersections(this Polyline _closed, List<Vector3D> _blockPts, double _angleTol = 1E-6)
        {
            // With no block points, the input polyline itself is returned in a one-item list.
            if (_blockPts.Count == 0) return new List<Polyline>() { _closed };

            var polyLines = new List<Polyline>();

            // Each element of polySegs is used as a segment with First and Second end points.
            var polySegs = GeometryExtensions3.ToPeriods(_closed);

            // Create empty pl to be filled
            // ----------------------------
            bool startsAtBlock = GeometryExtensions3.IsClosed2(_closed, _angleTol);
            var polyLine = new Polyline() { Corners = new List<Vector3D>() };

            // Squared tolerance, as in the composite overload.
            var blockSegSqLenTol = _angleTol * _angleTol;

            // Foreach segment
            // ---------------
            for (int i = 0; i < polySegs.Count; i++)
            {
                var pt = polySegs[i];

                // Check if pt is blocked and if to continue or split.
                // -------------------------------
                bool blocked = false;
                // These are block points that lie strictly inside the current segment. Points
                // within tolerance of either end are left out, so a shared corner is counted once,
                // at the start of the following segment.
                var trimSegs = new List<Vector3D>();
                // For each block pt
                foreach (var blockSeg in _blockPts)
                {
                    // If same as segment start..
                    if (GeometryExtensions3.DistanceSquared(blockSeg, pt.First) <= blockSegSqLenTol)
                    {
                        blocked = true;
                        // A block point at the very first corner means the closed-loop seam must
                        // not be merged.
                        if (i == 0) startsAtBlock = false;
                    }
                    // Else if it lies on the segment but not on its end then store to be used for subdividing
                    else if (GeometryExtensions3.DistanceSquared(blockSeg, pt.Second) > blockSegSqLenTol && GeometryExtensions3.DistanceSquaredToEdge(blockSeg, pt, false) <= blockSegSqLenTol)
                    {
                        trimSegs.Add(blockSeg);
                    }
                }

                // Add pt
                polyLine.Corners.Add(pt.First);
                // The count check keeps a block point at the first corner from emitting a
                // one-corner piece. The new piece starts at the same corner, so neighbouring
                // pieces share their end points.
                if (blocked && polyLine.Corners.Count > 1)
                {
                    polyLines.Add(polyLine);
                    polyLine = new Polyline() { Corners = new List<Vector3D>() { pt.First } };
                }

                if (trimSegs.Count > 0)
                {
                    // Interior points are merged and then ordered along the segment's direction,
                    // so the pieces come out in travel order.
                    trimSegs = GeometryExtensions.CollapseClusters(trimSegs, _angleTol);
                    trimSegs = GeometryExtensions.SortByDirection(trimSegs, pt, _angleTol, 1E-6);
                    foreach (var seg in trimSegs)
                    {
                        // Each interior block point closes the current piece and opens the next
                        // one. For example, one block point in the middle of segment AB yields a
                        // piece ending at that point and a new piece starting there.
                        polyLine.Corners.Add(seg);
                        polyLines.Add(polyLine);
                        polyLine = new Polyline() { Corners = new List<Vector3D>() { seg } };
                    }
                }
            }

            // Add final pt,
            polyLine.Corners.Add(_closed.Corners.Last());
            // The last piece ends at the polyline's final corner.
            polyLines.Add(polyLine);

            // Example: a closed square A,B,C,D,A with a block point only at C gives the pieces
            // [A,B,C] and [C,D,A]. Here the first corner of the first piece is dropped and the
            // last piece is prepended, which leaves one polyline [C,D,A,B,C].
            if (polyLines.Count > 1 && startsAtBlock)
            {
                // The first corner is removed because it duplicates the final corner of the last
                // piece.
                polyLines[0].Corners.RemoveAt(0);
                polyLines[0].Corners.InsertRange(0, polyLines.Last().Corners);
                polyLines.RemoveAt(polyLines.Count - 1);
            }

            return polyLines;
        }

        public static List<Curve2> SplitItem(this Curve2 _curve, List<Vector3D> _blockPts, double _angleTol = 1E-6)
        {
            var subCurves = new List<Curve2>();
            // The cast to dynamic picks the SplitAtIntersections overload at runtime from the
            // curve's actual type. The result is typed as IList so that both List<Curve2> and
            // List<Polyline> results fit.
            IList split = SplitAtIntersections((dynamic)_curve, _blockPts, _angleTol);
            if (split != null)
            {
                for (int i = 0; i < split.Count; i++)
                {
                    // Elements are converted with "as", so an element that is not a Curve2 is
                    // added as null.
                    subCurves.Add(split[i] as Curve2);
                }
            }
            return subCurves;
        }

        /// <summary>
        /// This is the fallback for curve types without their own overload: it logs an error and
        /// returns null.
        /// </summary>
        private static List<Curve2> SplitAtIntersections(this Curve2 _curve, List<Vector3D> _blockPts, double _angleTol = 1E-6)
        {
            Logger.Error(StringTable.CachedString850() + _curve.GetType().Name + StringTable.Text166());
            return null;
        }

        /// <summary>
        /// Values are sorted, then grouped greedily, and each group is reduced to its mean. For
        /// example, [0.5, 0.1, 0.15] with a distance of 0.1 gives the groups {0.1, 0.15} and {0.5},
        /// and so returns [0.125, 0.5].
        /// </summary>
        private static List<double> GroupNearbyValues(this List<double> _toClean, double _maxDistBetweenPairs)
        {
            _toClean = _toClean.OrderBy(x => x).ToList();

            // An empty list throws here, because element 0 is read before any check.
            var bunches = new List<List<double>>() { new List<double>() { _toClean[0] } };
            int bunchInd = 0;
            
            for (int i = 1; i < _toClean.Count; i++)
            {
                // Each value is compared with the last member of the current group, not the first.
                // A run of small gaps can therefore join values that are far apart overall.
                if (_toClean[i] - bunches[bunchInd].Last() < _maxDistBetweenPairs)
                {
                    // Add to same bunch
                    bunches[bunchInd].Add(_toClean[i]);
                }
                else
                {
                    // add to new bunch
                    bunches.Add(new List<double>() { _toClean[i] });
                    bunchInd++;
                }
            }

            return bunches.Select(x => x.Average()).ToList();
        }


        /// <summary>
        /// The point is mapped through the upper 3x4 part, including the translation column m[i,3];
        /// the bottom row is not used. For example, a matrix with m[0,3]=5 moves (1,2,3) to
        /// (6,2,3).
        /// </summary>
        public static Vector3D TransformBy(this Vector3D _ln, Matrix4x4 _transform)
        {
            var m = _transform.Elements;
            return new Vector3D()
            {
                X = m[0, 0] * _ln.X + m[0, 1] * _ln.Y + m[0, 2] * _ln.Z + m[0, 3],
                Y = m[1, 0] * _ln.X + m[1, 1] * _ln.Y + m[1, 2] * _ln.Z + m[1, 3],
                Z = m[2, 0] * _ln.X + m[2, 1] * _ln.Y + m[2, 2] * _ln.Z + m[2, 3]
            };
        }

        /// <summary>
        /// Only the 3x3 linear part is applied, with no translation, so this overload suits
        /// directions and offsets.
        /// </summary>
        public static Vector3 TransformBy(this Vector3 _vector, Matrix4x4 _transform)
        {
            var m = _transform.Elements;
            return new Vector3()
            {
                X = m[0, 0] * _vector.X + m[0, 1] * _vector.Y + m[0, 2] * _vector.Z,
                Y = m[1, 0] * _vector.X + m[1, 1] * _vector.Y + m[1, 2] * _vector.Z,
                Z = m[2, 0] * _vector.X + m[2, 1] * _vector.Y + m[2, 2] * _vector.Z
            };
        }

        public static Pose TransformBy(this Pose _transform, Matrix4x4 _otherTransform)
        {
            // The location moves as a point and the normal as a direction. The normal is
            // normalized again because scaling changes its length.
            return new Pose()
            {
                Location = TransformBy(_transform.Location, _otherTransform),
                Normal = Normalize(TransformBy(_transform.Normal, _otherTransform))
            };
        }

        public static AxisSet TransformBy(this AxisSet _line, Matrix4x4 _transform)
        {
            // Only the X and Y axes are transformed; GeometryFactory.OrthonormalFrame builds the
            // new frame from them.
            return GeometryFactory.OrthonormalFrame(TransformBy(_line.AxisX, _transform), TransformBy(_line.AxisY, _transform));
        }

        /// <summary>
        /// Transforms coord system
        /// </summary>
        /// <param name="_curr"></param>
        /// <param name="_transform"></param>
        /// <returns></returns>
        public static Frame2 TransformBy(this Frame2 _curr, Matrix4x4 _transform)
        {
            // Rotation is transformed and used as the new origin.
            var newOrigin = TransformBy(_curr.Rotation, _transform);
            var newBasisX = TransformBy(_curr.AxisX, _transform);
            var basePlane = GeometryFactory.CreatePlaneRay(newOrigin, newBasisX);
            // The transformed Y axis is projected onto the plane built from the new origin and X
            // axis before the frame is rebuilt.
            var newBasisY = ProjectVectorOntoPlane(TransformBy(_curr.AxisY, _transform), basePlane);
            return GeometryFactory.PlaneFromPoints(newOrigin, newBasisX, newBasisY);
        }

        public static Curve2 TransformBy(this CircularArc _arc, Matrix4x4 _transform)
        {
            // Rotations and uniform scalings keep an arc circular, so the arc can be rebuilt
            // directly. Any other matrix goes through the parametric conversion below.
            if (GeometryExtensions3.IsRotationMatrix(_transform, 1E-6) || IsUniformScaling(_transform))
            {
                // The radius is the transformed length of the offset from the frame's Rotation to
                // the point returned by PresentValue. The start and end angles carry over
                // unchanged, because these transforms preserve angles.
                return new CircularArc()
                {
                    Radius = GeometryExtensions3.Magnitude(TransformBy(GeometryExtensions3.PresentValue(_arc) - _arc.Frame.Rotation, _transform)),
                    StartAngle = _arc.StartAngle,
                    EndAngle = _arc.EndAngle,
                    Frame = TransformBy(_arc.Frame, _transform)
                };
            }
            Logger.Info(StringTable.CachedString851());
            // The arc is converted to a parametric curve, whose control points are then
            // transformed.
            return TransformBy(CurveConversions.ToParametricCurve(_arc), _transform);
        }

        public static Curve2 TransformBy(this Circle _circle, Matrix4x4 _transform)
        {
            if (GeometryExtensions3.IsRotationMatrix(_transform, 1E-6) || IsUniformScaling(_transform))
            {
                // The Angle property receives the transformed length of the offset from Origin to
                // the point returned by AnnuityValue.
                return new Circle()
                {
                    Origin = TransformBy(_circle.Origin, _transform),
                    Angle = GeometryExtensions3.Magnitude(TransformBy(GeometryExtensions3.AnnuityValue(_circle) - _circle.Origin, _transform)),
                    Axis = TransformBy(_circle.Axis, _transform)
                };
            }
            Logger.Info(StringTable.CachedString851());
            return TransformBy(CurveConversions.ToParametricCurve(_circle), _transform);
        }

        public static Curve2 TransformBy(this Ellipse2 _ellipse, Matrix4x4 _transform)
        {
            if (GeometryExtensions3.IsRotationMatrix(_transform, 1E-6) || IsUniformScaling(_transform))
            {
                // Each radius is rebuilt by scaling the unit axis by the old radius, transforming
                // it and taking its length, so a uniform scale factor is applied to it.
                return new Ellipse2()
                {
                    Center = TransformBy(_ellipse.Center, _transform),
                    MajorAxis = TransformBy(_ellipse.MajorAxis, _transform),
                    MinorAxis = TransformBy(_ellipse.MinorAxis, _transform),
                    MajorRadius = GeometryExtensions3.Magnitude(TransformBy(Normalize(_ellipse.MajorAxis) * _ellipse.MajorRadius, _transform)),
                    MinorRadius = GeometryExtensions3.Magnitude(TransformBy(Normalize(_ellipse.MinorAxis) * _ellipse.MinorRadius, _transform))
                };
            }
            Logger.Info(StringTable.CachedString851());
            return TransformBy(CurveConversions.ToParametricCurve(_ellipse), _transform);
        }

        public static LineSegment TransformBy(this LineSegment _line, Matrix4x4 _transform)
        {
            return new LineSegment() { First = TransformBy(_line.First, _transform), Second = TransformBy(_line.Second, _transform) };
        }

        public static ParametricCurve TransformBy(this ParametricCurve _nurbCurve, Matrix4x4 _transform)
        {
            // Only the control points move. Weights and Parameters are shared with the input list
            // objects.
            return new ParametricCurve() { Points = _nurbCurve.Points.Select(x => x.TransformBy(_transform)).ToList(), Weights = _nurbCurve.Weights, Parameters = _nurbCurve.Parameters };
        }

        public static CompositeCurve TransformBy(this CompositeCurve _curve, Matrix4x4 _transform)
        {
            // Each member is sent through TransformItem, so every curve in a composite gets its
            // type-specific overload.
            return new CompositeCurve() { Curves = _curve.Curves.Select(x => TransformItem(x, _transform)).ToList() };
        }

        public static Polyline TransformBy(this Polyline _polyline, Matrix4x4 _transform)
        {
            return new Polyline() { Corners = _polyline.Corners.Select(x => x.TransformBy(_transform)).ToList() };
        }

        public static ConstraintSample TransformBy(this ConstraintSample _surface, Matrix4x4 _transform)
        {
            return new ConstraintSample() { Constraint = TransformItem(_surface.Constraint, _transform), Bias = TransformBy(_surface.Bias, _transform), Enabled = _surface.Enabled };
        }

        public static ConstraintList TransformBy(this ConstraintList _shape, Matrix4x4 _transform)
        {
            return new ConstraintList() { Constraints = _shape.Constraints.Select(X => TransformItem(X, _transform)).ToList() };
        }

        public static SampleSet TransformBy(this SampleSet _pl, Matrix4x4 _transform)
        {
            var segments = _pl.Segments.Select(x => x.TransformBy(_transform)).ToList();
            var edges = _pl.Edges.Select(x => x.TransformBy(_transform)).ToList();

            // Points, segments and edges are transformed. Xs, Ys, Zs, Width and Height are passed
            // through unchanged.
            return new SampleSet(_pl.Points.Select(x => x.TransformBy(_transform)), _pl.Xs, _pl.Ys, _pl.Zs, _pl.Width, _pl.Height, segments, edges);
        }

        public static ToggleSample TransformBy(this ToggleSample _plannarArc, Matrix4x4 _transform)
        {
            // Target is transformed; Priority and Active are copied.
            return new ToggleSample() { Target = TransformItem(_plannarArc.Target, _transform), Priority = _plannarArc.Priority, Active = _plannarArc.Active };
        }

        public static ConstraintGroup TransformBy(this ConstraintGroup _arc, Matrix4x4 _transform)
        {
            // The parent and each child are transformed through dynamic dispatch.
            return new ConstraintGroup(TransformItem(_arc.Parent, _transform), _arc.Children.Select(x => TransformItem(x, _transform)).ToList());
        }

        public static NodeList TransformBy(this NodeList _pointCollection, Matrix4x4 _transform)
        {
            return new NodeList() { Nodes = _pointCollection.Nodes.Select(x => ConvertDynamic(x, _transform)).ToList() };
        }

        public static PointIndexSet TransformBy(this PointIndexSet _plane, Matrix4x4 _transform)
        {
            // Positions are transformed, and Ranges is copied into a new list.
            return new PointIndexSet() { Positions = _plane.Positions.Select(x => x.TransformBy(_transform)).ToList(), Ranges = _plane.Ranges.ToList() };
        }

        public static SampledCurve TransformBy(this SampledCurve _sphere, Matrix4x4 _transform)
        {
            // Period is kept only for a rotation. Any other matrix, uniform scaling included, sets
            // it to NaN and logs a warning.
            double rad = _sphere.Period;
            if (!GeometryExtensions3.IsRotationMatrix(_transform, 1E-6))
            {
                Logger.Warn(StringTable.CachedString852());
                rad = double.NaN;
            }
            return new SampledCurve(_sphere.Knots.Select(x => ConvertDynamic(x, _transform)), rad);
        }

        public static ShapeGroup TransformBy(this ShapeGroup _bounds, Matrix4x4 _transform)
        {
            return new ShapeGroup() { Members = _bounds.Members.Select(x => TransformItem(x, _transform)).ToList() };
        }

        public static Component TransformItem(this Component _item, Matrix4x4 _transform)
        {
            // The cast to dynamic picks the TransformBy overload for the item's runtime type, so
            // containers typed as Component still reach specific code.
            return TransformBy((dynamic)_item, _transform);
        }

        public static Curve2 TransformItem(this Curve2 _curve, Matrix4x4 _transform)
        {
            // This is the same runtime dispatch for members typed as Curve2.
            return TransformBy((dynamic)_curve, _transform);
        }
    }
}
