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
            if (w == null)
                return null;

            y = ModelExtensions.EnsureRoot(y);
            // The cache key includes the host, so the same instance converted with and without a
            // host yields two separate cached records.
            var elementKey = ElementExtensions.FormatIdLabel(w.Id, x);
            var elementRab = ElementExtensions.GetSingleElementByKey<RefundRecord>(z, elementKey);
            if (elementRab != null)
                return elementRab;

            var eachRabTag = ElementExtensions.FindHostedPart(w, x, y);

            // A missing geometry part is fatal only for hosted instances. Unhosted ones log the
            // error and still produce a record with a null recipient.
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
        public static RefundRecord ResolveFamilyInstance(
            this FamilyInstance w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null) => w.ResolveHostedFamilyInstance(null, x, y);
        private static PaymentRecord BuildBoundedWall(
            this Wall w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null
        )
        {
            Element2 element = null;
            var elementRab = new List<IParentBinding>();
            Dictionary<ConstraintGroup, List<ConstraintGroup>> matMap = null;
            // With no bounding box (for example, no geometry) nothing is converted and the type
            // error below is logged, but an empty record is still returned.
            var boundingBoxXYZ = w.get_BoundingBox(null);
            if (boundingBoxXYZ != null)
            {
                var doorMap = ElementExtensions.GetInsertIds(w, CodeB.Code4);
                var spaceSeparatorMap = ElementExtensions.GetSingleElementByKey<ElementLookupMap>(y, ElementExtensions.ToFormattedId(w.Id));
                // A precomputed lookup map in the cache takes priority over rebuilding the element
                // map from the wall and its inserts.
                matMap = spaceSeparatorMap != null ? spaceSeparatorMap.ItemGroups : ElementExtensions.BuildElementMap(w, doorMap, x);

                if (matMap != null)
                {
                    // Every insert id is cast to FamilyInstance; an insert of another element type
                    // would throw here.
                    var doors = doorMap
                        .Select(t => w.Document.GetElement(t))
                        .Cast<FamilyInstance>()
                        .ToList();

                    var keys = new List<Element2>(matMap.Keys);
                    // A single key is used directly; several are wrapped in one NodeList so the
                    // record always has exactly one issuer.
                    element = keys.Count == 1 ? keys[0] : new NodeList { Nodes = keys };

                    foreach (var row in matMap.Values)
                    {
                        elementRab.AddRange(row.Select(l => l.TraverseSpaceSeparatorToMesh()));
                    }

                    // Swing doors go through the hosted-instance path with this wall as host, so
                    // they are cached under a host-specific key. Sliding doors use their own mesh
                    // conversion.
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

            // Logged both when no map could be built and when the map is empty.
            if (matMap == null || matMap.Count == 0)
                FamilyLoaderExtensions.LogElementTypeError(w);

            return new PaymentRecord { Issuer = element, Entries = elementRab};
        }
        public static PaymentRecord ResolveWall(
            this Wall w,
            ConfigRoot x = null,
            Dictionary<string, List<IEntity>> y = null
        )
        {
            if (w == null)
                return null;

            x = ModelExtensions.EnsureRoot(x);
            // A cached record for this element id is returned as is, so later conversions reuse
            // the first result and skip the parameter passes below.
            var elementRab = ElementExtensions.GetSingleElementByKey<PaymentRecord>(y, w.Id);
            if (elementRab != null)
                return elementRab;

            // Walls that belong to a stacked wall are skipped here, so they are not converted as
            // separate walls. The null check runs before the comparison with InvalidElementId.
            if (w.StackedWallOwnerId != null
                && w.StackedWallOwnerId != ElementId.InvalidElementId)
                return null;

            // A wall with a curtain grid is built from its panels; any other wall is built from
            // its layer/space-separator map.
            elementRab = w.CurtainGrid == null
                ? w.BuildBoundedWall(x, y)
                : w.BuildCurtainWall(x, y);

            if (elementRab == null)
                return null;

            var wallType = w.Document.GetElement(w.GetTypeId()) as HostObjAttributes;
            var parameterText = ElementExtensions.GetSanitizedParameterText(w, x);
            var host = GetLayerMap(wallType, parameterText, x, y);
            elementRab.Receipt = host;
            elementRab.Description = ElementExtensions.GetFamilyAndTypeName(w);
            PointTransforms.WithCommonParameters(elementRab, w);
            PointTransforms.WithOtherProperties(elementRab, w, x.Templates);
            PointTransforms.WithMaterialLayerMaps(elementRab, w, x.Templates);
            // Cache only after all parameter passes so a cached record is always complete.
            PointTransforms.TryAddToCache(y, w.Id, elementRab);
            return elementRab;
        }
    }
}
