// The members of ElementExtensions that the MEP and space commands (001 App/ReferenceLevels, part
// 005's FireProtection) call, with what they and ElementExtensions.Predicates.cs need.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Diagnostics;
using Resources;
using Shared.Codes;
using ConfigRoot = Options.ConfigRoot;

namespace RevitExtensions
{
    using Options = Autodesk.Revit.DB.Options;

    public static partial class ElementExtensions
    {
        #region Четкие соединения
        /// <summary>
        /// Returns the ids from this element to bb in order, including both ends, or null if either
        /// is null, they share no connector domain, or no path exists.
        /// </summary>
        public static List<ElementId> FindConnectionPath(this Element ba, Element bb)
        {
            if (ba == null || bb == null) return null;
            // The shared domains go into a static field that GetConnectedElements reads, so this
            // must be assigned before SearchPath starts. It is shared by every call.
            domains = ba.GetSharedDomains(bb);
            if (domains == null || !domains.Any()) return null;
            return ba.SearchPath(bb, new List<ElementId>());
        }
        /// <summary>
        /// Depth-first search that tries the neighbours closest to bb first. bc is the path so far
        /// and also the visited set, which stops it walking back over elements already on the path.
        /// </summary>
        static List<ElementId> SearchPath(this Element ba, Element bb, List<ElementId> bc)
        {
            // Ids are compared as integers because two Element objects for the same element need
            // not be the same reference.
            if (ba.Id.GetIntegerId() == bb.Id.GetIntegerId()) return bc;
            // Only the first call sees an empty path, so the start element is added once.
            if (!bc.Any()) bc.Add(ba.Id);
            List<Element> be = ba.GetConnectedElements();
            List<Element> bf = be.Where(bg => !bc.Contains(bg.Id)).OrderBy(bh => bh.GetDistanceTo(bb)).ToList();
            if (bf.Count == 0)
            {
                return null;
            }
            else if (bf.Count == 1)
            {
                // With a single way forward the path list is extended in place. With several, each
                // branch gets its own copy, so a branch that fails leaves nothing behind in its
                // siblings' paths.
                bc.Add(bf[0].Id);
                List<ElementId> br = bf[0].SearchPath(bb, bc);
                if (br != null) return br;
            }
            else foreach (Element bu in bf)
                {
                    List<ElementId> bv = bc.ToList();
                    bv.Add(bu.Id);
                    List<ElementId> bw = bu.SearchPath(bb, bv);
                    if (bw != null) return bw;
                }
            return null;
        }
        /// <summary>
        /// Keeps only adjacent elements that can connect and have at least one connector in a
        /// domain shared by both end elements of the search.
        /// </summary>
        static List<Element> GetConnectedElements(this Element ba)
        {
            List<Element> bb = ba.GetAdjacentElements();
            bb = bb.Where(bc => bc.IsConnectable()).ToList();
            List<Element> bf = new List<Element>();
            foreach (Element be in bb)
            {
                List<Domain> bg = be.GetConnectors().Select(bh => bh.Domain).ToList();
                if (domains.Intersect(bg).Any()) bf.Add(be);
            }
            return bf;
        }
        static List<Domain> GetSharedDomains(this Element ba, Element bb)
        {
            // If either element has no connectors the result is null, which FindConnectionPath
            // treats the same as having no shared domain.
            List<Domain> bej = ba.GetConnectors()?.Select(bk => bk.Domain).ToList();
            List<Domain> bej1 = bb.GetConnectors()?.Select(bk => bk.Domain).ToList();
            if (bej == null || bej1 == null) return null;
            return bej.Intersect(bej1).ToList();
        }
        #endregion

		private static List<Domain> domains = null;

