/*
 * Turns model records into Revit database elements: curve-placed framing, floors, materials,
 * free-form rebar and footprint roofs, and it also resolves family symbols. Every creator follows
 * the same sequence. It guards against null input and returns an element already recorded in the
 * Guid cache. Otherwise it normalizes settings, looks up a type and reports when none is found,
 * creates the element, applies the record's entity parameters and finally stores the element in
 * the cache, so a repeated call with the same cache returns it instead of creating another.
 * Failures are logged through Logger and yield null rather than an exception. All creators modify
 * the Document, so Revit requires them to run inside an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using App.Contracts3;
using App.Geometry;
using App.Graph2;
using Diagnostics;
using Forces;
using Geometry;
using Loading;
using Mapping;
using Model;
using Options;
using Resources;
using DocumentRecord = Model.DocumentRecord;
using ElementFilterItem = ModelBases.ElementFilterItem;
using LineSegment = Geometry.LineSegment;

namespace RevitExtensions
{

    public static partial class ElementConverters
    {

        #region Create Elements

        #region Create Beam

        /// <summary>Create Beam based on the pivot curve of the binding</summary>
        /// <param name="revitBeam">Beam Abstraction</param>
        /// <param name="dbDoc">Database Document</param>
        /// <param name="setting">Settings</param>
        /// <param name="guidLevelCache">The Guid cache</param>
        /// <returns>FamilyInstance instantiated from provided document</returns>
        public static FamilyInstance CreateFamilyInstance(
            this IPivotBinding revitBeam,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)

        {

            // Null for either the record or the document is not logged; it simply yields null.
            if (revitBeam == null || dbDoc == null) return null;
            // A cache hit returns the existing instance as is, so settings and parameters are not
            // re-applied on repeated calls.
            FamilyInstance beam = ElementExtensions.GetSingleElementByGuid<FamilyInstance>(guidLevelCache, dbDoc, revitBeam.Id);
            if (beam != null) return beam;
            // The setting parameter defaults to null, so it is passed through EnsureRoot before
            // any of its members (Scale below) are read.
            setting = ModelExtensions.EnsureRoot(setting);
            // Each failure below writes a message naming the record's Id and returns null, leaving
            // the document untouched.
            if (revitBeam.Pivot == null)
            {
                Logger.Write(
                    string.Format(StringTable.Generating_Beam_with_Guid_Failed_Due_Origin_Is_Null(), revitBeam.Id));
                return null;
            }

            // The pivot must pass the validity check at a 1e-06 tolerance; the logged reason for a
            // failure is a too-small length.
            if (!GeometryExtensions3.IsValidDynamic(revitBeam.Pivot, 1e-06))
            {
                Logger.Write(string.Format(StringTable.Generating_Beam_with_Guid_Failed_Due_Length_Is_Too_Small(),
                    revitBeam.Id));
                return null;
            }
            // Conversion to a Revit Curve can itself fail, which is reported separately from the
            // validity check above.
            Curve geo = EdgeToCurve(revitBeam.Pivot);
            if (geo == null)
            {
                Logger.Write(
                    string.Format(StringTable.Generating_Beam_with_Guid_Failed_Due_Curve_Is_Invalid(), revitBeam.Id));
                return null;
            }



            //Get primary Level
            Level primaryLevel = ElementExtensions.FindLevelAtOrBelow(dbDoc, (Component) revitBeam.Pivot, setting, true);
            // No level at or below the pivot means no host level for placement; this case returns
            // null without a log entry of its own.
            if (primaryLevel == null) return null;

            // Get BeamSymbol
            FamilySymbol symbol = ElementExtensions.FindFamilySymbol(revitBeam, dbDoc, setting);

            // A missing symbol is reported with the record's full type name so the unresolved type
            // can be identified.
            if (symbol == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName((ElementFilterItem)revitBeam);
                return null;
            }



            // Only these four placement types accept placement along a curve as used below; any
            // other symbol is reported as a type mismatch.
            var familyType = symbol.Family.FamilyPlacementType;
            if (familyType != FamilyPlacementType.CurveBased
                && familyType != FamilyPlacementType.CurveBasedDetail
                && familyType != FamilyPlacementType.CurveDrivenStructural
                && familyType != FamilyPlacementType.TwoLevelsBased)
            {
                FamilyLoaderExtensions.ReportTypeIdMismatch((ElementFilterItem)revitBeam, symbol);
                return null;
            }

            // The runtime record type picks the structural type: DocumentRecord becomes a Beam,
            // ReportRecord and InvoiceRecord become a Brace, and anything else becomes
            // UnknownFraming.
            if (revitBeam is DocumentRecord) beam = dbDoc.Create.NewFamilyInstance(
                geo, symbol, primaryLevel, StructuralType.Beam);

            else if (revitBeam is ReportRecord || revitBeam is InvoiceRecord)
            {
                // The brace path needs a straight Line, both to create it and to test its
                // direction below; arcs and other curves are skipped with a log entry.
                if (!(geo is Line geoStraight))
                {
                    Logger.Write(string.Format(StringTable.Generating_Beam_with_Guid_Skipped_Due_Hosted(),
                        revitBeam.Id));
                    return null;
                }
                beam = dbDoc.Create.NewFamilyInstance(
                    geo, symbol, primaryLevel, StructuralType.Brace);
                // InvoiceRecord gets an extra info entry linking the record Id to the new element
                // Id.
                if (revitBeam is InvoiceRecord) Logger.WriteInfo(string.Format(StringTable.Generating_Beamlet_Info(),
                    revitBeam.Id, beam.Id));

                // Line.Direction is a unit vector, so the dot product with Z is the cosine of the
                // member's angle to vertical. For example, a direction (1, 0, 0.05) gives about
                // 0.05; with Scale 0.1 that counts as near-horizontal and the usage is set to
                // Brace.
                if (Math.Abs(geoStraight.Direction.DotProduct(XYZ.BasisZ)) < setting.Scale)
                {
                    beam.StructuralUsage = StructuralInstanceUsage.Brace;
                    Logger.WriteInfo(string.Format(StringTable.Generating_Beamlet_Brace_Reset(),
                        revitBeam.Id, beam.Id));
                }
            }

            else beam = dbDoc.Create.NewFamilyInstance(geo, symbol, primaryLevel,
                    StructuralType.UnknownFraming);

            // The parameter cast from -1001383 is set to the primary level's id before
            // regeneration.
            PointTransforms.SetParameter(beam, unchecked((BuiltInParameter) (-1001383)), primaryLevel.Id);
            // Regeneration lets the later parameter reads and writes see the placed geometry and
            // the level assignment.
            dbDoc.Regenerate();
            // Reports the record when no instance was produced; the null return follows.
            FamilyLoaderExtensions.ReportMissingElement(beam, (ElementFilterItem)revitBeam);
            if (beam == null) return null;

            // A material is applied only when Extent is a PriceQuote with a Unit, whose reference
            // is resolved to an element in this document.
            if (revitBeam.Extent is PriceQuote rebarMaterial &&
                rebarMaterial.Unit != null)
            {
                // Set material for beam
                Element material = dbDoc.GetElement(
                    ElementExtensions.GetElementIdFromReference((IEntity) rebarMaterial.Unit));

                if (material is Material revitMaterial)
                {
                    // The material is assigned only when the parameter cast from -1005500 exists,
                    // has a value and is writable; otherwise an info entry is logged and the beam
                    // keeps its default.
                    Parameter matParam = beam.get_Parameter(unchecked((BuiltInParameter) (-1005500)));
                    if (matParam != null && matParam.HasValue && !matParam.IsReadOnly)
                        beam.StructuralMaterialId = revitMaterial.Id;
                    else
                        Logger.WriteInfo(string.Format(StringTable.Generating_Beamlet_Material_Skipped_Due_Readonly_Tag(),
                            beam.Id));
                }
            }

            // Writes the integer 2 to the parameter cast from -1152364, but only when that
            // parameter exists and is writable.
            Parameter beamSubCategory = beam.get_Parameter(unchecked((BuiltInParameter) (-1152364)));
            if (beamSubCategory != null && !beamSubCategory.IsReadOnly) beamSubCategory.Set(2);

            // The parameters cast from -1152357 and -1152358 are both zeroed here, before the
            // record's own parameters are applied below.
            PointTransforms.SetParameter(beam, unchecked((BuiltInParameter) (-1152357)), 0d, false);
            PointTransforms.SetParameter(beam, unchecked((BuiltInParameter) (-1152358)), 0d, false);

            // Entity parameters and then framing parameters are applied after the fixed values
            // above, so any of those same parameters they set take their value instead.
            PointTransforms.ApplyEntityParameters(beam, (IEntity) revitBeam, setting);
            PointTransforms.ApplyFramingParameters(beam, revitBeam, setting);
            // Set the beams to Start, End joins to be unallowed
            if (beam.StructuralMaterialType != StructuralMaterialType.Concrete
                && beam.StructuralMaterialType != StructuralMaterialType.PrecastConcrete)
            {
                // Ends 0 and 1 are start and end. Joins are disallowed at both for every material
                // other than cast-in-place or precast concrete, which keep Revit's default
                // joining.
                StructuralFramingUtils.DisallowJoinAtEnd(beam, 0);
                StructuralFramingUtils.DisallowJoinAtEnd(beam, 1);
            }

            // Caching last means only a fully configured beam is found by later lookups.
            PointTransforms.CacheElement(guidLevelCache, (IEntity) revitBeam, beam);
            return beam;
        }

        #endregion
        
        #region Floor

        /// <summary>Converts a model floor to a Revit floor</summary>
        /// <param name="revitFloor">Floor source</param>
        /// <param name="dbDoc">Database Document</param>
        /// <param name="setting">Settings</param>
        /// <param name="guidLevelCache">Cache of element ids by Guid</param>
        /// <returns>Created floor</returns>
        public static Floor CreateFloor(
            this OrderRecord revitFloor,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {
            // The floor needs both a Target and a document; otherwise null is returned without
            // logging.
            if (revitFloor == null || revitFloor.Target == null || dbDoc == null) return null;
            Floor floor = ElementExtensions.GetSingleElementByGuid<Floor>(guidLevelCache, dbDoc, revitFloor.UniqueId);
            if (floor != null) return floor;
            // Origin15 must be a ConstraintGroup. Its Parent is the outer loop and its Children
            // are the opening loops.
            ConstraintGroup revitFArea = revitFloor.Origin15 as ConstraintGroup;
            if (revitFArea == null)
            {
                Logger.Write(StringTable.Generating_Floor_Failed_Invalid_Boundary_Input_detected());
                return null;
            }

            setting = ModelExtensions.EnsureRoot(setting);
            // setting is normalized first because the floor type lookup receives it.
            FloorType floorType = ElementExtensions.FindFloorType(revitFloor, dbDoc, setting);
            if (floorType == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName(revitFloor);
                return null;
            }

            // Elevation is the lowest Z of the boundary's bounds, and the level is searched at or
            // below that height after conversion from internal units.
            double floorElevation = GeometryExtensions3.DynamicBounds(revitFloor.Origin15).Min.Z;
            Level level = ElementExtensions.FindLevelAtOrBelow(dbDoc, ConvertFromInternal(floorElevation, SpecTypeId.Length), setting, true);

            // The horizontal plane at the lowest Z; the outer loop is rebased onto it so the
            // sketch passed to Floor.Create is flat.
            Pose horizon = new Pose() {Location = new Vector3D() {Z = floorElevation}, Normal = Vector3.UnitZ};
            Curve2 xCurve = GeometryExtensions2.RebaseLoop(revitFArea.Parent, horizon);
            // The plane fitted through the boundary (tolerance 1e-06) decides whether the floor is
            // flat or sloped.
            Pose floorPlane = GeometryExtensions.FitPlane(revitFArea, 1e-06);
            // 1 - |n·Z| is zero for a level plane. For example, with Scale 0.001 a 2° tilt gives
            // about 0.0006 and counts as flat, while 3° gives about 0.0014 and takes the sloped
            // branch.
            if (1 - Math.Abs(GeometryExtensions3.Dot(Vector3.UnitZ, floorPlane.Normal)) <= setting.Scale)
            {
                // The flat floor is created on the level, then the parameter cast from -1001951
                // gets the fitted plane's height minus the level's project elevation.
                floor = Floor.Create(
                    dbDoc, new List<CurveLoop>() {ToCurveLoop(xCurve)}, floorType.Id, level.Id);
                PointTransforms.SetParameter(floor, unchecked((BuiltInParameter) (-1001951)),
                    ConvertFromInternal(floorPlane.Location.Z, SpecTypeId.Length) - level.ProjectElevation, false);
                dbDoc.Regenerate();
            }

            else
            {
                // The normal is flipped upward so the angle to Z lies between 0 and 90°, keeping
                // the slope positive before its sign is applied.
                Vector3 normFloor = floorPlane.Normal;
                if (normFloor.Z < 0) normFloor = -floorPlane.Normal;
                double slopeRadians = GeometryExtensions3.VectorAngle(normFloor, Vector3.UnitZ);
                // The tangent is rise over run; for example, a 10° tilt gives about 0.176.
                double zSlope = Math.Tan(slopeRadians);

                // Slope direction comes from the upward normal, projected through Pose.Forward and
                // normalized to a unit XYZ.
                XYZ directionLine = ToXyz(GeometryExtensions2.ProjectVectorOntoPlane(normFloor, Pose.Forward)).Normalize();
                // Where the fitted plane meets the horizontal base plane; the slope arrow starts
                // at the point of that line closest to the loop and runs one unit along the slope
                // direction.
                LineSegment alignment = GeometryExtensions3.IntersectLines(floorPlane, horizon, 1e-06);
                XYZ initialPoint = ToXyz(GeometryExtensions3.ClosestPoint(alignment, GeometryExtensions3.GetValue(xCurve), true));
                Line slopeLine = Line.CreateBound(initialPoint, initialPoint + directionLine);
                // The negated slope value is passed together with the arrow line; the outer loop
                // is still the flat loop rebased onto the horizontal plane.
                floor = Floor.Create(
                    dbDoc, new List<CurveLoop>() {ToCurveLoop(xCurve)}, floorType.Id, level.Id,
                    true, slopeLine, -zSlope);
                // For the sloped floor, the height offset is measured at the intersection line's
                // first point instead of the plane origin.
                PointTransforms.SetParameter(floor, unchecked((BuiltInParameter) (-1001951)),
                    ConvertFromInternal(alignment.First.Z, SpecTypeId.Length) - level.ProjectElevation, false);
                // The parameter cast from -1002050 is set to the floor type's id after creation.
                PointTransforms.SetParameter(floor, unchecked((BuiltInParameter) (-1002050)), floorType.Id);
            }

            // Reports when Floor.Create returned nothing; null is then returned before any
            // openings are cut.
            FamilyLoaderExtensions.ReportMissingElement(floor, revitFloor);
            if (floor == null) return null;
            // Regenerate before cutting openings so they are cut against the created floor
            // geometry.
            dbDoc.Regenerate();
            // Child loops are rebased onto the fitted floor plane, not onto the horizontal base
            // plane, before being cut as openings.
            if (revitFArea.Children != null)
            {
                foreach (Curve2 opening in revitFArea.Children)
                    dbDoc.Create.NewOpening(floor,
                        RevitHelpers2.ToCurveArray(EdgeCurves(GeometryExtensions2.RebaseLoop(opening, floorPlane))), true);
            }

            // Each item whose Parent is a ConstraintGroup cuts an opening from its outer loop
            // without rebasing. Items of any type other than NoteRecord are still cut but logged
            // as unsupported, and items without a valid boundary are only logged.
            foreach (IParentBinding item in revitFloor.Items)
            {
                ConstraintGroup itemArea = item.Parent as ConstraintGroup;
                if (itemArea == null)
                {
                    Logger.WriteInfo(string.Format(StringTable.Generating_Floor_Opening_Skipped_Due_Invalid_Boundary(),
                        revitFloor.UniqueId, item.Id));
                }
                else
                {
                    dbDoc.Create.NewOpening(floor, RevitHelpers2.ToCurveArray(EdgeCurves(itemArea.Parent)), true);
                    if (!(item is NoteRecord))
                        Logger.WriteInfo(string.Format(StringTable.Generating_Floor_Opening_Unsupported_Type(),
                            item.GetType().Name, revitFloor.UniqueId, item.Id));
                }
            }

            // The offset is read back before the entity parameters are applied, since that step
            // may move the floor to another level.
            double heightOffset = ElementExtensions.GetDoubleBuiltInParameter(floor, unchecked((BuiltInParameter) (-1001951)), true);
            PointTransforms.ApplyEntityParameters(floor, (IEntity) revitFloor, setting);
            // If the floor ended up on a different level than the one found, the gap between the
            // two project elevations is added. For example, a found level at 3000 and a floor
            // level at 2990 add the internal-unit equivalent of 10, keeping the absolute height.
            if (ElementExtensions.GetIntegerId(floor.LevelId) != ElementExtensions.GetIntegerId(level.Id))
            {
                // Avoid multiple level issue when breaking up that has similiar
                // Level offset (minor difference)
                Level flLevel = dbDoc.GetElement(floor.LevelId) as Level;
                heightOffset += ConvertToInternal(level.ProjectElevation - flLevel.ProjectElevation, SpecTypeId.Length);
            }

            // The adjusted offset is written back after the entity parameters, so it wins over any
            // value they set for this parameter.
            PointTransforms.SetParameter(floor, unchecked((BuiltInParameter) (-1001951)), heightOffset, true);
            PointTransforms.CacheElement(guidLevelCache, (IEntity) revitFloor, floor);
            return floor;
        }

        #endregion

        #region Material

        /// <summary>Creates a material based on the source node that has been provided</summary>
        /// <param name="revitMaterial">Material source</param>
        /// <param name="dbDoc">Database source</param>
        /// <param name="setting">Settings (Left null to use defaults)</param>
        /// <param name="guidLevelCache">Material identification storage</param>
        /// <returns>Material</returns>
        public static Material CreateMaterial(
            this Node revitMaterial,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {
            // Only the record is null-checked here; the document is used directly below.
            if (revitMaterial == null) return null;
            Material material = ElementExtensions.GetSingleElementByGuid<Material>(guidLevelCache, dbDoc, revitMaterial.UniqueId);
            if (material != null) return material;
            setting = ModelExtensions.EnsureRoot(setting);
            // Revit's Material.Create throws when it rejects the name, for example one already
            // used in the document; the catch turns that into a logged null.
            try
            {
                material = dbDoc.GetElement(Material.Create(dbDoc, revitMaterial.Description)) as Material;
            }
            catch
            {
                Logger.Write(string.Format(StringTable.Generating_Material_Failed_Typename_Isn_t_Valid(), revitMaterial.UniqueId));
                return null;
            }

            // Links are applied one by one in enumeration order onto the new material.
            foreach (App.Graph2.Element2 item in revitMaterial.Links)
            {
                PointTransforms.ApplyMaterialLink(material, item);
            }

            // Entity parameters and caching follow the same order as the other creators.
            PointTransforms.ApplyEntityParameters(material, (IEntity) revitMaterial, setting);
            PointTransforms.CacheElement(guidLevelCache, (IEntity) revitMaterial, material);
            return material;
        }

        #endregion

        #region Rebar

        /// <summary>
        /// Converts a shaped bar to a Revit Rebar, dispatching on its runtime type
        /// </summary>
        public static Rebar CreateRebar(
            this IShaped revitRebar,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {
            // The dynamic argument makes overload resolution happen at run time on the actual
            // type: ValuedPosition and TimedPosition pick their public overloads. Any other type
            // falls back to the IShaped overload, which is reachable because the call is made
            // inside this class.
            dynamic rebar = revitRebar;
            return ElementConverters.CreateFreeFormRebar(rebar, dbDoc, setting, guidLevelCache);
        }

        /// <summary>Creates a free form rebar from the bar source</summary>
        /// <param name="revitRebar">Bar source</param>
        /// <param name="dbDoc">Database source</param>
        /// <param name="setting">Settings</param>
        /// <param name="guidLevelCache">Id based caching</param>
        /// <returns>A single revit rebar component</returns>
        public static Rebar CreateFreeFormRebar(
            this ValuedPosition revitRebar,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {
            // The cast to IShaped binds the call to the shared private overload; without it,
            // overload resolution would select this same method again and recurse.
            return CreateFreeFormRebar((IShaped) revitRebar, dbDoc, setting, guidLevelCache);
        }

        /// <summary>Creates a free form rebar with hooks at both ends</summary>
        /// <param name="revitRebar">Bar source</param>
        /// <param name="dbDoc">Database source</param>
        /// <param name="setting">Settings</param>
        /// <param name="guidLevelCache">Id based caching</param>
        /// <returns>A single revit rebar component</returns>
        public static Rebar CreateFreeFormRebar(
            this TimedPosition revitRebar,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {
            // Same cast as the ValuedPosition overload, forwarding to the shared implementation.
            return CreateFreeFormRebar((IShaped) revitRebar, dbDoc, setting, guidLevelCache);
        }

        /// <summary>Runs the whole stuff</summary>
        private static Rebar CreateFreeFormRebar(
            this IShaped revitRebar,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {
            // Null record or document yields null without a log entry.
            if (revitRebar == null || dbDoc == null) return null;
            Rebar rebar = ElementExtensions.GetSingleElementByGuid<Rebar>(guidLevelCache, dbDoc, revitRebar.Id);
            if (rebar != null) return rebar;
            setting = ModelExtensions.EnsureRoot(setting);


            Element hostRebar = null;
            // The host element id is read from Extras under the host key and must unbox to long; a
            // missing key skips the bar with a log entry.
            if (revitRebar.Extras.ContainsKey(StringTable.RebarHostKey()))
                hostRebar = dbDoc.GetElement(RevitHelpers2.ToElementId((long) revitRebar.Extras[StringTable.RebarHostKey()]));
            else
            {
                Logger.Write(StringTable.Generating_Rebar_Skips_Due_InvalidTag());
                return null;
            }

            // A stored id that no longer resolves to an element in this document also skips the
            // bar.
            if (hostRebar == null)
            {
                Logger.Write(string.Format(StringTable.Generating_Rebar_Skips_Due_InvalidHostId(),
                    revitRebar.Extras[StringTable.RebarHostKeyForMessage()]));
                return null;
            }

            // When no bar type is found, the log shows Offset × 1000 truncated to int; for
            // example, 0.016 is logged as 16.
            RebarBarType type = ElementExtensions.FindRebarBarType(revitRebar, dbDoc, setting);
            if (type == null)
            {
                Logger.Write(string.Format(StringTable.Generating_Rebar_Skips_Due_InvalidSymbol(),
                    (int) (revitRebar.Offset * 1000d)));
                return null;
            }

            // Three parameters on the bar type are set to twice Scale, for example 0.016 for a
            // Scale of 0.008. They are written on the type, so they hold for every bar of that
            // type.
            PointTransforms.SetParameter(type, unchecked((BuiltInParameter) (-1017010)), revitRebar.Scale * 2d, true);
            PointTransforms.SetParameter(type, unchecked((BuiltInParameter) (-1017041)), revitRebar.Scale * 2d, true);
            PointTransforms.SetParameter(type, unchecked((BuiltInParameter) (-1017019)), revitRebar.Scale * 2d, true);
            RebarFreeFormValidationResult status =
                RebarFreeFormValidationResult.Success;
            // The anchor becomes a single curve set. It is copied into an IList of IList because
            // Rebar.CreateFreeForm takes that interface type, and a List of List cannot be
            // converted to it directly.
            List<List<Curve>> native = new List<List<Curve>>() {EdgeCurves(revitRebar.Anchor)};
            IList<IList<Curve>> iList = new List<IList<Curve>>();
            foreach (List<Curve> item in native)
                iList.Add(item);
            rebar = Rebar.CreateFreeForm(dbDoc, type, hostRebar, iList, out status);
            // Any validation status other than Success is treated as failure and returns null.
            if (rebar == null || status != RebarFreeFormValidationResult.Success) return null;
            // The check is for the exact type, so only TimedPosition itself, not a derived type,
            // goes through the hook assignment.
            if (revitRebar.GetType() == typeof(TimedPosition))
            {
                // The first RebarHookType in collector order that passes the cached predicate is
                // used.
                var hookType = new FilteredElementCollector(dbDoc).OfClass(typeof(RebarHookType)).Where(DelegateCache.Instance.IsElementAlt2).FirstOrDefault() as RebarHookType;
                if (hookType != null)
                {
                    // Both ends use the first hook type that passes the cached predicate, each with
                    // left orientation. If no hook type matches, the bar is left without hooks.
                    rebar.SetHookTypeId(0, hookType.Id);
                    rebar.SetHookTypeId(1, hookType.Id);
                    rebar.SetHookOrientation(0, RebarHookOrientation.Left);
                    rebar.SetHookOrientation(1, RebarHookOrientation.Left);
                }
            }
            // Parameters are applied and the bar is cached only after creation and hook setup have
            // succeeded.
            PointTransforms.ApplyEntityParameters(rebar, (IEntity) revitRebar, setting);
            PointTransforms.CacheElement(guidLevelCache, (IEntity) revitRebar, rebar);
            return rebar;
        }

        #endregion

        #region Roof

        /// <summary>Converts a roof source with its boundary to a footprint roof</summary>
        /// <param name="revitRoof">Roof with boundary curves</param>
        /// <param name="dbDoc">Database instance</param>
        /// <param name="setting">Settings</param>
        /// <param name="guidLevelCache">Id cache</param>
        /// <returns>Revit Model.</returns>
        public static RoofBase CreateRoof(
            this ReceiptRecord revitRoof,
            Document dbDoc,
            ConfigRoot setting = null,
            Dictionary<Guid, List<long>> guidLevelCache = null)
        {

            // Guards
            if (!(revitRoof != null && revitRoof.Primary != null) || dbDoc == null) return null;
            // Heat up cache
            RoofBase roof = ElementExtensions.GetSingleElementByGuid<RoofBase>(guidLevelCache, dbDoc, revitRoof.UniqueId);
            // A cached roof is returned before the boundary is even inspected.
            if (roof != null) return roof;
            // Extraction
            ConstraintGroup boundary = revitRoof.Primary as ConstraintGroup;
            // Primary must be a ConstraintGroup so its Parent (outer loop) and Children (openings)
            // can be used.
            if (boundary == null)
            {
                Logger.Write(StringTable.Generating_Slab_Skips_Due_InvalidSourceData());
                return null;
            }

            // Configure and derive
            setting = ModelExtensions.EnsureRoot(setting);
            // A missing roof type is reported with the record's full type name.
            RoofType roofType = ElementExtensions.FindRoofType(revitRoof, dbDoc, setting);
            if (roofType == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName(revitRoof);
                return null;
            }

            // A missing level returns null without a separate log entry.
            Level level = ElementExtensions.FindLevelAtOrBelow(dbDoc, (Component) revitRoof.Primary, setting, true);
            if (level == null) return null;

            // Create
            double levelElevation = ConvertToInternal(level.Elevation, SpecTypeId.Length);
            // The footprint is sketched on a horizontal plane at the level's elevation, converted
            // to internal units, with an upward normal.
            Pose basePlane = GeometryFactory.CreatePlaneRay(GeometryFactory.CreatePoint(0d, 0d, levelElevation),
                GeometryFactory.CreateVector(0d, 0d, 1d));
            Curve2 outline = GeometryExtensions2.RebaseLoop(boundary.Parent, basePlane);
            CurveArray curves = RevitHelpers2.ToCurveArray(EdgeCurves(outline));
            ModelCurveArray modelCurves = new ModelCurveArray();
            // Revit creates the footprint roof from the flattened outline, and the model curves it
            // generates come back through the out parameter.
            roof = dbDoc.Create.NewFootPrintRoof(curves, level, roofType, out modelCurves);
            if (roof != null)
            {
                // When present, the parameter cast from -1001702 is cleared to InvalidElementId.
                Parameter topConstraint = roof.get_Parameter(unchecked((BuiltInParameter) (-1001702)));
                if (topConstraint != null)
                    topConstraint.Set(ElementId.InvalidElementId);
                // With more than two boundary points, the slab shape is reset and a point is drawn
                // for each vertex whose height differs from the base plane by more than Ratio. For
                // example, with Ratio 0.01, a vertex 0.5 above is drawn and one 0.005 above is
                // not.
                List<Vector3D> points = GeometryExtensions3.AsPointList(boundary.Parent);
                if (points != null && points.Count > 2)
                {
                    SlabShapeEditor editor = roof.SlabShapeEditor;
                    editor.ResetSlabShape();
                    foreach (Vector3D point in points)
                    {
                        if (Math.Abs(point.Z - basePlane.Location.Z) > setting.Ratio)
                        {
                            XYZ vertex = ToXyz(point);
                            editor.DrawPoint(vertex);
                        }
                    }
                }
            }

            // Reports when no roof was created; the null return follows.
            FamilyLoaderExtensions.ReportMissingElement(roof, revitRoof);
            if (roof == null) return null;
            // Regenerate before cutting openings so they are cut against the created roof.
            dbDoc.Regenerate();
            // Child loops are rebased onto the same base plane as the outline before being cut as
            // openings.
            if (boundary.Children != null)
                foreach (Curve2 opening in boundary.Children)
                    dbDoc.Create.NewOpening(roof,
                        RevitHelpers2.ToCurveArray(EdgeCurves(GeometryExtensions2.RebaseLoop(opening, basePlane))), true);
            // Line openings are not converted; their presence is only logged.
            if (revitRoof.Lines != null && revitRoof.Lines.Any()) Logger.WriteInfo(StringTable.Generating_Slab_Unsupported_Opening());
            PointTransforms.ApplyEntityParameters(roof, (IEntity) revitRoof, setting);
            double levelOffset = 0d;

            // As with floors, when the roof ends on a different level than the one found, the
            // project-elevation gap is added so the roof keeps its height. The result is then
            // written to the parameter cast from -1001701.
            if (ElementExtensions.GetIntegerId(roof.LevelId) != ElementExtensions.GetIntegerId(level.Id))
            {
                Level roofLevel = dbDoc.GetElement(roof.LevelId) as Level;
                levelOffset += ConvertToInternal(level.ProjectElevation - roofLevel.ProjectElevation, SpecTypeId.Length);
            }

            PointTransforms.SetParameter(roof, unchecked((BuiltInParameter) (-1001701)), levelOffset, true);
            PointTransforms.CacheElement(guidLevelCache, (IEntity) revitRoof, roof);
            return roof;
        }

        #endregion

        #endregion

        /// <summary>
        /// Looks up the cache by w.Id first. On a miss it searches the categories in y with the
        /// normalized settings, and any result that is not a FamilySymbol becomes null. It then
        /// applies WithOtherProperties and stores the symbol through TryAddToCache rather than
        /// CacheElement.
        /// </summary>
        public static FamilySymbol ResolveFamilySymbol(
            this AbstractTypeRule w,
            Document x,
            IEnumerable<BuiltInCategory> y = null,
            ConfigRoot aa = null,
            Dictionary<Guid, List<long>> ab = null
        )
        {
            if (w == null || x == null)
                return null;
            var elementAe = ElementExtensions.GetSingleElementByGuid<FamilySymbol>(ab, x, w.Id);
            if (elementAe != null)
                return elementAe;

            aa = ModelExtensions.EnsureRoot(aa);
            elementAe = ElementExtensions.FindTypeInCategories(w, x, y, aa) as FamilySymbol;
            if (elementAe == null)
                return null;

            PointTransforms.WithOtherProperties(elementAe, w, aa);
            PointTransforms.TryAddToCache(ab, w, elementAe);
            return elementAe;
        }

    }
}
