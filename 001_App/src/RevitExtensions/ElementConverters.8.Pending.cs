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
namespace RevitExtensions
{
  public static partial class ElementConverters
  {
    #region f3d creation
    public static List<DataRecord> GetFamilyInstanceParts(this FamilyInstance familyInstance
        , ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null) {
      config = ModelExtensions.EnsureRoot(config);
      // The cache is keyed by element id. A hit returns the earlier list as is, even when it is
      // empty, so converting an element again costs nothing and returns the same objects.
      var records = ElementExtensions.GetElementsByKey<DataRecord>(cache, familyInstance.Id);
      if(records != null)
        return records;
      List<Curve2> curves = null;
      if(familyInstance.GetAnalyticalModel() is Autodesk.Revit.DB.Structure.AnalyticalModelStick stick) {
        IList<Autodesk.Revit.DB.Curve> analyticalCurves = stick.GetCurves((Autodesk.Revit.DB.Structure.AnalyticalCurveType)3);
        if(analyticalCurves != null && analyticalCurves.Count != 0)
          curves = analyticalCurves.Select(DelegateCache.Instance.ConvertCurveC2).ToList();
      }
      // Analytical stick curves take precedence. Instance geometry is used only when the stick
      // yields no curves.
      if(curves != null)
        FamilyLoaderExtensions.LogElementIdMessage(familyInstance);
      else
        curves = new List<Curve2> { ElementExtensions.GetFamilyInstanceGeometry(familyInstance, config) };
      var materialId = familyInstance.StructuralMaterialId;
      // A negative integer id means the instance has no structural material of its own, so the
      // value is read from the type's built-in parameter instead.
      if(ElementExtensions.GetIntegerId(materialId) < 0L) {
        materialId = ElementExtensions.GetElementIdBuiltInParameter(familyInstance.Symbol, (BuiltInParameter)(-1005500));
      }
      var material = familyInstance.Document.GetElement(materialId) as Autodesk.Revit.DB.Material;
      // If neither id resolves to a material, the category material is used. GetMaterialAsset
      // returns null for a null material, and the name lookup and generic builder are then tried.
      material = material ?? familyInstance.Category.Material;
      string suffix = ElementExtensions.GetSanitizedParameterText(familyInstance, config);
      IAnalysisBase asset = material.GetMaterialAsset(suffix, config, cache)
        ?? ElementExtensions.FindMaterialByName(familyInstance.StructuralMaterialType, suffix);
      // Records whether a library or name match was found, before the generic fallback fills
      // asset. The section branches below use this flag to log or to skip overriding the baseline.
      var isKnownMaterial = asset != null;
      asset = asset ?? ElementExtensions.BuildMaterialAsset(familyInstance.StructuralMaterialType, suffix);
      var sectionName = familyInstance.Symbol.Name;
      var section = FileIndex.FindItem(StringTable.SectionLibraryKey(), sectionName, true, true) as IAnalysisMetrics;
      if(section is null) {
        var profile = GetSectionProfile(familyInstance.Symbol, config, cache) ?? new EmptyCalibration(new List<Curve2>());
        if(profile.Links.Count == 0)
          FamilyLoaderExtensions.LogFamilySymbolIdA(familyInstance.Symbol);
        if(!isKnownMaterial)
          FamilyLoaderExtensions.LogElementMessageC(familyInstance);
        section = ModelFactory.CreateSectionByKind(profile, asset, sectionName);
      }
      else {
        // Library sections are cloned so that setting Baseline and Name here does not alter the
        // shared library item.
        section = Cloner.Clone(section);
        // An unknown material keeps the library section's own baseline. Only a matched material
        // replaces it.
        if(!isKnownMaterial)
          Logger.LogInfo(string.Format(StringTable.MaterialNotFoundWarning(), ElementExtensions.GetIntegerId(familyInstance.Id)));
        else
          section.Baseline = asset;
        section.Name = sectionName;
      }
      records = new List<DataRecord>();
      if(curves != null && curves.Count != 0) {
        foreach(var curve in curves) {
          // Parametric (curved) members are not discretized into frames. They get a record that
          // carries only the section, with zero weight, plus a warning.
          if(curve is ParametricCurve) {
            Logger.LogWarning(string.Format(StringTable.CurvedMemberWarning(), familyInstance.Id));
            records.Add(new DataRecord {Schedule = section, Weight = 0.0});
          }
          else {
            var rotation = ElementExtensions.GetRotationAngle(familyInstance, config);
            // 0.2617993877991494 is pi/12 (15 degrees), passed with a limit of 100 to
            // DiscretizeDynamic. The result is flattened, so one curve can yield several straight
            // frame members, each sharing the same section and rotation.
            var segments = GeometryExtensions3.FlattenComponents(
              GeometryExtensions2.DiscretizeDynamic(curve, 0.2617993877991494, 100));
            foreach(var segment in segments) {
              records.Add(ModelFactory.CreateFrameMember(segment, section, rotation, null, FillKind.Default, StringTable.Text010()));
            }
          }
        }
      }
      else
        records.Add(new DataRecord {Schedule = section, Weight = 0.0});
      // Identity, templates and parameter mappings are applied to every record, including the
      // section-only fallbacks, before the list is cached.
      for(int index = 0; index < records.Count; index++) {
        records[index].Description = familyInstance.Name;
        PointTransforms.CopyIdentity(records[index], familyInstance);
        PointTransforms.ApplyTemplates(records[index], familyInstance, config.Templates);
        PointTransforms.ApplyParameterMappings(records[index], familyInstance, config.Templates);
      }
      PointTransforms.StoreInCache(cache, familyInstance.Id, records);
      return records;
    }

    #endregion

  }
}