        public static bool IntersectsElement(this Element ba, Element bb)
        {
            if (ba == null || bb == null) { return false; }
            Transform ah = GetLinkTransform(ba.Document) ?? Transform.Identity;
            Transform bc = GetLinkTransform(bb.Document) ?? Transform.Identity;
            // When both documents share the same placement, the native element filter can compare
            // them directly; otherwise the second element's solids are moved into the first
            // element's coordinates.
            if ((ah.IsIdentity && bc.IsIdentity) || ah.AlmostEqual(bc))
            {
                ElementIntersectsElementFilter fil = new ElementIntersectsElementFilter(bb);
                return fil.PassesFilter(ba);
            }
            // Maps from the first element's link space into the second's placement frame by
            // undoing the first transform and then applying the second.
            Transform bd = bc.Multiply(ah.Inverse);
            return ba.IntersectsTransformed(bb, bd);
        }

        static Boolean IntersectsTransformed(this Element ba, Element bb, Transform bc)
        {
            List<Solid> bd = GetSolids(bb, new Options(), null);
            foreach (Solid bf in bd)
            {
                Solid mySolid = SolidUtils.CreateTransformed(bf, bc);
                ElementIntersectsSolidFilter fil = new ElementIntersectsSolidFilter(mySolid);
                if (fil.PassesFilter(ba)) return true;
            }
            return false;
        }

        public static BoundingBoxXYZ TransformBoundingBox(this BoundingBoxXYZ box, Transform transform)
        {
            if (box == null) return null;

            // A new box is built so that the caller's box is never modified. Its own Transform is
            // applied first, which brings Min and Max into model coordinates.
            BoundingBoxXYZ ret = new BoundingBoxXYZ { Min = box.Min, Max = box.Max };

            Transform t = box.Transform ?? Transform.Identity;
            if (!t.IsIdentity)
            {
                ret.Min = t.OfPoint(ret.Min);
                ret.Max = t.OfPoint(ret.Max);
            }

            // When there is no extra transform, the result is just the box in model coordinates.
            if (transform == null || transform.IsIdentity)
                return ret;

            double minX = ret.Min.X;
            double minY = ret.Min.Y;
            double minZ = ret.Min.Z;

            double maxX = ret.Max.X;
            double maxY = ret.Max.Y;
            double maxZ = ret.Max.Z;

            // All eight corners are mapped, because a rotation can move any corner to become the
            // new extreme. For example, a 45 degree turn of a unit square widens X to about 1.414.
            XYZ pt0 = new XYZ(minX, minY, minZ);
            XYZ pt1 = new XYZ(minX, maxY, minZ);
            XYZ pt2 = new XYZ(minX, minY, maxZ);
            XYZ pt3 = new XYZ(minX, maxY, maxZ);
            XYZ pt4 = new XYZ(maxX, minY, minZ);
            XYZ pt5 = new XYZ(maxX, maxY, minZ);
            XYZ pt6 = new XYZ(maxX, minY, maxZ);
            XYZ pt7 = new XYZ(maxX, maxY, maxZ);

            List<XYZ> points = new List<XYZ>
            {
                pt0, pt1, pt2, pt3, pt4, pt5, pt6, pt7
            };
            List<XYZ> transformedPoints = points.Select(x => transform.OfPoint(x)).ToList();

            double minProjX = transformedPoints.OrderBy(x => x.X).First().X;
            double minProjY = transformedPoints.OrderBy(x => x.Y).First().Y;
            double minProjZ = transformedPoints.OrderBy(x => x.Z).First().Z;
            double maxProjX = transformedPoints.OrderByDescending(x => x.X).First().X;
            double maxProjY = transformedPoints.OrderByDescending(x => x.Y).First().Y;
            double maxProjZ = transformedPoints.OrderByDescending(x => x.Z).First().Z;
            ret.Min = new XYZ(minProjX, minProjY, minProjZ);
            ret.Max = new XYZ(maxProjX, maxProjY, maxProjZ);
            return ret;
        }

        public static Transform GetLinkTransform(this Document document)
        {
            return FindLinkInstanceOfActiveDocument(document)?.GetTotalTransform();
        }

