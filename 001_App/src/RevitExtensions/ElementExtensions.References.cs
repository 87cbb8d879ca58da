/*
 * Extension methods for Revit elements, documents, solids and boxes. They gather curves from
 * element geometry, pick a default 3D view, test boxes, points and solids against elements (moving
 * coordinates across a link transform where needed), and resolve elements from links, references
 * and id text. They also measure a title block's inner frame from its family preview lines and
 * read curtain panel loops and duct sizes. GetInstanceOutline calls GetSymbolOutline, which calls
 * GetPreviewCurves; IntersectsBoundingBox relies on IntersectsOutline; CalculateDuctResult builds
 * on GetDuctInfo.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;
using App.Curves;
using Geometry.Spline;
using System;
using System.Collections.Generic;
using System.Linq;
using ToleranceModel = Options;
using Mapping;

namespace RevitExtensions
{
    static public partial class ElementExtensions
    {
        public static List<Curve> GetGeometryCurves(this Element ba, Autodesk.Revit.DB.Options bb, ToleranceModel.ConfigRoot bc = null, Boolean bd = false)
        {
            // A null geometry list is passed straight back as null, so callers must check for null
            // as well as for an empty list.
            List<GeometryObject> be = GetElementGeometry(ba, bb, bc);
            if (be == null) return null;

            // Only objects in the returned list that are themselves curves are taken here; solids
            // are used only when bd is set.
            List<Curve> bf = be.Where(bg => bg is Curve).Cast<Curve>().ToList();
            if (bd) // Include solid
                bf.AddRange
                    (
                        be.Where(bg => bg is Solid)
                        .Cast<Solid>()
                        .SelectMany(bg => bg.Edges.Cast<Edge>())
                        .Select(bg => bg.AsCurveFollowingFace(bg.GetFace(0)))
                    );
            return bf;
        }

        public static View3D GetDefault3DView(this Document ba)
        {
            if (ba == null)
            {
                Diagnostics.Logger.LogWarning(Resources.StringTable.NullDocumentText());
                return null;
            }
            // Template views are dropped, because they can share names with real views but are not
            // usable views.
            FilteredElementCollector collector = new FilteredElementCollector(ba).OfClass(typeof(View3D));
            IList<View3D> myviews = collector.Cast<View3D>()
                .Where(b => !b.IsTemplate).ToList();
            // In a workshared model each user is matched to the first 3D view whose BTG_View_Owner
            // text equals their Revit username; otherwise the view named "{3D}" is used. Either
            // way the result is null when nothing matches.
            if (ba.IsWorkshared)
            {
                string username = new Autodesk.Revit.UI.UIDocument(ba)?.Application?.Application?.Username;
                return myviews.FirstOrDefault(b => b.LookupParameter("BTG_View_Owner")?.AsString() == username);
            }
            else return myviews.FirstOrDefault(b => b.Name == "{3D}");
        }

        public static bool IntersectsBoundingBox(this BoundingBoxXYZ ba, Element bb, Transform bc = null)
        {
            if (ba == null || bb == null) { return false; }
            if (bc == null) bc = Transform.Identity;
            // The outline starts in the box's own coordinates and is moved into model coordinates
            // next.
            Outline outline = new Outline(ba.Min, ba.Max);

            // Apply BBox transformation
            if (ba.Transform.IsTranslation)
            {
                outline.MinimumPoint += ba.Transform.Origin;
                outline.MaximumPoint += ba.Transform.Origin;
            }
            else
            {
                // A rotated box cannot be held by an axis-aligned Outline, so such boxes are
                // rejected instead of being tested wrongly.
                Diagnostics.Logger.LogError(Resources.StringTable.NonTranslationBoxText());
                return false;
            }
            if (bc == null || bc.IsIdentity)
            { // No link handling
                return bb.IntersectsOutline(outline);
            }

            // bc maps the element's (linked) coordinates into host coordinates, so its inverse
            // maps the host box into the link. Under a pure translation the box stays axis-aligned
            // and moving its two corners is enough, e.g. a link offset of (10,0,0) turns a corner
            // at (12,0,0) into (2,0,0).
            if (bc.IsTranslation)
            {// Only translation
                outline.MinimumPoint = bc.Inverse.OfPoint(outline.MinimumPoint);
                outline.MaximumPoint = bc.Inverse.OfPoint(outline.MaximumPoint);
                return bb.IntersectsOutline(outline);
            }
            else
            {// Solid-Solid intersection
                // With rotation, the box mapped by the inverse transform is first used as a quick
                // reject; only elements that pass it get the exact but costlier solid test below.
                BoundingBoxXYZ box2 = TransformBoundingBox(ba, bc.Inverse);
                outline.MinimumPoint = box2.Min;
                outline.MaximumPoint = box2.Max;
                if (!bb.IntersectsOutline(outline)) return false;
                // Convert BBoxXYZ to Solid
                var myOrigSolid = ElementConverters.ToSolid(ba, (ToleranceModel.ConfigRoot)null);

                // One linked element
                // Create solid from this BBox                
                Solid mySolid = SolidUtils.CreateTransformed(myOrigSolid, bc.Inverse);// Convert to link coordinate
                ElementIntersectsSolidFilter fil = new ElementIntersectsSolidFilter(mySolid);
                return fil.PassesFilter(bb);
            }
        }
        /// <summary>
        /// The point is taken in host coordinates, so the element's solids are moved by the link
        /// transform when the element lives in a linked document. The result is true as soon as any
        /// one solid contains the point.
        /// </summary>
        public static Boolean IntersectsPointElement(this XYZ ba, Element bb)
        {
            if (ba == null || bb == null) { return false; }

            List<Solid> bd = GetSolids(bb, new Autodesk.Revit.DB.Options(), null);
            Transform bc = bb.Document.IsLinked ? GetLinkTransform(bb.Document) : Transform.Identity;
            if (!bc.IsIdentity)
            {
                bd = bd.Select(be => SolidUtils.CreateTransformed(be, bc)).ToList();
            }
            foreach (Solid bf in bd)
            {
                if (ba.IntersectsPointSolid(bf)) return true;
            }
            return false;
        }
        public static Boolean IntersectsSolid(this Solid ba, Solid bb)
        {
            if (ba == (GeometryObject)null || bb == (GeometryObject)null) { return false; }
            try
            {
                Solid bc = BooleanOperationsUtils.ExecuteBooleanOperation(ba, bb, BooleanOperationsType.Intersect);
                // The threshold is 1e-18 cubic internal units, so any intersection with real
                // volume counts, while solids that only touch at a face, edge or point give zero
                // volume and return false.
                return Math.Abs(bc.Volume) > Math.Pow(1e-06, 3);
            }
            catch (Exception ex)
            {
                // A failed Boolean operation is logged and reported as no intersection, not
                // thrown.
                Diagnostics.Logger.LogError(Resources.StringTable.BooleanFailedText() + ex.Message + Resources.StringTable.Text220());
                return false;
            }
        }
        /// <summary>
        /// Passes when the element's bounding box overlaps the outline or lies wholly inside it.
        /// </summary>
        static Boolean IntersectsOutline(this Element ba, Outline bb)
        {
            BoundingBoxIntersectsFilter fil1 = new BoundingBoxIntersectsFilter(bb);
            BoundingBoxIsInsideFilter fil2 = new BoundingBoxIsInsideFilter(bb);
            LogicalOrFilter fil = new LogicalOrFilter(new List<ElementFilter> { fil1, fil2 });
            return fil.PassesFilter(ba);
        }

        public static Outline GetInstanceOutline(this FamilyInstance ba)
        {
            // Only title block instances are accepted; any other category, or a null instance,
            // logs a warning and returns null.
            if (ba == null || (int)GetIntegerId(ba.Category.Id) != (int)BuiltInCategory.OST_TitleBlocks)
            {
                Diagnostics.Logger.LogWarning(Resources.StringTable.InvalidInstanceText());
                return null;
            }
            Outline myOutline = ba.Symbol.GetSymbolOutline();
            // The outline from the symbol is in family coordinates; its two corners are mapped by
            // the instance's total transform into model coordinates.
            Transform bc = ba.GetTotalTransform();
            if (!bc.IsIdentity)
            {
                myOutline.MaximumPoint = bc.OfPoint(myOutline.MaximumPoint);
                myOutline.MinimumPoint = bc.OfPoint(myOutline.MinimumPoint);
            }
            return myOutline;
        }

        /// <summary>
        /// Four rays of length 10 are cast from the centre of the preview lines' bounds, towards
        /// -X, +X, -Y and +Y. For each ray the hit closest to the centre is kept, so the result is
        /// the innermost rectangle of lines around the centre. Example: vertical lines at x=0,
        /// 0.05, 1.95 and 2 with centre x=1 give 0.05 on the left and 1.95 on the right.
        /// </summary>
        public static Outline GetSymbolOutline(this FamilySymbol ba)
        {
            List<Geometry.LineSegment> vv = ba.GetPreviewCurves();
            Geometry.ShapeGroup wall_line = new Geometry.ShapeGroup() { Members = vv.Cast<Geometry.Component>().ToList() };
            Geometry.Vector3D MedWallFacet = App.Geometry.GeometryExtensions3.CenterOfBox(App.Geometry.GeometryExtensions3.BoundsOfCompositeShape(wall_line));
            Geometry.LineSegment LineStartAfterMove = App.Geometry.GeometryFactory.CreateSegment(MedWallFacet, MedWallFacet - Geometry.Vector3.UnitX * 10);
            Geometry.LineSegment LineEndAfterMove = App.Geometry.GeometryFactory.CreateSegment(MedWallFacet, MedWallFacet + Geometry.Vector3.UnitX * 10);
            Geometry.LineSegment TipLine = App.Geometry.GeometryFactory.CreateSegment(MedWallFacet, MedWallFacet + Geometry.Vector3.UnitY * 10);
            Geometry.LineSegment KDOLine = App.Geometry.GeometryFactory.CreateSegment(MedWallFacet, MedWallFacet - Geometry.Vector3.UnitY * 10);
            // If a ray meets no line, its value stays at Double.MinValue or Double.MaxValue and is
            // carried into the outline.
            Double maxX = System.Double.MinValue, minX = System.Double.MaxValue, maxY = System.Double.MinValue, minY = System.Double.MaxValue;
            foreach (Geometry.LineSegment I in wall_line.Members)
            {
                Geometry.Vector3D dist1 = App.Geometry.GeometryExtensions3.IntersectionPoint(LineStartAfterMove, I, false, 1e-06, 1e-06);
                if (dist1 != null && dist1.X > maxX) maxX = dist1.X;
                Geometry.Vector3D dist2 = App.Geometry.GeometryExtensions3.IntersectionPoint(LineEndAfterMove, I, false, 1e-06, 1e-06);
                if (dist2 != null && dist2.X < minX) minX = dist2.X;
                Geometry.Vector3D length1 = App.Geometry.GeometryExtensions3.IntersectionPoint(KDOLine, I, false, 1e-06, 1e-06);
                if (length1 != null && length1.Y > maxY) maxY = length1.Y;
                Geometry.Vector3D length2 = App.Geometry.GeometryExtensions3.IntersectionPoint(TipLine, I, false, 1e-06, 1e-06);
                if (length2 != null && length2.Y < minY) minY = length2.Y;
            }
            // The crossed names are deliberate: the largest left and lower hits form the minimum
            // corner, and the smallest right and upper hits form the maximum corner. Z is fixed at
            // 0.
            Geometry.Vector3D min = App.Geometry.GeometryFactory.CreatePoint(maxX, maxY, 0), max = App.Geometry.GeometryFactory.CreatePoint(minX, minY, 0);
            return new Outline(ElementConverters.ToXyz(min), ElementConverters.ToXyz(max));
        }

        /// <summary>
        /// Opens the symbol's family for editing, so it cannot be called while the host document
        /// has an open transaction. It selects the matching type, makes the preview view show the
        /// family, and collects the straight detail lines of that view and of every nested family.
        /// Every opened document is closed without saving.
        /// </summary>
        static List<Geometry.LineSegment> GetPreviewCurves(this FamilySymbol ba)
        {
            Document doc = ba.Document;
            Document da = doc.EditFamily(ba.Family);
            FamilyManager familyMgr = da.FamilyManager;
            string typeName = ba.Name;
            FamilyType familyType = null;
            foreach (FamilyType type in familyMgr.Types)
            {
                // Types are matched by name only; with no match the family's current type is left
                // unchanged.
                if (type.Name == typeName)
                {
                    familyType = type;
                    break;
                }
            }
            ElementId view_id = da.GetDocumentPreviewSettings().PreviewViewId;
            View prevView = da.GetElement(view_id) as View;

            using (Transaction t = new Transaction(da, Resources.StringTable.PreviewTransactionName()))
            {
                t.Start();
                if (familyType is object) da.FamilyManager.CurrentType = familyType;
                // The collectors below are limited to the preview view, so family visibility must
                // be switched on in that view before they run.
                prevView.TemporaryViewModes.PreviewFamilyVisibility = PreviewFamilyVisibilityMode.On;
                t.Commit();
            }
            List<DetailLine> myLines = new FilteredElementCollector(da, view_id)
                .OfCategory(BuiltInCategory.OST_Lines)
                .WhereElementIsNotElementType()
                .Where(b => b is DetailLine)
                .Cast<DetailLine>().ToList();

            // Load other families and their lines

            List<FamilyInstance> nestedInstances = new FilteredElementCollector(da, view_id)
            .OfClass(typeof(FamilyInstance))
            .WhereElementIsNotElementType()
            .Cast<FamilyInstance>().ToList();

            List<DetailLine> nestedLines = new List<DetailLine>();
            List<Document> nestedDocs = new List<Document>();

            // Lines of nested families are read from their whole family documents, not only from
            // the preview view, and are used in their own family coordinates. Those documents are
            // closed without saving once the lines are converted.
            foreach(FamilyInstance item in nestedInstances)
            {
                Family family = item.Symbol.Family;
                Document famDoc = da.EditFamily(family);
                nestedDocs.Add(famDoc);
                List<DetailLine> itemLines = new FilteredElementCollector(famDoc)
                    .OfCategory(BuiltInCategory.OST_Lines)
                    .WhereElementIsNotElementType()
                    .Where(b => b is DetailLine)
                    .Cast<DetailLine>().ToList();
                nestedLines.AddRange(itemLines);
            }
            myLines.AddRange(nestedLines);

            // Only detail lines whose curve is a straight Line are kept; arcs and other curves are
            // skipped. Conversion happens before the documents are closed, because the lines
            // belong to them.
            List<Geometry.LineSegment> ww = myLines.Where(bb => bb.GeometryCurve is Line).Select(bd => bd.ToGeometryCurve()).Cast<Geometry.LineSegment>().ToList();
            // Distinct ensures that a document added more than once, as when several nested
            // instances share a family, is closed only once.
            foreach (Document nestedDoc in nestedDocs.Distinct()) nestedDoc.Close(false);
            da.Close(false);
            return ww;
        }

        public static List<Curve> GetEdgeCurves(this Solid ba)
        {
            if (ba == (GeometryObject)null) return null;
            List<Curve> bb = new List<Curve>();
            foreach (Edge bd in ba.Edges)
            {
                // Edges are taken in their own parametric direction, unlike the face-following
                // curves in GetGeometryCurves.
                bb.Add(bd.AsCurve());
            }
            return bb;
        }

        /// <summary>
        /// bb and bc are unique-id strings. With no bc the element is looked up in ba itself; an
        /// unknown link instance, or one whose document is not loaded, gives null.
        /// </summary>
        public static Element GetElementFromLink(this Document ba, String bb, String bc = null)
        {
            if (ba == null) return null;
            Document bd = null;
            if (!string.IsNullOrEmpty(bc))
            {
                RevitLinkInstance he = ba.GetElement(bc) as RevitLinkInstance;
                if (he != null) bd = he.GetLinkDocument();
            }
            else
            {
                bd = ba;
            }
            if (bd == null) return null;
            else return bd.GetElement(bb);
        }

        public static Element GetLinkedElement(this Document ba, LinkElementId bb)
        {
            if (ba == null || bb == null) return null;
            Document bc = null;
            // A valid LinkInstanceId means the element lives in that link's document; its
            // LinkedElementId is used when valid, otherwise the HostElementId.
            if (bb.LinkInstanceId != ElementId.InvalidElementId)
                bc = (ba.GetElement(bb.LinkInstanceId) as RevitLinkInstance).GetLinkDocument();
            else bc = ba;
            if (bb.LinkedElementId != ElementId.InvalidElementId) return bc.GetElement(bb.LinkedElementId);
            else return bc.GetElement(bb.HostElementId);
        }

        // From EnergyAnalysis.Analysis.EnergyAnalysisOpening
        public static Element GetOriginatingElement(this EnergyAnalysisOpening ba)
        {
            // The element id is read from the opening's description text, and the element is
            // looked up in the opening's own document.
            ElementId bb = ba.OriginatingElementDescription.ParseElementId();
            if (bb == null || bb == ElementId.InvalidElementId) return null;
            return ba.Document.GetElement(bb);
        }

        public static Element GetElementFromReference(this App.Contracts3.IEntity ba, Document bb)
        {
            ElementId id = ba.GetElementIdFromReference();
            // An id is used only when it is positive, which excludes the invalid id and negative
            // built-in ids. Otherwise the entity's title is tried as a unique-id string.
            if (id != null && GetIntegerId(id) > 0) return bb.GetElement(id);
            string dd = MetadataExtensions.GetTitle(ba);
            if (!String.IsNullOrWhiteSpace(dd)) return bb.GetElement(dd);
            return null;
        }

        public static ElementId ParseElementId(this String ba)
        {
            if (string.IsNullOrEmpty(ba)) return null;
            // The last opening delimiter is found first and then the next closing delimiter after
            // it, so only the final delimited group in the text is parsed. Substring(num + 1)
            // assumes the opening delimiter is one character long.
            int num = ba.LastIndexOf(Resources.StringTable.Text372());
            if (num == -1) return null;
            int num2 = ba.IndexOf(Resources.StringTable.Text373(), num);
            if (num2 == -1) return null;
            string value = ba.Substring(num + 1, num2 - num - 1);
            // Any text between the delimiters that is not a whole number gives null, not an
            // exception.
            if (!long.TryParse(value, out long result)) return null;
            return RevitHelpers2.ToElementId(result);
        }

        public static List<Geometry.CompositeCurve> GetHostCurtainPanels(this FamilyInstance ba)
        {
            HostObject bb = ba.Host as HostObject;
            if (bb == null) return null;
            List<CurtainGrid> bc = GetCurtainGrids(bb);
            // Panel ids and curtain cells are paired by index, so the n-th panel id is taken to
            // belong to the n-th cell.
            foreach (CurtainGrid bf in bc)
            {
                List<ElementId> bl = bf.GetPanelIds().ToList();
                List<CurtainCell> bm = bf.GetCurtainCells().ToList();
                for (Int32 bn = 0; bn < bl.Count; bn++)
                {
                    if (GetIntegerId(bl[bn]) == GetIntegerId(ba.Id))
                    {
                        // A cell that fails the planarized-loop check returns null for the whole
                        // call.
                        if (!HasPlanarizedCurveLoops(bm[bn])) return null;
                        List<Geometry.CompositeCurve> bq = new List<Geometry.CompositeCurve>();
                        foreach (CurveArray bt in bm[bn].CurveLoops)
                        {
                            Geometry.CompositeCurve bu = new Geometry.CompositeCurve();
                            foreach (Curve bw in bt)
                            {
                                // Every edge is stored as a straight segment between its end
                                // points, so curved panel edges become chords.
                                bu.Curves.Add(new Geometry.LineSegment() { First = ElementConverters.XyzToPointData(bw.GetEndPoint(0)), Second = ElementConverters.XyzToPointData(bw.GetEndPoint(1)) });
                            }
                            bq.Add(bu);
                        }
                        return bq;
                    }
                }
            }
            // An instance that is not a panel of any grid gets an empty list, while a missing host
            // gets null.
            return new List<Geometry.CompositeCurve>();
        }

        public static ControlFrame GetDuctInfo(this Duct ba, ToleranceModel.ConfigRoot bb = null)
        {
            bb = ModelExtensions.EnsureRoot(bb);
            INodeInfo bc = GetConnectorSize(ba, bb);
            Double d1 = GetDoubleBuiltInParameter(ba, BuiltInParameter.RBS_CURVE_WIDTH_PARAM, true);
            // A missing width or height reads as NaN and becomes 0, so the frame always receives
            // numeric sizes.
            if (Double.IsNaN(d1)) d1 = 0;
            Double d2 = GetDoubleBuiltInParameter(ba, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, true);
            if (Double.IsNaN(d2)) d2 = 0;
            if (bc == null) return null;
            // The dynamic cast picks the CreateFrame overload at run time from the actual type of
            // the connector info.
            return Extensions.FeatureFactory.CreateFrame((dynamic)bc, d1, d2);
        }

        public static CurveSegment CalculateDuctResult(this Duct ba, ToleranceModel.ConfigRoot bb = null)
        {
            bb = ModelExtensions.EnsureRoot(bb);
            ControlFrame oe = ba.GetDuctInfo(bb);
            // The frame is passed on even when GetDuctInfo returned null, together with three null
            // arguments and a fixed label.
            return Extensions.FeatureFactory.CreateAnnotatedSegment(oe, null, null, null, Resources.StringTable.Text010());
        }
    
    }
}
