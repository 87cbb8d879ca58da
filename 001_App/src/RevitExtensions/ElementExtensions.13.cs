using System;
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Diagnostics;
using Geometry;
using LineSegment = Geometry.LineSegment;
using Mapping;
using Model;
using Options;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        private const BuiltInParameter StartExtensionParameter = (BuiltInParameter)(-1152357);
        private const BuiltInParameter EndExtensionParameter = (BuiltInParameter)(-1152358);

        public static List<Face> GetHostReferenceFaces(this HostObject host, ConfigRoot config)
        {
            // The dynamic cast picks the GetReferenceFaces overload at run time from the host's
            // actual type, so walls, floors, roofs and ceilings reach their own versions and any
            // other host falls through to the HostObject overload, which logs and returns an empty
            // list.
            return GetReferenceFaces((dynamic)host, config);
        }

        public static List<Face> GetReferenceFaces(this Wall wall, ConfigRoot config)
        {
            var cutter = new HalfSpaceCutter();
            // Only straight walls are handled; a curved location line leaves locationLine null,
            // and null is returned rather than an empty list.
            Line locationLine = (wall?.Location as LocationCurve)?.Curve as Line;
            if (locationLine == null)
            {
                Logger.LogError(StringTable.NonLinearWallMessage());
                return null;
            }

            // The wall direction crossed with Z gives the horizontal normal of the vertical plane
            // through the location line, which is where the wall is cut.
            XYZ normal = locationLine.Direction.CrossProduct(XYZ.BasisZ);
            cutter.CutPlane = Plane.CreateByNormalAndOrigin(normal, locationLine.Origin);
            List<Solid> solids = GetSolids(wall, new Autodesk.Revit.DB.Options(), null);
            List<Solid> cutSolids = solids.Select(cutter.CutWithPlane).Where(DelegateCache.SharedInstance.IsSolidPresent).ToList();
            var faces = new List<Face>();
            foreach (Solid solid in cutSolids)
            {
                foreach (Face face in solid.Faces)
                {
                    var planarFace = face as PlanarFace;
                    if (planarFace == null)
                    {
                        continue;
                    }

                    // Keeps only faces whose normal lies within config.Scale of the cut normal, in
                    // terms of 1 - |cos|, either facing way.
                    if (1d - Math.Abs(planarFace.FaceNormal.DotProduct(normal)) > config.Scale)
                    {
                        continue;
                    }

                    // Keeps only faces whose origin lies within config.Ratio of the cut plane,
                    // measured along the normal; with a unit direction the normal is horizontal
                    // and unit length, so this is a true distance.
                    if (Math.Abs(normal.DotProduct(planarFace.Origin - cutter.CutPlane.Origin)) > config.Ratio)
                    {
                        continue;
                    }

                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        public static List<Face> GetReferenceFaces(this Floor floor, ConfigRoot config)
        {
            var faces = new List<Face>();
            foreach (Reference reference in HostObjectUtils.GetTopFaces(floor))
            {
                var planarFace = floor.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (planarFace != null)
                {
                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        public static List<Face> GetReferenceFaces(this RoofBase roof, ConfigRoot config)
        {
            var faces = new List<Face>();
            foreach (Reference reference in HostObjectUtils.GetTopFaces(roof))
            {
                var planarFace = roof.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (planarFace != null)
                {
                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        public static List<Face> GetReferenceFaces(this Ceiling ceiling, ConfigRoot config)
        {
            var faces = new List<Face>();
            foreach (Reference reference in HostObjectUtils.GetBottomFaces(ceiling))
            {
                var planarFace = ceiling.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (planarFace != null)
                {
                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        private static List<Face> GetReferenceFaces(this HostObject host, ConfigRoot config)
        {
            Logger.LogError(StringTable.UnsupportedHostMessagePrefix() + host.GetType().Name + StringTable.UnsupportedHostMessageSuffix());
            return new List<Face>();
        }

    }
}
