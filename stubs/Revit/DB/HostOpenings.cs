// Stand-in for the host's API: the openings a host's inserts cut into its regenerated geometry,
// and the solid booleans on axis-aligned boxes the opening profiles (001 ElementExtensions
// FindHostedPart) read them with. Plain in-memory behaviour: a host's box solids minus the
// bounding boxes of the family instances it hosts, recomputed on each read, so deleting an
// insert (and rolling the deletion back) fills (and opens) the host again. Other solids stay as set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class HostObject
    {
        /// <summary>The geometry the builder set, its box solids cut by the boxes of the instances this host holds.</summary>
        public override GeometryElement get_Geometry(Options options)
        {
            GeometryElement geometry = base.get_Geometry(options);
            if (geometry == null || Document == null) return geometry;
            var cuts = Document.Elements.OfType<FamilyInstance>().Where(f => f.Host == this).Select(f => f.get_BoundingBox(null)).Where(b => b?.Min != null && b.Max != null).ToList();
            if (cuts.Count == 0) return geometry;
            var items = new List<GeometryObject>();
            foreach (GeometryObject item in geometry)
            {
                if (!(item is Solid solid) || !HostOpenings.IsBox(solid)) { items.Add(item); continue; }
                var pieces = new List<Solid> { solid };
                foreach (BoundingBoxXYZ cut in cuts)
                    pieces = pieces.SelectMany(piece => HostOpenings.Subtract(piece, cut.Min, cut.Max)).ToList();
                foreach (Solid piece in pieces) { piece.Owner = solid.Owner; items.Add(piece); }
            }
            return new GeometryElement(items);
        }
    }

    internal static class HostOpenings
    {
        /// <summary>A solid of six faces filling its bounding box.</summary>
        internal static bool IsBox(Solid solid)
        {
            if (solid == null || solid.Faces.Size != 6) return false;
            BoundingBoxXYZ box = solid.GetBoundingBox();
            double volume = (box.Max.X - box.Min.X) * (box.Max.Y - box.Min.Y) * (box.Max.Z - box.Min.Z);
            return volume > 0 && Math.Abs(solid.Volume - volume) <= 1e-9 * Math.Max(1, volume);
        }

        /// <summary>
        /// A box minus a box: the box itself when they do not overlap, else the slabs of it outside
        /// the other (along X, then Y, then Z), none when it is covered.
        /// </summary>
        internal static List<Solid> Subtract(Solid solid, XYZ min, XYZ max)
        {
            BoundingBoxXYZ a = solid.GetBoundingBox();
            XYZ lo = new XYZ(Math.Max(a.Min.X, min.X), Math.Max(a.Min.Y, min.Y), Math.Max(a.Min.Z, min.Z));
            XYZ hi = new XYZ(Math.Min(a.Max.X, max.X), Math.Min(a.Max.Y, max.Y), Math.Min(a.Max.Z, max.Z));
            if (lo.X >= hi.X - 1e-9 || lo.Y >= hi.Y - 1e-9 || lo.Z >= hi.Z - 1e-9) return new List<Solid> { solid };
            var pieces = new List<Solid>
            {
                BooleanOperationsUtils.Box(a.Min, new XYZ(lo.X, a.Max.Y, a.Max.Z)),
                BooleanOperationsUtils.Box(new XYZ(hi.X, a.Min.Y, a.Min.Z), a.Max),
                BooleanOperationsUtils.Box(new XYZ(lo.X, a.Min.Y, a.Min.Z), new XYZ(hi.X, lo.Y, a.Max.Z)),
                BooleanOperationsUtils.Box(new XYZ(lo.X, hi.Y, a.Min.Z), new XYZ(hi.X, a.Max.Y, a.Max.Z)),
                BooleanOperationsUtils.Box(new XYZ(lo.X, lo.Y, a.Min.Z), new XYZ(hi.X, hi.Y, lo.Z)),
                BooleanOperationsUtils.Box(new XYZ(lo.X, lo.Y, hi.Z), new XYZ(hi.X, hi.Y, a.Max.Z)),
            };
            return pieces.Where(piece => piece != null && piece.Volume > 1e-12).ToList();
        }

        /// <summary>The difference of two boxes: null when nothing is left, one solid of all remaining slabs' faces otherwise.</summary>
        internal static bool TryDifference(Solid solid0, Solid solid1, out Solid difference)
        {
            difference = null;
            if (!IsBox(solid0) || !IsBox(solid1)) return false;
            BoundingBoxXYZ b = solid1.GetBoundingBox();
            List<Solid> pieces = Subtract(solid0, b.Min, b.Max);
            if (pieces.Count == 1) difference = pieces[0];
            else if (pieces.Count > 1) difference = new Solid(pieces.SelectMany(piece => piece.Faces.Cast<PlanarFace>()));
            return true;
        }

        /// <summary>The solid's faces grouped into volumes: faces that share a corner belong to one volume.</summary>
        internal static IList<Solid> SplitVolumes(Solid solid)
        {
            var groups = new List<List<PlanarFace>>();
            foreach (PlanarFace face in solid.Faces.Cast<PlanarFace>())
            {
                var touching = groups.Where(g => g.Any(other => other.Corners.Any(p => face.Corners.Any(q => q.IsAlmostEqualTo(p))))).ToList();
                var merged = new List<PlanarFace> { face };
                foreach (var group in touching) { merged.AddRange(group); groups.Remove(group); }
                groups.Add(merged);
            }
            return groups.Count <= 1 ? new List<Solid> { solid } : groups.Select(g => (Solid)new Solid(g) { Owner = solid.Owner }).ToList();
        }
    }
}
