/*
 * Converts Revit family symbols, mullion types, materials, framing instances, and walls, floors
 * and roofs into the application's profile, material asset, frame-member and region objects. Each
 * public converter first tries the optional cache dictionary, keyed by element id or by a
 * formatted id/suffix label, and returns a hit at once. On a miss it builds the object, runs
 * CopyIdentity, ApplyTemplates and ApplyParameterMappings with config.Templates, and stores the
 * result under the same key. Framing instances get their material through GetMaterialAsset and
 * their section from the section library or GetSectionProfile. Host objects turn analytical curves
 * or grouped boundary loops into regions that carry compound layer info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Element = Autodesk.Revit.DB.Element;
using App.Catalog;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Models3;
using App.Quoting;
using Mapping; // the using line named AngleUtils, declared nowhere (EnsureRoot, MetadataExtensions)
using Annotations3;
using Diagnostics;
using DynamicBinding;
using ElementGraphModels;
using Geometry;
using Geometry.Sections;
using Options;
using Pricing;
using Resources;
using Autodesk.Revit.DB;
using MathN = System.Math;
using StructType = Autodesk.Revit.DB.Structure.StructuralMaterialType;
using SectType = Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionShape;
using Curve2 = Geometry.Curve2;
using ModelFactory = Geometry4.ModelFactory;
namespace RevitExtensions
{
  public static partial class ElementConverters
  {
    /// <summary>
    /// Reads I-section dimensions from the symbol in one of two ways. If its structural section is
    /// a welded I, the dimensions are converted to internal units and the fillet radius is zero.
    /// Otherwise a warning is logged and each dimension is read from its own parameter-name list
    /// across ParameterGroups. The method returns null unless all six main dimensions are numbers.
    /// The fillet radius never blocks the result because it ends up at zero when it cannot be
    /// found.
    /// </summary>
    private static ExtendedCalibration GetWeldedISectionProfile(this FamilySymbol symbol) {
      double height;
      double topFlangeWidth;
      double bottomFlangeWidth;
      double webThickness;
      double topFlangeThickness;
      double bottomFlangeThickness;
      double filletRadius;
      var section = symbol.GetStructuralSection();
      if(section is Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded) {
        var welded = section as Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionIWelded;
        // The height is read through the rectangular section type; the welded section supplies the
        // remaining dimensions directly.
        height = ConvertToInternal(((Autodesk.Revit.DB.Structure.StructuralSections.StructuralSectionRectangular)welded)
          .Height, SpecTypeId.SectionDimension);
        topFlangeWidth = ConvertToInternal(welded.TopFlangeWidth, SpecTypeId.SectionDimension);
        bottomFlangeWidth = ConvertToInternal(welded.BottomFlangeWidth, SpecTypeId.SectionDimension);
        webThickness = ConvertToInternal(welded.WebThickness, SpecTypeId.SectionDimension);
        topFlangeThickness = ConvertToInternal(welded.TopFlangeThickness, SpecTypeId.SectionDimension);
        bottomFlangeThickness = ConvertToInternal(welded.BottomFlangeThickness, SpecTypeId.SectionDimension);
        filletRadius = 0.0;
      }
      else {
        Logger.LogWarning(string.Format(StringTable.NonWeldedSectionWarning(), symbol.Name, ElementExtensions.GetIntegerId(symbol.Id)));
        // A missing parameter is detected further down only through the NaN checks, so every
        // dimension read here can still be NaN at this point.
        height = ElementExtensions.GetDoubleParameterInGroups(symbol, HeightParameterNames, ParameterGroups, true);
        topFlangeWidth = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListSix, ParameterGroups, true);
        bottomFlangeWidth = ElementExtensions.GetDoubleParameterInGroups(symbol, BottomFlangeWidthParamNames, ParameterGroups, true);
        webThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, ColdFormedWallThicknessParameterNames, ParameterGroups, true);
        topFlangeThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, NameListNine, ParameterGroups, true);
        bottomFlangeThickness = ElementExtensions.GetDoubleParameterInGroups(symbol, BottomFlangeThicknessParamNames, ParameterGroups, true);
        filletRadius = ElementExtensions.GetDoubleParameterInGroups(symbol, ArcDimensionParamNames, ParameterGroups, true);
      }
      // Only the parameter branch can leave this NaN. The fallback dimension is turned into a
      // radius as (value − webThickness/2)/√2. For example, a value of 10 with a web of 4 gives
      // 8/1.414 ≈ 5.657. If either input is NaN, the radius becomes 0.
      if(double.IsNaN(filletRadius)) {
        filletRadius = ElementExtensions.GetDoubleParameterInGroups(symbol, FallbackDimensionParamNames, ParameterGroups, true);
        if(!double.IsNaN(filletRadius) && !double.IsNaN(webThickness))
          filletRadius = (filletRadius - webThickness / 2.0) / MathN.Sqrt(2.0);
        else
          filletRadius = 0.0;
      }
      // Returning null here lets GetSectionProfile fall through to its face-edge fallback.
      if(!double.IsNaN(height) && !double.IsNaN(topFlangeWidth) && !double.IsNaN(bottomFlangeWidth)
          && !double.IsNaN(webThickness) && !double.IsNaN(topFlangeThickness) && !double.IsNaN(bottomFlangeThickness))
        return SectionFactory.CreateIBeamSection(
          height, topFlangeWidth, bottomFlangeWidth, webThickness, topFlangeThickness, bottomFlangeThickness, filletRadius);
      return null;
    }

    /// <summary>
    /// Builds a symbol's cross-section profile by trying sources in order. It checks the cache by
    /// symbol.Id, then the section library by symbol name (passed through Cloner.CloneAs), then a
    /// builder chosen from the structural section shape, and finally GetFaceEdgeProfile. The method
    /// returns null only when every source fails.
    /// </summary>
    public static INodeInfo GetSectionProfile(this FamilySymbol symbol
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null) {
      config = ModelExtensions.EnsureRoot(config);
      var profile = ElementExtensions.GetSingleElementByKey<INodeInfo>(cache, symbol.Id);
      if(profile != null)
        return profile;
      var record = FileIndex.FindItem(
        StringTable.SectionLibraryKey(), symbol.Name, true, true) as IAnalysisRecord;
      if(record != null)
        profile = Cloner.CloneAs<INodeInfo>(record.Result);
      // The shape comes from a built-in parameter on the symbol. If that parameter is absent, the
      // shape is 0.
      if(profile is null) {
        var shapeParameter = symbol.get_Parameter(
          (BuiltInParameter)(-1005501));
        SectType shape;
        if(shapeParameter != null)
          shape = (SectType)shapeParameter.AsInteger();
        else {
          var defaultShape = 0;
          shape = (SectType)defaultShape;
        }
        // A shape of 0, whether the parameter is missing or simply stores 0, is parsed from the
        // family name instead.
        if(shape == (SectType)0)
          shape = ElementExtensions.ParseSectionShape(symbol.Family.Name);
        // Several shape codes share one builder. A code not listed here leaves the profile null,
        // and the profile is then taken from the geometry below.
        switch(shape) {
          case (SectType)13:
          case (SectType)35:
            profile = ToHollowRectangleProfile(symbol);
            break;
          case (SectType)16:
            profile = GetWeldedISectionProfile(symbol);
            break;
          case (SectType)2:
          case (SectType)12:
          case (SectType)31:
            profile = ToRectangleProfile(symbol);
            break;
          case (SectType)11:
          case (SectType)23:
            profile = ToAngleProfile(symbol);
            break;
          case (SectType)14:
            profile = ToHollowRectangleProfile(symbol);
            break;
          case (SectType)9:
          case (SectType)20:
            profile = ToChannelProfile(symbol);
            break;
          case (SectType)6:
          case (SectType)8:
            profile = ToIProfile(symbol);
            break;
          case (SectType)17:
          case (SectType)19:
          case (SectType)33:
            profile = ToTProfile(symbol);
            break;
          case (SectType)25:
            profile = GetZProfileSection(symbol);
            break;
          case (SectType)5:
          case (SectType)15:
            profile = GetRoundSection(symbol);
            break;
        }
      }
      if(profile is null)
        profile = GetFaceEdgeProfile(symbol, config);
      if(profile is null)
         return null;
      // Name is assigned after the template and mapping steps, so the returned profile is always
      // named after the symbol.
      PointTransforms.CopyIdentity(profile, symbol);
      PointTransforms.ApplyTemplates(profile, symbol, config.Templates);
      PointTransforms.ApplyParameterMappings(profile, symbol, config.Templates);
      profile.Name = symbol.Name;
      // Storing under symbol.Id is what the cache lookup at the top of this method reads on the
      // next call.
      PointTransforms.StoreInCache(cache, symbol.Id, profile);
      return profile;
    }

    /// <summary>
    /// Builds a mullion type's profile from the geometry of one placed mullion, not from section
    /// parameters or the library. The method first finds any mullion instance of this type. Among
    /// mullions with the same host and type, it then picks one lying on the same line, and profiles
    /// the symbol behind that mullion's first GeometryInstance.
    /// </summary>
    public static INodeInfo GetSectionProfile(this Autodesk.Revit.DB.MullionType mullionType
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null) {
      var context = new MullionContext();
      context.TargetType = mullionType;
      config = ModelExtensions.EnsureRoot(config);
      var profile = ElementExtensions.GetSingleElementByKey<INodeInfo>(cache, mullionType.Id);
      if(profile != null)
        return profile;
      Document document = mullionType.Document;
      context.Target = Enumerable.FirstOrDefault(
        new FilteredElementCollector(document).OfClass(typeof(FamilyInstance))
          .Where(DelegateCache.Instance.IsElementNamedAlt2).Cast<Mullion>(), context.HasSameMullionType);
      // With no placed instance there is no geometry to read, so the method logs the id and
      // returns null.
      if(context.Target is null) {
        Logger.LogError(string.Format(StringTable.MissingMullionError(), ElementExtensions.GetIntegerId(mullionType.Id)));
        return null;
      }
      var mullions = new FilteredElementCollector(document).OfClass(typeof(FamilyInstance))
        .Where(DelegateCache.Instance.IsElementPresent2).Cast<Mullion>()
        .Where(context.HasSameHostAndType).ToList();
      var reference = GetMullionEndPoints(context.Target);
      // The direction is computed once from the first target and does not change while the loop
      // moves the reference.
      var direction = GeometryExtensions3.UnitEdgeVector(reference, 1E-06);
      // Each candidate on the same line (tolerance 1e-6) whose start projects ahead of the current
      // reference becomes the new reference. The result is the mullion whose start lies furthest
      // along the direction. For example, starts at 0, 3 and 1 move the target to 3 and keep it
      // there, because 1 − 3 is negative.
      foreach(var mullion in mullions) {
        var line = GetMullionEndPoints(mullion);
        if(line is null)
          continue;
        if(!GeometryExtensions3.IsSameArc(line, reference, 1E-06))
          continue;
        double projection = GeometryExtensions3.Dot(line.First - reference.First, direction);
        if(projection > 0) {
          context.Target = mullion;
          reference = line;
        }
      }
      // Geometry is read at Fine detail with hidden objects excluded. Only the first
      // GeometryInstance is used.
      Autodesk.Revit.DB.Options options = new Autodesk.Revit.DB.Options();
      options.DetailLevel = ViewDetailLevel.Fine;
      options.IncludeNonVisibleObjects = false;
      GeometryInstance instance = Enumerable.FirstOrDefault(context.Target.get_Geometry(options)
        , e => e is GeometryInstance) as GeometryInstance;
      var symbol = ElementExtensions.GetSymbol(instance) as MullionType;
      // If no MullionType symbol is found, the profile stays null from the cache miss and the
      // method returns null.
      if(symbol != null)
        profile = GetFaceEdgeProfile(symbol, config);
      if(profile is null)
         return null;
      // Identity, name and cache key use the requested mullionType, not the instance's symbol, so
      // later lookups by this type id hit the cache.
      PointTransforms.CopyIdentity(profile, mullionType);
      PointTransforms.ApplyTemplates(profile, mullionType, config.Templates);
      PointTransforms.ApplyParameterMappings(profile, mullionType, config.Templates);
      profile.Name = mullionType.Name;
      PointTransforms.StoreInCache(cache, mullionType.Id, profile);
      return profile;
    }

    /// <summary>
    /// Suffix-less overload. It passes null as the suffix, so the cache key and the asset name are
    /// based on the material id alone.
    /// </summary>
    public static IAnalysisBase GetMaterialAsset(this Autodesk.Revit.DB.Material material
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
      => GetMaterialAsset(material, null, config, cache);

    /// <summary>
    /// Resolves a material to an analysis asset in order: the cache under an id-plus-suffix label,
    /// then a library match by structural material type and suffix, then a default asset for the
    /// material class. Because of that label, one material used with different suffixes yields
    /// separate cached assets. A library match is returned directly, without the copy, template or
    /// caching steps below.
    /// </summary>
    public static IAnalysisBase GetMaterialAsset(this Autodesk.Revit.DB.Material material
        , string suffix = null, ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null) {
      if(material is null)
        return null;
      var key = ElementExtensions.FormatIdLabel(material.Id, suffix);
      var asset = ElementExtensions.GetSingleElementByKey<IAnalysisBase>(cache, key);
      if(asset != null)
        return asset;
      config = ModelExtensions.EnsureRoot(config);
      var materialType = ElementExtensions.ParseMaterialType(material.MaterialClass);
      asset = ElementExtensions.FindMaterialByName(materialType, suffix);
      if(asset != null)
        return asset;
      // The failure report comes before the fallback because the asset from here on is a generic
      // default and not a library entry.
      FamilyLoaderExtensions.ReportMaterialFailure(material);
      // Each structural material class gets its own default asset type. Any other class logs a
      // warning and gets a SummaryRecord.
      switch(materialType) {
        case StructType.Concrete:
        case StructType.PrecastConcrete:
          asset = new ScoreRecord();
          break;
        case StructType.Aluminum:
          asset = new Annotation();
          break;
        case StructType.Steel:
          asset = new ShapeSummary();
          break;
        case StructType.Wood:
          asset = new ShapeDetail();
          break;
        default:
          Logger.LogWarning(string.Format(StringTable.UnknownMaterialTypeWarning(), materialType, ElementExtensions.GetIntegerId(material.Id)));
          asset = new SummaryRecord();
          break;
      }
      PointTransforms.CopyMaterialProperties(asset, material);
      var name = material.Name;
      // A non-blank suffix is appended after the separator. For example, material "S355" with
      // suffix "A" is named "S355", then the separator, then "A".
      if(!string.IsNullOrWhiteSpace(suffix))
        name += StringTable.NameSuffixSeparator() + suffix;
      asset.Name = name;
      PointTransforms.StoreInCache(cache, key, asset);
      return asset;
    }

    #region f3d creation
    /// <summary>
    /// Converts a structural framing instance into frame-member records that share one section. The
    /// curves come from the analytical stick model when it has curves, and otherwise from a single
    /// curve built from the instance geometry. The material falls back from the structural material
    /// id, to the type's material parameter, to the category material. The section is taken from
    /// the library by type name or built from GetSectionProfile.
    /// </summary>
    public static List<DataRecord> GetFamilyInstanceParts(this FamilyInstance familyInstance
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null) {
      config = ModelExtensions.EnsureRoot(config);
      var records = ElementExtensions.GetElementsByKey<DataRecord>(cache, familyInstance.Id);
      if(records != null)
        return records;
      List<Curve2> curves = null;
      if(familyInstance.GetAnalyticalModel() is Autodesk.Revit.DB.Structure.AnalyticalModelStick stick) {
        // Only analytical curves of the requested curve type are used. A null or empty list keeps
        // curves null so that the geometry fallback applies.
        IList<Autodesk.Revit.DB.Curve> analyticalCurves = stick.GetCurves((Autodesk.Revit.DB.Structure.AnalyticalCurveType)3);
        if(analyticalCurves != null && analyticalCurves.Count != 0)
          curves = analyticalCurves.Select(DelegateCache.Instance.ConvertCurveC2).ToList();
      }
      if(curves != null)
        FamilyLoaderExtensions.ReportElementFailure(familyInstance);
      else
        curves = new List<Curve2> { ElementExtensions.GetFamilyInstanceGeometry(familyInstance, config) };
      var materialId = familyInstance.StructuralMaterialId;
      // A negative id, as with the invalid element id, means no material is assigned, so the
      // type's material parameter is used instead.
      if(ElementExtensions.GetIntegerId(materialId) < 0L) {
        materialId = ElementExtensions.GetElementIdBuiltInParameter(familyInstance.Symbol, (BuiltInParameter)(-1005500));
      }
      var material = familyInstance.Document.GetElement(materialId) as Autodesk.Revit.DB.Material;
      material = material ?? familyInstance.Category.Material;
      string suffix = ElementExtensions.GetSanitizedParameterText(familyInstance, config);
      // When neither the material's own asset nor a match by structural material type is found,
      // the asset is built from the structural material type.
      IAnalysisBase asset = material.GetMaterialAsset(suffix, config, cache)
        ?? ElementExtensions.FindMaterialByName(familyInstance.StructuralMaterialType, suffix);
      // This flag is captured before the build fallback. It later decides whether a material
      // notice is reported and whether a library section keeps its own Baseline.
      var isKnownMaterial = asset != null;
      asset = asset ?? ElementExtensions.BuildMaterialAsset(familyInstance.StructuralMaterialType, suffix);
      var sectionName = familyInstance.Symbol.Name;
      var section = FileIndex.FindItem(StringTable.SectionLibraryKey(), sectionName, true, true) as IAnalysisMetrics;
      if(section is null) {
        // If no profile can be built, an empty calibration stands in. Its zero Links triggers the
        // symbol report, and the section is still created.
        var profile = GetSectionProfile(familyInstance.Symbol, config, cache) ?? new EmptyCalibration(new List<Curve2>());
        if(profile.Links.Count == 0)
          FamilyLoaderExtensions.ReportSymbolIdOnly(familyInstance.Symbol);
        if(!isKnownMaterial)
          FamilyLoaderExtensions.ReportElementNotice(familyInstance);
        section = ModelFactory.CreateSectionByKind(profile, asset, sectionName);
      }
      else {
        // For a library section, the Baseline is replaced only by a known asset. An unknown one is
        // logged and the section's existing Baseline is left in place.
        section = Cloner.DeepClone(section);
        if(!isKnownMaterial)
          Logger.LogInfo(string.Format(StringTable.MaterialNotFoundWarning(), ElementExtensions.GetIntegerId(familyInstance.Id)));
        else
          section.Baseline = asset;
        section.Name = sectionName;
      }
      records = new List<DataRecord>();
      // Parametric curves are not split. They get a warning and a single record holding only the
      // section, with weight 0. Other curves are discretized and split into periods, giving one
      // frame member per segment with the instance's rotation. With no curves at all, a single
      // section-only record is produced.
      if(curves != null && curves.Count != 0) {
        foreach(var curve in curves) {
          if(curve is ParametricCurve) {
            Logger.LogWarning(string.Format(StringTable.CurvedMemberWarning(), familyInstance.Id));
            records.Add(new DataRecord {Schedule = section, Weight = 0.0});
          }
          else {
            var rotation = ElementExtensions.GetRotationAngle(familyInstance, config);
            var segments = GeometryExtensions3.ToPeriods(
              GeometryExtensions2.DiscretizeDynamic(curve, 0.2617993877991494, 100));
            foreach(var segment in segments) {
              records.Add(ModelFactory.CreateFrameMember(segment, section, rotation, null, FillKind.Default, StringTable.Text010()));
            }
          }
        }
      }
      else
        records.Add(new DataRecord {Schedule = section, Weight = 0.0});
      // Every record, including the section-only ones, gets the instance name as its Description
      // and goes through the same identity and template steps before the whole list is cached
      // under the instance id.
      for(int index = 0; index < records.Count; index++) {
        records[index].Description = familyInstance.Name;
        PointTransforms.CopyIdentity(records[index], familyInstance);
        PointTransforms.ApplyTemplates(records[index], familyInstance, config.Templates);
        PointTransforms.ApplyParameterMappings(records[index], familyInstance, config.Templates);
      }
      PointTransforms.StoreInCache(cache, familyInstance.Id, records);
      return records;
    }


    /// <summary>
    /// Walls, floors and roofs all share the HostObject conversion below. These overloads only
    /// expose it for each element type.
    /// </summary>
    public static List<Catalog2> GetHostObjectParts(this Autodesk.Revit.DB.Wall wall
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
      => GetHostObjectParts(wall as HostObject, config, cache);

    public static List<Catalog2> GetHostObjectParts(this Autodesk.Revit.DB.Floor floor
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
      => GetHostObjectParts(floor as HostObject, config, cache);

    public static List<Catalog2> GetHostObjectParts(this Autodesk.Revit.DB.RoofBase roof
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
      => GetHostObjectParts(roof as HostObject, config, cache);
    
    /// <summary>
    /// Converts a wall, floor or roof into regions that carry the layer info of its type. A
    /// non-empty cached list is returned as is. If analytical curves exist, they are used, whether
    /// cached as an ElementItemList or computed. Otherwise each boundary group (an outer parent
    /// plus inner loops) becomes one region.
    /// </summary>
    private static List<Catalog2> GetHostObjectParts(this Autodesk.Revit.DB.HostObject hostObject
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null) {
      config = ModelExtensions.EnsureRoot(config);
      var regions = ElementExtensions.GetElementsByKey<Catalog2>(cache, hostObject.Id);
      // An empty cached list counts as a miss, so the element is converted again.
      if(regions != null && regions.Count > 0)
        return regions;
      var hostType = hostObject.Document.GetElement(hostObject.GetTypeId())
          as Autodesk.Revit.DB.HostObjAttributes;
      string suffix = ElementExtensions.GetSanitizedParameterText(hostObject, config);
      IEdgeReference layerInfo = hostType != null ?
        GetCompoundLayerInfo(hostType, suffix, config, cache) : null;
      if(layerInfo is null)
        Logger.LogError(string.Format(StringTable.MissingLayerInfoError(), hostType.Id));
      List<Curve2> curves;
      var itemList = ElementExtensions.GetSingleElementByKey<ElementItemList>(cache, ElementExtensions.ToFormattedId(hostObject.Id));
      if(itemList != null)
        curves = itemList.Items;
      else
        curves = ElementExtensions.GetAnalyticalCurves(hostObject, config);
      if(curves != null && curves.Count != 0) {
        FamilyLoaderExtensions.ReportElementFailure(hostObject);
        // Here all curves go to CreateRegion in one call, which produces the whole region list at
        // once.
        regions = ModelFactory.CreateRegion(curves, layerInfo, null, hostObject.Name, 0.000780368637062501);
      }
      else {
        // The boundary groups come from a cached ElementLookupMap when one exists and are built
        // from the element otherwise. Each key is an outer boundary and its value lists the inner
        // loops.
        Dictionary<ConstraintGroup, List<ConstraintGroup>> groups;
        var lookupMap = ElementExtensions.GetSingleElementByKey<ElementLookupMap>(cache, ElementExtensions.ToFormattedId(hostObject.Id));
        if(lookupMap != null)
          groups = lookupMap.ItemGroups;
        else
          groups = ElementExtensions.BuildElementMap(hostObject, null, config);
        regions = new List<Catalog2>();
        if(groups != null) {
          var offset = new Vector3();
          // Only floors and roofs with MarkerStyle layer info are shifted, down by half of Size
          // along Z. For example, a Size of 0.3 moves every loop by (0, 0, −0.15). Walls keep a
          // zero offset.
          if(layerInfo is MarkerStyle && (hostObject is Autodesk.Revit.DB.Floor || hostObject is Autodesk.Revit.DB.RoofBase))
            offset = -((MarkerStyle)layerInfo).Size * 0.5 * Vector3.UnitZ;
          foreach(var group in groups.Keys) {
            // Groups without a parent are skipped, which is why fewer regions than groups triggers
            // the partial-region warning.
            if(group.Parent is null)
              continue;
            List<Curve2> loops = new List<Curve2>();
            if(groups[group] != null)
              loops.AddRange(groups[group].Select(e =>
                GeometryExtensions2.TranslatePrimitive(e, offset)));
            regions.Add(ModelFactory.CreateRegion(
              GeometryExtensions2.TranslatePrimitive(group.Parent, offset), loops, layerInfo, null, hostObject.Name, 0.000780368637062501));
          }
          if((regions.Count != 0) && (regions.Count < groups.Count))
            Logger.LogWarning(string.Format(StringTable.PartialRegionWarning(), hostObject.Id));
        }
      }
      // A list that would otherwise be empty gets a placeholder region carrying the element name
      // and layer info, so callers still receive an entry.
      if(regions.Count == 0) {
        regions.Add(new Catalog2 { Description = hostObject.Name, Info = layerInfo });
        Logger.LogWarning(string.Format(StringTable.MissingRegionWarning(), hostObject.Id));
      }
      foreach(Catalog2 region in regions) {
        PointTransforms.CopyIdentity(region, hostObject);
        PointTransforms.ApplyTemplates(region, hostObject, config.Templates);
        PointTransforms.ApplyParameterMappings(region, hostObject, config.Templates);
      }
      // The list is cached under the host id that the lookup at the top of this method reads.
      PointTransforms.StoreInCache(cache, hostObject.Id, regions);
      return regions;
    }

    #endregion
  }
}
