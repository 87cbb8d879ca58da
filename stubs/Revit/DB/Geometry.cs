// Stand-in for the host's geometry API (Autodesk.Revit.DB): points, vectors, transforms and curves.
// Only the members the parts call; plain double arithmetic in feet and radians.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class GeometryObject
    {
        public virtual GeometryObject Clone() => (GeometryObject)MemberwiseClone();
        /// <summary>Whether the object is drawn; objects are visible unless set otherwise.</summary>
        public Visibility Visibility { get; set; } = Visibility.Visible;
    }

    public enum Visibility { Visible = 0, Invisible = 1 }

    public partial class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);
        public static readonly XYZ BasisX = new XYZ(1, 0, 0);
        public static readonly XYZ BasisY = new XYZ(0, 1, 0);
        public static readonly XYZ BasisZ = new XYZ(0, 0, 1);

        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double this[int index] => index == 0 ? X : index == 1 ? Y : index == 2 ? Z : throw new ArgumentOutOfRangeException(nameof(index));

        public XYZ Add(XYZ source) => new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        public XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        public XYZ Divide(double value) => new XYZ(X / value, Y / value, Z / value);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;
        public XYZ CrossProduct(XYZ source) => new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public bool IsUnitLength() => Math.Abs(GetLength() - 1) < 1e-9;
        public bool IsZeroLength() => GetLength() < 1e-9;

        public XYZ Normalize()
        {
            double length = GetLength();
            return length < 1e-12 ? Zero : Divide(length);
        }

        public double DistanceTo(XYZ source) => Subtract(source).GetLength();

        public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);
        public bool IsAlmostEqualTo(XYZ source, double tolerance) => Math.Abs(X - source.X) <= tolerance && Math.Abs(Y - source.Y) <= tolerance && Math.Abs(Z - source.Z) <= tolerance;

        public double AngleTo(XYZ source)
        {
            double d = GetLength() * source.GetLength();
            return d < 1e-12 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(source) / d)));
        }

        /// <summary>Angle from this vector to <paramref name="right"/> measured counter-clockwise about <paramref name="normal"/>, in [0, 2π).</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = Subtract(n.Multiply(DotProduct(n)));
            XYZ b = right.Subtract(n.Multiply(right.DotProduct(n)));
            double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double d) => a.Multiply(d);
        public static XYZ operator *(double d, XYZ a) => a.Multiply(d);
        public static XYZ operator /(XYZ a, double d) => a.Divide(d);

        public override string ToString() => $"({X:0.000000000}, {Y:0.000000000}, {Z:0.000000000})";
    }

    public class UV
    {
        public static readonly UV Zero = new UV(0, 0);
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
        public UV Add(UV source) => new UV(U + source.U, V + source.V);
        public UV Subtract(UV source) => new UV(U - source.U, V - source.V);
        public UV Multiply(double value) => new UV(U * value, V * value);
        public double GetLength() => Math.Sqrt(U * U + V * V);
        public double DistanceTo(UV source) => Subtract(source).GetLength();
        public UV Normalize() { double l = GetLength(); return l < 1e-12 ? Zero : new UV(U / l, V / l); }
        public double DotProduct(UV source) => U * source.U + V * source.V;
        public bool IsAlmostEqualTo(UV source) => Math.Abs(U - source.U) < 1e-9 && Math.Abs(V - source.V) < 1e-9;
        public static UV operator +(UV a, UV b) => a.Add(b);
        public static UV operator -(UV a, UV b) => a.Subtract(b);
        public static UV operator *(UV a, double d) => a.Multiply(d);
        public static UV operator /(UV a, double d) => a.Multiply(1.0 / d);
        public override string ToString() => $"({U:0.000000000}, {V:0.000000000})";
    }

    /// <summary>Rigid (or scaled) affine transform: columns BasisX, BasisY, BasisZ and Origin.</summary>
    public partial class Transform
    {
        public Transform(Transform source)
        {
            BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ; Origin = source.Origin;
        }

        private Transform(XYZ x, XYZ y, XYZ z, XYZ o) { BasisX = x; BasisY = y; BasisZ = z; Origin = o; }

        public static Transform Identity => new Transform(XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ, XYZ.Zero);

        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
        public XYZ Origin { get; set; }

        public XYZ get_Basis(int index) => index == 0 ? BasisX : index == 1 ? BasisY : BasisZ;

        public bool IsIdentity => IsTranslation && Origin.IsZeroLength();
        public bool IsTranslation => BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        public double Scale => BasisX.GetLength();
        public double Determinant => BasisX.DotProduct(BasisY.CrossProduct(BasisZ));
        public bool HasReflection => Determinant < 0;

        public static Transform CreateTranslation(XYZ vector) => new Transform(XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ, vector);

        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            XYZ u = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            XYZ Rot(XYZ v) => v.Multiply(c).Add(u.CrossProduct(v).Multiply(s)).Add(u.Multiply(u.DotProduct(v) * t));
            var r = new Transform(Rot(XYZ.BasisX), Rot(XYZ.BasisY), Rot(XYZ.BasisZ), XYZ.Zero);
            r.Origin = origin.Subtract(r.OfVector(origin));
            return r;
        }

        public static Transform CreateReflection(Plane plane)
        {
            XYZ n = plane.Normal.Normalize();
            XYZ Ref(XYZ v) => v.Subtract(n.Multiply(2 * v.DotProduct(n)));
            var r = new Transform(Ref(XYZ.BasisX), Ref(XYZ.BasisY), Ref(XYZ.BasisZ), XYZ.Zero);
            r.Origin = plane.Origin.Subtract(r.OfVector(plane.Origin));
            return r;
        }

        public XYZ OfVector(XYZ v) => BasisX.Multiply(v.X).Add(BasisY.Multiply(v.Y)).Add(BasisZ.Multiply(v.Z));
        public XYZ OfPoint(XYZ p) => Origin.Add(OfVector(p));

        public Transform Multiply(Transform right) => new Transform(OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ), OfPoint(right.Origin));
        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);

        public Transform ScaleBasis(double scale) => new Transform(BasisX.Multiply(scale), BasisY.Multiply(scale), BasisZ.Multiply(scale), Origin);

        public Transform Inverse
        {
            get
            {
                // Inverse of the 3x3 part by the adjugate, then the origin.
                XYZ a = BasisX, b = BasisY, c = BasisZ;
                double det = Determinant;
                XYZ r0 = b.CrossProduct(c).Divide(det), r1 = c.CrossProduct(a).Divide(det), r2 = a.CrossProduct(b).Divide(det);
                var inv = new Transform(new XYZ(r0.X, r1.X, r2.X), new XYZ(r0.Y, r1.Y, r2.Y), new XYZ(r0.Z, r1.Z, r2.Z), XYZ.Zero);
                inv.Origin = inv.OfVector(Origin).Negate();
                return inv;
            }
        }

        public bool AlmostEqual(Transform other) => BasisX.IsAlmostEqualTo(other.BasisX) && BasisY.IsAlmostEqualTo(other.BasisY) && BasisZ.IsAlmostEqualTo(other.BasisZ) && Origin.IsAlmostEqualTo(other.Origin);
    }

    public class Plane : Surface
    {
        private Plane(XYZ normal, XYZ origin, XYZ xVec, XYZ yVec) { Normal = normal; Origin = origin; XVec = xVec; YVec = yVec; }
        public XYZ Normal { get; }
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ n = normal.Normalize();
            XYZ x = Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ.CrossProduct(n).Normalize() : n.CrossProduct(XYZ.BasisX).Normalize();
            if (Math.Abs(n.Z) >= 0.9) x = n.CrossProduct(XYZ.BasisX).CrossProduct(n).Normalize();
            return new Plane(n, origin, x, n.CrossProduct(x));
        }

        public static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) => new Plane(basisX.CrossProduct(basisY).Normalize(), origin, basisX.Normalize(), basisY.Normalize());

        public static Plane CreateByThreePoints(XYZ p1, XYZ p2, XYZ p3)
        {
            XYZ x = p2.Subtract(p1).Normalize();
            XYZ n = x.CrossProduct(p3.Subtract(p1)).Normalize();
            return new Plane(n, p1, x, n.CrossProduct(x));
        }

        public override void Project(XYZ point, out UV uv, out double distance)
        {
            XYZ d = point.Subtract(Origin);
            uv = new UV(d.DotProduct(XVec), d.DotProduct(YVec));
            distance = Math.Abs(d.DotProduct(Normal));
        }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
        public bool get_BoundEnabled(int bound, int dim) => Enabled;
    }

    public class BoundingBoxUV
    {
        public BoundingBoxUV() { }
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; } = UV.Zero;
        public UV Max { get; set; } = UV.Zero;
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public Outline(Outline other) : this(other.MinimumPoint, other.MaximumPoint) { }
        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
        public bool IsEmpty => MinimumPoint.X > MaximumPoint.X || MinimumPoint.Y > MaximumPoint.Y || MinimumPoint.Z > MaximumPoint.Z;
        public bool Contains(XYZ p, double tolerance) => p.X >= MinimumPoint.X - tolerance && p.Y >= MinimumPoint.Y - tolerance && p.Z >= MinimumPoint.Z - tolerance && p.X <= MaximumPoint.X + tolerance && p.Y <= MaximumPoint.Y + tolerance && p.Z <= MaximumPoint.Z + tolerance;
        public bool Intersects(Outline other, double tolerance) => !(other.MinimumPoint.X > MaximumPoint.X + tolerance || other.MaximumPoint.X < MinimumPoint.X - tolerance || other.MinimumPoint.Y > MaximumPoint.Y + tolerance || other.MaximumPoint.Y < MinimumPoint.Y - tolerance || other.MinimumPoint.Z > MaximumPoint.Z + tolerance || other.MaximumPoint.Z < MinimumPoint.Z - tolerance);
        public void AddPoint(XYZ p)
        {
            MinimumPoint = new XYZ(Math.Min(MinimumPoint.X, p.X), Math.Min(MinimumPoint.Y, p.Y), Math.Min(MinimumPoint.Z, p.Z));
            MaximumPoint = new XYZ(Math.Max(MaximumPoint.X, p.X), Math.Max(MaximumPoint.Y, p.Y), Math.Max(MaximumPoint.Z, p.Z));
        }
    }

    public enum SetComparisonResult { Disjoint = 4, Overlap = 8, Subset = 16, Superset = 32, Equal = 64 }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; set; }
        public UV UVPoint { get; set; }
        public double Parameter { get; set; }
        public double Distance { get; set; }
    }

    public class IntersectionResultArray : IEnumerable<IntersectionResult>
    {
        private readonly List<IntersectionResult> items = new List<IntersectionResult>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IntersectionResult get_Item(int index) => items[index];
        public void Append(IntersectionResult item) => items.Add(item);
        public IEnumerator<IntersectionResult> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Parametric curve. Parameters run over [start, end]; normalized parameters over [0, 1].</summary>
    public abstract partial class Curve : GeometryObject
    {
        protected double startParameter, endParameter;
        public bool IsBound { get; protected set; } = true;

        public abstract XYZ EvaluateRaw(double parameter);
        public abstract double Length { get; }
        public double ApproximateLength => Length;

        public double GetEndParameter(int index) => index == 0 ? startParameter : endParameter;
        public XYZ GetEndPoint(int index) => EvaluateRaw(GetEndParameter(index));

        public XYZ Evaluate(double parameter, bool normalized) => EvaluateRaw(normalized ? startParameter + parameter * (endParameter - startParameter) : parameter);

        public double ComputeNormalizedParameter(double rawParameter) => (rawParameter - startParameter) / (endParameter - startParameter);
        public double ComputeRawParameter(double normalizedParameter) => startParameter + normalizedParameter * (endParameter - startParameter);

        public virtual IList<XYZ> Tessellate()
        {
            var points = new List<XYZ>();
            int n = this is Line ? 1 : 24;
            for (int i = 0; i <= n; i++) points.Add(Evaluate((double)i / n, true));
            return points;
        }

        public abstract Curve CreateTransformed(Transform transform);

        public abstract Curve CreateReversed();

        /// <summary>Closest point by sampling then refining on the parameter range.</summary>
        /// <summary>The point at the parameter (Origin) and the first, second and third derivatives
        /// (BasisX, BasisY, BasisZ) by central differences over the raw parameter.</summary>
        public Transform ComputeDerivatives(double parameter, bool normalized)
        {
            double t = normalized ? ComputeRawParameter(parameter) : parameter;
            double h = 1e-4 * Math.Max(1.0, Math.Abs(endParameter - startParameter));
            XYZ p0 = EvaluateRaw(t), pm = EvaluateRaw(t - h), pp = EvaluateRaw(t + h), pm2 = EvaluateRaw(t - 2 * h), pp2 = EvaluateRaw(t + 2 * h);
            var derivatives = new Transform(Transform.Identity) { Origin = p0 };
            derivatives.BasisX = pp.Subtract(pm).Divide(2 * h);
            derivatives.BasisY = pp.Subtract(p0.Multiply(2)).Add(pm).Divide(h * h);
            derivatives.BasisZ = pp2.Subtract(pp.Multiply(2)).Add(pm.Multiply(2)).Subtract(pm2).Divide(2 * h * h * h);
            return derivatives;
        }

        public virtual IntersectionResult Project(XYZ point)
        {
            double best = startParameter, bestD = double.MaxValue;
            int n = 200;
            for (int i = 0; i <= n; i++)
            {
                double t = startParameter + (endParameter - startParameter) * i / n;
                double d = EvaluateRaw(t).DistanceTo(point);
                if (d < bestD) { bestD = d; best = t; }
            }
            double step = (endParameter - startParameter) / n;
            for (int k = 0; k < 40; k++)
            {
                step /= 2;
                foreach (double t in new[] { best - step, best + step })
                {
                    if (t < startParameter || t > endParameter) continue;
                    double d = EvaluateRaw(t).DistanceTo(point);
                    if (d < bestD) { bestD = d; best = t; }
                }
            }
            return new IntersectionResult { XYZPoint = EvaluateRaw(best), Parameter = best, Distance = bestD };
        }

        public double Distance(XYZ point) => Project(point).Distance;

        public void MakeBound(double startParameter, double endParameter)
        {
            this.startParameter = startParameter; this.endParameter = endParameter; IsBound = true;
        }

        public void MakeUnbound() { IsBound = false; }

        public Curve Clone() => (Curve)MemberwiseClone();
    }

    public class Line : Curve
    {
        private XYZ origin, direction;
        private Line() { }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double length = endpoint1.DistanceTo(endpoint2);
            if (length < 1e-9) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("Curve length is too small.");
            return new Line { origin = endpoint1, direction = endpoint2.Subtract(endpoint1).Normalize(), startParameter = 0, endParameter = length };
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line { origin = origin, direction = direction.Normalize(), startParameter = -1e6, endParameter = 1e6, IsBound = false };

        public XYZ Origin => origin;
        public XYZ Direction => direction;
        public override double Length => endParameter - startParameter;
        public override XYZ EvaluateRaw(double parameter) => origin.Add(direction.Multiply(parameter));

        public override Curve CreateTransformed(Transform transform)
            => IsBound ? CreateBound(transform.OfPoint(GetEndPoint(0)), transform.OfPoint(GetEndPoint(1))) : CreateUnbound(transform.OfPoint(origin), transform.OfVector(direction));

        public override Curve CreateReversed() => CreateBound(GetEndPoint(1), GetEndPoint(0));

        public override IntersectionResult Project(XYZ point)
        {
            double t = point.Subtract(origin).DotProduct(direction);
            if (IsBound) t = Math.Max(startParameter, Math.Min(endParameter, t));
            XYZ p = EvaluateRaw(t);
            return new IntersectionResult { XYZPoint = p, Parameter = t, Distance = p.DistanceTo(point) };
        }
    }

    public class Arc : Curve
    {
        private Arc() { }

        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
            => new Arc { Center = center, Radius = radius, XDirection = xAxis.Normalize(), YDirection = yAxis.Normalize(), startParameter = startAngle, endParameter = endAngle, IsBound = true };

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) => Create(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);

        /// <summary>Arc from end0 to end1 passing through pointOnArc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0, b = pointOnArc, c = end1;
            XYZ ab = b.Subtract(a), ac = c.Subtract(a);
            XYZ n = ab.CrossProduct(ac);
            if (n.GetLength() < 1e-12) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("The points are collinear.");
            XYZ center = a.Add(n.CrossProduct(ab).Multiply(ac.DotProduct(ac)).Add(ac.CrossProduct(n).Multiply(ab.DotProduct(ab))).Divide(2 * n.DotProduct(n)));
            XYZ x = a.Subtract(center).Normalize();
            XYZ normal = n.Normalize();
            XYZ y = normal.CrossProduct(x);
            double angle = x.AngleOnPlaneTo(c.Subtract(center), normal);
            return Create(center, a.DistanceTo(center), 0, angle, x, y);
        }

        public override double Length => Radius * Math.Abs(endParameter - startParameter);
        public override XYZ EvaluateRaw(double parameter) => Center.Add(XDirection.Multiply(Radius * Math.Cos(parameter))).Add(YDirection.Multiply(Radius * Math.Sin(parameter)));

        public override Curve CreateTransformed(Transform transform)
            => Create(transform.OfPoint(Center), Radius * transform.Scale, startParameter, endParameter, transform.OfVector(XDirection).Normalize(), transform.OfVector(YDirection).Normalize());

        public override Curve CreateReversed() => Create(GetEndPoint(1), GetEndPoint(0), Evaluate(0.5, true));
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();
        public static CurveLoop Create(IList<Curve> curves) { var loop = new CurveLoop(); loop.curves.AddRange(curves); return loop; }
        public static CurveLoop CreateViaTransform(CurveLoop loop, Transform transform) { var r = new CurveLoop(); foreach (var c in loop) r.Append(c.CreateTransformed(transform)); return r; }
        public void Append(Curve curve) => curves.Add(curve);
        public int NumberOfCurves() => curves.Count;
        public bool IsOpen() => curves.Count == 0 || !curves[curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(curves[0].GetEndPoint(0), 1e-6);
        public double GetExactLength() { double s = 0; foreach (var c in curves) s += c.Length; return s; }
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();
    }

    public class CurveArray : IEnumerable
    {
        private readonly List<Curve> curves = new List<Curve>();
        public int Size => curves.Count;
        public bool IsEmpty => curves.Count == 0;
        public void Append(Curve curve) => curves.Add(curve);
        public Curve get_Item(int index) => curves[index];
        public void Clear() => curves.Clear();
        public IEnumerator GetEnumerator() => curves.GetEnumerator();
    }

    public partial class CurveArrArray : IEnumerable
    {
        private readonly List<CurveArray> arrays = new List<CurveArray>();
        public int Size => arrays.Count;
        public void Append(CurveArray array) => arrays.Add(array);
        public CurveArray get_Item(int index) => arrays[index];
        public IEnumerator GetEnumerator() => arrays.GetEnumerator();
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException() { }
        public ArgumentException(string message) : base(message) { }
        public ArgumentException(string message, string paramName) : base(message) { ParamName = paramName; }
        public string ParamName { get; }
    }

    public class ArgumentsInconsistentException : ArgumentException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException() { }
        public InvalidOperationException(string message) : base(message) { }
    }

    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }

    public class InvalidObjectException : InvalidOperationException
    {
        public InvalidObjectException(string message) : base(message) { }
    }
}