        public static InsulationLiningBase GetInsulationLining(this Element element)
        {
            if (element == null)
            {
                Logger.Error(StringTable.InsulationLookupFailedText());

                return null;
            }

            Document doc = element.Document;
            // Exactly one insulation or lining is expected; when several are found, an error is
            // logged and null is returned, just as for a null element.
            ICollection<ElementId> insulationIds = InsulationLiningBase.GetInsulationIds(doc, element.Id);
            if (insulationIds.Count == 0)
            {
                return null;
            }
            if (insulationIds.Count == 1)
            {
                ElementId id = insulationIds.ToList()[0];
                return doc.GetElement(id) as InsulationLiningBase;
            }
            Logger.Error(StringTable.InsulationLookupFailedText());
            return null;
        }

        public static List<Curve> IntersectCurveWithSolid(this Curve curve, Solid solid)
        {
            if (curve == null || solid == null)
            {
                return null;
            }

            List<Curve> new_

                = new List<Curve>();


            // Returns null only for null inputs. When there is no intersection result, an empty
            // list is returned.
            SolidCurveIntersection vv =
                solid.IntersectWithCurve(curve, new SolidCurveIntersectionOptions());

            if (vv == null)
            {
                return new_;
            }

            foreach (Curve value in vv)
            {
                new_.Add(value);
            }

            return new_;
        }

        /// <summary>
        /// The material of the largest-area face across all solids is used as the element's main
        /// material. On equal areas the first face found is kept. Null instance or no geometry
        /// gives null.
        /// </summary>
        public static Material GetLargestFaceMaterial(this FamilyInstance familyInstance)
        {
            var geoObjs = familyInstance != null ? GetSolids(familyInstance, new Autodesk.Revit.DB.Options(), null) : null;
            if (geoObjs == null)
                return null;
            Face madeOfFace = null;
            foreach (var geoObj in geoObjs)
            {
                foreach (Face face in geoObj.Faces)
                {
                    if (madeOfFace == null || madeOfFace.Area < face.Area)
                        madeOfFace = face;
                }
            }
            return madeOfFace != null ? familyInstance.Document.GetElement(madeOfFace.MaterialElementId) as Material : null;
        }

		public static ConnectorProfileType GetConnectorProfileType(this MEPCurve curve, ConfigRoot config = null)
		{
			if(curve == null)
			{
				Logger.Error("MEP curve is null.");
				return (ConnectorProfileType)(-1);
			}
			return (curve.Document.GetElement(curve.GetTypeId()) as MEPCurveType).Shape;
		}

        /// <summary>
        /// 取得簽出狀態。
        /// </summary>
        /// <param name="ele">構件</param>
        /// <returns>簽出狀態。</returns>
        public static CheckoutStatus? GetCheckoutStatus(this Element ele)
        {
            if (ele == null)
            {
                Logger.Warning(PluginText.EleNullCheckStatus);
                return default;
            }
            return WorksharingUtils.GetCheckoutStatus(ele.Document, ele.Id);
        }

        /// <summary>
        /// 取得簽出狀態與擁有者。
        /// </summary>
        /// <param name="ele">構件</param>
        /// <param name="info">擁有者名稱，無擁有者時為可編輯。</param>
        /// <returns>簽出狀態。</returns>
        public static CheckoutStatus? GetCheckoutStatusWithOwner(this Element ele, out string info)
        {
            if (ele == null)
            {
                Logger.Warning(PluginText.EleNullCheckStatus);
                info = null;
                return default;
            }
            var status = WorksharingUtils.GetCheckoutStatus(ele.Document, ele.Id, out var owner);
            // An empty owner means nobody holds the element, and the text "可編輯" is reported
            // instead.
            info = string.IsNullOrEmpty(owner) ? "可編輯" : owner;
            return status;
        }

