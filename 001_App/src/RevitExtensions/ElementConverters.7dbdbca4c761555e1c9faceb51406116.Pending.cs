// Members of ElementConverters.7dbdbca4c761555e1c9faceb51406116.cs moved out unchanged: they do not
// compile yet (see the README, Part 001); the rest of the file builds. This file stays out of the build.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Autodesk.Revit.DB.Analysis;
using x175a18244065e7d5 = Model.Components;
using x949649992c505442 = Model.Layout;

namespace RevitExtensions
{
public static partial class ElementConverters
{
public static System.Collections.Generic.List<App.Contracts3.IEntity> ConvertEnergyModel(this EnergyAnalysisDetailModel model, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  // Linked documents are rejected before the cache is read, so a linked model always yields null
  // even if it was converted before.
  if (model.Document.IsLinked) {
    Diagnostics.Logger.Error(Resources.StringTable.LinkedDocumentPrefix() + model.Document.PathName + Resources.StringTable.LinkedDocumentSuffix());
    return null;
  }
  options = Mapping.ModelExtensions.EnsureRoot(options);
  ElementId modelId = model.Id;
  // The whole result list is cached under the model id, so a second call returns the same list
  // without rebuilding the energy model.
  System.Collections.Generic.List<App.Contracts3.IEntity> entities = ElementExtensions.GetElementsByKey<App.Contracts3.IEntity>(cache, model.Id);
  if (entities != null) return entities;
  Document document = model.Document;
  ProjectInfo projectInfo = new FilteredElementCollector(document).OfClass(typeof(ProjectInfo)).FirstOrDefault() as ProjectInfo;
  if (projectInfo == null) Diagnostics.Logger.Error(Resources.StringTable.ProjectInfoNotFound());
  else projectInfo.ConvertProjectInfo(options, cache);
  // The transaction exists only so the energy model can be built; it is always rolled back at the
  // end, so the zone edits and energy settings below never persist in the document.
  using (Transaction transaction = new Transaction(document, Resources.StringTable.EnergyTransactionName())) {
    transaction.Start();
    FailureWarningRemover failureRemover = new FailureWarningRemover();
    FailureHandlingOptions failureOptions = transaction.GetFailureHandlingOptions();
    failureOptions.SetFailuresPreprocessor(failureRemover);
    transaction.SetFailureHandlingOptions(failureOptions);
    EnergyAnalysisDetailModelOptions modelOptions = new EnergyAnalysisDetailModelOptions {
      Tier = EnergyAnalysisDetailModelTier.SecondLevelBoundaries,
      EnergyModelType = EnergyModelType.SpatialElement,
      ExportMullions = true,
      IncludeShadingSurfaces = true,
      SimplifyCurtainSystems = false
    };
    EnergyDataSettings energySettings = EnergyDataSettings.GetFromDocument(document);
    energySettings.ExportComplexity = gbXMLExportComplexity.ComplexWithMullionsAndShadingSurfaces;
    energySettings.ExportDefaults = false;
    energySettings.SliverSpaceTolerance = ConvertFromInternal(0.005, SpecTypeId.Length);
    energySettings.AnalysisType = AnalysisMode.ConceptualMasses;
    energySettings.EnergyModel = false;
    System.Collections.Generic.IEnumerable<Element> zones = new FilteredElementCollector(document).OfCategory((BuiltInCategory)(-2001271));
    // Each zone is unpinned before its parameters are set; only writable parameters are changed,
    // and missing ones are skipped.
    foreach (Element zone in zones) {
      if (zone.Pinned) zone.Pinned = false;
      Parameter parameter = null;
      parameter = zone.get_Parameter((BuiltInParameter)(-1150192));
      if (parameter != null && !parameter.IsReadOnly) parameter.Set(0.0);
      parameter = zone.get_Parameter((BuiltInParameter)(-1150191));
      if (parameter != null && !parameter.IsReadOnly) parameter.Set(0.0);
      parameter = zone.get_Parameter((BuiltInParameter)(-1150193));
      if (parameter != null && !parameter.IsReadOnly) parameter.Set(0.0);
      parameter = zone.get_Parameter((BuiltInParameter)(-1150193));
      if (parameter != null && !parameter.IsReadOnly) parameter.Set(0.0);
      parameter = zone.get_Parameter((BuiltInParameter)(-1150194));
      if (parameter != null && !parameter.IsReadOnly) parameter.Set(0.0);
    }
    // The passed-in model is replaced by a freshly created one, so the spaces and surfaces read
    // below come from this regenerated model with the options set above, not from the caller's
    // instance.
    model = EnergyAnalysisDetailModel.Create(document, modelOptions);
    System.Collections.Generic.IList<EnergyAnalysisSpace> spaces = model.GetAnalyticalSpaces();
    // Surfaces are shared between adjacent spaces, so they are collected by surface name first;
    // the first surface seen for a name wins and each is exported only once.
    System.Collections.Generic.Dictionary<string, EnergyAnalysisSurface> surfaces = new System.Collections.Generic.Dictionary<string, EnergyAnalysisSurface>();
    foreach (EnergyAnalysisSpace space in spaces) {
      try {
        ConvertEnergySpace(space, options, cache);
        foreach (EnergyAnalysisSurface surface in space.GetAnalyticalSurfaces()) {
          if (!surfaces.ContainsKey(surface.SurfaceName)) surfaces.Add(surface.SurfaceName, surface);
        }
      }
      catch {
        FamilyLoaderExtensions.LogElementMessageB(space);
      }
    }
    foreach (System.Collections.Generic.KeyValuePair<string, EnergyAnalysisSurface> entry in surfaces) {
      try {
        App.Models4.Order order = ExportEnergySurface(entry.Value, options, cache);
        foreach (EnergyAnalysisOpening opening in entry.Value.GetAnalyticalOpenings()) {
          App.Models4.Shipment shipment = ConvertOpening(opening, options, cache);
          order.Shipments.Add(shipment);
        }
      }
      catch {
        FamilyLoaderExtensions.LogElementMessageB(entry.Value);
      }
    }
    System.Collections.Generic.IList<EnergyAnalysisSurface> shadingSurfaces = model.GetAnalyticalShadingSurfaces();
    foreach (EnergyAnalysisSurface shadingSurface in shadingSurfaces) {
      try {
        App.Models4.Order order = ExportEnergySurface(shadingSurface, options, cache);
        foreach (EnergyAnalysisOpening opening in shadingSurface.GetAnalyticalOpenings()) {
          App.Models4.Shipment shipment = ConvertOpening(opening, options, cache);
          order.Shipments.Add(shipment);
        }
      }
      catch {
        FamilyLoaderExtensions.LogElementMessageB(shadingSurface);
      }
    }
    // Rolling back discards the temporary energy model and every setting change made above; all
    // converted results must already be in the cache by this point.
    transaction.RollBack();
  }
  // Levels are converted after the rollback, so they are read from the document as it was before
  // this method ran.
  System.Collections.Generic.IEnumerable<Level> levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>();
  foreach (Level level in levels) {
    ToLevelEntity(level, options, cache);
  }
  entities = new System.Collections.Generic.List<App.Contracts3.IEntity>();
  // The returned list is every entity in the cache, not only those from this model, so entries
  // from earlier calls sharing the cache are included. With no cache the list is always empty.
  if (cache != null) foreach (System.Collections.Generic.List<App.Contracts3.IEntity> values in cache.Values) if (values != null) entities.AddRange(values);
  PointTransforms.AddToCache(cache, modelId, entities);
  return entities;
}
}
}
