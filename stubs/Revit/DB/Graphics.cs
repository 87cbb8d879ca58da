// Stand-in for the host's API: graphic overrides of elements in a view (colour, fill pattern,
// pattern visibility), fill patterns, MEP system sections, and the ray intersector that finds the
// elements a ray from a point meets in a 3-D view. The intersector meets each element's bounding
// box (the stand-in document has no finer geometry); linked documents are searched through their
// link instances. Called members only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class OverrideGraphicSettings
    {
        public Color SurfaceForegroundPatternColor { get; private set; }
        public ElementId SurfaceForegroundPatternId { get; private set; } = ElementId.InvalidElementId;
        public bool IsSurfaceForegroundPatternVisible { get; private set; } = true;
        public bool IsSurfaceBackgroundPatternVisible { get; private set; } = true;

        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) { SurfaceForegroundPatternColor = color; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId id) { SurfaceForegroundPatternId = id; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternVisible(bool visible) { IsSurfaceForegroundPatternVisible = visible; return this; }
        public OverrideGraphicSettings SetSurfaceBackgroundPatternVisible(bool visible) { IsSurfaceBackgroundPatternVisible = visible; return this; }
        /// <summary>Surface transparency, 0 (opaque) to 100.</summary>
        public int Transparency { get; private set; }
        public OverrideGraphicSettings SetSurfaceTransparency(int transparency) { Transparency = transparency; return this; }
    }

    public partial class FillPattern
    {
        public FillPattern(string name, bool isSolidFill) { Name = name; IsSolidFill = isSolidFill; }
        public string Name { get; }
        public bool IsSolidFill { get; }
    }

    public class FillPatternElement : Element
    {
        private readonly FillPattern pattern;
        public FillPatternElement(Document document, FillPattern pattern) : base(document) { this.pattern = pattern; Name = pattern.Name; }
        public FillPattern GetFillPattern() => pattern;
    }

    public enum FindReferenceTarget { Element = 0, Mesh = 1, Edge = 2, Curve = 3, Face = 4, All = 5 }

    /// <summary>An element a ray meets: its reference (through a link instance for linked elements) and distance.</summary>
    public class ReferenceWithContext
    {
        private readonly Reference reference;
        private readonly Transform transform;
        public ReferenceWithContext(Reference reference, double proximity, Transform transform = null) { this.reference = reference; Proximity = proximity; this.transform = transform ?? Transform.Identity; }
        public double Proximity { get; }
        public Reference GetReference() => reference;
        public Transform GetInstanceTransform() => transform;
    }

    public class ReferenceIntersector
    {
        private readonly ElementFilter filter;
        private readonly View3D view;

        public ReferenceIntersector(View3D view) : this(null, FindReferenceTarget.Element, view) { }
        public ReferenceIntersector(ElementFilter filter, FindReferenceTarget target, View3D view) { this.filter = filter; TargetType = target; this.view = view; }

        public FindReferenceTarget TargetType { get; set; }
        public bool FindReferencesInRevitLinks { get; set; }

        /// <summary>Every element whose box the ray from <paramref name="origin"/> along <paramref name="direction"/> meets, in no set order.</summary>
        public IList<ReferenceWithContext> Find(XYZ origin, XYZ direction)
        {
            var found = new List<ReferenceWithContext>();
            Document document = view.Document;
            foreach (Element element in document.Elements)
            {
                if (element is RevitLinkInstance link && FindReferencesInRevitLinks)
                {
                    Document linked = link.GetLinkDocument();
                    Transform t = link.GetTotalTransform();
                    if (linked == null) continue;
                    Transform inverse = t.Inverse;
                    XYZ o = inverse.OfPoint(origin), d = inverse.OfVector(direction);
                    foreach (Element inner in linked.Elements)
                        if ((filter == null || filter.PassesElement(inner)) && Hit(inner, o, d, out double at))
                            found.Add(new ReferenceWithContext(new Reference(link) { LinkedElementId = inner.Id, GlobalPoint = origin + direction.Normalize() * at }, at, t));
                }
                else if ((filter == null || filter.PassesElement(element)) && Hit(element, origin, direction, out double at))
                    found.Add(new ReferenceWithContext(new Reference(element) { GlobalPoint = origin + direction.Normalize() * at }, at));
            }
            return found;
        }

        public ReferenceWithContext FindNearest(XYZ origin, XYZ direction) => Find(origin, direction).OrderBy(r => r.Proximity).FirstOrDefault();

        /// <summary>Slab test of the ray against the element's box; the distance is to the entry point (0 when starting inside).</summary>
        private static bool Hit(Element element, XYZ origin, XYZ direction, out double distance)
        {
            distance = 0;
            BoundingBoxXYZ box = element is View || element is RevitLinkInstance ? null : element.get_BoundingBox(null);
            if (box == null || box.Min == null || box.Max == null) return false;
            XYZ d = direction.Normalize();
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            double[] o = { origin.X, origin.Y, origin.Z }, v = { d.X, d.Y, d.Z }, lo = { box.Min.X, box.Min.Y, box.Min.Z }, hi = { box.Max.X, box.Max.Y, box.Max.Z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(v[i]) < 1e-12)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                double t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (far < 0 || near > far) return false;
            distance = Math.Max(near, 0);
            return true;
        }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    /// <summary>A section of an MEP system: the elements it holds and the length of each curve in it.</summary>
    public class MEPSection
    {
        private readonly List<ElementId> ids;
        public MEPSection(int number, IEnumerable<ElementId> ids) { Number = number; this.ids = ids.ToList(); }
        public int Number { get; }
        public IList<ElementId> GetElementIds() => ids.ToList();
        public double GetSegmentLength(ElementId id) => SegmentLengths.TryGetValue(id?.Value ?? -1, out double length) ? length
            : ids.Contains(id) ? ((Owner?.Document.GetElement(id))?.Location as LocationCurve)?.Curve.Length ?? 0.0 : 0.0;
        /// <summary>The length of each curve in the section, by element id; a listed curve not given here lies wholly in it.</summary>
        public Dictionary<long, double> SegmentLengths { get; } = new Dictionary<long, double>();
        /// <summary>The system the section was read from.</summary>
        internal MEPSystem Owner { get; set; }
        /// <summary>The flow through the section.</summary>
        public double Flow { get; set; }
    }
}