        public static Type GetMappedType(this ElementType elementType)
        {
            var tt = elementType.GetType();

            if (ElementTypeMap.ContainsKey(tt))
                return ElementTypeMap[tt];

            return null;
        }

        public static List<XYZ> IntersectCurves(this Curve curve, Curve otherCurve)
        {
            if (curve == null || otherCurve == null)
            {
                return null;
            }

            List<XYZ> xyzPointList = new List<XYZ>();
            IntersectionResultArray results;
            // The set-comparison result is ignored; only the returned intersection points are
            // used, and an empty list is returned when there are none.
            curve.Intersect(otherCurve, out results);
            if (results == null)
            {
                return xyzPointList;
            }

            foreach (IntersectionResult item in results)
            {
                XYZ e = item.XYZPoint;
                xyzPointList.Add(e);
            }

            return xyzPointList;
        }

        /// <summary>
        /// Maps each element type class to the class of its instances. The keys are exact types, so
        /// a subclass of a listed type is not found by a plain lookup.
        /// </summary>
        private static Dictionary<Type, Type> ElementTypeMap = new Dictionary<Type, Type>()
        {
            { typeof(WallType), typeof(Wall) },
            { typeof(FloorType), typeof(Floor) },
            { typeof(RoofType), typeof(RoofBase) },
            { typeof(CeilingType), typeof(Ceiling) },
            { typeof(CurtainSystemType), typeof(CurtainSystem) },
            { typeof(PanelType), typeof(Panel) },
            { typeof(MullionType), typeof(Mullion) },
            { typeof(DuctType), typeof(Duct) },
            { typeof(FlexDuctType), typeof(FlexDuct) },
            { typeof(DuctInsulationType), typeof(DuctInsulation) },
            { typeof(PipeType), typeof(Pipe) },
            { typeof(FlexPipeType), typeof(FlexPipe) },
            { typeof(PipeInsulationType), typeof(PipeInsulation) },
            { typeof(ConduitType), typeof(Conduit) },
            { typeof(CableTrayType), typeof(CableTray) },
            { typeof(GroupType), typeof(Group) }
        };

        private static BuiltInCategory[] DefaultCategories =
        {
            (BuiltInCategory)(-2009645),
            (BuiltInCategory)(-2009648),
            (BuiltInCategory)(-2009647),
            (BuiltInCategory)(-2009646),
            (BuiltInCategory)(-2000984),
            (BuiltInCategory)(-2000983),
            (BuiltInCategory)(-2001333),
            (BuiltInCategory)(-2009630),
            (BuiltInCategory)(-2009633),
            (BuiltInCategory)(-2009636),
            (BuiltInCategory)(-2001332),
            (BuiltInCategory)(-2001344),
            (BuiltInCategory)(-2009639),
            (BuiltInCategory)(-2000546),
            (BuiltInCategory)(-2001353),
            (BuiltInCategory)(-2009643),
            (BuiltInCategory)(-2001331),
            (BuiltInCategory)(-2009641),
            (BuiltInCategory)(-2009657),
            (BuiltInCategory)(-2009644),
            (BuiltInCategory)(-2009640),
            (BuiltInCategory)(-2009642),
            (BuiltInCategory)(-2000545),
        };

		public static CodeA GetSpatialStatus(this SpatialElement element)
		{
			if(element == null) return CodeA.Code5;
			if(element.Area == 0)
			{
				if(element.Location == null)
				{
					return CodeA.Code1;
				}
				else if(element.GetBoundarySegments(new SpatialElementBoundaryOptions()).Count > 0)
				{
					return CodeA.Code3;
				}
				else
				{
					return CodeA.Code2;
				}
			}
			else
			{
				if(AreaVolumeSettings.GetAreaVolumeSettings(element.Document).ComputeVolumes)
				{
					Room room = element as Room;
					if((room != null && room.Volume == 0) || (element is Space space && space.Volume == 0))
					{
						return CodeA.Code4;
					}
				}
				return CodeA.Code0;
			}
		}
    }
}
