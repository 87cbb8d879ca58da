/*
 * Converts between the program's records and Revit elements in both directions. The Place methods
 * turn beam and column records into FamilyInstance objects. Each one reuses an element already
 * cached under the record's GUID; otherwise it resolves the geometry, a level and a family symbol,
 * creates the instance, regenerates the document, copies material and other properties, and caches
 * the result. The Resolve methods go the other way: they turn family instances, walls and their
 * curtain grids or inserts into RefundRecord and PaymentRecord objects. Most converters read their
 * cache dictionary first and write to it last, so passing the same dictionary across calls keeps
 * repeated conversions from producing duplicates.
 */
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Diagnostics;
using ElementGraphModels;
using Geometry;
using Loading;
using Mapping;
using Model;
using Models;
using Options;
using Resources;
using Shared.Codes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {

        /// <summary>
        /// Returns the HostObjAttributes type for a converted value. It looks first in the GUID
        /// cache and otherwise searches the document, optionally limited to the categories in y. A
        /// type found by searching gets the value's other properties and is then cached, while a
        /// cached hit is returned as it is.
        /// </summary>
        public static HostObjAttributes ResolveHostObjAttributes(
            this ConvertedValue w,
            Document x,
            IEnumerable<BuiltInCategory> y = null,
            ConfigRoot aa = null,
            Dictionary<Guid, List<long>> ab = null
        )
        {
            // Returns null for a missing value or document without touching the cache.
            if (w == null || x == null)
                return null;
            var elementAe = ElementExtensions.GetSingleElementByGuid<HostObjAttributes>(ab, x, w.Id);
            if (elementAe != null)
                return elementAe;

            // The config is filled in only after the cache lookup, because a cache hit needs no
            // options.
            aa = ModelExtensions.EnsureRoot(aa);
            elementAe = ElementExtensions.FindHostAttributes(w, x, y, aa);
            if (elementAe == null)
                return null;

            PointTransforms.WithOtherProperties(elementAe, w, aa);
            PointTransforms.TryAddToCache(ab, w, elementAe);
            return elementAe;
        }

        /// <summary>
        /// Routes a binding to the right placement method. Beams and columns have dedicated paths.
        /// Any other type is cast to dynamic so that the CreateFamilyInstance overload is chosen
        /// from the runtime type, and if no overload fits, the runtime binder throws.
        /// </summary>
        public static FamilyInstance PlaceFamilyInstance(
            this IPivotBinding w,
            Document x,
            ConfigRoot y = null,
            Dictionary<Guid, List<long>> aa = null)
        {
            switch (w)
            {
                case ShipmentRecord beam:
                    return beam.PlaceBeam(x, y, aa);
                case LedgerEntry column:
                    return column.PlaceColumn(x, y, aa);
                default:
                    return CreateFamilyInstance((dynamic)w, x, y, aa);
            }
        }

        /// <summary>
        /// Places a beam record as a curve-driven family instance. Each failed step (geometry,
        /// level, line, symbol, placement type or creation) ends with null, and most of them log a
        /// message first.
        /// </summary>
        public static FamilyInstance PlaceBeam(
            this ShipmentRecord w,
            Document x,
            ConfigRoot y = null,
            Dictionary<Guid, List<long>> aa = null)
        {
            if (w == null || x == null)
                return null;

            var elementAe = ElementExtensions.GetSingleElementByGuid<FamilyInstance>(aa, x, w.UniqueId);
            if (elementAe != null)
                return elementAe;

            y = ModelExtensions.EnsureRoot(y);
            // The geometry is normalized before the level lookup, because the level is searched
            // relative to this geometry.
            var wcbGeometry = ElementExtensions.NormalizeCurveDirection(w, y);
            if (wcbGeometry == null)
                return null;

            var level = ElementExtensions.FindLevelAtOrBelow(x, wcbGeometry, y, true);
            if (level == null)
                return null;

            // Only a straight Line is accepted; an arc or any other curve from EdgeToCurve is
            // logged and rejected.
            var wcbArcLine = EdgeToCurve(wcbGeometry) as Line;
            if (wcbArcLine == null)
            {
                Logger.Write(string.Format(StringTable.Generating_Beam_with_Guid_Failed_Due_Curve_Is_Invalid(), w.UniqueId));
                return null;
            }
            var matcherMember = ElementExtensions.FindFamilySymbol(w, x, y);
            if (matcherMember == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName(w);
                return null;
            }

            // The family must be placeable along a line: two-level based, curve based, curve-based
            // detail or curve-driven structural. Any other placement type is reported as a
            // mismatch.
            var placementType = matcherMember.Family.FamilyPlacementType;
            if (placementType != FamilyPlacementType.TwoLevelsBased &&
                placementType != FamilyPlacementType.CurveBased &&
                placementType != FamilyPlacementType.CurveBasedDetail &&
                placementType != FamilyPlacementType.CurveDrivenStructural)
            {
                FamilyLoaderExtensions.ReportTypeIdMismatch(w, matcherMember);
                return null;
            }

            // The beam is placed from its line with StructuralType.Column.
            elementAe = x.Create.NewFamilyInstance(wcbArcLine, matcherMember, level, StructuralType.Column);
            // Regenerating here makes the new instance's parameters readable before they are
            // checked and written below.
            x.Regenerate();

            // The missing-element report runs before the null check, so a failed creation is
            // logged before the method returns null.
            FamilyLoaderExtensions.ReportMissingElement(elementAe, w);
            if (elementAe == null)
                return null;

            // Material is applied only when Details is a PriceQuote whose Unit resolves to a
            // Material in this document. The parameter must also exist, hold a value and be
            // writable; otherwise an error is logged and the instance keeps its current material.
            if (w.Details is PriceQuote quote)
            {
                if (quote.Unit != null)
                {
                    var matType = x.GetElement(ElementExtensions.GetElementIdFromReference(quote.Unit)) as Material;

                    if (matType != null)
                    {
                        var param = elementAe.get_Parameter(unchecked((BuiltInParameter)(-1005500)));

                        if (param != null && param.HasValue && !param.IsReadOnly)
                            elementAe.StructuralMaterialId = matType.Id;
                        else
                            Logger.LogError(string.Format(StringTable.StructuralMaterialNotSet(), elementAe.Id));
                    }
                }
            }

            // Each of these two parameters is written only where the placed family has it.
            elementAe.get_Parameter(unchecked((BuiltInParameter)(-1001357)))?.Set(-1000d);
            elementAe.get_Parameter(unchecked((BuiltInParameter)(-1001358)))?.Set(1000d);
            // The extra parameter is set to 0 only when the two ends of the normalized geometry
            // coincide as tested by HasCoincidentEnds.
            if (GeometryExtensions3.HasCoincidentEnds(wcbGeometry))
                PointTransforms.TweakParameterInHorizontalStructure(elementAe, unchecked((BuiltInParameter)(-1150171)), 0);

            // Properties and structural parameters are applied before caching, so a later cache
            // hit returns a fully set-up instance.
            PointTransforms.WithOtherProperties(elementAe, w, y);
            PointTransforms.ApplyStructuralParameters(elementAe, w, y);
            PointTransforms.TryAddToCache(aa, w, elementAe);
            return elementAe;
        }

        /// <summary>
        /// Places a column record as a point-based family instance at the lower end of its axis,
        /// after checking that the axis is close enough to vertical.
        /// </summary>
        public static FamilyInstance PlaceColumn(
            this LedgerEntry w,
            Document x,
            ConfigRoot y = null,
            Dictionary<Guid, List<long>> aa = null)
        {
            if (w == null || x == null)
                return null;

            var elementAe = ElementExtensions.GetSingleElementByGuid<FamilyInstance>(aa, x, w.UniqueId);
            if (elementAe != null)
                return elementAe;

            y = ModelExtensions.EnsureRoot(y);
            var wcbGeometry = ElementExtensions.NormalizeCurveDirection(w, y);
            if (wcbGeometry == null)
                return null;

            // The tilt is measured as 1 minus the absolute dot product of the unit axis with Z. A
            // vertical axis gives 0, and a 45-degree axis gives about 1 - 0.707 = 0.293. Any tilt
            // above y.Scale rejects the column, and an upside-down axis counts as vertical because
            // of the absolute value.
            var cross = 1d - Math.Abs(GeometryExtensions3.Dot(GeometryExtensions3.UnitEdgeVector(wcbGeometry, 1e-06), Vector3.UnitZ));
            if (cross > y.Scale)
            {
                Logger.LogWarning(string.Format(StringTable.ColumnNotVertical(), w.UniqueId));
                return null;
            }

            var level = ElementExtensions.FindLevelAtOrBelow(x, wcbGeometry, y, true);
            if (level == null)
                return null;

            var matcherMember = ElementExtensions.FindFamilySymbol(w, x, y);
            if (matcherMember == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName(w);
                return null;
            }

            var placementType = matcherMember.Family.FamilyPlacementType;
            // Unlike beams, columns accept only a one-level-based family, because they are placed
            // from a single point.
            if (placementType != FamilyPlacementType.OneLevelBased)
            {
                Logger.LogWarning(string.Format(StringTable.UnsupportedPlacementType(), placementType, w.UniqueId));
                return null;
            }

            // Picks the endpoint with the smaller Z as the insertion point; when both ends have
            // the same Z, Second is used.
            var point = wcbGeometry.First.Z < wcbGeometry.Second.Z ? wcbGeometry.First : wcbGeometry.Second;
            var pointXyz = ToXyz(point);
            elementAe = x.Create.NewFamilyInstance(pointXyz, matcherMember, level, StructuralType.Footing);
            x.Regenerate();

            FamilyLoaderExtensions.ReportMissingElement(elementAe, w);
            if (elementAe == null)
                return null;

            // This follows the same material rule as beams but reads the quote from Credit instead
            // of Details.
            if (w.Credit is PriceQuote quote)
            {
                if (quote.Unit != null)
                {
                    var matType = x.GetElement(ElementExtensions.GetElementIdFromReference(quote.Unit)) as Material;

                    if (matType != null)
                    {
                        var param = elementAe.get_Parameter(unchecked((BuiltInParameter)(-1005500)));

                        if (param != null && param.HasValue && !param.IsReadOnly)
                            elementAe.StructuralMaterialId = matType.Id;
                        else
                            Logger.LogError(string.Format(StringTable.StructuralMaterialNotSet(), elementAe.Id));
                    }
                }
            }

            PointTransforms.WithOtherProperties(elementAe, w, y);
            PointTransforms.ApplyStructuralParameters(elementAe, w, y);
            PointTransforms.TryAddToCache(aa, w, elementAe);
            return elementAe;
        }
        /// <summary>
        /// Builds a RefundRecord for an instance whose geometry part x is already known. It neither
        /// reads nor writes the record cache, so every call creates a new record. A null instance
        /// or a null part gives null.
        /// </summary>
        public static RefundRecord ResolveFamilyInstanceOfType(
            this FamilyInstance w,
            Element2 x = null,
            ConfigRoot y = null,
            Dictionary<string, List<IEntity>> z = null)
        {
            if (w == null || x == null)
                return null;

            y = ModelExtensions.EnsureRoot(y);
            var elementRab = new RefundRecord { Recipient = x, Description = ElementExtensions.GetFamilyAndTypeName(w) };
            var typer = w.Document.GetElement(w.GetTypeId()) as FamilySymbol;
            // Signer stays null when the instance's type is not a FamilySymbol; otherwise it comes
            // from the symbol's layer map.
            elementRab.Signer = typer == null ? null : GetLayerMap(typer, y, z);
            PointTransforms.WithCommonParameters(elementRab, w);
            PointTransforms.WithOtherProperties(elementRab, w, y.Templates);
            PointTransforms.WithMaterialLayerMaps(elementRab, w, y.Templates);
            return elementRab;
        }
        /// <summary>
        /// Builds a PaymentRecord from the panels of a wall's curtain grid. With no panels it logs
        /// a warning and leaves Issuer null. With one binding the Issuer is that binding's parent;
        /// with several it is a NodeList of all their parents, in order.
        /// </summary>
        private static PaymentRecord BuildCurtainWall(
            this Wall w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null
        )
        {
            var bindings = ElementExtensions.ConvertCurtainGrid(w.CurtainGrid, w.Document, x, y);
            Element2 issuer = null;
            if (bindings == null || bindings.Count == 0)
                Logger.LogWarning(string.Format(StringTable.CurtainWallHasNoPanels(), ElementExtensions.GetIntegerId(w.Id)));
            else if (bindings.Count == 1)
                issuer = bindings[0].Parent;
            else
                issuer = new NodeList { Nodes = bindings.Select(t => t.Parent).ToList() };

            return new PaymentRecord { Issuer = issuer, Entries = bindings };
        }
        /// <summary>
        /// Collects panel bindings from every curtain grid of a roof into one list. A grid whose
        /// conversion returns null is skipped and only marked, and the warning for it is logged
        /// only when other grids did produce panels. Primary follows the same one-or-many rule as
        /// curtain walls.
        /// </summary>
        private static ReceiptRecord BuildRoof(
            this RoofBase w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null
        )
        {
            var bindings = new List<IParentBinding>();
            var grids = ElementExtensions.GetCurtainGrids(w);
            var hasFailedGrid = false;
            Element2 primary;
            foreach (var grid in grids)
            {
                var gridBindings = ElementExtensions.ConvertCurtainGrid(grid, w.Document, x, y);
                if (gridBindings == null)
                    hasFailedGrid = true;
                else
                    bindings.AddRange(gridBindings);
            }

            primary = null;
            if (bindings == null || bindings.Count == 0)
                Logger.LogWarning(string.Format(StringTable.RoofHasNoPanels(), ElementExtensions.GetIntegerId(w.Id)));
            else
            {
                if (hasFailedGrid)
                    Logger.LogWarning(string.Format(StringTable.RoofHasFailedGrids(), ElementExtensions.GetIntegerId(w.Id)));
                primary = bindings.Count == 1
                    ? bindings[0].Parent
                    : new NodeList { Nodes = bindings.Select(t => t.Parent).ToList() };
            }

            return new ReceiptRecord { Primary = primary, Lines = bindings };
        }
        /// <summary>
        /// Convert from FamilyInstance to RefundRecord.
        /// </summary>
        /// <param name="w">FamilyInstance to process</param>
        /// <param name="x">Host of the instance. Null if it has none</param>
        /// <param name="y">Options; defaults are used when null</param>
        /// <param name="z">Check whether a RefundRecord is already processed</param>
        /// <returns>A RefundRecord</returns>
        public static RefundRecord ResolveHostedFamilyInstance(
            this FamilyInstance w,
            HostObject x = null,
            ConfigRoot y = null,
            Dictionary<string, List<IEntity>> z = null)
        {
            // Unlike ResolveFamilyInstanceOfType, this method needs no host and caches its result
            // under a key built from the instance id and the host.
            if (w == null)
                return null;

            y = ModelExtensions.EnsureRoot(y);
            var elementKey = ElementExtensions.FormatIdLabel(w.Id, x);
            var elementRab = ElementExtensions.GetSingleElementByKey<RefundRecord>(z, elementKey);
            if (elementRab != null)
                return elementRab;

            var eachRabTag = ElementExtensions.FindHostedPart(w, x, y);

            // A missing part is handled differently depending on the host. Without a host the
            // error is logged and a record is still built with a null Recipient. With a host the
            // error is logged and null is returned.
            if (eachRabTag == null)
            {
                if (x == null)
                    Logger.LogError(string.Format(StringTable.InstanceGeometryMissing(), ElementExtensions.GetIntegerId(w.Id)));
                else
                {
                    Logger.LogError(string.Format(StringTable.HostedInstanceGeometryMissing(), ElementExtensions.GetIntegerId(w.Id)));
                    return null;
                }
            }

            elementRab = new RefundRecord { Recipient = eachRabTag, Description = ElementExtensions.GetFamilyAndTypeName(w) };
            var typer = w.Document.GetElement(w.GetTypeId()) as FamilySymbol;
            elementRab.Signer = typer == null ? null : GetLayerMap(typer, y, z);
            PointTransforms.WithCommonParameters(elementRab, w);
            PointTransforms.WithOtherProperties(elementRab, w, y.Templates);
            PointTransforms.WithMaterialLayerMaps(elementRab, w, y.Templates);
            PointTransforms.TryAddToCache(z, elementKey, elementRab);
            return elementRab;
        }
        /// <summary>
        /// This is the unhosted case, so the cache key is built with a null host.
        /// </summary>
        public static RefundRecord ResolveFamilyInstance(
            this FamilyInstance w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null) => w.ResolveHostedFamilyInstance(null, x, y);
        /// <summary>
        /// Builds the record for a wall that has no curtain grid. Its geometry comes from a map of
        /// constraint groups, and its door inserts are added as extra bindings. The map is taken
        /// from an ElementLookupMap cached under the wall's formatted id when one exists, and is
        /// otherwise built from the wall and its insert ids.
        /// </summary>
        private static PaymentRecord BuildBoundedWall(
            this Wall w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null
        )
        {
            Element2 element = null;
            var elementRab = new List<IParentBinding>();
            Dictionary<ConstraintGroup, List<ConstraintGroup>> matMap = null;
            // Without a bounding box nothing is built, matMap stays null and the wall type is
            // reported below.
            var boundingBoxXYZ = w.get_BoundingBox(null);
            if (boundingBoxXYZ != null)
            {
                var doorMap = ElementExtensions.GetInsertIds(w, CodeB.Code4);
                var spaceSeparatorMap = ElementExtensions.GetSingleElementByKey<ElementLookupMap>(y, ElementExtensions.ToFormattedId(w.Id));
                matMap = spaceSeparatorMap != null ? spaceSeparatorMap.ItemGroups : ElementExtensions.BuildElementMap(w, doorMap, x);

                if (matMap != null)
                {
                    // Cast<FamilyInstance> throws if an insert id resolves to an element of
                    // another type.
                    var doors = doorMap
                        .Select(t => w.Document.GetElement(t))
                        .Cast<FamilyInstance>()
                        .ToList();

                    // Each key of the map becomes part of the wall's geometry: a single key is
                    // used directly, and several keys are wrapped in a NodeList.
                    var keys = new List<Element2>(matMap.Keys);
                    element = keys.Count == 1 ? keys[0] : new NodeList { Nodes = keys };

                    foreach (var row in matMap.Values)
                    {
                        elementRab.AddRange(row.Select(l => l.TraverseSpaceSeparatorToMesh()));
                    }

                    // Swing doors go through the hosted-instance path with this wall as host, so
                    // they share its cache and its key format. Sliding doors go through their own
                    // traversal, and null results are dropped in both cases.
                    foreach (var door in doors.Where(l => l.IsSwingDoor()))
                    {
                        var eachRab = door.ResolveHostedFamilyInstance(w, x, y);
                        if (eachRab!=null)
                            elementRab.Add(eachRab);
                    }

                    foreach (var door in doors.Where(l => l.IsSlidingDoor()))
                    {
                        var eachRab = door.TraverseSlidingDoorToMesh(w, x, y);
                        if (eachRab != null)
                            elementRab.Add(eachRab);
                    }

                }
            }

            // A missing map and an empty map are both reported. The record is still returned, with
            // a null Issuer and whatever bindings were collected.
            if (matMap == null || matMap.Count == 0)
                FamilyLoaderExtensions.ReportElementType(w);

            return new PaymentRecord { Issuer = element, Entries = elementRab};
        }
        /// <summary>
        /// Converts a wall into a PaymentRecord. The wall is cached under its Id, and the curtain
        /// or bounded builder is chosen by whether the wall has a curtain grid.
        /// </summary>
        public static PaymentRecord ResolveWall(
            this Wall w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null
        )
        {
            if (w == null)
                return null;

            x = ModelExtensions.EnsureRoot(x);
            var elementRab = ElementExtensions.GetSingleElementByKey<PaymentRecord>(y, w.Id);
            if (elementRab != null)
                return elementRab;

            // A wall that belongs to a stacked wall yields null, so only the stacked wall itself
            // is converted.
            if (w.StackedWallOwnerId != null
                && w.StackedWallOwnerId != ElementId.InvalidElementId)
                return null;

            elementRab = w.CurtainGrid == null
                ? w.BuildBoundedWall(x, y)
                : w.BuildCurtainWall(x, y);

            if (elementRab == null)
                return null;

            // Layers are exported from the wall's type, together with a sanitized parameter text,
            // and attached as Receipt before the common properties are copied.
            var wallType = w.Document.GetElement(w.GetTypeId()) as HostObjAttributes;
            var parameterText = ElementExtensions.GetSanitizedParameterText(w, x);
            var host = ExportLayers(wallType, parameterText, x, y);
            elementRab.Receipt = host;
            elementRab.Description = ElementExtensions.GetFamilyAndTypeName(w);
            PointTransforms.WithCommonParameters(elementRab, w);
            PointTransforms.WithOtherProperties(elementRab, w, x.Templates);
            PointTransforms.WithMaterialLayerMaps(elementRab, w, x.Templates);
            // Cached under w.Id, the same key that the lookup above uses; the bounded builder
            // instead uses the formatted id for its map lookups.
            PointTransforms.TryAddToCache(y, w.Id, elementRab);
            return elementRab;
        }
    }
}
