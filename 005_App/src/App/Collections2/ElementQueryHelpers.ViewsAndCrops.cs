/*
 * Builds the view descriptions used for export and answers lookup questions about elements, types
 * and settings. CreateViewRecord is the main path: it fills a Projects.ViewContext from a Revit
 * view and then calls ComputeViewBounds, the Build* helpers, FinalizeLayout and LoadCalloutViews
 * on it. Those steps must run in that order, because later steps read fields that earlier ones
 * set. The smaller helpers map settings items to element ids, and IsElementFlagged caches its
 * answer per type id in FlagCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CurveGeometry;
using CurveIntersections;
using RevitExtensions;

namespace App.Collections2
{
    public static partial class ElementQueryHelpers
    {
        /// <summary>
        /// Stores the display name of the most common type among elements, keyed by the category
        /// whose numeric value equals viewId. For example, with type ids A, B, A, group A has count
        /// 2 and wins. Ties keep the group that appears first, because OrderByDescending is stable.
        /// </summary>
        public static void AssignCategoryTypeName(this Dictionary<Autodesk.Revit.DB.BuiltInCategory, string> _, Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.ElementId viewId, List<Autodesk.Revit.DB.Element> elements)
        {
            // An empty list writes nothing, so an existing entry for the category is left
            // unchanged.
            if (!elements.Any())
                return;

            var typeId = elements.Any()
                ? elements
                    .GroupBy(r => r.GetTypeId())
                    .OrderByDescending(r => r.Count())
                    .First()
                    .ToList()
                    .First()
                    .GetTypeId()
                : document.GetDefaultFamilyTypeId(viewId);

            var cat = (Autodesk.Revit.DB.BuiltInCategory)viewId.ToLongId();
            var type = document.GetElement(typeId);
            _[cat] = type.GetTypeDisplayName();
        }

        /// <summary>
        /// Returns true when every settings item is active by CurveExtensions.IsActive. An empty
        /// item list also returns true, because that is how All behaves.
        /// </summary>
        public static bool AllSplitsMatch(this x49477a8d420d3da1.SplitOptions _)
        {
            var l = _.Settings.Values.Items;
            return l.All(r => CurveExtensions.IsActive(r));
        }

        /// <summary>
        /// Unlike AllSplitsMatch, an empty item set returns false here, because Any needs at least
        /// one active item.
        /// </summary>
        public static bool HasMatchingItem(this Contracts.ValueSet _)
        {
            return _.Items.Any(r => CurveExtensions.IsActive(r));
        }

        /// <summary>
        /// Returns false when the id resolves to no element or to an element that is not a room tag
        /// type.
        /// </summary>
        public static bool IsRoomTagType(this Autodesk.Revit.DB.Document _, Autodesk.Revit.DB.ElementId elementId)
        {
            var tagType = _.GetElement(elementId);
            return tagType is not null && tagType is Autodesk.Revit.DB.Architecture.RoomTagType;
        }

        public static bool IsSpaceTagType(this Autodesk.Revit.DB.Document _, Autodesk.Revit.DB.ElementId elementId)
        {
            var tagType = _.GetElement(elementId);
            return tagType is not null && tagType is Autodesk.Revit.DB.Mechanical.SpaceTagType;
        }

        /// <summary>
        /// Returns true only when the family's FAMILY_SHARED parameter holds the integer 1. The
        /// value is compared through its string form.
        /// </summary>
        public static bool IsSymbolFlagged(this Autodesk.Revit.DB.FamilySymbol _)
        {
            return
                _.Family.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.FAMILY_SHARED).AsInteger().ToString() ==
                1.ToString();
        }

        /// <summary>
        /// Ignored display modes return false before the cache is read. The cache is keyed by type
        /// id alone, so one cached answer serves every mode that is not ignored.
        /// </summary>
        public static bool IsElementFlagged(this Autodesk.Revit.DB.Element _, Materials.DisplayMode type = Materials.DisplayMode.Standard)
        {
            if (CurveExtensions.IsIgnored(type)) return false;
            var typeId = _.GetTypeId();
            if (FlagCache.TryGetValue(typeId, out bool v))
            {
                return v;
            }

            // A type that is not a FamilySymbol becomes null here and counts as not flagged.
            v = (_.Document.GetElement(_.GetTypeId()) as Autodesk.Revit.DB.FamilySymbol)
                ?.IsSymbolFlagged() ?? false;
            // Non-family types store false, so a repeat call for that type id also skips the
            // document lookup.
            FlagCache[typeId] = v;
            return v;
        }

        /// <summary>
        /// Returns the first item whose Kind equals type. When no item matches, FirstOrDefault
        /// gives the default value.
        /// </summary>
        public static Materials.IdValuePair FindByKind(this Contracts.ValueSet _, Materials.DisplayMode type)
        {
            return _.Items.FirstOrDefault(r => r.Kind == type);
        }

        /// <summary>
        /// Picks the settings entry whose display mode matches the fragment's subtype and
        /// direction, then converts that entry's value to an element id. If the fragment matches
        /// none of the cases below, the Standard entry is kept.
        /// </summary>
        public static Autodesk.Revit.DB.ElementId GetRelatedTypeId(this Materials.Fragment _)
        {
            var density = _.Layer.CurveSettings;

            // Standard is the fallback. The null-conditional lets a missing Standard entry leave
            // tag null, which then makes the method return null.
            var tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Standard)?.Value;

            if (_ is Materials.Intersection _bt)
            {
                if (_bt.Bearing == Materials.Bearing.Start)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Start).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.Left)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Left).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.Right)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Right).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.Up)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Up).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.Down)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Down).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.Straight)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Standard).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.SideA || _bt.Bearing == Materials.Bearing.SideB)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Side).Value;
                }
                else if (_bt.Bearing == Materials.Bearing.EndA || _bt.Bearing == Materials.Bearing.EndB)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.End).Value;
                }
            }
            else if (_ is Materials.Candidate _mt)
            {
                // A Candidate whose mode is not Start, Middle or End keeps the Standard value.
                if (_mt.Mode == Materials.SearchMode.Start)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Start).Value;
                }
                else if (_mt.Mode == Materials.SearchMode.Middle)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Middle).Value;
                }
                else if (_mt.Mode == Materials.SearchMode.End)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.End).Value;
                }
            }
            else if (_ is Materials.IntersectionResult2 _ct)
            {
                if (_ct.Maneuver == Materials.Maneuver.Start)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Start).Value;
                }
                else if (_ct.Maneuver == Materials.Maneuver.End)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.End).Value;
                }
                else if (_ct.Maneuver == Materials.Maneuver.Straight)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Standard).Value;
                }
                else if (_ct.Maneuver == Materials.Maneuver.Side)
                {
                    tag = CurveExtensions.FindEntry(density, Materials.DisplayMode.Side).Value;
                }
            }

            // A null tag gives a null id instead of a conversion.
            return tag is null ? null : GetIdValue(tag).ToElementId();
        }

        /// <summary>
        /// Merges the ids from every enabled record into one set, so an id that several records
        /// share appears once. The array follows the set's order, not the order of the records.
        /// </summary>
        public static Autodesk.Revit.DB.ElementId[] CollectElementIds(this x49477a8d420d3da1.ExportOptions _)
        {
            var l = new HashSet<Autodesk.Revit.DB.ElementId>();
            
            foreach (var device in _.Records)
            {
                // Disabled categories are skipped here before the per-record list is built.
                var prop = device.Category;
                if (!prop.IsEnabled)
                    continue;

                foreach(var id in device.CollectElementIdList())
                {
                    l.Add(id);
                }
            }

            return l.ToArray();
        }

        /// <summary>
        /// Gives one id per settings item that has an ItemRecord key. Items without one are
        /// skipped, and duplicates stay in the list. A disabled category returns an empty list.
        /// </summary>
        public static List<Autodesk.Revit.DB.ElementId> CollectElementIdList(this x49477a8d420d3da1.Record _)
        {
            var l = new List<Autodesk.Revit.DB.ElementId>(); 
            var prop = _.Category;
            if(!prop.IsEnabled) return l;

            foreach (var den in _.ResolveSettings().Values.Items)
            {
                var p = den.GetFirstElementId();
                if (p != null)
                    l.Add(p);
            }

            return l;
        }

        /// <summary>
        /// Reads the StartOffset of the first ItemRecord key as the element id, or returns null
        /// when no key is an ItemRecord.
        /// </summary>
        public static Autodesk.Revit.DB.ElementId GetFirstElementId(this Materials.IdValuePair _)
        {
            var p = _.Keys.FirstOrDefault(r => r is App.Sections.ItemRecord);
            return p is not null ? ((App.Sections.ItemRecord)p).StartOffset.ToElementId() : null;
        }

        /// <summary>
        /// Fills a ViewContext from a view. Index holds the view scale, and ViewId holds the
        /// numeric id. Right and Up are normalised copies of the view axes.
        /// </summary>
        public static Projects.ViewContext CreateViewRecord(this Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.View view, x49477a8d420d3da1.ExportOptions options)
        {
            var v = new Projects.ViewContext
            {
                View = view,
                Index = view.Scale,
                ViewId = view.Id.ToLongId(),
                IsUncropped = !view.CropBoxActive,
                IsSection = view is Autodesk.Revit.DB.ViewSection,
                Right = ShapeTransforms.Normalize(view.RightDirection.ToVector()),
                Up = ShapeTransforms.Normalize(view.UpDirection.ToVector())
            };

            // Plan views always use world +Z as their direction, whatever their ViewDirection is.
            // Other views use their normalised view direction.
            if (view is Autodesk.Revit.DB.ViewPlan)
            {
                v.Direction = Geometry.Vector3.UnitZ;
            }
            else v.Direction = ShapeTransforms.Normalize(view.ViewDirection.ToVector());

            var l = view.Origin.ToPoint();

            // UpLine, RightLine and ViewLine all start at the view origin and run along the three
            // axes.
            v.UpLine =  new Geometry.Line2(){
                Origin = l, Direction = v.Up
            };

            v.RightLine = new Geometry.Line2()
            {
                Origin = l, Direction = v.Right
            };

            v.ViewLine = new Geometry.Line2()
            {
                Origin = l, Direction = v.Direction
            };

            v.Facing = v.Direction.GetViewDirectionType();

            // The four axes list both signs of the right and up directions.
            v.Axes = [v.Right, -v.Right, v.Up, -v.Up];

            // CropTransform must be set before BuildCropBoxes, because GetCropLoopsWithOffset maps
            // crop points through it.
            v.CropTransform = view.CropBox.Transform.ToGeometry();
            v.ComputeViewBounds(v.ViewLine);
            v.Sections = v.BuildSections();
            // Boxes must be built before CropRegions, because an inactive crop box derives its
            // regions from Boxes.
            v.Boxes = v.BuildBoxes();
            v.CropRegions = v.BuildCropBoxes();
            v.HasOutsideRegion = v.CropRegions.Any(r => IsOutsideBounds(r, v));
            // First throws when Boxes is empty.
            var rect = v.Boxes.First();
            // The new origin is the midpoint between GetCorner(rect) and rect.Max, projected onto
            // the view line and converted back to Revit coordinates.
            v.Origin = ShapeTransforms.ProjectOnto((GeometryExtensions.GetCorner(rect) + rect.Max) / 2, v.ViewLine).ToRevit();
            v.FinalizeLayout();

            // Callouts are loaded last, after the layout is finalised.
            v.LoadCalloutViews(options);

            return v;
        }

        /// <summary>
        /// Sets Volume, then Section, Height, Width and, for plan views, Depth. If no bounding box
        /// can be found, the method returns after setting Volume and leaves the other fields as
        /// they were.
        /// </summary>
        public static void ComputeViewBounds(this Projects.ViewContext _, Geometry.Line2 plane)
        {
            var view = _.View;
            var tol = 0.000780368637062501;
            // A far clip offset at or below this tolerance counts as flat. A flat view is given a
            // thin extrusion of its crop shape instead of the view solid.
            var isFlat = view.GetFarClipOffset() <= tol;
            if (isFlat)
                _.Volume = view.GetCropSolid(plane);
            else
                _.Volume = view.GetViewSolid(true);

            Autodesk.Revit.DB.BoundingBoxXYZ bb;

            // Plan views with depth use the view's own bounding box. All other views use the
            // bounds of Volume, which may be null.
            if (view is Autodesk.Revit.DB.ViewPlan && !isFlat)
                bb = view.GetViewBoundingBox();
            else
                bb = _.Volume?.GetBoundingBox();

            if (bb == null)
                return;

            _.Section = bb.ToGeometry();
            // Both corners are mapped into the box's local frame. Height takes the Z of Max and
            // Width takes the Z of Min.
            var maxx = bb.Max.ToPoint().InverseTransform(bb.Transform.ToGeometry()).Z;
            var minx = bb.Min.ToPoint().InverseTransform(bb.Transform.ToGeometry()).Z;
            _.Height = maxx;
            _.Width = minx;

            if (view is Autodesk.Revit.DB.ViewPlan plan)
            {
                // In feet
                var pvr = plan.GetViewRange();
                // Depth is set only when the top clip plane refers to an id that resolves to a
                // Level. Its value is the level's ProjectElevation plus the top clip offset,
                // converted from internal units.
                if (pvr.GetLevelId(Autodesk.Revit.DB.PlanViewPlane.TopClipPlane) is
                    Autodesk.Revit.DB.ElementId topClipId &&
                    view.Document.GetElement(topClipId) is Autodesk.Revit.DB.Level topClipLevel)
                {
                    var offset = pvr.GetOffset(Autodesk.Revit.DB.PlanViewPlane.TopClipPlane);
                    var z = topClipLevel.ProjectElevation + offset;
                    _.Depth = z.FromInternalUnits(Autodesk.Revit.DB.SpecTypeId.Length);
                }
            }
        }

        /// <summary>
        /// Converts each crop loop to points and shifts loop i by the offset of split region i.
        /// Elevations are copied unchanged.
        /// </summary>
        public static List<List<Geometry.Point2>> GetCropLoops(this
            Autodesk.Revit.DB.ViewCropRegionShapeManager _, Projects.ViewContext info)
        {
            var v = _.GetCropShape();
            var t = new List<List<Geometry.Point2>>();
            for (var i = 0; i < v.Count; i++)
            {
                var offset = _.GetSplitOffset(i);
                var p = v[i].ToGeometry().ToPoints()
                    .Select(r => new Geometry.Point2 {Location = r.Location + offset, Elevation = r.Elevation})
                    .ToList();

                t.Add(p);
            }

            return t;
        }

        /// <summary>
        /// Reverses the split shift and then maps each point into the crop box's local frame. This
        /// means context.CropTransform must already be set.
        /// </summary>
        public static List<List<Geometry.Point2>> GetCropLoopsWithOffset(this
            Autodesk.Revit.DB.ViewCropRegionShapeManager _, Projects.ViewContext context)
        {
            var v = _.GetCropShape();
            var t = new List<List<Geometry.Point2>>();
            for (var i = 0; i < v.Count; i++)
            {
                var offset = _.GetSplitOffset(i);
                var p = v[i].ToGeometry().ToPoints()
                    .Select(r => new Geometry.Point2 { Location = (r.Location - offset).InverseTransform(context.CropTransform), Elevation = r.Elevation })
                    .ToList();

                t.Add(p);
            }

            return t;
        }

        /// <summary>
        /// Returns one simplified barrier per crop loop when cropping is active. When cropping is
        /// off, it returns one barrier per box made from that box's corners. Both cases use a
        /// simplify tolerance of 1e-06.
        /// </summary>
        public static List<Geometry.Barrier> BuildCropBoxes(this Projects.ViewContext _)
        {
            var view = _.View;
            var l = new List<Geometry.Barrier>();
            if (view.CropBoxActive)
            {
                var cropRegions = GetCropLoopsWithOffset(view.GetCropRegionShapeManager(), _);
                foreach (var pts in cropRegions)
                {
                    l.Add(new Geometry.Barrier { Points = pts }.Simplify(1e-06));
                }
            }
            else
            {
                foreach (var rect in _.Boxes)
                {
                    var p = GetBoxCorners(rect.Min, rect.Max, _);
                    l.Add(new Geometry.Barrier { Points = p }.Simplify(1e-06));
                }
            }
            return l;
        }

        /// <summary>
        /// Does nothing unless callouts are enabled. In that case, CalloutRegions and CalloutBoxes
        /// keep whatever values they already had.
        /// </summary>
        public static void LoadCalloutViews(this Projects.ViewContext _, x49477a8d420d3da1.ExportOptions options)
        {
            var view = _.View;
            var document = _.View.Document;

            if (options.Settings.IncludeCallouts)
            {
                var lv = new Autodesk.Revit.DB.FilteredElementCollector(document)
                    .OfClass(typeof(Autodesk.Revit.DB.View))
                    .Where(r => r is Autodesk.Revit.DB.View)
                    .Cast<Autodesk.Revit.DB.View>();

                var views = new Dictionary<string, Autodesk.Revit.DB.View>();
                // When several views share a name, the first one collected is kept.
                foreach (var v in lv)
                {
                    if (!views.ContainsKey(v.Name))
                    {
                        views[v.Name] = v;
                    }
                }

                var c = view.GetReferenceCallouts();
                var ids = new List<Autodesk.Revit.DB.ElementId> { view.Id };
                ids.AddRange(new Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.ViewSection)).ToElementIds());
                // Viewer elements visible in the view are kept, except the view's reference
                // callouts, the view itself and every section view in the document.
                var tss = new Autodesk.Revit.DB.FilteredElementCollector(document, view.Id)
                    .OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_Viewers)
                    .Where(r => !c.Contains(r.Id) && !ids.Contains(r.Id))
                    .ToList();

                _.CalloutRegions = tss
                    .Select(r =>
                    {
                        var uu = views.TryGetValue(r.Name, out var v);
                        // Viewers whose name matches no view become null and are filtered out.
                        // Each match becomes a fixed unit diamond with corners at (1,0), (0,1),
                        // (-1,0) and (0,-1), tagged with the matched view's id rather than the
                        // viewer's geometry.
                        return !uu ? null : new
                            Geometry.Barrier
                        {
                            Points =
                            [
                                new Geometry.Point2 { Location = new Autodesk.Revit.DB.XYZ(1.0, 0, 0).ToVector() },
                                new Geometry.Point2 { Location = new Autodesk.Revit.DB.XYZ(0, 1.0, 0).ToVector() },
                                new Geometry.Point2 { Location = new Autodesk.Revit.DB.XYZ(-1, 0, 0).ToVector() },
                                new Geometry.Point2 { Location = new Autodesk.Revit.DB.XYZ(0, -1.0, 0).ToVector() },
                            ],
                            ElementId = v.Id
                        };
                    })
                    .Where(r => r != null)
                    .Select(r => r!).ToList();

                // Each box holds the bounds of the callout region at the same index.
                _.CalloutBoxes = _.CalloutRegions.Select(r => r.GetBounds()).ToList();
            }
        }

        public static Geometry.Vector3 GetSplitOffset(this Autodesk.Revit.DB.ViewCropRegionShapeManager _, int k)
        {
            return _.GetSplitRegionOffset(k).ToVector();
        }

        /// <summary>
        /// Tests the axes in the order Z, X, then Y, with a 1e-06 tolerance. Z maps to Top, X to
        /// Bottom and Y to Front, and anything else gives Back. For example, (0,0,1) gives Top.
        /// </summary>
        public static Materials.ViewFacing GetViewDirectionType(this Geometry.Vector3 _)
        {
            if (_.IsAligned(Geometry.Vector3.UnitZ, 1e-06))
            {
                return Materials.ViewFacing.Top;
            }
            else if (_.IsAligned(Geometry.Vector3.UnitX, 1e-06))
            {
                return Materials.ViewFacing.Bottom;
            }
            else if (_.IsAligned(Geometry.Vector3.UnitY, 1e-06))
            {
                return Materials.ViewFacing.Front;
            }
            return Materials.ViewFacing.Back;
        }

        /// <summary>
        /// Returns null when the view has no crop shape. Otherwise it flattens the crop loops onto
        /// a plane and extrudes them by the same thickness that ComputeViewBounds uses to detect
        /// flat views.
        /// </summary>
        public static Autodesk.Revit.DB.Solid GetCropSolid(this Autodesk.Revit.DB.View _, Geometry.Line2 clipPlane)
        {
            var c = _.GetCropRegionShapeManager();
            var cc = c.GetCropShape();
            if (cc == null || cc.Count == 0) return null;

            var cplane = clipPlane.ToRevit();
            // In plan views, the given line is replaced by a horizontal plane at the second
            // elevation from GetViewRangeElevations.
            if (_ is Autodesk.Revit.DB.ViewPlan vp)
            {
                var cpz = vp.GetViewRangeElevations().Second;
                cplane = Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(Autodesk.Revit.DB.XYZ.BasisZ, new Autodesk.Revit.DB.XYZ(0.0, 0.0, cpz));
            }
            // Only the start point of each curve is kept, so each loop is rebuilt from its
            // vertices after they are projected onto the plane.
            var cts = cc.Select(r => r.Select(t => t.GetEndPoint(0)).ToList()).ToList();
            foreach (var ss in cts)
            {
                for (var ji = 0; ji < ss.Count; ji++)
                {
                    ss[ji] = ss[ji].ProjectPointToPlane(cplane);
                }
            }
            
            cc = cts.Select(r => r.ToCurveLoop()).ToList();
            var h = 0.000780368637062501;
            // The extrusion runs along the plane's normal, so the solid lies on the side of the
            // plane that the normal points to.
            var s = Autodesk.Revit.DB.GeometryCreationUtilities.CreateExtrusionGeometry(cc, cplane.Normal, h);
            
            return s;
        }
    }
}
