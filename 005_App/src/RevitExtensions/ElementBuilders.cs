/*
 * Turns Revit family instances and curtain walls into App.Links session and panel objects, and
 * builds Revit family instances and element types from App.Links and App.Entries source objects.
 * Most builders first look in a caller-supplied cache, keyed by element id or source Guid. They
 * then pass the calibration through x95dc28dc87b29638.OptionsDefaults.EnsureDefaults, run their
 * checks, and on success write the result back into that cache, so a repeated call with the same
 * cache returns the first result. The placement paths check the source geometry, find a level and
 * a family symbol, and check the family's placement type. They then place the instance, regenerate
 * the document and apply material and parameter settings. Rejected input returns null, in most
 * cases after a log entry.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Automation;

using Microsoft.Win32;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Lighting;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;

namespace RevitExtensions {
    public static partial class ElementBuilders {
        /// <summary>
        /// Collects the curtain grid panels of a wall and derives a single Shape for them. It
        /// returns a set even when nothing was found, so callers must handle a null Shape.
        /// </summary>
        private static App.Links.CurtainPanelSet CreateCurtainWallPanels(this Autodesk.Revit.DB.Wall wall, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Core.IProperties>> cache = null) {
            // The cache is passed through, so panel lookups share entries with the other builders
            // that receive the same dictionary.
            var panels = ElementExtensions2.GetCurtainGridPanels(wall.CurtainGrid, wall.Document, calibration, cache);
            Geometry.Group2 shape = null;
            // The Shape is chosen by panel count. With none, or a null list, an error is logged
            // and Shape stays null. With one, that panel's Endpoint is used directly. With three,
            // a PanelSpecList is built holding the three endpoints in panel order.
            if (panels == null || panels.Count == 0)
                AssemblyHooks.Logger.Error(string.Format(App.Strings.StringTable.CurtainWallWithoutPanels(), ElementExtensions2.ToLongId(wall.Id)));
            else if (panels.Count == 1)
                shape = panels[0].Endpoint;
            else shape = new Geometry.PanelSpecList() { Panels = panels.Select(panel => panel.Endpoint).ToList() };
            return new App.Links.CurtainPanelSet() { Shape = shape, Panels = panels };
        }
        /// <summary>
        /// Same as the hosted variant with no host. The cache key and the geometry lookup are
        /// therefore computed without a host.
        /// </summary>
        public static App.Links.Session PlaceFamilyInstance(this Autodesk.Revit.DB.FamilyInstance instance, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Core.IProperties>> cache = null) => PlaceFamilyInstanceOnHost(instance, null, calibration, cache);
        /// <summary>
        /// Builds a Session describing a family instance, optionally relative to a host. The
        /// finished session is cached under a key built from the instance id and the host.
        /// </summary>
        public static App.Links.Session PlaceFamilyInstanceOnHost(this Autodesk.Revit.DB.FamilyInstance instance, Autodesk.Revit.DB.HostObject host = null, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Core.IProperties>> cache = null) {
            if (instance == null) return null;
            // The calibration is passed through EnsureDefaults before any use, and
            // calibration.ModelSettings is read from that result further down.
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            // The host takes part in the key, so the same instance read against two different
            // hosts gives two separate cache entries.
            var key = ElementExtensions2.BuildCacheKey(instance.Id, host);
            var session = ElementExtensions2.GetCached<App.Links.Session>(cache, key);
            // A cache hit returns before any geometry work or parameter copying.
            if (session != null) return session;
            var profile = ElementExtensions2.GetInstanceGeometry(instance, host, calibration);
            // A missing profile is handled two ways. Without a host, a warning is logged and the
            // session is still built with a null CurrentProfile. With a host, the call returns
            // null and nothing is cached.
            if (profile == null) {
                if (host == null)
                    AssemblyHooks.Logger.Warn(string.Format(App.Strings.StringTable.InstanceWithoutGeometry(), ElementExtensions2.ToLongId(instance.Id)));
                else {
                    AssemblyHooks.Logger.Warn(string.Format(App.Strings.StringTable.HostedInstanceWithoutGeometry(), ElementExtensions2.ToLongId(instance.Id)));
                    return null;
                }
            }
            session = new App.Links.Session() { CurrentProfile = profile, TypeName = ElementExtensions2.GetTypeDisplayName(instance) };
            // The type element is looked up through the instance's document. A type that is not a
            // FamilySymbol leaves Entries null.
            var symbol = instance.Document.GetElement(instance.GetTypeId()) as Autodesk.Revit.DB.FamilySymbol;
            // DescribeSymbol gets the same cache, so symbol descriptions are shared across
            // instances of one type.
            session.Entries = symbol != null ? DescribeSymbol(symbol, calibration, cache) : null;
            // Assembly data is added first, then the instance parameters are copied, then the
            // property mappings are applied. All three use the same ModelSettings.
            ElementExtensions.AddElementAssemblyData(session, instance);
            ElementExtensions.CopyElementParameters((Core.IProperties)session, instance, calibration.ModelSettings);
            ElementExtensions.ApplyPropertyMappings(session, instance, calibration.ModelSettings);
            // Only a fully built session reaches the cache; the early returns above store nothing.
            ElementExtensions.SetDictionaryEntry(cache, key, (Core.IProperties)session);
            return session;
        }
        /// <summary>
        /// Panel variant: the caller's panel becomes the profile, and no geometry is read from the
        /// instance. It neither reads nor writes the cache, so each call builds a new Session.
        /// </summary>
        public static App.Links.Session PlaceFamilyInstanceAtPanel(this Autodesk.Revit.DB.FamilyInstance instance, Geometry.Group2 panel = null, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Core.IProperties>> cache = null) {
            if (instance == null || panel == null) return null;
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            var session = new App.Links.Session() { CurrentProfile = panel, TypeName = ElementExtensions2.GetTypeDisplayName(instance) };
            var symbol = instance.Document.GetElement(instance.GetTypeId()) as Autodesk.Revit.DB.FamilySymbol;
            session.Entries = symbol != null ? DescribeSymbol(symbol, calibration, cache) : null;
            ElementExtensions.AddElementAssemblyData(session, instance);
            ElementExtensions.CopyElementParameters((Core.IProperties)session, instance, calibration.ModelSettings);
            ElementExtensions.ApplyPropertyMappings(session, instance, calibration.ModelSettings);
            return session;
        }
        /// <summary>
        /// Resolves a FamilySymbol for a source through FindElementType and copies the source's
        /// parameters onto it. The result is cached per document and source Guid.
        /// </summary>
        public static Autodesk.Revit.DB.FamilySymbol GetOrCreateSymbol(this x11b0707443ec56a7.SymbolSource source, Autodesk.Revit.DB.Document document, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.BuiltInCategory> categories = null,
            Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> cache = null) {
            if (source == null || document == null)
                return null;
            var symbol = ElementExtensions2.GetCached<Autodesk.Revit.DB.FamilySymbol>(cache, document, source.Guid);
            if (symbol != null) return symbol;
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            // FindElementType can return a type that is not a FamilySymbol. The cast then gives
            // null, and the method returns null.
            symbol = ElementExtensions2.FindElementType((Core.IProperties)source, document, categories, calibration) as Autodesk.Revit.DB.FamilySymbol;
            if (symbol == null)
                return null;
            // Parameters are copied only on a cache miss; a cached symbol is returned without
            // copying them again.
            ElementExtensions.CopyElementParameters((Autodesk.Revit.DB.Element)symbol, (Core.IProperties)source, calibration);
            ElementExtensions.SetDictionaryEntry(cache, (Core.IProperties)source, (Autodesk.Revit.DB.Element)symbol);
            return symbol;
        }
        /// <summary>
        /// Counterpart of GetOrCreateSymbol for HostObjAttributes. It uses the same cache layout,
        /// performs the same parameter copy and follows the same miss-only rule.
        /// </summary>
        public static Autodesk.Revit.DB.HostObjAttributes GetOrCreateHostAttributes(this App.Entries.HostAttributeSource source, Autodesk.Revit.DB.Document document, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.BuiltInCategory> categories = null,
            Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> cache = null) {
            if (source == null || document == null)
                return null;
            var attributes = ElementExtensions2.GetCached<Autodesk.Revit.DB.HostObjAttributes>(cache, document, source.Guid);
            if (attributes != null) return attributes;
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            attributes = ElementExtensions2.FindElementType(source, document, categories, calibration);
            if (attributes == null)
                return null;
            ElementExtensions.CopyElementParameters((Autodesk.Revit.DB.Element)attributes, (Core.IProperties)source, calibration);
            ElementExtensions.SetDictionaryEntry(cache, (Core.IProperties)source, (Autodesk.Revit.DB.Element)attributes);
            return attributes;
        }
        /// <summary>
        /// Casting to dynamic defers overload resolution to run time. A ColumnCategories source
        /// reaches the column overload, a BeamSpec source the footing overload, and any other
        /// ILinkSource the general curve-based overload.
        /// </summary>
        public static Autodesk.Revit.DB.FamilyInstance PlaceFamilyInstanceDynamic(this App.Links.ILinkSource source, Autodesk.Revit.DB.Document document, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> cache = null)
            => CreateFamilyInstance((dynamic)source, document, calibration, cache);
        /// <summary>
        /// Places a structural column along a straight segment. The source's InstanceGuid is the
        /// cache key.
        /// </summary>
        public static Autodesk.Revit.DB.FamilyInstance CreateFamilyInstance(this App.Links.ColumnCategories source, Autodesk.Revit.DB.Document document, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> cache = null) {
            if (source == null || document == null)
                return null;
            var instance = ElementExtensions2.GetCached<Autodesk.Revit.DB.FamilyInstance>(cache, document, source.InstanceGuid);
            if (instance != null) return instance;
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            // A null tolerance result ends the call without a log entry here.
            var segment = ElementExtensions2.GetToleranceResult(source, calibration);
            if (segment == null)
                return null;
            // The level is chosen from the segment. A null level also returns silently.
            var level = ElementExtensions2.FindLevelByParameterDescending(document, (Geometry.LevelSource)segment, calibration, true);
            if (level == null)
                return null;
            // A segment that does not convert to a straight Line is logged and rejected.
            var line = ToRevitCurve((Geometry.Curve2)segment) as Autodesk.Revit.DB.Line;
            if (line == null) {
                AssemblyHooks.Logger.Error(string.Format(App.Strings.StringTable.CurveConversionFailed(), source.InstanceGuid));
                return null;
            }
            var symbol = ElementExtensions2.FindElementType((App.Links.ILinkSource)source, document, calibration);
            if (symbol == null) {
                FamilyElementHelpers.LogItemTypeName(source);
                return null;
            }
            // Only four placement types are accepted. For example, a OneLevelBased family is
            // logged through LogElementTypeId and rejected before anything is created.
            var placementType = symbol.Family.FamilyPlacementType;
            if (placementType != Autodesk.Revit.DB.FamilyPlacementType.CurveBased && placementType != Autodesk.Revit.DB.FamilyPlacementType.CurveBasedDetail &&
                placementType != Autodesk.Revit.DB.FamilyPlacementType.CurveDrivenStructural && placementType != Autodesk.Revit.DB.FamilyPlacementType.TwoLevelsBased) {
                FamilyElementHelpers.LogElementTypeId(source, symbol);
                return null;
            }
            // The instance is created from the line and level as a structural column.
            instance = document.Create.NewFamilyInstance(line, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.Column);
            // Regeneration comes before the null check and the parameter edits that follow.
            document.Regenerate();
            // LogMissingElement runs before the null check, so a failed creation is logged and
            // then returns null.
            FamilyElementHelpers.LogMissingElement(instance, source);
            if (instance == null)
                return null;
            // A material is assigned only when several conditions hold. The source material must
            // be a MaterialSpec with a non-null Material that resolves to a Material element. The
            // instance parameter with this built-in id must also exist, have a value and be
            // writable. Only the last case logs a warning when it fails; the earlier failures skip
            // silently.
            if (source.Material is x11b0707443ec56a7.MaterialSpec materialSpec) {
                if (materialSpec.Material != null) {
                    var material = document.GetElement(ElementExtensions2.ToElementId((Core.IProperties)materialSpec.Material)) as Autodesk.Revit.DB.Material;
                    if (material != null) {
                        var parameter = instance.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1005500));
                        if (parameter != null && parameter.HasValue && !parameter.IsReadOnly)
                            instance.StructuralMaterialId = material.Id;
                        else AssemblyHooks.Logger.Warn(string.Format(App.Strings.StringTable.StructuralMaterialNotSet(), instance.Id));
                    }
                }
            }
            // The null-conditional calls skip either parameter when the instance lacks it.
            instance.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1001357))?.Set(-1000d);
            instance.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1001358))?.Set(1000d);
            // The integer parameter is set to 0 only when the segment is vertical; other columns
            // keep its value.
            if (CurveGeometry.GeometryExtensions.IsVertical(segment))
                ElementExtensions.SetIntegerParameter(instance, (Autodesk.Revit.DB.BuiltInParameter)(-1150171), 0);
            ElementExtensions.CopyElementParameters((Autodesk.Revit.DB.Element)instance, (Core.IProperties)source, calibration);
            // The connector location is applied after the parameter copy.
            ElementExtensions.ApplyConnectorLocation(instance, source, calibration);
            // Caching happens last, so a failed call leaves no entry.
            ElementExtensions.SetDictionaryEntry(cache, (Core.IProperties)source, (Autodesk.Revit.DB.Element)instance);
            return instance;
        }
        /// <summary>
        /// Despite the BeamSpec source type, this places a Footing at a point. The point is the
        /// lower end of a segment that must be close to vertical.
        /// </summary>
        public static Autodesk.Revit.DB.FamilyInstance CreateFamilyInstance(this App.Links.BeamSpec source, Autodesk.Revit.DB.Document document, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> cache = null) {
            if (source == null || document == null)
                return null;
            var instance = ElementExtensions2.GetCached<Autodesk.Revit.DB.FamilyInstance>(cache, document, source.InstanceGuid);
            if (instance != null) return instance;
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            var segment = ElementExtensions2.GetToleranceResult(source, calibration);
            if (segment == null)
                return null;
            // The segment's direction is checked for closeness to vertical. For a direction of
            // (0,0,1) the dot product is 1, giving 0, which passes. For a segment tilted so the
            // dot product is 0.985, the value is 0.015; with a Threshold of 0.01 that segment is
            // rejected.
            if (1 - Math.Abs(CurveGeometry.GeometryExtensions.Dot(CurveGeometry.GeometryExtensions.GetDirection(segment, 0.000001), Geometry.Vector3.UnitZ)) > calibration.Threshold) {
                AssemblyHooks.Logger.Error($"{App.Strings.StringTable.FootingNotVertical()}{source.InstanceGuid}");
                return null;
            }
            var level = ElementExtensions2.FindLevelByParameterDescending(document, (Geometry.LevelSource)segment, calibration, true);
            if (level == null)
                return null;
            var symbol = ElementExtensions2.FindElementType((App.Links.ILinkSource)source, document, calibration);
            if (symbol == null) {
                FamilyElementHelpers.LogItemTypeName(source);
                return null;
            }
            var placementType = symbol.Family.FamilyPlacementType;
            // Only OneLevelBased families are accepted for footings. The error message includes
            // the placement type that was found.
            if (placementType != Autodesk.Revit.DB.FamilyPlacementType.OneLevelBased) {
                AssemblyHooks.Logger.Error($"{App.Strings.StringTable.UnsupportedPlacementType()}{placementType}{App.Strings.StringTable.ForElement()}{source.InstanceGuid}");
                return null;
            }
            // The endpoint with the smaller Z is used. With start Z 3 and end Z 0, the end point
            // is chosen. With equal Z values, EndPoint is chosen.
            var lowerPoint = segment.StartPoint.Z < segment.EndPoint.Z ? segment.StartPoint : segment.EndPoint;
            var point = ToRevitPoint(lowerPoint);
            instance = document.Create.NewFamilyInstance(point, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.Footing);
            document.Regenerate();
            FamilyElementHelpers.LogMissingElement(instance, source);
            if (instance == null)
                return null;
            // The same material rules as the column path apply, read from StructuralMaterial
            // instead of Material.
            if (source.StructuralMaterial is x11b0707443ec56a7.MaterialSpec materialSpec) {
                if (materialSpec.Material != null) {
                    var material = document.GetElement(ElementExtensions2.ToElementId((Core.IProperties)materialSpec.Material)) as Autodesk.Revit.DB.Material;
                    if (material != null) {
                        var parameter = instance.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1005500));
                        if (parameter != null && parameter.HasValue && !parameter.IsReadOnly)
                            instance.StructuralMaterialId = material.Id;
                        else AssemblyHooks.Logger.Warn(string.Format(App.Strings.StringTable.StructuralMaterialNotSet(), instance.Id));
                    }
                }
            }
            ElementExtensions.CopyElementParameters((Autodesk.Revit.DB.Element)instance, (Core.IProperties)source, calibration);
            // Point placement is applied after the parameter copy.
            ElementExtensions.ApplyPointPlacement(instance, source, calibration);
            ElementExtensions.SetDictionaryEntry(cache, (Core.IProperties)source, (Autodesk.Revit.DB.Element)instance);
            return instance;
        }
        /// <summary>
        /// General curve-based placement for any other ILinkSource. Its cache key is source.Guid
        /// rather than an InstanceGuid.
        /// </summary>
        public static Autodesk.Revit.DB.FamilyInstance CreateFamilyInstance(this App.Links.ILinkSource source, Autodesk.Revit.DB.Document document, Configuration4.Calibration calibration = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> cache = null) {
            if (source == null || document == null)
                return null;
            var instance = ElementExtensions2.GetCached<Autodesk.Revit.DB.FamilyInstance>(cache, document, source.Guid);
            if (instance != null) return instance;
            calibration = x95dc28dc87b29638.OptionsDefaults.EnsureDefaults(calibration);
            if (source.Source == null) {
                AssemblyHooks.Logger.Error(string.Format(App.Strings.StringTable.MissingCurve(), source.Guid));
                return null;
            }
            // The curve must pass the validity check at a tolerance of 1e-6 before it is
            // converted.
            if (!CurveGeometry.GeometryExtensions.IsValid(source.Source, 0.000001)) {
                AssemblyHooks.Logger.Error(string.Format(App.Strings.StringTable.InvalidCurve(), source.Guid));
                return null;
            }
            var curve = ToRevitCurve(source.Source);
            if (curve == null) {
                AssemblyHooks.Logger.Error(string.Format(App.Strings.StringTable.CurveConversionFailed(), source.Guid));
                return null;
            }
            // A null level stops placement, as in the column and footing paths.
            var level = ElementExtensions2.FindLevelByParameterDescending(document, (Geometry.LevelSource)source.Source, calibration, true);
            if (level == null)
                return null;
            var symbol = ElementExtensions2.FindElementType(source, document, calibration);
            if (symbol == null) {
                FamilyElementHelpers.LogItemTypeName(source);
                return null;
            }
            var placementType = symbol.Family.FamilyPlacementType;
            if (placementType != Autodesk.Revit.DB.FamilyPlacementType.CurveBased && placementType != Autodesk.Revit.DB.FamilyPlacementType.CurveBasedDetail &&
                placementType != Autodesk.Revit.DB.FamilyPlacementType.CurveDrivenStructural && placementType != Autodesk.Revit.DB.FamilyPlacementType.TwoLevelsBased) {
                FamilyElementHelpers.LogElementTypeId(source, symbol);
                return null;
            }
            // The structural type follows the source type. A ColumnSpec is placed as a column
            // along any converted curve. A BeamFamilySpec or BraceFamilySpec must be a Line and is
            // placed as a brace. Every other source is placed as UnknownFraming.
            if (source is App.Links.ColumnSpec)
                instance = document.Create.NewFamilyInstance(curve, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.Column);
            else if (source is App.Links.BeamFamilySpec || source is App.Links.BraceFamilySpec) {
                var line = curve as Autodesk.Revit.DB.Line;
                if (line == null) {
                    AssemblyHooks.Logger.Error($"{App.Strings.StringTable.BraceCurveNotLine()}{source.Guid}");
                    return null;
                }
                instance = document.Create.NewFamilyInstance(curve, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.Brace);
                if (source is App.Links.BraceFamilySpec)
                    AssemblyHooks.Logger.Warn($"{App.Strings.StringTable.BracePlaced()}{source.Guid}{App.Strings.StringTable.WithElementId()}{instance.Id}");
                // A brace line that is close to horizontal has its structural usage changed, and a
                // warning is logged. A flat line has a dot product of 0, which falls below any
                // positive Threshold.
                if (Math.Abs(line.Direction.DotProduct(Autodesk.Revit.DB.XYZ.BasisZ)) < calibration.Threshold) {
                    instance.StructuralUsage = (Autodesk.Revit.DB.Structure.StructuralInstanceUsage)6;
                    AssemblyHooks.Logger.Warn($"{App.Strings.StringTable.BraceSetHorizontal()}{source.Guid}{App.Strings.StringTable.WithElementId()}{instance.Id}");
                }
            } else instance = document.Create.NewFamilyInstance(curve, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.UnknownFraming);
            // The chosen level's id is written into this parameter before regeneration.
            ElementExtensions.SetElementIdParameter(instance, (Autodesk.Revit.DB.BuiltInParameter)(-1001383), level.Id);
            document.Regenerate();
            FamilyElementHelpers.LogMissingElement(instance, source);
            if (instance == null)
                return null;
            if (source.Target is x11b0707443ec56a7.MaterialSpec materialSpec) {
                if (materialSpec.Material != null) {
                    var material = document.GetElement(ElementExtensions2.ToElementId((Core.IProperties)materialSpec.Material)) as Autodesk.Revit.DB.Material;
                    if (material != null) {
                        var parameter = instance.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1005500));
                        if (parameter != null && parameter.HasValue && !parameter.IsReadOnly)
                            instance.StructuralMaterialId = material.Id;
                        else AssemblyHooks.Logger.Warn(string.Format(App.Strings.StringTable.StructuralMaterialNotSet(), instance.Id));
                    }
                }
            }
            // This parameter is set to 2 when it exists and is writable. Unlike the material
            // parameter, it has no HasValue check.
            var justification = instance.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1152364));
            if (justification != null && !justification.IsReadOnly)
                justification.Set(2);
            // Both double parameters are set to zero, with false passed as the last argument.
            ElementExtensions.SetDoubleParameter(instance, (Autodesk.Revit.DB.BuiltInParameter)(-1152357), 0d, false);
            ElementExtensions.SetDoubleParameter(instance, (Autodesk.Revit.DB.BuiltInParameter)(-1152358), 0d, false);
            ElementExtensions.CopyElementParameters((Autodesk.Revit.DB.Element)instance, (Core.IProperties)source, calibration);
            // The rotated symbol location is applied after the parameters have been copied from
            // the source.
            ElementExtensions.ApplyRotatedSymbolLocation(instance, source, calibration);
            // For instances whose material type is neither Concrete nor the other listed type,
            // joins are disallowed at both ends, index 0 and index 1.
            if (instance.StructuralMaterialType != Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete && instance.StructuralMaterialType != (Autodesk.Revit.DB.Structure.StructuralMaterialType)5) {
                Autodesk.Revit.DB.Structure.StructuralFramingUtils.DisallowJoinAtEnd(instance, 0);
                Autodesk.Revit.DB.Structure.StructuralFramingUtils.DisallowJoinAtEnd(instance, 1);
            }
            // The placed instance is cached under the source only after every step above has run.
            ElementExtensions.SetDictionaryEntry(cache, (Core.IProperties)source, (Autodesk.Revit.DB.Element)instance);
            return instance;
        }
    }
}
