/*
 * Converts Revit family symbols and host types into section and layer data, and sends each kind of
 * record to the routine that builds or finds its Revit element. The profile readers prefer the
 * typed structural section. When it is missing, they fall back to named family parameters, and
 * when geometry is needed they read the symbol's solids. They return null and log a message
 * whenever a required value or face cannot be found. GetCompoundLayerInfo and the ResolveElement
 * overloads take optional settings and a cache. Compound layer results are stored in and read back
 * from the cache under a key built from the element id and prefix.
 */
namespace RevitExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using LineSegment = Geometry.LineSegment;
    using Curve2 = Geometry.Curve2;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.DB.Structure.StructuralSections;
    using Annotations3;
    using App.Configuration;
    using App.Curves;
    using App.Geometry;
    using App.Graph2;
    using App.Models4;
    using App.Contracts3;
    using Pricing;
    using Core.Models;
    using Diagnostics;
    using Geometry;
    using Geometry.Sections;
    using Mapping;
    using Model;
    using Model.Offsets;
    using Model.Ports;
    using Options;
    using Resources;
    using Text;

    public static partial class ElementConverters
    {
        /// <summary>
        /// Builds a Z-profile section from dimensions. On the typed path, flange and web thickness
        /// both come from WallNominalThickness and the flange fillet is zero. On the fallback path,
        /// each dimension comes from its own parameter-name list. Returns null when any of height,
        /// flange length, flange thickness or web thickness is NaN.
        /// </summary>
        private static FlaggedCurve GetZProfileSection(this FamilySymbol symbol)
        {
            double height, flangeLength, flangeThickness, webThickness, innerFillet, flangeFillet;
            var section = symbol.GetStructuralSection();
            if (section is StructuralSectionZProfile zProfile)
            {
                // Values read from the section object go through ConvertToInternal with the
                // SectionDimension spec. Values from the parameter fallback are used exactly as
                // GetDoubleParameterInGroups returns them.
                height = ConvertToInternal(zProfile.Height, SpecTypeId.SectionDimension);
                flangeLength = ConvertToInternal(zProfile.BottomFlangeLength, SpecTypeId.SectionDimension);
                flangeThickness = ConvertToInternal(zProfile.WallNominalThickness, SpecTypeId.SectionDimension);
                webThickness = ConvertToInternal(zProfile.WallNominalThickness, SpecTypeId.SectionDimension);
                innerFillet = ConvertToInternal(zProfile.InnerFillet, SpecTypeId.SectionDimension);
                flangeFillet = 0.0;
            }
            else
            {
                // The log message carries the symbol's name and integer id. Any of the six
                // parameter reads below may yield NaN, which the checks after the branch handle.
                Logger.Log(string.Format(StringTable.ProfileSectionFallbackMessage(), symbol.Name, ElementExtensions.GetIntegerId(symbol.Id)));
                height = ElementExtensions.GetDoubleParameterInGroups(symbol, HeightParameterNames, ParameterGroups, true);
                flangeLength = ElementExtensions.GetDoubleParameterInGroups(symbol, FlangeLengthParameterNames, ParameterGroups, true);
                flangeThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, ColdFormedWallThicknessParameterNames, ParameterGroups, true);
                webThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, FlangeThicknessParameterNames, ParameterGroups, true);
                innerFillet = ElementExtensions.GetDoubleParameterInGroups(symbol, InnerFilletParameterNames, ParameterGroups, true);
                flangeFillet = ElementExtensions.GetDoubleParameterInGroups(symbol, FlangeFilletParameterNames, ParameterGroups, true);
            }
            // Fillets are optional, so a missing fillet becomes zero and does not block the
            // section. The four main dimensions have no such default.
            if (double.IsNaN(innerFillet)) innerFillet = 0.0;
            if (double.IsNaN(flangeFillet)) flangeFillet = 0.0;
            if (!double.IsNaN(height) &&
                !double.IsNaN(flangeLength) &&
                !double.IsNaN(flangeThickness) &&
                !double.IsNaN(webThickness))
                return SectionFactory.CreatePlaceholderSection(height, flangeLength, flangeThickness, webThickness, innerFillet, flangeFillet);
            return null;
        }

        /// <summary>
        /// Builds a half-circle section from a diameter and wall thickness. The diameter and
        /// thickness come from a standard pipe section, from a round HSS section, or from the
        /// NameListOne and NameListEighteen parameters. Returns null when no usable pair is found.
        /// </summary>
        private static TwoValueSet GetRoundSection(this FamilySymbol symbol)
        {
            double wallThickness, diameter;
            var section = symbol.GetStructuralSection();
            if (section is StructuralSectionPipeStandard pipe)
            {
                wallThickness = ConvertToInternal(pipe.WallNominalThickness, SpecTypeId.SectionDimension);
                diameter = ConvertToInternal(pipe.Diameter, SpecTypeId.SectionDimension);
            }
            else if (section is StructuralSectionRoundHSS roundHss)
            {
                wallThickness = ConvertToInternal(roundHss.WallNominalThickness, SpecTypeId.SectionDimension);
                diameter = ConvertToInternal(roundHss.Diameter, SpecTypeId.SectionDimension);
            }
            else
            {
                Logger.Log(string.Format(StringTable.ProfileSectionFallbackMessage(), symbol.Name, ElementExtensions.GetIntegerId(symbol.Id)));
                wallThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListEighteen, ParameterGroups, true);
                diameter = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListOne, ParameterGroups, true);
            }
            // Primary case: both values were found, whichever branch supplied them.
            if (!double.IsNaN(diameter) && !double.IsNaN(wallThickness)) return SectionFactory.CreateHalfCircle(diameter, wallThickness);
            // Reached only when the diameter or thickness is NaN, even on the typed-section paths.
            // The fallback value is doubled before use: a parameter of 0.25 gives a diameter of
            // 0.5. The wall thickness is still required.
            var fallbackDiameter = ElementExtensions.GetDoubleParameterInGroups(symbol, DiameterFallbackParameterNames, ParameterGroups, true);
            if (!double.IsNaN(fallbackDiameter) && !double.IsNaN(wallThickness)) return SectionFactory.CreateHalfCircle(fallbackDiameter * 2, wallThickness);
            return null;
        }

        /// <summary>
        /// Returns the two end points of the mullion's location curve, taken at indices 0 and 1.
        /// Returns null for a null mullion or a mullion without a location curve.
        /// </summary>
        private static LineSegment GetMullionEndPoints(this Mullion mullion)
        {
            var curve = mullion?.LocationCurve;
            if (curve == null) return null;
            return new LineSegment
            {
                First = XyzToPointData(curve.GetEndPoint(0)),
                Second = XyzToPointData(curve.GetEndPoint(1))
            };
        }
        /// <summary>
        /// Each ResolveElement overload forwards to a specific creator chosen by the compile-time
        /// type of its first argument. The settings and cache are passed through unchanged.
        /// </summary>
        public static Element ResolveElement(this PaymentRecord record, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateWall(record, document, settings, cache);
        }

        public static Element ResolveElement(this OrderRecord record, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateFloor(record, document, settings, cache);
        }

        public static Element ResolveElement(this ReceiptRecord record, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateRoof(record, document, settings, cache);
        }

        public static Element ResolveElement(this Node node, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateMaterial(node, document, settings, cache);
        }

        public static Element ResolveElement(this ExtendedLabel label, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolvePlanView(label, document, settings, cache);
        }

        public static Element ResolveElement(this PositionInfo position, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveViewport(position, document, settings, cache);
        }

        public static Element ResolveElement(this LabelInfo label, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveSheet(label, document, settings, cache);
        }

        public static Element ResolveElement(this IPivotBinding binding, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return PlaceFamilyInstance(binding, document, settings, cache);
        }

        public static Element ResolveElement(this TextValueList values, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveFamily(values, document, settings, cache);
        }

        public static Element ResolveElement(this TextValue value, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return ResolveElementType(value, document, settings, cache);
        }

        public static Element ResolveElement(this ComplexPipe pipe, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateDuct(pipe, document, settings, cache);
        }

        public static Element ResolveElement(this Core.Models.Segment segment, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreatePipe(segment, document, settings, cache);
        }

        public static Element ResolveElement(this OffsetOptions offsetOptions, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreatePipeSegment(offsetOptions, document, settings, cache);
        }
        public static Element ResolveElement(this SettingEntry entry, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return GetOrCreateGrid(entry, document, settings, cache);
        }

        /// <summary>
        /// Derives a profile from the symbol's solid geometry. It picks an extrusion direction and
        /// takes the one planar face per solid that faces against that direction. It collects that
        /// face's edge curves, moves them to the volume centroid and rotates them for mullions and
        /// curve-driven families. Finally it classifies the result as a round bar or hands it to
        /// the general analysis.
        /// </summary>
        private static INodeInfo GetFaceEdgeProfile(this FamilySymbol symbol, ConfigRoot settings)
        {
            var context = new ProfileContext();
            // The settings object is stored as the tolerance. Its Ratio is used below as the
            // distance tolerance for translation, arc radius and area checks.
            context.Tolerance = settings;
            XYZ direction;
            // Curve-driven structural families are read along X. One- and two-level-based families
            // and mullion types are read along Z. Any other placement type has no profile plane,
            // so the method logs and returns null.
            if (symbol.Family.FamilyPlacementType == FamilyPlacementType.CurveDrivenStructural)
                direction = XYZ.BasisX;
            else if (symbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased ||
                     symbol.Family.FamilyPlacementType == FamilyPlacementType.TwoLevelsBased ||
                     symbol is MullionType)
                direction = XYZ.BasisZ;
            else
            {
                Logger.Log(StringTable.ProfilePlaneNotFoundMessage() + ElementExtensions.GetIntegerId(symbol.Id).ToString());
                return null;
            }

            List<Solid> solids = null;
            var options = new Autodesk.Revit.DB.Options();
            options.DetailLevel = ViewDetailLevel.Fine;
            options.IncludeNonVisibleObjects = false;
            // An inactive symbol is activated and the document regenerated before its geometry is
            // read, and this change is then rolled back. When the document is already modifiable,
            // a transaction is already open, so a SubTransaction is used because a new Transaction
            // cannot start. Solids are cloned before the rollback so the returned geometry does
            // not depend on the undone state.
            if (!symbol.IsActive)
            {
                var document = symbol.Document;
                if (!document.IsModifiable)
                {
                    using (var transaction = new Transaction(document, StringTable.ActivateSymbolTransactionName()))
                    {
                        transaction.Start();
                        symbol.Activate();
                        document.Regenerate();
                        solids = ElementExtensions.GetSolids(symbol, options, null);
                        if (solids != null) solids = solids.Select(solid => SolidUtils.Clone(solid)).ToList();
                        transaction.RollBack();
                    }
                }
                else
                {
                    using (var subTransaction = new SubTransaction(document))
                    {
                        subTransaction.Start();
                        symbol.Activate();
                        document.Regenerate();
                        solids = ElementExtensions.GetSolids(symbol, options, null);
                        if (solids != null) solids = solids.Select(solid => SolidUtils.Clone(solid)).ToList();
                        subTransaction.RollBack();
                    }
                }
            }
            else
                solids = ElementExtensions.GetSolids(symbol, options, null);

            // Zero-volume solids are dropped. If nothing remains, the method logs and returns
            // null.
            solids = solids != null ? solids.Where(solid => solid.Volume > 0).ToList() : null;
            if (solids == null || solids.Count == 0)
            {
                Logger.Log(StringTable.NoSolidsMessage() + ElementExtensions.GetIntegerId(symbol.Id).ToString());
                return null;
            }

            var curves = new List<Curve2>();
            foreach (var solid in solids)
            {
                Face selectedFace = null;
                foreach (Face face in solid.Faces)
                {
                    // A face qualifies when it is planar and its normal is within 0.001 of the
                    // reverse direction. For Z this is the face whose normal points down. Each
                    // solid must have exactly one such face; none or several abort with a log and
                    // null.
                    if (face is PlanarFace planarFace && planarFace.FaceNormal.Normalize().IsAlmostEqualTo(-direction, 0.001))
                    {
                        if (selectedFace == null)
                            selectedFace = face;
                        else
                        {
                            Logger.Log(StringTable.ProfilePlaneNotFoundMessage() + ElementExtensions.GetIntegerId(symbol.Id).ToString());
                            return null;
                        }
                    }
                }
                if (selectedFace == null)
                {
                    Logger.Log(StringTable.ProfilePlaneNotFoundMessage() + ElementExtensions.GetIntegerId(symbol.Id).ToString());
                    return null;
                }
                // Every edge loop is collected, inner loops included, so a hollow section yields
                // both outlines. A single edge that fails to convert aborts the whole profile.
                foreach (EdgeArray loop in selectedFace.EdgeLoops)
                    foreach (Edge edge in loop)
                    {
                        var curve = ToCurveData(edge.AsCurve());
                        if (curve == null)
                        {
                            Logger.Log(StringTable.EdgeConversionFailedMessage() + ElementExtensions.GetIntegerId(symbol.Id).ToString());
                            return null;
                        }
                        curves.Add(curve);
                    }
            }

            if (curves.Count != 0)
            {
                var transform = new ProfileTransform();
                // The centroid is volume-weighted: the sum of centroid times volume, divided by
                // the total volume. With volumes 1 and 3 and centroids at x=0 and x=4, it lands at
                // x=3.
                var centroid = XyzToPointData(solids.Select(solid => solid.ComputeCentroid() * solid.Volume).Aggregate((a, b) => a + b) / solids.Sum(solid => solid.Volume));
                var axis = GeometryExtensions2.Normalize(ToVectorData(direction));
                // The translation is -c + ((c - p0)·a)a, where p0 is the value read from the first
                // curve. A point p0 moves to the part of p0 - c that is perpendicular to the axis.
                // This puts the profile plane through the origin and the centroid at the origin.
                // The shift is applied only when it is longer than the tolerance.
                transform.Mode = Vector3D.Zero - centroid + GeometryExtensions3.Dot(centroid - GeometryExtensions3.GetValue(curves[0]), axis) * axis;
                if (GeometryExtensions3.Magnitude(transform.Mode) > context.Tolerance.Ratio)
                    curves = curves.Select(curve => transform.Transform(curve)).ToList();
                // Mullion profiles get a -π/2 offset through ApplyOffset. Curve-driven profiles
                // get both offsets of DualOffsetTransform, first then second.
                if (symbol is MullionType)
                {
                    var rotation = new MullionRotation();
                    rotation.Offset = -Math.PI / 2;
                    curves = curves.Select(curve => rotation.ApplyOffset(curve)).ToList();
                }
                if (symbol.Family.FamilyPlacementType == FamilyPlacementType.CurveDrivenStructural)
                {
                    var dualTransform = new DualOffsetTransform();
                    dualTransform.Offset = -Math.PI / 2;
                    curves = curves.Select(curve => dualTransform.ApplyFirstOffset(curve)).ToList();
                    curves = curves.Select(curve => dualTransform.ApplySecondOffset(curve)).ToList();
                }
            }

            // A lone Circle becomes a round bar built from twice the circle's Angle value.
            if (curves.Count == 1 && curves[0] is Circle circle)
                return SectionFactory.CreateRoundBar(circle.Angle * 2);

            // A ring of arcs counts as a round bar when three things hold. Every arc passes the
            // tolerance check against the first arc's radius. The arcs merge into one chain. That
            // chain's area is within tolerance of π times the mean radius squared. For example,
            // four quarter-arcs of radius 0.5 give an area of about 0.785 and a bar of 1.0.
            if (curves.Count > 1 && curves.All(curve => curve is CircularArc))
            {
                var check = new ElevationCheck();
                check.Settings = context;
                var arcs = curves.Cast<CircularArc>().ToList();
                check.Value = arcs[0].Radius;
                if (arcs.All(arc => check.IsWithinTolerance(arc)))
                {
                    var chains = GeometryExtensions.MergeCloseChains(curves, check.Settings.Tolerance.Ratio);
                    if (chains.Count == 1 &&
                        Math.Abs(GeometryExtensions3.Area((Polygon)chains[0], 1e-06) - Math.PI * Math.Pow(arcs.Average(arc => arc.Radius), 2)) <= check.Settings.Tolerance.Ratio)
                        return SectionFactory.CreateRoundBar(check.Value * 2);
                }
            }
            // Every other shape, including those that fail the round-bar checks, goes to the
            // general analysis.
            return SectionFactory.AnalyzeProfile(curves, true);
        }

        public static Element ResolveElement(this ValuedSetting setting, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateLevel(setting, document, settings, cache);
        }

        public static Element ResolveElement(this StyleBinding binding, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            // Elements in the Lines category are built as curve elements; every other category
            // goes to the generic creator.
            var category = ElementExtensions.ParseCategory((ISpan)binding, true);
            if (category == BuiltInCategory.OST_Lines) return CreateCurveElement(binding, document, settings, cache);
            return CreateElement(binding, document, settings, cache);
        }

        public static Element ResolveElement(this StyleInfo style, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            var category = ElementExtensions.ParseCategory((ISpan)style, true);
            if (category == BuiltInCategory.OST_Lines) return CreateCurveElement(style, document, settings, cache);
            return CreateElement(style, document, settings, cache);
        }

        /// <summary>
        /// Same as the prefixed overload with a null prefix.
        /// </summary>
        public static IEdgeReference GetCompoundLayerInfo(this HostObjAttributes hostType, ConfigRoot settings = null, Dictionary<string, List<IEntity>> cache = null)
        {
            return GetCompoundLayerInfo(hostType, (string)null, settings, cache);
        }

        /// <summary>
        /// Returns the cached MarkerStyle for this id and prefix when one exists. Otherwise it
        /// builds one from the compound structure: exactly one Structure layer supplies the
        /// thickness and material. A second structural layer found after a nonzero thickness marks
        /// the type as multi-layered, resets the thickness to zero and stops the scan. A structural
        /// layer of zero width does not count as the first one.
        /// </summary>
        public static IEdgeReference GetCompoundLayerInfo(this HostObjAttributes hostType, string prefix = null, ConfigRoot settings = null, Dictionary<string, List<IEntity>> cache = null)
        {
            var document = hostType.Document;
            // Settings go through EnsureRoot here because settings.Templates is read after the
            // result is built.
            settings = ModelExtensions.EnsureRoot(settings);
            var key = ElementExtensions.FormatIdLabel(hostType.Id, prefix);
            var result = ElementExtensions.GetSingleElementByKey<MarkerStyle>(cache, key);
            if (result != null) return result;

            IAnalysisBase material = null;
            var thickness = 0.0;
            var layers = hostType.GetCompoundStructure()?.GetLayers();
            if (layers != null)
            {
                var multipleStructuralLayers = false;
                var otherLayers = false;
                foreach (var layer in layers)
                {
                    if (layer.Function == MaterialFunctionAssignment.Structure)
                    {
                        if (thickness != 0.0)
                        {
                            multipleStructuralLayers = true;
                            thickness = 0.0;
                            break;
                        }
                        thickness = ConvertToInternal(layer.Width, SpecTypeId.SectionDimension);
                        var layerMaterial = document.GetElement(layer.MaterialId) as Material;
                        // Falls back to the category's material when the layer has none. If no
                        // asset resolves, an Undefined asset is built with the prefix, so a found
                        // structural layer always gets a material.
                        if (layerMaterial == null) layerMaterial = hostType.Category.Material;
                        material = GetMaterialAsset(layerMaterial, prefix, settings, cache);
                        if (material == null)
                        {
                            Logger.Log(string.Concat(StringTable.MaterialNotResolvedMessage(), ElementExtensions.GetIntegerId(hostType.Id).ToString()));
                            material = ElementExtensions.BuildMaterialAsset(StructuralMaterialType.Undefined, prefix);
                        }
                    }
                    else if (layer.Function == MaterialFunctionAssignment.StructuralDeck)
                        Logger.Log(string.Format(StringTable.StructuralDeckLayerMessage(), hostType.Id));
                    else
                        otherLayers = true;
                }
                if (otherLayers) Logger.Log(string.Format(StringTable.NonStructuralLayersMessage(), hostType.Id));
                // Several structural layers are reported through ReportHostAttributes. A zero
                // thickness from any other cause only produces a log message. In both cases a
                // style with zero size is still built and cached.
                if (multipleStructuralLayers)
                    FamilyLoaderExtensions.ReportHostAttributes(hostType);
                else if (thickness == 0.0)
                    Logger.Log(string.Format(StringTable.NoStructuralLayerMessage(), ElementExtensions.GetIntegerId(hostType.Id)));
            }
            else
                Logger.Log(string.Format(StringTable.NoCompoundStructureMessage(), hostType.Id));

            // Walls map to Side2 and floors to Side1; every other host type keeps Side0.
            var side = EdgeSide.Side0;
            if (hostType is WallType) side = EdgeSide.Side2;
            else if (hostType is FloorType) side = EdgeSide.Side1;

            result = new MarkerStyle
            {
                Style = side,
                Size = thickness,
                Position = material,
                Description = hostType.Name
            };
            // Type info, parameters and layer parameters are applied before caching. A later call
            // with the same id and prefix then returns the finished style.
            PointTransforms.ApplyTypeInfo(result, hostType);
            PointTransforms.ApplyParameters(result, hostType, settings.Templates);
            PointTransforms.ApplyLayerParameters(result, hostType, settings.Templates);
            PointTransforms.AddToCache(cache, key, result);
            return result;
        }

        /// <summary>
        /// Document2 records are sent to CreateDocumentElement.
        /// </summary>
        public static Element ResolveElement(this Document2 model, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateDocumentElement(model, document, settings, cache);
        }
    }
}
