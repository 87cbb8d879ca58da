// Stand-in for the host's API (Autodesk.Revit.DB): the members the 2-D view export reads of bars,
// swept family instances and drawn lines. Only the members the parts call.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Curve
    {
        /// <summary>The line style the curve is drawn in (invalid when it has none).</summary>
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
    }

    /// <summary>The sweep of a swept family instance: the curve its profile follows.</summary>
    public class SweptProfile
    {
        private readonly Curve drivingCurve;
        public SweptProfile(Curve drivingCurve) { this.drivingCurve = drivingCurve; }
        public Curve GetDrivingCurve() => drivingCurve;
    }

    public partial class FamilyInstance
    {
        /// <summary>The sweep of a swept instance (null for other instances).</summary>
        public SweptProfile SweptProfile { get; set; }
        public bool HasSweptProfile() => SweptProfile != null;
        public SweptProfile GetSweptProfile() => SweptProfile;
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum RebarLayoutRule { Single = 0, FixedNumber = 1 }

    /// <summary>The shape-driven side of a bar: the curves its shape is driven by (the bar's curves).</summary>
    public class RebarShapeDrivenAccessor
    {
        private readonly Rebar rebar;
        public RebarShapeDrivenAccessor(Rebar rebar) { this.rebar = rebar; }
        public IList<Curve> ComputeDrivingCurves() => rebar.Curves;
    }

    /// <summary>A bar set: a single bar, or NumberOfBarPositions bars each along Curves moved by its position's offset.</summary>
    public partial class Rebar
    {
        public RebarLayoutRule LayoutRule { get; set; } = RebarLayoutRule.Single;
        /// <summary>The offset of each bar of the set from the first (none for a single bar).</summary>
        public IList<XYZ> BarOffsets { get; set; } = new List<XYZ>();
        /// <summary>The positions whose bars are left out of the set.</summary>
        public ISet<int> RemovedPositions { get; } = new HashSet<int>();
        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() => new RebarShapeDrivenAccessor(this);
        public bool DoesBarExistAtPosition(int barPosition) => barPosition >= 0 && barPosition < NumberOfBarPositions && !RemovedPositions.Contains(barPosition);

        public IList<Curve> GetTransformedCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex)
        {
            XYZ offset = barPositionIndex < BarOffsets.Count ? BarOffsets[barPositionIndex] : XYZ.Zero;
            var moved = new List<Curve>();
            foreach (Curve curve in GetCenterlineCurves(adjustForSelfIntersection, suppressHooks, suppressBendRadius, multiplanarOption, barPositionIndex))
                moved.Add(curve.CreateTransformed(Transform.CreateTranslation(offset)));
            return moved;
        }
    }
}
