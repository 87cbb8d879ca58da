// Members part 007's family loader (compiled in 001 as RevitExtensions.FamilyLoaderExtensions)
// calls: host-object outlines, parameter values, links, element search
// by point, name and category, geometry faces and worksets.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;
using Tolerances;
using ElementFilterItem = ModelBases.ElementFilterItem;
using LoadMode = Model.LoadMode;

namespace RevitExtensions
{
    /// <summary>A link instance found by name: the linked document (null when it is not loaded) and the link's transform.</summary>
    public class LinkedModel
    {
        private readonly RevitLinkInstance instance;

        public LinkedModel(RevitLinkInstance instance) { this.instance = instance; }

        public Document Document => instance.GetLinkDocument();

        public Transform GetTotalTransform() => instance.GetTotalTransform();
    }

    public static class DocumentGeometryExtensions
    {
        /// <summary>The host's location line as a segment; empty for hosts without one (or a shorter one).</summary>
        public static List<Curve2> GetCurveSegments(HostObject host, GeometryTolerance tolerance)
        {
            var line = (host.Location as LocationCurve)?.Curve as Line;
            if (line == null || line.Length <= ContextTolerance(tolerance)) return new List<Curve2>();
            return new List<Curve2> { new Geometry.LineSegment { First = ToVector(line.GetEndPoint(0)), Second = ToVector(line.GetEndPoint(1)) } };
        }

        public static string ToSegmentKey(ElementId id) => "segments:" + id.Value;

        public static string ToChainKey(ElementId id) => "chains:" + id.Value;

        /// <summary>
        /// The outline of each host (the lower rectangle of its box), joined over all hosts so that outlines
        /// meeting at a corner form one chain; each host gets the chains that hold its own edges.
        /// </summary>
        public static Dictionary<ElementId, List<CompositeCurve>> GetCurveChains(List<HostObject> hosts, LoadMode mode, GeometryTolerance tolerance)
        {
            var edges = new Dictionary<Curve2, ElementId>();
            foreach (var host in hosts)
            {
                var box = host.get_BoundingBox(null);
                if (box == null) continue;
                var corners = new[] { new XYZ(box.Min.X, box.Min.Y, box.Min.Z), new XYZ(box.Max.X, box.Min.Y, box.Min.Z), new XYZ(box.Max.X, box.Max.Y, box.Min.Z), new XYZ(box.Min.X, box.Max.Y, box.Min.Z) };
                for (int i = 0; i < 4; i++)
                    edges[new Geometry.LineSegment { First = ToVector(corners[i]), Second = ToVector(corners[(i + 1) % 4]) }] = host.Id;
            }
            var chains = App.Geometry.GeometryExtensions.MergeCloseChains(edges.Keys.ToList(), ContextTolerance(tolerance));
            return hosts.ToDictionary(host => host.Id, host => chains.Where(chain => chain.Curves.Any(curve => edges.TryGetValue(curve, out var owner) && owner == host.Id)).ToList());
        }

        /// <summary>The parameter's value as it is stored: a number, text or element id.</summary>
        public static object GetValue(Parameter parameter)
        {
            switch (parameter.StorageType)
            {
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.Integer: return parameter.AsInteger();
                case StorageType.String: return parameter.AsString();
                case StorageType.ElementId: return parameter.AsElementId();
            }
            return null;
        }

        /// <summary>The link instance whose name or linked document's title is the given name.</summary>
        public static LinkedModel FindLinkInstance(Document document, string linkName)
        {
            var link = new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>()
                .FirstOrDefault(instance => instance.Name == linkName || instance.GetLinkDocument()?.Title == linkName);
            return link == null ? null : new LinkedModel(link);
        }

        /// <summary>The element of those categories whose box holds the point (within the tolerance); the smallest such box wins.</summary>
        public static Element FindElementAtPoint(XYZ point, Document document, IEnumerable<BuiltInCategory> categories, GeometryTolerance tolerance)
        {
            var ids = categories.Select(category => new ElementId(category)).ToList();
            return new FilteredElementCollector(document).WhereElementIsNotElementType().WherePasses(new ElementMulticategoryFilter(ids))
                .Select(element => (element, box: element.get_BoundingBox(null)))
                .Where(found => found.box != null && new Outline(found.box.Min, found.box.Max).Contains(point, ContextTolerance(tolerance)))
                .OrderBy(found => (found.box.Max.X - found.box.Min.X) * (found.box.Max.Y - found.box.Min.Y) * (found.box.Max.Z - found.box.Min.Z))
                .Select(found => found.element).FirstOrDefault();
        }

        /// <summary>The faces of the element's solids, those inside instances included.</summary>
        public static List<Face> GetFaces(Element element, Autodesk.Revit.DB.Options options, GeometryTolerance tolerance)
        {
            var faces = new List<Face>();
            CollectFaces(element.get_Geometry(options), faces);
            return faces;
        }

        private static void CollectFaces(GeometryElement geometry, List<Face> faces)
        {
            if (geometry == null) return;
            foreach (var item in geometry)
            {
                if (item is Solid solid) faces.AddRange(solid.Faces.Cast<Face>());
                else if (item is GeometryInstance instance) CollectFaces(instance.GetInstanceGeometry(), faces);
            }
        }

        public static IEnumerable<WorksetId> GetOpenWorksetIds(Document document) =>
            new FilteredWorksetCollector(document).OfKind(WorksetKind.UserWorkset).Where(workset => workset.IsOpen).Select(workset => workset.Id);

        /// <summary>The worksets the host owns (family, standard and view worksets): their elements are always available.</summary>
        public static IEnumerable<WorksetId> GetSystemWorksetIds(Document document) =>
            new FilteredWorksetCollector(document).Where(workset => workset.Kind != WorksetKind.UserWorkset).Select(workset => workset.Id);

        public static IEnumerable<WorksetId> GetAllWorksetIds(Document document) => new FilteredWorksetCollector(document).Select(workset => workset.Id);

        /// <summary>The elements with that name whose category has that name (any category when none), among the given ids when some are given.</summary>
        public static List<ElementId> FindElementIds(Document document, string name, string category, ICollection<ElementId> within)
        {
            var collector = within == null ? new FilteredElementCollector(document) : new FilteredElementCollector(document, within);
            return collector.Where(element => element.Name == name && (category == null || element.Category?.Name == category)).Select(element => element.Id).ToList();
        }

        /// <summary>The id of the host element a record stands for: the element id it holds, else none.</summary>
        public static ElementId GetElementId(ElementFilterItem item) => Bindings.Relations.FindRelated<ElementId>(item, null);

        private static double ContextTolerance(GeometryTolerance tolerance) => Context.ContextDefaults.OrDefault(tolerance).Tolerance;

        private static Vector3D ToVector(XYZ point) => new Vector3D { X = point.X, Y = point.Y, Z = point.Z };
    }
}
