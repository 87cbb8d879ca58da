/*
 * Builds geometry values: records made from explicit parameters, circles and frames derived from
 * points, random shapes for generated input, validated closed outlines split into an outer
 * boundary and holes, and 4x4 transform matrices. Most random members come in pairs. A wrapper
 * takes an int seed, or draws one from a locked shared generator when given -1, and then calls a
 * *From variant that takes a Random. Passing that one Random through every nested call makes the
 * whole result follow from a single seed. An optional BoundingBox confines random points; without
 * one, points fall in the unit cube and vectors in [-1,1). Validation failures log through Logger
 * and return null, while the frame builders throw ArgumentException on parallel inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Mechanics;
using Diagnostics;
using Resources;
using DataBuilders;
using Analytics;
namespace App.Geometry {
    public static partial class GeometryFactory {
        /// <summary>
        /// Copies the four values into a new arc as given; nothing checks that the radius is
        /// positive or that the end angle exceeds the start angle.
        /// </summary>
        public static CircularArc CreateCircle(Frame2 c, double d, double e, double f) {
            return new CircularArc {Frame = c, Radius = d, StartAngle = e, EndAngle = f};
        }
        /// <summary>
        /// Builds the arc that starts at c, passes d and ends at e. The centre is where two
        /// perpendicular bisectors cross, and the arc's frame sits at that centre with its first
        /// axis pointing at c. So StartAngle 0 is c, and EndAngle is the angle to e measured in
        /// that plane. f is the tolerance handed to the line intersection.
        /// </summary>
        public static CircularArc CircleThroughPoints(Vector3D c, Vector3D d, Vector3D e, double f = 1e-06) {
            Vector3 g;
            Vector3 h;
            Vector3 i;
            Vector3D j;
            Vector3 k;
            Vector3 l;
            Frame2 m;
            double n;
            // Both chords start from the shared point d. Their cross product i is the normal of
            // the plane through the three points, and it is zero when the points are collinear.
            g = c-d;
            h = e-d;
            i = GeometryExtensions3.Cross(h,g);
            // Each bisector passes through a chord's midpoint along chord × normal, which lies in
            // the plane and is perpendicular to the chord. Every point on it is equally far from
            // that chord's ends, so the crossing j is equally far from c, d and e. Example:
            // c=(2,0,0), d=(0,0,0), e=(0,2,0) gives bisectors x=1 and y=1, so j=(1,1,0).
            j = GeometryExtensions3.IntersectionPoint(GeometryFactory.CreateOffsetSegment(d+g/2d,GeometryExtensions3.Cross(g,i)),GeometryFactory.CreateOffsetSegment(d+h/2d,GeometryExtensions3.Cross(h,i)),true,f,1e-06);
            k = c-j;
            l = e-j;
            // The frame's first axis is k (centre to c) and its second is k turned a quarter turn
            // about the normal, so both lie in the circle's plane; PlaneFromPoints normalizes
            // them.
            m = GeometryFactory.PlaneFromPoints(j,k,GeometryExtensions2.RotateAroundAxis(k,Math.PI/2d,i));
            // The end angle is the angle from k to l measured in frame m, which fixes the sweep
            // from c to e. In the example above, k=(1,-1,0) and l=(-1,1,0) are half a turn apart,
            // and the radius is √2.
            n = GeometryExtensions3.PlaneRelativeAngle(k,l,(Pose)m);
            return new CircularArc {Frame = m, Radius = GeometryExtensions3.Magnitude(k), StartAngle = 0d, EndAngle = n};
        }
        /// <summary>
        /// Treats c as the known centre and d and e as points on the circle, returning an arc of
        /// radius |d-c| from d to e. Unlike CircleThroughPoints, it computes no centre. f bounds
        /// how far the two distances may differ.
        /// </summary>
        public static CircularArc CircleFromThreePoints(Vector3D c, Vector3D d, Vector3D e, double f = 1e-06) {
            double g;
            Vector3 h;
            Vector3 i;
            double j;
            Frame2 k;
            g = GeometryExtensions3.Distance(d,c);
            // If |c-d| and |c-e| differ by more than f, the points cannot lie on one circle around
            // c, so the error is logged and null returned instead of throwing.
            if(Math.Abs(g-GeometryExtensions3.Distance(e,c))>f) {
                Logger.Error(StringTable.GetCachedText745());
                return null;
            }
            h = d-c;
            i = e-c;
            j = GeometryExtensions3.VectorAngle(h,i);
            // An angle of π means d and e lie on opposite sides of c, so the radii are
            // antiparallel and fix no plane. An angle near 0 is not caught here; PlaneFromPoints
            // throws ArgumentException for that pair.
            if(Math.Abs(j-Math.PI)<1e-06) {
                Logger.Error(StringTable.GetCachedText746());
                return null;
            }
            // PlaneFromPoints keeps h as the first axis and straightens i into a perpendicular on
            // the same side, so the positive sweep turns from d toward e and EndAngle j lands on
            // e.
            k = GeometryFactory.PlaneFromPoints(c,h,i);
            return new CircularArc {Frame = k, Radius = g, StartAngle = 0d, EndAngle = j};
        }
        /// <summary>
        /// Seed -1 means draw a fresh seed from NextSeed. Any other value gives a repeatable arc,
        /// because the construction then consumes only this one Random. The other seed-taking
        /// wrappers follow the same pattern.
        /// </summary>
        public static CircularArc RandomCircle(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomCircleFrom(e,d);
        }
        /// <summary>
        /// Draws a full random circle and picks two arc-length positions g and h on it. It then
        /// builds the arc through the point at g, the point halfway between g and h along the
        /// circle, and the point at h. Example: circumference 10, g=2 and h=6 use the points at
        /// lengths 2, 4 and 6. All draws come from c in a fixed order, so replaying a seed replays
        /// the arc.
        /// </summary>
        public static CircularArc RandomCircleFrom(Random c, BoundingBox d = null) {
            Circle e;
            double f;
            double g;
            double h;
            e = GeometryFactory.RandomFrameFrom(c,d);
            f = GeometryExtensions3.Circumference(e);
            g = f*c.NextDouble();
            h = f*c.NextDouble();
            return GeometryFactory.CircleThroughPoints(GeometryExtensions3.PointAtLength(e,g),GeometryExtensions3.PointAtLength(e,(g+h)/2d),GeometryExtensions3.PointAtLength(e,h));
        }
        public static CircularArc RandomCircleAt(Vector3D c, int d = -1, BoundingBox e = null) {
            Random f;
            if(d==-1)d = GeometryFactory.NextSeed();
            f = new Random(d);
            return GeometryFactory.RandomCircleAtFrom(c,f,e);
        }
        /// <summary>
        /// Builds an arc that starts at c. It chooses a centre f and a normal g perpendicular to f
        /// - c, so c lies in the circle's plane at distance h from f. It then takes a random end
        /// point on that circle and hands centre, start and end to CircleFromThreePoints.
        /// </summary>
        public static CircularArc RandomCircleAtFrom(Vector3D c, Random d, BoundingBox e = null) {
            Vector3D f;
            Vector3 g;
            double h;
            Circle i;
            double j;
            double k;
            // Without a box, the centre is any point in the unit cube, and the radius is whatever
            // its distance from c turns out to be. The normal is perpendicular to f - c because it
            // comes from a cross product with it.
            if(e==null) {
                f = GeometryFactory.RandomPointFrom(d);
                g = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(GeometryFactory.RandomVectorFrom(d),f-c));
                h = GeometryExtensions3.Distance(c,f);
            }
            else {
                double m;
                // With a box, the radius is capped at half of c's smallest gap to any face. The
                // centre is at most h from c, and each circle point is at most h from the centre,
                // so the circle stays within that gap of c. Example: box 0..10 and c=(3,5,5) give
                // gaps 7,5,5,3,5,5, so m=1.5.
                m = Enumerable.Min(new [] {e.Max.X-c.X, e.Max.Y-c.Y, e.Max.Z-c.Z, c.X-e.Min.X, c.Y-e.Min.Y, c.Z-e.Min.Z})/2d;
                h = m*d.NextDouble();
                Vector3 n;
                n = GeometryExtensions2.Normalize(GeometryFactory.RandomVectorFrom(d));
                f = c+n*h;
                // The normal comes from a cross product with the unit direction n, so f - c = n*h
                // lies in the circle's plane and c is on the circle.
                g = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(GeometryFactory.RandomVectorFrom(d),n));
            }
            // h goes into the Circle's Angle field, the same field PlaneThroughThreePoints fills
            // with the circumradius.
            i = GeometryFactory.PlaneFromNormal(f,g,h);
            j = GeometryExtensions3.Circumference(i);
            k = j*d.NextDouble();
            // CircleFromThreePoints takes the centre first, so f is the centre, c the start and
            // the random point the end. An end point landing on c makes PlaneFromPoints throw, and
            // one exactly opposite c makes CircleFromThreePoints log and return null.
            return GeometryFactory.CircleFromThreePoints(f,c,GeometryExtensions3.PointAtLength(i,k));
        }
        /// <summary>
        /// Shared generator that supplies seeds whenever a wrapper is called with -1. System.Random
        /// is not thread-safe, so each read goes through SeedLock; concurrent unlocked reads could
        /// corrupt its state.
        /// </summary>
        static Random SeedSource = new Random();
        static object SeedLock = new object();
        /// <summary>
        /// Random.Next() returns a non-negative int, so a drawn seed is never -1 and cannot be
        /// mistaken for the draw-a-seed sentinel.
        /// </summary>
        static int NextSeed() {
            lock(SeedLock) {
                return SeedSource.Next();
            }
        }
        /// <summary>
        /// Returns three axes from a primary direction c and a secondary direction d. c is kept
        /// after normalizing, and the third axis is c × d. When the inputs are not at right angles,
        /// d is replaced by the in-plane perpendicular with a warning. Throws ArgumentException
        /// when c and d point the same way.
        /// </summary>
        public static AxisSet OrthonormalFrame(Vector3 c, Vector3 d) {
            double e;
            Vector3 f;
            c = GeometryExtensions2.Normalize(c);
            d = GeometryExtensions2.Normalize(d);
            e = GeometryExtensions3.Dot(c,d);
            // A dot product within 1e-6 of 1 after normalizing means the inputs are parallel and
            // same-direction, so their cross product would be zero and no frame exists.
            if(Math.Abs(1d-e)<1e-06)throw new ArgumentException(StringTable.GetCachedText747());
            f = GeometryExtensions3.Cross(c,d);
            GeometryExtensions2.Normalize(f);
            // Example: c=(1,0,0) and d=(1,1,0) give a dot of about 0.707 and a warning. f is then
            // (0,0,0.707), and f × c normalized rebuilds d as (0,1,0).
            if(Math.Abs(e)>1e-06) {
                Logger.Warning(StringTable.GetCachedText748());
                d = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(f,c));
            }
            return new AxisSet(c,d,f);
        }
        /// <summary>
        /// Joins the given curves into one closed, valid, non-self-intersecting loop, using d as
        /// the joining and checking tolerance. Each failed check logs its own error and returns
        /// null, so callers see null rather than an exception.
        /// </summary>
        public static Polycurve BuildSingleLoop(List<Curve2> c, double d = 1e-06) {
            if(Cloner.IsNullOrEmpty<Curve2>(c,StringTable.Text010(),StringTable.GetCachedText749()))return null;
            // A lone circle or ellipse is already a closed loop, so it skips expansion and every
            // check below.
            if(c.Count==1 && (c[0] is Circle || c[0] is Ellipse2))return new Polycurve(c);
            List<Curve2> e;
            // ExpandInstrument flattens each curve into its pieces; a parametric piece anywhere
            // rejects the whole input.
            e = c.SelectMany(x => GeometryExtensions3.ExpandInstrument(x)).ToList();
            if(e.Any(x => x is ParametricCurve)) {
                Logger.Error(StringTable.GetCachedText750());
                return null;
            }
            List<CompositeCurve> f;
            CompositeCurve g;
            // MergeCloseChains links pieces whose ends meet within d. Any result other than
            // exactly one chain means the pieces form several loops or none, and the input is
            // rejected.
            f = GeometryExtensions.MergeCloseChains(c.SelectMany(x => GeometryExtensions3.ExpandInstrument(x)).ToList(),d);
            if(!(f.Count==1)) {
                Logger.Error(StringTable.GetCachedText751());
                return null;
            }
            g = f[0];
            // The checks run in order: closure, then validity, then self-intersection, each with
            // its own message.
            if(!GeometryExtensions3.IsClosed2(g,d))
            {
                Logger.Error(StringTable.GetCachedText752());
                return null;
            }
            if(!GeometryExtensions3.IsValid(g,d))
            {
                Logger.Error(StringTable.GetCachedText753());
                return null;
            }
            if(GeometryExtensions3.IsSelfIntersecting(g,d))
            {
                Logger.Error(StringTable.GetCachedText754());
                return null;
            }
            return new Polycurve(g.Curves);
        }
        /// <summary>
        /// Stores the corners as given, so c must already hold the smaller coordinate on every
        /// axis; RandomBoxFrom shows how two arbitrary corners are sorted.
        /// </summary>
        public static BoundingBox BoxFromCorners(Vector3D c, Vector3D d) {
            return new BoundingBox {Min = c, Max = d};
        }
        /// <summary>
        /// d is a half-size, so each axis spans d on both sides of c. Example: c=(5,5,5) and
        /// d=(1,2,3) give Min (4,3,2) and Max (6,7,8).
        /// </summary>
        public static BoundingBox BoxAroundPoint(Vector3D c, Vector3 d) {
            return new BoundingBox {Min = new Vector3D {X = c.X-d.X, Y = c.Y-d.Y, Z = c.Z-d.Z}, Max = new Vector3D {X = c.X+d.X, Y = c.Y+d.Y, Z = c.Z+d.Z}};
        }
        /// <summary>
        /// Builds a box centred on the origin whose X, Y and Z extents are Scale, Weight and
        /// Offset; the record's frame is not used. Example: Scale 4 gives X from -2 to 2.
        /// </summary>
        public static BoundingBox BoxFromSize(this FrameRecord c) {
            return new BoundingBox {Min = new Vector3D {X = -c.Scale/2d, Y = -c.Weight/2d, Z = -c.Offset/2d}, Max = new Vector3D {X = c.Scale/2d, Y = c.Weight/2d, Z = c.Offset/2d}};
        }
        public static BoundingBox RandomBox(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomBoxFrom(e,d);
        }
        /// <summary>
        /// Two random points are sorted axis by axis, so Min never exceeds Max even though either
        /// point may hold the larger value on a given axis.
        /// </summary>
        public static BoundingBox RandomBoxFrom(Random c, BoundingBox d = null) {
            Vector3D e;
            Vector3D f;
            e = GeometryFactory.RandomPointFrom(c,d);
            f = GeometryFactory.RandomPointFrom(c,d);
            return new BoundingBox {Min = new Vector3D {X = Math.Min(e.X,f.X), Y = Math.Min(e.Y,f.Y), Z = Math.Min(e.Z,f.Z)}, Max = new Vector3D {X = Math.Max(e.X,f.X), Y = Math.Max(e.Y,f.Y), Z = Math.Max(e.Z,f.Z)}};
        }
        /// <summary>
        /// Same construction as OrthonormalFrame, but anchored at origin c and returned as a
        /// Frame2. d stays the first axis, e is straightened to be perpendicular to it when needed,
        /// and the third axis is d × e.
        /// </summary>
        public static Frame2 PlaneFromPoints(Vector3D c, Vector3 d, Vector3 e) {
            double f;
            Vector3 g;
            d = GeometryExtensions2.Normalize(d);
            e = GeometryExtensions2.Normalize(e);
            f = GeometryExtensions3.Dot(d,e);
            // Throws ArgumentException when the two directions are parallel and same-direction,
            // since their cross product then has no usable direction.
            if(Math.Abs(1d-f)<1e-06)throw new ArgumentException(StringTable.GetCachedText755());
            g = GeometryExtensions3.Cross(d,e);
            GeometryExtensions2.Normalize(g);
            if(Math.Abs(f)>1e-06) {
                Logger.Warning(StringTable.GetCachedText748());
                e = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(g,d));
            }
            return new Frame2(c,d,e,g);
        }
        public static Frame2 RandomPlane(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomPlaneFrom(e,d);
        }
        /// <summary>
        /// Draws two direction vectors and retries, recursing on the same Random, until
        /// CompareDirection returns 0 for the pair. Only then is a point drawn and the plane built.
        /// Because the recursion reuses c, the number of retries and the result both still follow
        /// from the seed.
        /// </summary>
        public static Frame2 RandomPlaneFrom(Random c, BoundingBox d = null) {
            Vector3 e;
            Vector3 f;
            Vector3D g;
            e = GeometryFactory.RandomVectorFrom(c,d);
            f = GeometryFactory.RandomVectorFrom(c,d);
            if(GeometryExtensions3.CompareDirection(e,f,1e-06)!=0)return GeometryFactory.RandomPlaneFrom(c,d);
            g = GeometryFactory.RandomPointFrom(c,d);
            return GeometryFactory.PlaneFromPoints(g,e,f);
        }
        public static Circle PlaneAtPoint(Vector3D c, double d = 0d) {
            return new Circle {Origin = c, Angle = d};
        }
        public static Circle PlaneFromNormal(Vector3D c, Vector3 d, double e = 0d) {
            return new Circle {Origin = c, Axis = d, Angle = e};
        }
        /// <summary>
        /// Returns the circle through all three points. Its origin is the circumcentre, found by
        /// crossing the bisectors of chords c-e and d-e as in CircleThroughPoints; its axis is the
        /// unit plane normal, and the circumradius goes into Angle. Example: c=(2,0,0), d=(0,2,0)
        /// and e at the origin give origin (1,1,0), axis (0,0,1) and Angle √2.
        /// </summary>
        public static Circle PlaneThroughThreePoints(Vector3D c, Vector3D d, Vector3D e, double f = 1e-06) {
            Vector3 g;
            Vector3 h;
            Vector3 i;
            Vector3D j;
            g = c-e;
            h = d-e;
            i = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(g,h));
            j = GeometryExtensions3.IntersectionPoint(GeometryFactory.CreateOffsetSegment(e+g/2d,GeometryExtensions3.Cross(g,i)),GeometryFactory.CreateOffsetSegment(e+h/2d,GeometryExtensions3.Cross(h,i)),true,f,1e-06);
            return new Circle {Origin = j, Axis = i, Angle = GeometryExtensions3.Distance(c,j)};
        }
        public static Circle RandomFrame(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomFrameFrom(e,d);
        }
        /// <summary>
        /// Builds a random circle with a unit axis. Without a box, the origin is in the unit cube
        /// and Angle is in [0,1). With a box, Angle is capped by the origin's smallest gap to a
        /// face; read as the radius, as PlaneThroughThreePoints uses it, that keeps the circle
        /// inside. Example: box 0..10 and origin (2,5,5) give f=2.
        /// </summary>
        public static Circle RandomFrameFrom(Random c, BoundingBox d = null) {
            Vector3D e;
            double f;
            if(d==null) {
                return new Circle {Origin = GeometryFactory.RandomPointFrom(c), Axis = GeometryExtensions2.Normalize(GeometryFactory.RandomVectorFrom(c)), Angle = c.NextDouble()};
            }
            else {
                e = GeometryFactory.RandomPointFrom(c,d);
                f = Enumerable.Min(new [] {d.Max.X-e.X, d.Max.Y-e.Y, d.Max.Z-e.Z, e.X-d.Min.X, e.Y-d.Min.Y, e.Z-d.Min.Z});
                return new Circle {Origin = e, Axis = GeometryExtensions2.Normalize(GeometryFactory.RandomVectorFrom(c)), Angle = f*c.NextDouble()};
            }
        }
        public static ShapeGroup CreateCollection(IEnumerable<Component> c) {
            return new ShapeGroup {Members = c.ToList()};
        }
        public static ShapeGroup RandomCollection(int c = -1, BoundingBox d = null, int e = 1, int f = 10) {
            Random g;
            if(c==-1)c = GeometryFactory.NextSeed();
            g = new Random(c);
            return GeometryFactory.RandomCollectionFrom(g,d,e,f);
        }
        /// <summary>
        /// Fills a ShapeGroup with curves from RandomShapeFrom, each cast to Component; e and f are
        /// the bounds handed to c.Next for the loop limit.
        /// </summary>
        public static ShapeGroup RandomCollectionFrom(Random c, BoundingBox d = null, int e = 1, int f = 10) {
            List<Component> g;
            g = new List<Component> {};
            for(int h = 0; h<c.Next(e,f+1); h++)g.Add((Component)GeometryFactory.RandomShapeFrom(c,d));
            return new ShapeGroup {Members = g};
        }
        public static Placement CreateLabeledPoint(Vector3D c, Vector3 d, double e = 0d, double f = 0d) {
            return new Placement {Origin = c, Direction = d, Scale = e, Rotation = f};
        }
        public static FrameRecord CreateSizedBox(Frame2 c, double d = 0d, double e = 0d, double f = 0d) {
            return new FrameRecord {Frame = c, Scale = d, Weight = e, Offset = f};
        }
        public static Curve2 RandomShape(int c = -1, BoundingBox d = null, bool e = false) {
            Random f;
            if(c==-1)c = GeometryFactory.NextSeed();
            f = new Random(c);
            return GeometryFactory.RandomShapeFrom(f,d,e);
        }
        /// <summary>
        /// Picks one of five curve kinds with equal chance: arc, circle, ellipse, segment or point
        /// chain, with 4 falling to the default. The box, when given, is passed to whichever
        /// generator runs.
        /// </summary>
        public static Curve2 RandomShapeFrom(Random c, BoundingBox d = null, bool e = false) {
            int f;
            f = c.Next(5);
            switch(f) {
            case 0:
                return GeometryFactory.RandomCircleFrom(c,d);
            case 1:
                return GeometryFactory.RandomFrameFrom(c,d);
            case 2:
                return GeometryFactory.RandomEllipseFrom(c,d);
            case 3:
                return GeometryFactory.RandomSegmentFrom(c,d);
            default:
                return GeometryFactory.RandomPointChainFrom(c,d);
            }
        }
        public static Curve2 RandomShapeAt(Vector3D c, int d = -1, BoundingBox e = null, bool f = false) {
            Random g;
            if(d==-1)d = GeometryFactory.NextSeed();
            g = new Random(d);
            return GeometryFactory.RandomShapeAtFrom(c,g,e,f);
        }
        /// <summary>
        /// Picks among three curve kinds that all begin at c: an arc, a segment or a point chain.
        /// RandomLoopFrom depends on this shared start so that successive pieces join end to start.
        /// </summary>
        public static Curve2 RandomShapeAtFrom(Vector3D c, Random d, BoundingBox e = null, bool f = false) {
            int g;
            g = d.Next(3);
            switch(g) {
            case 0:
                return GeometryFactory.RandomCircleAtFrom(c,d,e);
            case 1:
                return GeometryFactory.RandomSegmentAtFrom(c,d,e);
            }
            return GeometryFactory.RandomPointChainAtFrom(c,d,e);
        }
        public static MotionSample CreateTiltedPoint(Vector3D c, Vector3 d, double e = 0d, double f = 0d) {
            return new MotionSample {Position = c, Shift = d, Speed = e, Limit = f};
        }
        /// <summary>
        /// Builds a tree over the items, keyed by each item's bounds turned into a curve set. The
        /// three integers go to Builders.BuildTree unchanged.
        /// </summary>
        public static TreeNode<T> ToRenderBatch<T>(this IEnumerable<T> c, int d = 16, int e = 16, int f = 60) where T:Component {
            return Builders.BuildTree<T>(c,x => CurveConversions.ToCurveSet(GeometryExtensions3.DynamicBounds(x)),d,e,f);
        }
        public static Ellipse2 CreateScaledFrame(Vector3D c, double d, double e) {
            return new Ellipse2 {Center = c, MajorRadius = d, MinorRadius = e};
        }
        /// <summary>
        /// Both axes are normalized. If they are not perpendicular within 1e-6, a warning is
        /// logged, but the axes are kept as given.
        /// </summary>
        public static Ellipse2 CreateOrientedFrame(Vector3D c, Vector3 d, Vector3 e, double f, double g) {
            if(Math.Abs(GeometryExtensions3.Dot(d,e))>1e-06)Logger.Warning(StringTable.GetCachedText756());
            return new Ellipse2 {Center = c, MajorAxis = GeometryExtensions2.Normalize(d), MinorAxis = GeometryExtensions2.Normalize(e), MajorRadius = f, MinorRadius = g};
        }
        public static Ellipse2 RandomEllipse(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomEllipseFrom(e,d);
        }
        /// <summary>
        /// Builds a random ellipse. The minor axis is a random vector projected into the plane
        /// normal to the major axis and then normalized, which makes the two axes perpendicular.
        /// Radii are in [0,1) without a box; with one, they are scaled by the centre's smallest gap
        /// to a face, the same cap RandomFrameFrom uses.
        /// </summary>
        public static Ellipse2 RandomEllipseFrom(Random c, BoundingBox d = null) {
            Vector3 f;
            Vector3D g;
            Vector3 h;
            double i;
            if(d==null) {
                f = GeometryExtensions2.Normalize(GeometryFactory.RandomVectorFrom(c));
                return new Ellipse2 {Center = GeometryFactory.RandomPointFrom(c), MajorAxis = f, MinorAxis = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(GeometryFactory.RandomVectorFrom(c),new Pose {Normal = f})), MajorRadius = c.NextDouble(), MinorRadius = c.NextDouble()};
            }
            else {
                g = GeometryFactory.RandomPointFrom(c,d);
                h = GeometryExtensions2.Normalize(GeometryFactory.RandomVectorFrom(c));
                i = Enumerable.Min(new [] {d.Max.X-g.X, d.Max.Y-g.Y, d.Max.Z-g.Z, g.X-d.Min.X, g.Y-d.Min.Y, g.Z-d.Min.Z});
                return new Ellipse2 {Center = g, MajorAxis = h, MinorAxis = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(GeometryFactory.RandomVectorFrom(c),new Pose {Normal = h})), MajorRadius = i*c.NextDouble(), MinorRadius = i*c.NextDouble()};
            }
        }
        public static ConstraintSample CreateOrientedItem(Curve2 c, Vector3 d, bool e = true) {
            return new ConstraintSample {Constraint = c, Bias = d, Enabled = e};
        }
        public static ConstraintSample RandomOrientedItem(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomOrientedItemFrom(e,d);
        }
        /// <summary>
        /// Without a box, Bias is a random vector. With a box, it runs from the centre of the
        /// shape's bounds to a random point in the box. Enabled is true with probability one half.
        /// </summary>
        public static ConstraintSample RandomOrientedItemFrom(Random c, BoundingBox d = null) {
            if(d==null) {
                return new ConstraintSample {Constraint = GeometryFactory.RandomShapeFrom(c), Bias = GeometryFactory.RandomVectorFrom(c), Enabled = c.NextDouble()>=0.5};
            }
            else {
                Curve2 f;
                f = GeometryFactory.RandomShapeFrom(c,d);
                return new ConstraintSample {Constraint = f, Bias = GeometryFactory.RandomPointFrom(c,d)-GeometryExtensions3.CenterOfBox(GeometryExtensions3.DynamicBounds(f)), Enabled = c.NextDouble()>=0.5};
            }
        }
        public static IndexRange CreateTriangleIndex(int c, int d, int e, int f = -1) {
            return new IndexRange {SourceIndex = c, TargetIndex = d, SourceOffset = e, TargetOffset = f};
        }
        public static Component RandomGeometry(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomGeometryFrom(e,d);
        }
        /// <summary>
        /// Picks one of thirteen generators with equal chance: 0 to 11 map to the listed cases, and
        /// 12 falls to the default, a random point. Every branch uses the same Random, so both the
        /// chosen kind and its contents follow from the seed.
        /// </summary>
        public static Component RandomGeometryFrom(Random c, BoundingBox d = null) {
            int e;
            e = c.Next(13);
            switch(e) {
            case 0:
                return GeometryFactory.RandomCircleFrom(c,d);
            case 1:
                return GeometryFactory.RandomFrameFrom(c,d);
            case 2:
                return GeometryFactory.RandomEllipseFrom(c,d);
            case 3:
                return GeometryFactory.RandomSegmentFrom(c,d);
            case 4:
                return GeometryFactory.RandomPointChainFrom(c,d);
            case 5:
                return GeometryFactory.RandomOrientedItemFrom(c,d);
            case 6:
                return GeometryFactory.RandomCompositeFrom(c,d);
            case 7:
                return GeometryFactory.RandomWeightedShapeFrom(c,d);
            case 8:
                return GeometryFactory.RandomGroupFrom(c,d);
            case 9:
                return GeometryFactory.RandomMeshFrom(c,d);
            case 10:
                return GeometryFactory.RandomCollectionFrom(c,d);
            case 11:
                return GeometryFactory.RandomPlaneRayFrom(c,d);
            default:
                return GeometryFactory.RandomPointFrom(c,d);
            }
        }
        /// <summary>
        /// Maps a runtime type to its generator by the short Type.Name, so the namespace plays no
        /// part in the match. Types not assignable to Component, and names with no entry, both give
        /// null. The first matching entry wins.
        /// </summary>
        public static Component RandomGeometryOfType(Type c, Random d, BoundingBox e = null) {
            string g;
            if(!typeof(Component).IsAssignableFrom(c))return null;
            g = c.Name;
            if(g==StringTable.GetCachedText757())return GeometryFactory.RandomCircleFrom(d,e);
            if(g==StringTable.GetCachedText758())return GeometryFactory.RandomBoxFrom(d,e);
            if(g==StringTable.GetCachedText759())return GeometryFactory.RandomFrameFrom(d,e);
            // Collections, profiles and surfaces get explicit count arguments here rather than
            // relying on defaults.
            if(g==StringTable.GetCachedText760())return GeometryFactory.RandomCollectionFrom(d,e,1);
            if(g==StringTable.GetCachedText761())return GeometryFactory.RandomEllipseFrom(d,e);
            if(g==StringTable.GetCachedText762())return GeometryFactory.RandomOrientedItemFrom(d,e);
            if(g==StringTable.GetCachedText763())return GeometryFactory.RandomShapeFrom(d,e);
            if(g==StringTable.GetCachedText764())return GeometryFactory.RandomGeometryFrom(d,e);
            if(g==StringTable.GetCachedText765())return GeometryFactory.RandomGroupItemFrom(d,e);
            if(g==StringTable.GetCachedText766())return GeometryFactory.RandomSegmentFrom(d,e);
            if(g==StringTable.GetCachedText767())return GeometryFactory.RandomCompositeFrom(d,e);
            if(g==StringTable.GetCachedText768())return GeometryFactory.RandomMeshFrom(d,e);
            if(g==StringTable.GetCachedText769())return GeometryFactory.RandomProfile(d,e,5,20);
            if(g==StringTable.GetCachedText770())return GeometryFactory.RandomSurface(d,e,4,20);
            if(g==StringTable.GetCachedText771())return GeometryFactory.RandomWeightedShapeFrom(d,e);
            if(g==StringTable.GetCachedText772())return GeometryFactory.RandomPlaneRayFrom(d,e);
            if(g==StringTable.GetCachedText773())return GeometryFactory.RandomPointFrom(d,e);
            if(g==StringTable.GetCachedText774())return GeometryFactory.RandomLoopFrom(d,e);
            if(g==StringTable.GetCachedText775())return GeometryFactory.RandomPointChainFrom(d,e);
            // Quaternions and matrices ignore the box because their generators take none.
            if(g==StringTable.GetCachedText776())return GeometryFactory.RandomQuaternionFrom(d);
            if(g==StringTable.GetCachedText777())return GeometryFactory.RandomGroupFrom(d,e);
            if(g==StringTable.GetCachedText778())return GeometryFactory.RandomMatrixFrom(d);
            if(g==StringTable.GetCachedText779())return GeometryFactory.RandomVectorFrom(d,e);
            return null;
        }
        public static CurveSettings CreateWeightedSample(double c, double d, double e, double[] f) {
            return new CurveSettings {Tolerance = c, Scale = d, Offset = e, Knots = f};
        }
        /// <summary>
        /// Slices the curves into slabs across direction d and returns one IntersectCurves result
        /// per slab. Slab boundaries are every vertex level along d, plus a regular march of step e
        /// between the bounds' levels. f is the tolerance passed to IntersectCurves. An empty curve
        /// list returns an empty list.
        /// </summary>
        public static List<CurveSettings> BuildSampledProfiles(List<Curve2> c, Vector3 d, double e = 0.001, double f = 1e-06) {
            List<CurveSettings> g;
            List<double> h;
            List<double> i;
            Pose j;
            double k;
            double l;
            int m;
            g = new List<CurveSettings> {};
            if(c.Count==0)return g;
            h = new List<double> {};
            i = new List<double> {};
            j = new Pose {Location = Vector3D.Zero, Normal = d};
            // Each vertex's level is the dot product of its position vector with d. d is not
            // normalized, so levels scale with its length.
            for(int o = 0; o<c.Count; o++)for(int p = 0; p<GeometryExtensions3.AsPointList(c[o]).Count; p++)h.Add(GeometryExtensions3.Dot(GeometryFactory.VectorFromPoint(GeometryExtensions3.AsPointList(c[o])[p]),j.Normal));
            // Sorting before Distinct leaves the levels ascending with no repeats, which the merge
            // below relies on.
            h.Sort();
            h = h.Distinct().ToList();
            // k and l are the levels of the combined bounding box's Min and Max corners; the march
            // below runs only while k < l.
            k = GeometryExtensions3.Dot(GeometryFactory.VectorFromPoint(GeometryExtensions3.BoundsOfShapeGroup(new CompositeCurve {Curves = c}).Min),j.Normal);
            l = GeometryExtensions3.Dot(GeometryFactory.VectorFromPoint(GeometryExtensions3.BoundsOfShapeGroup(new CompositeCurve {Curves = c}).Max),j.Normal);
            m = 0;
            // Merges the sorted vertex levels into the march. A vertex level is inserted once the
            // march has passed it; otherwise the current march level is added and k advances by e.
            // Example: k=0, l=0.0025, e=0.001 and one vertex at 0.0015 give 0, 0.001, 0.0015 and
            // 0.002, and then 0.0025 from the next line.
            while(k<l) {
                if(h.Count>m && k>h[m]) {
                    i.Add(h[m]);
                    m++;
                }
                else {
                    i.Add(k);
                    k = k+e;
                }
            }
            i.Add(l);
            // Each pair of neighbouring levels is one slab, whose midpoint and thickness go to
            // IntersectCurves. Equal neighbours are skipped: when the march lands exactly on a
            // vertex level, the same value is added twice in a row.
            for(int u = 0; u<i.Count-1; u++) {
                if(i[u]==i[u+1])continue;
                k = (i[u]+i[u+1])/2d;
                g.Add(GeometryExtensions3.IntersectCurves(c,k,-i[u]+i[u+1],j,f));
            }
            return g;
        }
        public static LineSegment CreateSegment(Vector3D c, Vector3D d) {
            return new LineSegment {First = c, Second = d};
        }
        /// <summary>
        /// Builds a segment from c along offset d with IsClosed set. CircleThroughPoints and
        /// PlaneThroughThreePoints use it to hand the perpendicular bisectors to IntersectionPoint.
        /// </summary>
        public static LineSegment CreateOffsetSegment(Vector3D c, Vector3 d) {
            return new LineSegment {First = c, Second = c+d, IsClosed = true};
        }
        public static LineSegment RandomSegment(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomSegmentFrom(e,d);
        }
        public static LineSegment RandomSegmentFrom(Random c, BoundingBox d = null) {
            return new LineSegment {First = GeometryFactory.RandomPointFrom(c,d), Second = GeometryFactory.RandomPointFrom(c,d)};
        }
        public static LineSegment RandomSegmentAt(Vector3D c, int d = -1, BoundingBox e = null) {
            Random f;
            if(d==-1)d = GeometryFactory.NextSeed();
            f = new Random(d);
            return GeometryFactory.RandomSegmentAtFrom(c,f,e);
        }
        /// <summary>
        /// The segment starts at c and ends at a random point, which lets it continue a chain in
        /// RandomLoopFrom.
        /// </summary>
        public static LineSegment RandomSegmentAtFrom(Vector3D c, Random d, BoundingBox e = null) {
            return new LineSegment {First = c, Second = GeometryFactory.RandomPointFrom(d,e)};
        }
        public static ConstraintList CreateComposite(IEnumerable<Curve2> c) {
            return new ConstraintList {Constraints = c.ToList()};
        }
        public static ConstraintList RandomComposite(int c = -1, BoundingBox d = null, int e = 2, int f = 10) {
            Random g;
            if(c==-1)c = GeometryFactory.NextSeed();
            g = new Random(c);
            return GeometryFactory.RandomCompositeFrom(g,d,e,f);
        }
        /// <summary>
        /// Fills a ConstraintList with curves from RandomShapeFrom; e and f are the bounds handed
        /// to c.Next for the loop limit.
        /// </summary>
        public static ConstraintList RandomCompositeFrom(Random c, BoundingBox d = null, int e = 2, int f = 10) {
            List<Curve2> g;
            g = new List<Curve2> {};
            for(int h = 0; h<c.Next(e,f+1); h++) {
                g.Add(GeometryFactory.RandomShapeFrom(c,d));
            }
            return new ConstraintList {Constraints = g};
        }
        public static PointIndexSet CreateMesh(IEnumerable<Vector3D> c, IEnumerable<IndexRange> d) {
            return new PointIndexSet {Positions = c.ToList(), Ranges = d.ToList()};
        }
        public static PointIndexSet RandomMesh(int c = -1, BoundingBox d = null, int e = 4, int f = 20) {
            Random g;
            if(c==-1)c = GeometryFactory.NextSeed();
            g = new Random(c);
            return GeometryFactory.RandomMeshFrom(g,d,e,f);
        }
        /// <summary>
        /// Builds a random quad grid. An h-by-i lattice is laid from one corner of a random ellipse
        /// along its two axes, and each point is pushed a random distance along the ellipse normal.
        /// Each grid cell gets one IndexRange of four point indices. Without a box, the unit cube
        /// is used; e and f bound the point count.
        /// </summary>
        public static PointIndexSet RandomMeshFrom(Random c, BoundingBox d = null, int e = 4, int f = 20) {
            int h;
            int i;
            double j;
            Ellipse2 k;
            Vector3D l;
            Vector3 m;
            List<Vector3D> n;
            double o;
            List<IndexRange> p;
            if(d==null)d = new BoundingBox {Min = GeometryFactory.CreatePoint(0d,0d,0d), Max = GeometryFactory.CreatePoint(1d,1d,1d)};
            // h is the row count in [2, f/2], and i is then drawn so that h*i stays at or below f.
            // Example with e=4 and f=20: h=4 gives i in [2,5], so 8 to 20 points.
            h = c.Next(2,1+f/2);
            i = c.Next(Math.Max(2,e/h),1+f/h);
            // j is at most one fifth of the box's smallest side, and the ellipse is drawn inside
            // the box inflated by -j.
            j = c.NextDouble()*Math.Min(d.Max.X-d.Min.X, Math.Min(d.Max.Y-d.Min.Y, d.Max.Z-d.Min.Z))/5d;
            k = GeometryFactory.RandomEllipseFrom(c,GeometryExtensions2.Inflate(d,-j));
            // l is the grid's start corner: the centre moved back by both radii along the two
            // axes.
            l = k.Center-k.MajorRadius*k.MajorAxis-k.MinorRadius*k.MinorAxis;
            m = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(k.MajorAxis,k.MinorAxis));
            n = new List<Vector3D> {};
            // o is half the larger axis length. RandomEllipseFrom returns unit axes, so o is 0.5
            // and each point moves between -0.5 and 0.5 along m.
            o = Math.Max(GeometryExtensions3.Magnitude(k.MajorAxis),GeometryExtensions3.Magnitude(k.MinorAxis))/2d;
            foreach(List<Vector3D> q in GeometryExtensions.MakeGrid(l,k.MajorAxis/(double)h,k.MinorAxis/(double)i,h,i)) {
                n.AddRange(q.Select(x => x+2d*o*(c.NextDouble()-0.5)*m));
            }
            p = new List<IndexRange> {};
            // Cell (s,t) takes corners s*i+t, s*i+t+1, (s+1)*i+t+1 and (s+1)*i+t, going around the
            // cell; this relies on MakeGrid yielding rows of i points. Example: h=3, i=4 gives
            // cell (0,0) as 0,1,5,4 and six cells in all.
            for(int s = 0; s<h-1; s++) {
                for(int t = 0; t<i-1; t++) {
                    p.Add(new IndexRange {SourceIndex = s*i+t, TargetIndex = s*i+t+1, SourceOffset = (s+1)*i+t+1, TargetOffset = (s+1)*i+t});
                }
            }
            return new PointIndexSet {Positions = n, Ranges = p};
        }
        /// <summary>
        /// Requires one IndexPair per IndexRange; a count mismatch logs an error and returns null.
        /// </summary>
        public static MeshData CreateCheckedMesh(List<Vector3D> c, List<IndexRange> d, List<IndexPair> e) {
            if(d.Count!=e.Count){Logger.Error(StringTable.GetCachedText780());return null;}
            return new MeshData(c,d,e);
        }
        /// <summary>
        /// Mind the argument order: d becomes Weights and e becomes Parameters.
        /// </summary>
        public static ParametricCurve CreateProfile(IEnumerable<Vector3D> c, IEnumerable<double> d, IEnumerable<double> e) {
            return new ParametricCurve {Points = c.ToList(), Parameters = e.ToList(), Weights = d.ToList()};
        }
        public static ToggleSample CreateWeightedShape(Curve2 c, double d, bool e = true) {
            return new ToggleSample {Target = c, Priority = d, Active = e};
        }
        public static ToggleSample RandomWeightedShape(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomWeightedShapeFrom(e,d);
        }
        /// <summary>
        /// With a box, Priority is scaled by the smallest clearance between the shape's bounds and
        /// the box faces. Without one, it is in [0,1).
        /// </summary>
        public static ToggleSample RandomWeightedShapeFrom(Random c, BoundingBox d = null) {
            if(d==null) {
                return new ToggleSample {Target = GeometryFactory.RandomShapeFrom(c), Priority = c.NextDouble(), Active = c.NextDouble()>=0.5};
            }
            else {
                Curve2 f;
                BoundingBox g;
                double h;
                f = GeometryFactory.RandomShapeFrom(c,d);
                g = GeometryExtensions3.DynamicBounds(f);
                h = Enumerable.Min(new [] {d.Max.X-g.Max.X, d.Max.Y-g.Max.Y, d.Max.Z-g.Max.Z, g.Min.X-d.Min.X, g.Min.Y-d.Min.Y, g.Min.Z-d.Min.Z});
                return new ToggleSample {Target = f, Priority = h*c.NextDouble(), Active = c.NextDouble()>=0.5};
            }
        }
        /// <summary>
        /// Validates c as an outer boundary and d as candidate holes, cleans the holes, and returns
        /// both as a ConstraintGroup. The outer boundary must be non-null, valid and closed, and
        /// free of self-intersection; a failure logs an error and returns null. Holes are filtered
        /// step by step, and e is the tolerance throughout.
        /// </summary>
        public static ConstraintGroup DecomposeShape(this Curve2 c, List<Curve2> d = null, double e = 1e-06) {
            Curve2 f;
            int g;
            Pose h;
            f = c;
            if(f == null)
            {
                Logger.Error(StringTable.GetCachedText781());
                return null;
            }
            if(!GeometryExtensions3.IsValidDynamic(f,e))
            {
                Logger.Error(StringTable.GetCachedText782());
                return null;
            }
            if(!GeometryExtensions3.IsClosedLoop(f,e))
            {
                Logger.Error(StringTable.GetCachedText783());
                return null;
            }
            // The self-intersection test applies only to outlines with no parametric piece;
            // outlines with one skip it.
            if(!GeometryExtensions3.ExpandInstrument(f).Any(x => x is ParametricCurve) && GeometryExtensions3.IsSelfIntersectingDynamic(f,e))
            {
                Logger.Error(StringTable.GetCachedText784());
                return null;
            }
            // Each filter below records the count in g first and warns when the filter changed it,
            // so callers learn that holes were dropped without the call failing.
            d = d ?? new List<Curve2>(){};
            g = d.Count;
            d = d.Where(x => GeometryExtensions3.IsClosedLoop(x,e)).ToList();
            if(d.Count!=g)
            {
                Logger.Warning(StringTable.GetCachedText785());
            }
            g = d.Count;
            // Holes must lie on the plane fitted to the outer boundary.
            h = GeometryExtensions.FitPlaneDynamic(f,e);
            d = d.Where(x => GeometryExtensions3.IsCoincidentDynamic(x,h,e)).ToList();
            if(d.Count!=g)Logger.Warning(StringTable.GetCachedText786());
            if(d.SelectMany(x => GeometryExtensions3.ExpandInstrument(x)).Any(x => x is ParametricCurve || x is Ellipse2))Logger.Warning(StringTable.GetCachedText787());
            g = d.Count;
            d = d.Where(x => GeometryExtensions3.ExpandInstrument(x).Any(y => y is ParametricCurve) || !GeometryExtensions3.IsSelfIntersectingDynamic(x,e)).ToList();
            if(d.Count!=g)Logger.Warning(StringTable.GetCachedText788());
            g = d.Count;
            // Holes with parametric or elliptic pieces are kept as they are. The rest go through
            // BuildRegions with a fixed 1e-06 tolerance, which may merge them, and the two groups
            // are then joined.
            d = d.Where(x => GeometryExtensions3.ExpandInstrument(x).Any(y => y is ParametricCurve || y is Ellipse2)).Concat<Curve2>(GeometryExtensions.BuildRegions(d.Where(x => GeometryExtensions3.ExpandInstrument(x).All(y => !(y is ParametricCurve) && !(y is Ellipse2))),1e-06)).ToList();
            if(d.Count!=g)Logger.Warning(StringTable.GetCachedText789());
            // An outer boundary with parametric or elliptic pieces returns here, before any
            // subtraction, containment test or simplification.
            if(GeometryExtensions3.ExpandInstrument(f).Any(x => x is ParametricCurve || x is Ellipse2))
            {
                Logger.Warning(StringTable.GetCachedText790());
                return new ConstraintGroup(f,d);
            }
            // A plain hole that crosses the outer boundary is subtracted from it and removed from
            // the list. Single throws unless the difference is exactly one curve. After RemoveAt,
            // the next hole moves into index r, so r is decremented to examine it.
            for(int r = 0; r<d.Count; r++)
            {
                Curve2 s;
                s = d[r];
                if(GeometryExtensions3.ExpandInstrument(s).Any(x => x is ParametricCurve || x is Ellipse2))continue;
                if(GeometryExtensions3.IntersectPaths(f,s,e).Count!=0)
                {
                    f = GeometryExtensions.Difference(f,new List<Curve2>(){s},1e-06).Single();
                    d.RemoveAt(r);
                    r--;
                    Logger.Warning(StringTable.GetCachedText791());
                }
            }
            g = d.Count;
            // Remaining holes must lie inside the possibly trimmed outer boundary, except
            // parametric or elliptic ones, which bypass this test.
            d = d.Where(x => GeometryExtensions3.ExpandInstrument(x).Any(y => y is ParametricCurve || y is Ellipse2) || GeometryExtensions3.InvokeIsWithinRegion(f,x,true,e)).ToList();
            if(d.Count!=g)Logger.Warning(StringTable.GetCachedText792());
            // Simplification runs last, so every geometric check above sees the unsimplified
            // curves.
            f = GeometryFactory.SimplifyCurve(f,e);
            d = d.Select(x => GeometryFactory.SimplifyCurve(x,e)).ToList();
            return new ConstraintGroup(f,d);
        }
        /// <summary>
        /// Sorts a mixed list of closed outlines into groups of an outer boundary and its holes. A
        /// null, empty or all-null list logs an error and returns null. A list whose curves are all
        /// filtered out logs an error and returns an empty list instead.
        /// </summary>
        public static List<ConstraintGroup> DecomposeShapes(List<Curve2> c, double d = 1e-06) {
            List<Curve2> e;
            List<List<Curve2>> f;
            List<ConstraintGroup> g;
            if(c==null || c.Count==0 || c.All(x => x == null)) {
                Logger.Error(StringTable.GetCachedText793());
                return null;
            }
            e = c.FilterValidCurves(d);
            if(e.Count==0) {
                Logger.Error(StringTable.GetCachedText794());
                return new List<ConstraintGroup> {};
            }
            // GroupWithHoles returns lists whose first entry is the outer boundary and whose other
            // entries are its holes.
            f = GeometryExtensions.GroupWithHoles(e,d);
            g = new List<ConstraintGroup> {};
            for(int j = 0; j<f.Count; j++) {
                ConstraintGroup k;
                k = new ConstraintGroup(f[j][0], f[j].Skip(1).ToList());
                g.Add(k);
            }
            return g;
        }
        /// <summary>
        /// Drops, in order, nulls, parametric curves and ellipses, invalid curves, open curves and
        /// self-intersecting curves. It warns after each step that removed anything, then
        /// simplifies what remains.
        /// </summary>
        static List<Curve2> FilterValidCurves(this List<Curve2> c, double d) {
            int e;
            List<Curve2> f;
            e = c.Count;
            f = c.Where(x => x != null).ToList();
            if(f.Count!=e)Logger.Warning(StringTable.GetCachedText795());
            e = f.Count;
            f = f.Where(x => !(x is ParametricCurve) && !(x is Ellipse2)).ToList();
            if(f.Count!=e)Logger.Warning(StringTable.GetCachedText796());
            e = f.Count;
            f = f.Where(x => GeometryExtensions3.IsValidDynamic(x,d)).ToList();
            if(f.Count!=e)Logger.Warning(StringTable.GetCachedText797());
            e = f.Count;
            f = f.Where(x => GeometryExtensions3.IsClosedLoop(x,d)).ToList();
            if(f.Count!=e)Logger.Warning(StringTable.GetCachedText798());
            e = f.Count;
            f = f.Where(x => !GeometryExtensions3.IsSelfIntersectingDynamic(x,d)).ToList();
            if(f.Count!=e)Logger.Warning(StringTable.GetCachedText799());
            return f.Select(x => GeometryFactory.SimplifyCurve(x,d)).ToList();
        }
        /// <summary>
        /// Reduces a curve to a simpler form where it can. IPolylineSource curves come back
        /// unchanged. A one-member composite becomes that member simplified, and a composite with
        /// parametric pieces stays as it is; otherwise its pieces are merged into a Polycurve. A
        /// Polyline drops its last corner, the closing repeat that BuildPolyline also adds, and
        /// becomes a PointSequence.
        /// </summary>
        static Curve2 SimplifyCurve(this Curve2 c, double d) {
            if(c is IPolylineSource)return c;
            if(c is CompositeCurve)
            {
                CompositeCurve e;
                e = c as CompositeCurve;
                if(e.Curves.Count==1)return GeometryFactory.SimplifyCurve(e.Curves[0],d);
                List<Curve2> f;
                f = GeometryExtensions3.ExpandInstrument(c).ToList();
                if(f.Any(x => x is ParametricCurve))return c;
                if(f.Count==1)return GeometryFactory.SimplifyCurve(f[0],d);
                // Only the first merged chain is kept.
                return new Polycurve(GeometryExtensions.MergeCloseChains(f,d).First().Curves);
            }
            if(c is Polyline) {
                Polyline g;
                g = c as Polyline;
                return new PointSequence(g.Corners.GetRange(0, g.Corners.Count - 1));
            }
            return c;
        }
        public static Pose CreatePlaneRay(Vector3D c, Vector3 d) {
            return new Pose {Location = c, Normal = d};
        }
        /// <summary>
        /// The normal follows the right-hand rule for c, d, e; collinear points give a zero cross
        /// product.
        /// </summary>
        public static Pose CreatePlaneFromPoints(Vector3D c, Vector3D d, Vector3D e) {
            Vector3 f;
            f = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(d-c,e-c));
            return new Pose {Location = c, Normal = f};
        }
        public static Pose RandomPlaneRay(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomPlaneRayFrom(e,d);
        }
        public static Pose RandomPlaneRayFrom(Random c, BoundingBox d = null) {
            return new Pose {Location = GeometryFactory.RandomPointFrom(c,d), Normal = GeometryExtensions2.Normalize(GeometryFactory.RandomVectorFrom(c))};
        }
        public static Vector3D CreatePoint(double c = 0d, double d = 0d, double e = 0d) {
            return new Vector3D {X = c, Y = d, Z = e};
        }
        public static Vector3D PointFromVector(Vector3 c) {
            return new Vector3D {X = c.X, Y = c.Y, Z = c.Z};
        }
        public static Vector3D RandomPoint(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomPointFrom(new Random(c),d);
        }
        /// <summary>
        /// Each coordinate is uniform within the box's range, or within [0,1) without a box.
        /// </summary>
        public static Vector3D RandomPointFrom(Random c, BoundingBox d = null) {
            if(d!=null) {
                return new Vector3D {X = d.Min.X+c.NextDouble()*(d.Max.X-d.Min.X), Y = d.Min.Y+c.NextDouble()*(d.Max.Y-d.Min.Y), Z = d.Min.Z+c.NextDouble()*(d.Max.Z-d.Min.Z)};
            }
            else return new Vector3D {X = c.NextDouble(), Y = c.NextDouble(), Z = c.NextDouble()};
        }
        public static CompositeCurve CreateLoop(IEnumerable<Curve2> c) {
            return new CompositeCurve {Curves = c.ToList()};
        }
        public static CompositeCurve RandomLoop(int c = -1, BoundingBox d = null, int e = 2, int f = 10) {
            Random g;
            if(c==-1)c = GeometryFactory.NextSeed();
            g = new Random(c);
            return GeometryFactory.RandomLoopFrom(g,d,e,f);
        }
        /// <summary>
        /// Starts at a random point in the box. Each piece starts where the previous one ended,
        /// because RandomShapeAtFrom begins at its start point and EndPoint supplies the next one.
        /// </summary>
        public static CompositeCurve RandomLoopFrom(Random c, BoundingBox d = null, int e = 2, int f = 10) {
            List<Curve2> g;
            Vector3D h;
            g = new List<Curve2> {};
            h = GeometryFactory.RandomPointFrom(c,d);
            for(int i = 0; i<c.Next(e,f+1); i++) {
                Curve2 j;
                j = GeometryFactory.RandomShapeAtFrom(h,c,d);
                g.Add(j);
                h = GeometryExtensions3.EndPoint(j);
            }
            return new CompositeCurve {Curves = g};
        }
        /// <summary>
        /// Checks that a list of corners forms a simple closed polygon and returns it as an open
        /// PointSequence. Points within d count as equal, and each failure logs an error and
        /// returns null.
        /// </summary>
        public static PointSequence BuildPolyline(List<Vector3D> c, double d = 1e-06) {
            if(Cloner.IsNullOrEmpty<Vector3D>(c,StringTable.Text010(),StringTable.GetCachedText800()))return null;
            List<Vector3D> e;
            int f;
            e = c.ToList();
            // A repeated closing point is dropped so the loop is stored only once; comparing
            // squared distance with d*d avoids a square root. Example: d=1e-06 and ends 1e-07
            // apart remove the last point.
            if(GeometryExtensions3.DistanceSquared(e[0],e.Last())<d*d)e.RemoveAt(e.Count-1);
            f = e.Count;
            // Fewer than three distinct corners cannot enclose an area.
            if(f<3) {
                Logger.Error(StringTable.GetCachedText801());
                return null;
            }
            if(GeometryExtensions3.IsSmooth(e,d)) {
                Logger.Error(StringTable.GetCachedText802());
                return null;
            }
            // Three points are always coplanar and cannot cross themselves, so the planarity and
            // self-intersection tests run only for more corners. The test polyline repeats the
            // first corner to close the loop; the returned sequence does not.
            if(f>3) {
                Polyline k;
                if(!(GeometryExtensions3.IsPlanar(e,d))) {
                    Logger.Error(StringTable.GetCachedText803());
                    return null;
                }
                k = new Polyline {Corners = e.ToList()};
                k.Corners.Add(e[0]);
                if(GeometryExtensions3.IsSelfIntersecting(k,d)) {
                    Logger.Error(StringTable.GetCachedText804());
                    return null;
                }
            }
            return new PointSequence(e);
        }
        public static Polyline CreatePointChain(this IEnumerable<Vector3D> c) {
            return new Polyline {Corners = c.ToList()};
        }
        /// <summary>
        /// Takes the first segment's start and then every segment's end, so consecutive segments
        /// are assumed to share endpoints; n segments give n+1 corners. An empty list returns null.
        /// </summary>
        public static Polyline CreatePointChainFromSegments(List<LineSegment> c) {
            if(c.Count==0)return null;
            List<Vector3D> d;
            d = new List<Vector3D> {c[0].First};
            foreach(LineSegment g in c) {
                d.Add(g.Second);
            }
            return new Polyline {Corners = d};
        }
        public static Polyline RandomPointChain(int c = -1, BoundingBox d = null, int e = 3, int f = 20) {
            Random g;
            if(c==-1)c = GeometryFactory.NextSeed();
            g = new Random(c);
            return GeometryFactory.RandomPointChainFrom(g,d,e,f);
        }
        public static Polyline RandomPointChainFrom(Random c, BoundingBox d = null, int e = 3, int f = 20) {
            List<Vector3D> g;
            g = new List<Vector3D> {};
            for(int h = 0; h<c.Next(e,f+1); h++)g.Add(GeometryFactory.RandomPointFrom(c,d));
            return new Polyline {Corners = g};
        }
        public static Polyline RandomPointChainAt(Vector3D c, int d = -1, BoundingBox e = null, int f = 3, int g = 20) {
            Random h;
            if(d==-1)d = GeometryFactory.NextSeed();
            h = new Random(d);
            return GeometryFactory.RandomPointChainAtFrom(c,h,e,f,g);
        }
        /// <summary>
        /// The chain starts at c, so it joins on in RandomLoopFrom; the remaining corners are
        /// random points in the box.
        /// </summary>
        public static Polyline RandomPointChainAtFrom(Vector3D c, Random d, BoundingBox e = null, int f = 3, int g = 20) {
            List<Vector3D> h;
            h = new List<Vector3D>();
            h.Add(c);
            for(int i = 0; i<d.Next(f,g+1)-1; i++) {
                h.Add(GeometryFactory.RandomPointFrom(d,e));
            }
            return new Polyline {Corners = h};
        }
        public static NodeList CreateGroup(IEnumerable<Element2> c) {
            return new NodeList {Nodes = c.ToList()};
        }
        public static NodeList RandomGroup(int c = -1, BoundingBox d = null, int e = 2, int f = 10) {
            Random g;
            if(c==-1)c = GeometryFactory.NextSeed();
            g = new Random(c);
            return GeometryFactory.RandomGroupFrom(g,d,e,f);
        }
        public static NodeList RandomGroupFrom(Random c, BoundingBox d = null, int e = 2, int f = 10) {
            List<Element2> g;
            g = new List<Element2> {};
            for(int h = 0; h<c.Next(e,f+1); h++) {
                g.Add(GeometryFactory.RandomGroupItemFrom(c,d));
            }
            return new NodeList {Nodes = g};
        }
        public static Quaternion CreateQuaternion(double c, double d, double e, double f) {
            return new Quaternion {X = c, Y = d, Z = e, W = f};
        }
        /// <summary>
        /// Standard axis-angle form: the vector part is axis·sin(d/2) and the scalar is cos(d/2),
        /// then normalized. c should be a unit axis, and RotationAboutAxis normalizes it first.
        /// Example: d=π about (0,0,1) gives (0,0,1,0).
        /// </summary>
        public static Quaternion CreateAxisAngleQuaternion(Vector3 c, double d) {
            double e;
            e = Math.Sin(d/2d);
            return GeometryExtensions2.Normalize(new Quaternion {X = c.X*e, Y = c.Y*e, Z = c.Z*e, W = Math.Cos(d/2d)});
        }
        /// <summary>
        /// Takes no box because a quaternion has no position.
        /// </summary>
        public static Quaternion RandomQuaternion(int c = -1) {
            Random d;
            if(c==-1)c = GeometryFactory.NextSeed();
            d = new Random(c);
            return GeometryFactory.RandomQuaternionFrom(new Random(c));
        }
        /// <summary>
        /// All four components start in [0,1) before normalizing, so no component of the result is
        /// negative.
        /// </summary>
        public static Quaternion RandomQuaternionFrom(Random c) {
            return GeometryExtensions2.Normalize(new Quaternion {X = c.NextDouble(), Y = c.NextDouble(), Z = c.NextDouble(), W = c.NextDouble()});
        }
        public static PointSample CreateScaledPoint(Vector3D c, double d) {
            return new PointSample {Anchor = c, Radius = d};
        }
        public static Element2 RandomGroupItem(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomGroupItemFrom(e,d);
        }
        /// <summary>
        /// Picks one of four element kinds with equal chance. RandomGroupFrom and
        /// RandomGroupItemFrom call each other, so nesting continues until the draws pick a
        /// non-group kind.
        /// </summary>
        public static Element2 RandomGroupItemFrom(Random c, BoundingBox d = null) {
            int e;
            e = c.Next(4);
            switch(e) {
            case 0:
                return GeometryFactory.RandomOrientedItemFrom(c,d);
            case 1:
                return GeometryFactory.RandomCompositeFrom(c,d);
            case 2:
                return GeometryFactory.RandomWeightedShapeFrom(c,d);
            default:
                return GeometryFactory.RandomGroupFrom(c,d);
            }
        }
        public static OffsetSample CreateTransformedPoint(Vector3D c, Vector3 d, double e = 0d, double f = 0d) {
            return new OffsetSample {Origin = c, Delta = d, Tolerance = e, Gain = f};
        }
        /// <summary>
        /// Rotation matrix of the quaternion, with a zero translation column and bottom row
        /// (0,0,0,1). The input is used as given, so it should have unit length. Example: (0,0,0,1)
        /// gives the identity.
        /// </summary>
        public static Matrix4x4 QuaternionToMatrix(Quaternion c) {
            Matrix4x4 d;
            d = new Matrix4x4();
            d.Elements = new double[,] {{1-2*Math.Pow(c.Y,2)-2*Math.Pow(c.Z,2), 2*c.X*c.Y-2*c.W*c.Z, 2*c.X*c.Z+2*c.Y*c.W, 0}, {2*c.X*c.Y+2*c.W*c.Z, 1-2*Math.Pow(c.X,2)-2*Math.Pow(c.Z,2), 2*c.Y*c.Z-2*c.W*c.X, 0}, {2*c.X*c.Z-2*c.W*c.Y, 2*c.Y*c.Z+2*c.W*c.X, 1-2*Math.Pow(c.X,2)-2*Math.Pow(c.Y,2), 0}, {0, 0, 0, 1}};
            return d;
        }
        /// <summary>
        /// The translation sits in the last column, so these matrices act on column vectors with a
        /// homogeneous 1 appended. A null vector returns null.
        /// </summary>
        public static Matrix4x4 TranslationMatrix(Vector3 c) {
            Matrix4x4 d;
            if(c==null)return null;
            d = new Matrix4x4();
            d.Elements = new double[,] {{1, 0, 0, c.X}, {0, 1, 0, c.Y}, {0, 0, 1, c.Z}, {0, 0, 0, 1}};
            return d;
        }
        public static Matrix4x4 IdentityMatrix() {
            Matrix4x4 c;
            c = new Matrix4x4();
            c.Elements = new double[,] {{1, 0, 0, 0}, {0, 1, 0, 0}, {0, 0, 1, 0}, {0, 0, 0, 1}};
            return c;
        }
        /// <summary>
        /// Composes three steps: move c to the origin, rotate by angle e about direction d, and
        /// move back. Read right to left, h applies first. Points on the line through c along d
        /// stay fixed.
        /// </summary>
        public static Matrix4x4 RotationAboutAxis(Vector3D c, Vector3 d, double e) {
            Matrix4x4 f;
            Matrix4x4 g;
            Matrix4x4 h;
            f = GeometryFactory.QuaternionToMatrix(GeometryFactory.CreateAxisAngleQuaternion(GeometryExtensions2.Normalize(d),e));
            g = GeometryFactory.TranslationMatrix(c-Vector3D.Zero);
            h = GeometryFactory.TranslationMatrix(Vector3D.Zero-c);
            return g*f*h;
        }
        /// <summary>
        /// Same pattern as RotationAboutAxis, with a per-axis scale instead of a rotation, so c
        /// stays fixed. Example: scale (2,2,2) at c=(1,0,0) sends (2,0,0) to (3,0,0).
        /// </summary>
        public static Matrix4x4 ScalingMatrixAt(Vector3D c, Vector3 d) {
            Matrix4x4 e;
            Matrix4x4 f;
            Matrix4x4 g;
            Matrix4x4 h;
            Matrix4x4 i;
            double[,] j;
            e = GeometryFactory.TranslationMatrix(Vector3D.Zero-c);
            f = GeometryFactory.TranslationMatrix(c-Vector3D.Zero);
            h = new Matrix4x4();
            i = h;
            j = new double[4,4];
            j[0, 0]=d.X;
            j[1, 1]=d.Y;
            j[2, 2]=d.Z;
            j[3, 3]=1d;
            i.Elements = j;
            g = h;
            return f*g*e;
        }
        /// <summary>
        /// Builds an affine matrix from ClipPoint against plane c along direction d. The image of
        /// the world origin becomes the translation. The images of the three unit points, clipped
        /// against a same-normal plane through the origin, become the columns. A null d, or one
        /// with squared length below 1e-12, is replaced by the plane's normal.
        /// </summary>
        public static Matrix4x4 LookAtMatrix(Pose c, Vector3 d = null) {
            Vector3D e, f, g;
            Vector3 h;
            Pose i;
            Matrix4x4 j, k, l;
            double[,] m;
            e = new Vector3D {X=1};
            f = new Vector3D {Y=1};
            g = new Vector3D {Z=1};
            d = d == null || GeometryExtensions3.SquaredMagnitude(d)<1e-12 ? c.Normal : d;
            h = GeometryExtensions2.ClipPoint(new Vector3D(),c,d)-new Vector3D();
            i = new Pose {Normal = c.Normal};
            e = GeometryExtensions2.ClipPoint(e,i,d);
            f = GeometryExtensions2.ClipPoint(f,i,d);
            g = GeometryExtensions2.ClipPoint(g,i,d);
            j = new Matrix4x4();
            m = new [,] {{e.X, f.X, g.X, 0d}, {e.Y, f.Y, g.Y, 0d}, {e.Z, f.Z, g.Z, 0d}, {0d, 0d, 0d, 1d}};
            j.Elements = m;
            k = j;
            l = GeometryFactory.TranslationMatrix(h);
            return l*k;
        }
        /// <summary>
        /// The columns are the frame's three normalized axes; each dot product with a world unit
        /// vector just picks one component. The frame's Rotation vector fills the translation
        /// column.
        /// </summary>
        public static Matrix4x4 FrameToMatrix(Frame2 c) {
            Vector3 d, e, f, g, h, i;
            Matrix4x4 j;
            d = new Vector3 {X=1, Y=0, Z=0};
            e = new Vector3 {X=0, Y=1, Z=0};
            f = new Vector3 {X=0, Y=0, Z=1};
            g = GeometryExtensions2.Normalize(c.AxisX);
            h = GeometryExtensions2.Normalize(c.AxisY);
            i = GeometryExtensions2.Normalize(c.AxisZ);
            j = new Matrix4x4();
            double[,] k;
            k = new [,] {{GeometryExtensions3.Dot(d,g), GeometryExtensions3.Dot(d,h), GeometryExtensions3.Dot(d,i), c.Rotation.X}, {GeometryExtensions3.Dot(e,g), GeometryExtensions3.Dot(e,h), GeometryExtensions3.Dot(e,i), c.Rotation.Y}, {GeometryExtensions3.Dot(f,g), GeometryExtensions3.Dot(f,h), GeometryExtensions3.Dot(f,i), c.Rotation.Z}, {0d, 0d, 0d, 1d}};
            j.Elements = k;
            return j;
        }
        public static Matrix4x4 InverseFrameMatrix(Frame2 c) {
            return GeometryExtensions2.Inverse(GeometryFactory.FrameToMatrix(c));
        }
        /// <summary>
        /// Multiplies FrameToMatrix(d) by the inverse of FrameToMatrix(c). A point is expressed in
        /// c's local coordinates and then placed with those same coordinates in d, so geometry
        /// attached to c moves onto d.
        /// </summary>
        public static Matrix4x4 ChangeFrameMatrix(this Frame2 c, Frame2 d) {
            return GeometryFactory.FrameToMatrix(d)*GeometryFactory.InverseFrameMatrix(c);
        }
        /// <summary>
        /// d and e are the range of the entry values, not a box.
        /// </summary>
        public static Matrix4x4 RandomMatrix(int c = -1, double d = -1d, double e = 1d) {
            Random f;
            if(c==-1)c = GeometryFactory.NextSeed();
            f = new Random(c);
            return GeometryFactory.RandomMatrixFrom(f,d,e);
        }
        /// <summary>
        /// The top three rows are uniform in [d, e). The bottom row is zero except for a 1 in the
        /// corner, so the result is an affine matrix.
        /// </summary>
        public static Matrix4x4 RandomMatrixFrom(Random c, double d = -1d, double e = 1d) {
            double[,] f;
            f = new double[4,4];
            for(int g = 0; g<3; g++)for(int h = 0; h<4; h++)f[g, h] = d+c.NextDouble()*(e-d);
            f[3, 3]=1d;
            return new Matrix4x4 {Elements = f};
        }
        public static Vector3 CreateVector(double c = 0d, double d = 0d, double e = 0d) {
            return new Vector3 {X = c, Y = d, Z = e};
        }
        /// <summary>
        /// A null point returns null.
        /// </summary>
        public static Vector3 VectorFromPoint(Vector3D c) {
            if(c==null)return null;
            return new Vector3 {X = c.X, Y = c.Y, Z = c.Z};
        }
        public static Vector3 VectorBetween(Vector3D c, Vector3D d) {
            return d-c;
        }
        public static Vector3 RandomVector(int c = -1, BoundingBox d = null) {
            Random e;
            if(c==-1)c = GeometryFactory.NextSeed();
            e = new Random(c);
            return GeometryFactory.RandomVectorFrom(e,d);
        }
        /// <summary>
        /// With a box, each component is uniform in the box's range, so the vectors are not centred
        /// on zero. Without a box, each component is in [-1,1).
        /// </summary>
        public static Vector3 RandomVectorFrom(Random c, BoundingBox d = null) {
            if(d!=null) {
                return new Vector3 {X = d.Min.X+c.NextDouble()*(d.Max.X-d.Min.X), Y = d.Min.Y+c.NextDouble()*(d.Max.Y-d.Min.Y), Z = d.Min.Z+c.NextDouble()*(d.Max.Z-d.Min.Z)};
            }
            else return new Vector3 {X = c.NextDouble()*2-1, Y = c.NextDouble()*2-1, Z = c.NextDouble()*2-1};
        }
        /// <summary>
        /// Unlike the other wrappers, this one takes the seed as its last argument.
        /// </summary>
        public static Vector3 RandomNormal(Pose c, bool d = false, int e = -1) {
            Random f;
            if(e==-1)e = GeometryFactory.NextSeed();
            f = new Random(e);
            return GeometryFactory.RandomNormalFrom(c,f,d);
        }
        /// <summary>
        /// Returns a vector perpendicular to the plane's normal by crossing a random vector with
        /// it, retrying with new draws until CompareDirection returns 0 for the pair. The result is
        /// normalized only when e is true; otherwise its length depends on the draw.
        /// </summary>
        public static Vector3 RandomNormalFrom(Pose c, Random d, bool e = false) {
            Vector3 f;
            Vector3 g;
            f = GeometryFactory.RandomVectorFrom(d);
            if(GeometryExtensions3.CompareDirection(f,c.Normal,1e-06)!=0)return GeometryFactory.RandomNormalFrom(c,d,e);
            g = GeometryExtensions3.Cross(f,c.Normal);
            if(e)g = GeometryExtensions2.Normalize(g);
            return g;
        }
    }
}
