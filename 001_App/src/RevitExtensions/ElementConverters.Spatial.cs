/*
 * Extension methods that convert Revit rooms and spaces, family instances, project info,
 * energy-analysis openings and ceilings into model objects, and one method that places a family
 * instance from a component node. Each converter follows the same order: fill in default options,
 * return the cached object for the element id if one exists, build the object, copy identity and
 * mapped parameters, then store it in the shared cache. The cache dictionary is shared across
 * calls, so the same element converted twice yields the same object. ConvertEnergyModel builds a
 * temporary energy analysis model inside a transaction that it rolls back, converts its spaces,
 * surfaces and openings, and then returns every entity in the cache.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Autodesk.Revit.DB.Analysis;
using ModelComponents = Model.Components;
using ModelLayout = Model.Layout;

namespace RevitExtensions
{
public static partial class ElementConverters
{
#region Conversion functions for DB

/// <summary>
/// Builds a layout link from a spatial element, using its first boundary loop as the target and its
/// name as the description.
/// </summary>
public static ModelLayout.ProjectItemLink ConvertSpatialElement(this SpatialElement spatialElement, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  options = Mapping.ModelExtensions.EnsureRoot(options);
  // A cache hit returns the earlier object, so repeated or nested conversions of the same element
  // share one instance.
  ModelLayout.ProjectItemLink link = ElementExtensions.GetSingleElementByKey<ModelLayout.ProjectItemLink>(cache, spatialElement.Id);
  if (link != null) return link;
  link = new ModelLayout.ProjectItemLink {
    Target3 = ElementExtensions.GetRoomBoundaryLoops(spatialElement, options).FirstOrDefault(),
    Description = spatialElement.Name
  };
  // Only point-located elements get a link point; for any other location type Link stays unset.
  if (spatialElement.Location != null && spatialElement.Location is LocationPoint) link.Link = ToPointData((LocationPoint)spatialElement.Location);
  // Extra spatial details are added before identity and parameters are copied; the cache entry is
  // written last, so a lookup made during these steps does not find this link.
  PointTransforms.AddSpatialDetails(spatialElement, link, options, cache);
  PointTransforms.CopyIdentity(link, spatialElement);
  PointTransforms.MapParameters(link, spatialElement, options.Templates);
  PointTransforms.CopyParameters(link, spatialElement, options.Templates);
  PointTransforms.AddToCache(cache, spatialElement.Id, link);
  return link;
} 
/// <summary>
/// Ceiling creation is not supported: this logs an error and returns null whatever the inputs are.
/// </summary>
public static Ceiling CreateCeiling(this ModelLayout.Workspace workspace, Document document, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> createdIds = null) {
  Diagnostics.Logger.Error(Resources.StringTable.CeilingCreationNotSupported());
  return null;
}
/// <summary>
/// Places a family instance for a component node. It returns null when the node or document is
/// null, when the node has no body, when no family symbol is found, or when placement fails.
/// </summary>
public static FamilyInstance CreateFamilyInstance(this ModelComponents.ComponentNode node, Document document, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<long>> createdIds = null) {
  if (node == null || document == null) return null;
  // An instance already recorded in createdIds under the node's unique id is returned as is, so a
  // node is not placed a second time.
  FamilyInstance instance = ElementExtensions.GetSingleElementByGuid<FamilyInstance>(createdIds, document, node.UniqueId);
  if (instance != null) return instance;
  options = Mapping.ModelExtensions.EnsureRoot(options);
  if (node.Body == null) {
    Diagnostics.Logger.Error(string.Format(Resources.StringTable.MissingBodyFormat(), node.UniqueId));
    return null;
  }
  FamilySymbol symbol = ElementExtensions.FindDefaultType(node, document, options) as FamilySymbol;
  if (symbol == null) {
    FamilyLoaderExtensions.ReportTypeFullName(node);
    return null;
  }
  // A missing host only produces a warning, and placement goes on with a null host.
  Element host = ElementExtensions.ResolveElement(node, document, options, true);
  if (host == null) Diagnostics.Logger.Warn(Resources.StringTable.HostNotFoundWarning());
  // The body's three axis vectors are copied into Revit XYZ values and become basis 0, 1 and 2 of
  // the placement transform.
  XYZ axisX = new XYZ(node.Body.AxisX.X, node.Body.AxisX.Y, node.Body.AxisX.Z);
  XYZ axisY = new XYZ(node.Body.AxisY.X, node.Body.AxisY.Y, node.Body.AxisY.Z);
  XYZ axisZ = new XYZ(node.Body.AxisZ.X, node.Body.AxisZ.Y, node.Body.AxisZ.Z);
  // Transform.Identity gives a fresh transform whose basis vectors are then replaced; its origin
  // stays at the identity origin.
  Transform transform = Transform.Identity;
  transform.set_Basis(0, axisX);
  transform.set_Basis(1, axisY);
  transform.set_Basis(2, axisZ);
  // The body's Rotation value is converted to an XYZ and passed as the location argument, together
  // with the basis transform and the host.
  instance = RevitHelpers2.PlaceFamilyInstance(document, symbol, ToXyz(node.Body.Rotation), transform, host, options);
  // The document is regenerated before the null check, so it regenerates even when placement
  // returned null.
  document.Regenerate();
  if (instance == null) return null;
  PointTransforms.ApplyEntityParameters(instance, node, options);
  PointTransforms.MapParameters(instance, node, options);
  PointTransforms.AddToCache(createdIds, node, instance);
  return instance;
}
/// <summary>
/// Converts project info and site data into a measurement object; elevation, the site angles and
/// the true-north angle go into fixed fields.
/// </summary>
public static App.Models4.Measurement2 ConvertProjectInfo(this ProjectInfo projectInfo, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  options = Mapping.ModelExtensions.EnsureRoot(options);
  Autodesk.Revit.DB.Document document = projectInfo.Document;
  App.Models4.Measurement2 measurement = ElementExtensions.GetSingleElementByKey<App.Models4.Measurement2>(cache, projectInfo.Id);
  if (measurement != null) return measurement;
  // Every site value keeps its 0 or empty-string default when the document has no site location.
  double elevation = 0, longitude = 0, latitude = 0, timeZone = 0;
  string placeName = string.Empty, weatherStationName = string.Empty;
  if (document.SiteLocation != null) {
    // Elevation goes through the length spec and longitude and latitude through the angle spec;
    // the time zone and names are copied unconverted.
    elevation = ConvertToInternal(document.SiteLocation.Elevation, SpecTypeId.Length);
    longitude = ConvertToInternal(document.SiteLocation.Longitude, SpecTypeId.Angle);
    latitude = ConvertToInternal(document.SiteLocation.Latitude, SpecTypeId.Angle);
    timeZone = document.SiteLocation.TimeZone;
    placeName = document.SiteLocation.PlaceName;
    weatherStationName = document.SiteLocation.WeatherStationName;
  }
  double angle = 0;
  if (document.ActiveProjectLocation != null) {
    ProjectLocation projectLocation = document.ActiveProjectLocation;
    XYZ origin = new XYZ(0, 0, 0);
    // The project position at the internal origin (0, 0, 0) provides the rotation angle; it stays
    // 0 when there is no active location or no position.
    ProjectPosition projectPosition = projectLocation.GetProjectPosition(origin);
    if (projectPosition != null) {
      angle = projectPosition.Angle;
    }
  }
  App.Profiles.TextFields textFields = new App.Profiles.TextFields();
  App.Profiles.RangeSettings rangeSettings = new App.Profiles.RangeSettings();
  App.Profiles.LabelPair labels = new App.Profiles.LabelPair();
  // Latitude is stored in Left and longitude in Top of the position box.
  App.Charts.Box position = new App.Charts.Box {
    Left = latitude,
    Top = longitude
  };
  measurement = new App.Models4.Measurement2 {
    Weight = elevation,
    Position = position
  };
  // The integer element id becomes the text code, while the organization description and project
  // name fill Label and Tag.
  textFields.Code = ElementExtensions.GetIntegerId(projectInfo.Id).ToString();
  textFields.Label = projectInfo.OrganizationDescription;
  textFields.Tag = projectInfo.Name;
  measurement.AddComponent(textFields, false);
  // The range component carries the time zone as its upper bound and the project angle as its
  // lower bound.
  rangeSettings.UpperBound = timeZone;
  rangeSettings.LowerBound = angle;
  measurement.AddComponent(rangeSettings, false);
  labels.Title = placeName;
  labels.Subtitle = weatherStationName;
  measurement.AddComponent(labels, false);
  PointTransforms.CopyIdentity(measurement, projectInfo);
  PointTransforms.MapParameters(measurement, projectInfo, options.Templates);
  PointTransforms.CopyParameters(measurement, projectInfo, options.Templates);
  PointTransforms.AddToCache(cache, projectInfo.Id, measurement);
  return measurement;
}
#endregion
/// <summary>
/// Converts a family instance into a component node whose section, priority and type record come
/// from looked-up parameters. A null instance logs an error and returns null.
/// </summary>
public static ModelComponents.ComponentNode ConvertFamilyInstance(this FamilyInstance instance, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  if (instance == null) {
    Diagnostics.Logger.Error(Resources.StringTable.NullConversionPrefix() + typeof(FamilyInstance).Name + Resources.StringTable.Text327() + typeof(ModelComponents.ComponentNode).Name + Resources.StringTable.NullConversionSuffix());
    return null;
  }
  options = Mapping.ModelExtensions.EnsureRoot(options);
  ModelComponents.ComponentNode node = ElementExtensions.GetSingleElementByKey<ModelComponents.ComponentNode>(cache, instance.Id);
  if (node != null) return node;
  // The node's frame comes from the instance frame and its description from the family and type
  // name.
  node = new ModelComponents.ComponentNode {
    Description = instance.GetFamilyAndTypeName(),
    Body = instance.GetFrame()
  };
  App.Curves.INodeInfo section = null;
  // A diameter parameter has priority: when it is present the section is a round bar of that
  // diameter, and the two-dimension lookup is skipped.
  Parameter diameterParameter = instance.FindParameterByLookup(options.Templates, typeof(ModelComponents.ComponentNode), Resources.StringTable.DiameterParameterName(), true);
  if (diameterParameter != null) {
    double diameter = ConvertToInternal(diameterParameter.AsDouble(), diameterParameter.Definition.GetDataType());
    section = Geometry.Sections.SectionFactory.CreateRoundBar(diameter);
  }
  if (section == null) {
    Parameter firstParameter = instance.FindParameterByLookup(options.Templates, typeof(ModelComponents.ComponentNode), Resources.StringTable.FirstDimensionParameterName(), true);
    Parameter secondParameter = instance.FindParameterByLookup(options.Templates, typeof(ModelComponents.ComponentNode), Resources.StringTable.SecondDimensionParameterName(), true);
    if (firstParameter != null && secondParameter != null) {
      double first = ConvertToInternal(firstParameter.AsDouble(), firstParameter.Definition.GetDataType());
      double second = ConvertToInternal(secondParameter.AsDouble(), secondParameter.Definition.GetDataType());
      // The second dimension is passed first and the first dimension second, with a corner value
      // of 0. For example, a first value of 0.3 and a second of 0.5 give
      // CreateRoundedRectangle(0.5, 0.3, 0).
      section = Geometry.Sections.SectionFactory.CreateRoundedRectangle(second, first, 0);
    }
  }
  // When neither a diameter nor both dimensions are found, NodeInfo is set to null and a warning
  // names the instance id.
  if (section == null) Diagnostics.Logger.Warn(string.Format(Resources.StringTable.MissingSectionFormat(), instance.Id) + Resources.StringTable.MissingSectionSuffix());
  node.NodeInfo = section;
  // Priority is only assigned when its parameter exists; otherwise the node keeps its default
  // priority and a warning is logged.
  Parameter priorityParameter = instance.FindParameterByLookup(options.Templates, typeof(ModelComponents.ComponentNode), Resources.StringTable.PriorityParameterName(), true);
  if (priorityParameter != null) {
    double priority = ConvertToInternal(priorityParameter.AsDouble(), priorityParameter.Definition.GetDataType());
    node.Priority = priority;
  }
  else {
    Diagnostics.Logger.Warn(string.Format(Resources.StringTable.MissingPriorityFormat(), instance.Id) + Resources.StringTable.MissingPrioritySuffix());
  }
  // The instance's element type is converted through the same cache and added to the node's
  // collection; when there is no type, nothing is added.
  Geo.AngleUnits.EmptyRecord typeRecord = null;
  Autodesk.Revit.DB.ElementType elementType = instance.Document.GetElement(instance.GetTypeId()) as Autodesk.Revit.DB.ElementType;
  if (elementType != null) typeRecord = ConvertLoadType(elementType, options, cache);
  if (typeRecord != null) node.Collection.Add(typeRecord);
  PointTransforms.CopyIdentity(node, instance);
  PointTransforms.MapParameters(node, instance, options.Templates);
  PointTransforms.CopyParameters(node, instance, options.Templates);
  PointTransforms.AddToCache(cache, instance.Id, node);
  return node;
}
/// <summary>
/// Converts an energy-analysis opening into a shipment. When the opening has no originating element
/// it is described from its own data, and otherwise from that element and its type.
/// </summary>
public static App.Models4.Shipment ConvertOpening(this EnergyAnalysisOpening opening, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  options = Mapping.ModelExtensions.EnsureRoot(options);
  Autodesk.Revit.DB.Element source = ElementExtensions.GetOriginatingElement(opening);
  if (source == null) {
    App.Models4.Shipment shipment = ElementExtensions.GetSingleElementByKey<App.Models4.Shipment>(cache, opening.Id);
    if (shipment != null) return shipment;
    // The opening's polyloop is turned into a curve and expanded into the shipment's item records.
    Geometry.Curve2 polyloop = ToPolyloopCurve(opening.GetPolyloop());
    shipment = new App.Models4.Shipment {
      Items = Analysis.GeometryExtensions.ExpandToRecords(polyloop)
    };
    App.Profiles.TextFields textFields = new App.Profiles.TextFields();
    textFields.Code = ElementExtensions.GetIntegerId(opening.Id).ToString();
    textFields.Tag = opening.OpeningName;
    // Parameters are copied onto the text component and then again onto the shipment itself.
    PointTransforms.CopyParameters(textFields, opening, options.Templates);
    shipment.AddComponent(textFields, false);
    shipment.Shape = ElementExtensions.GetOpeningShape(opening, options);
    // Openings without an originating element always get the Undefined role.
    shipment.Status = App.Models4.UnitRole.Undefined;
    PointTransforms.CopyIdentity(shipment, opening);
    PointTransforms.MapParameters(shipment, opening, options.Templates);
    PointTransforms.CopyParameters(shipment, opening, options.Templates);
    PointTransforms.AddToCache(cache, opening.Id, shipment);
    return shipment;
  }
  else {
    // In this branch the cache is checked with the integer form of the opening id, and the result
    // is stored under opening.Id.
    App.Models4.Shipment shipment = ElementExtensions.GetSingleElementByKey<App.Models4.Shipment>(cache, ElementExtensions.GetIntegerId(opening.Id));
    if (shipment != null) return shipment;
    // The originating element's type supplies a second parameter source for the text fields.
    Autodesk.Revit.DB.ElementType elementType = source.Document.GetElement(source.GetTypeId()) as Autodesk.Revit.DB.ElementType;
    Geometry.Curve2 polyloop = ToPolyloopCurve(opening.GetPolyloop());
    shipment = new App.Models4.Shipment {
      Items = Analysis.GeometryExtensions.ExpandToRecords(polyloop),
      Description = source.GetFamilyAndTypeName()
    };
    App.Profiles.TextFields textFields = new App.Profiles.TextFields {
      Code = ElementExtensions.GetIntegerId(source.Id).ToString(),
      Tag = source.GetFamilyAndTypeName()
    };
    // Instance parameters are copied first and type parameters second.
    PointTransforms.CopyParameters(textFields, source, options.Templates);
    PointTransforms.CopyParameters(textFields, elementType, options.Templates);
    shipment.AddComponent(textFields, false);
    shipment.Shape = ElementExtensions.GetOpeningShape(opening, options);
    // The role comes from the originating element's category and falls back to Undefined when no
    // role maps to it.
    App.Models4.UnitRole? role = ElementExtensions.ToUnitRole(source.Category);
    if (role.HasValue) shipment.Status = role.Value; else shipment.Status = App.Models4.UnitRole.Undefined;
    PointTransforms.CopyIdentity(shipment, source);
    PointTransforms.MapParameters(shipment, source, options.Templates);
    PointTransforms.CopyParameters(shipment, source, options.Templates);
    PointTransforms.AddToCache(cache, opening.Id, shipment);
    return shipment;
  }
}
/// <summary>
/// Converts a ceiling into a workspace made of its boundary loops, its layer owner and any
/// hatch-based fit items. A null ceiling returns null.
/// </summary>
public static ModelLayout.Workspace ConvertCeiling(this Ceiling ceiling, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  if (ceiling == null) return null;
  options = Mapping.ModelExtensions.EnsureRoot(options);
  ModelLayout.Workspace workspace = ElementExtensions.GetSingleElementByKey<ModelLayout.Workspace>(cache, ceiling.Id);
  if (workspace != null) return workspace;
  // The ceiling type's layers are exported first and become the workspace owner.
  Models.EntryList owner = ExportLayers(ceiling.Document.GetElement(ceiling.GetTypeId()) as HostObjAttributes, null, options, cache);
  Geometry.Element2 source = null;
  System.Collections.Generic.Dictionary<Geometry.ConstraintGroup, System.Collections.Generic.List<Geometry.ConstraintGroup>> groups;
  // A lookup map already cached under the formatted id supplies the loop groups; otherwise the
  // groups are built from the ceiling.
  ElementGraphModels.ElementLookupMap lookupMap = ElementExtensions.GetSingleElementByKey<ElementGraphModels.ElementLookupMap>(cache, ElementExtensions.ToFormattedId(ceiling.Id));
  if (lookupMap != null) groups = lookupMap.ItemGroups; else groups = ElementExtensions.BuildElementMap(ceiling, null, options);
  System.Collections.Generic.List<Geometry.LineSegment> hatchLines;
  // Each group maps an outer loop to its inner loops. Every entry becomes one constraint group
  // whose parents are taken from the key and from each value.
  if (groups != null && groups.Count > 0) {
    System.Collections.Generic.List<Geometry.Element2> loops = new System.Collections.Generic.List<Geometry.Element2>();
    foreach (System.Collections.Generic.KeyValuePair<Geometry.ConstraintGroup, System.Collections.Generic.List<Geometry.ConstraintGroup>> group in groups) {
      loops.Add(new Geometry.ConstraintGroup(group.Key.Parent, group.Value.Select(o => o.Parent).ToList()));
    }
    // One loop is used directly, and several are wrapped in a node list. For example, 1 group
    // gives source = loops[0], while 3 groups give a NodeList with 3 nodes.
    if (loops.Count == 1) source = loops[0]; else source = new Geometry.NodeList {
      Nodes = loops
    };
  }
  else {
    // Without groups the element type is reported and the workspace is built with a null source.
    FamilyLoaderExtensions.ReportElementType(ceiling);
  }
  workspace = new ModelLayout.Workspace {
    Source = source,
    Owner = owner,
    Description = ceiling.GetFamilyAndTypeName()
  };
  // Hatch lines are collected from the single constraint group, or from each constraint-group node
  // in a node list.
  hatchLines = new System.Collections.Generic.List<Geometry.LineSegment>();
  if (source is Geometry.ConstraintGroup) hatchLines.AddRange(ElementExtensions.GetCeilingHatchLines(ceiling, options, source as Geometry.ConstraintGroup)); else if (source is Geometry.NodeList) {
    foreach (Geometry.Element2 node in ((Geometry.NodeList)source).Nodes) {
      if (node is Geometry.ConstraintGroup) hatchLines.AddRange(ElementExtensions.GetCeilingHatchLines(ceiling, options, node as Geometry.ConstraintGroup));
    }
  }
  // Items are only computed when at least one hatch line exists, using 1e-06 for both tolerance
  // arguments.
  if (hatchLines.Count > 0) workspace.Items = Geometry3.GeometryHelpers.ComputeBestFit(workspace, hatchLines, 1e-06, 1e-06);
  // The warning fires when the inner loop lists together hold any entries. For example, two outer
  // loops with 0 and 2 inner loops give a sum of 2, which is greater than 0, so it warns.
  if (groups != null && groups.Values.Where(o => o != null).Sum(o => o.Count) > 0) Diagnostics.Logger.Warn(Resources.StringTable.CeilingHolesWarning());
  PointTransforms.CopyIdentity(workspace, ceiling);
  PointTransforms.MapParameters(workspace, ceiling, options.Templates);
  PointTransforms.CopyParameters(workspace, ceiling, options.Templates);
  PointTransforms.AddToCache(cache, ceiling.Id, workspace);
  return workspace;
}
/// <summary>
/// Converts a whole energy analysis into entities. Project info is converted first, then a
/// temporary analytical model is created and its spaces, surfaces, openings and shading surfaces
/// are converted, and finally the levels.
/// </summary>
public static System.Collections.Generic.List<App.Contracts3.IEntity> ConvertEnergyModel(this EnergyAnalysisDetailModel model, Options.ConfigRoot options = null, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Contracts3.IEntity>> cache = null) {
  // Linked documents are refused before any work is done, and the method returns null.
  if (model.Document.IsLinked) {
    Diagnostics.Logger.Error(Resources.StringTable.LinkedDocumentPrefix() + model.Document.PathName + Resources.StringTable.LinkedDocumentSuffix());
    return null;
  }
  options = Mapping.ModelExtensions.EnsureRoot(options);
  // The incoming model's id is captured here because model is reassigned to the newly created
  // analytical model further down, and the result list is cached under this original id.
  ElementId modelId = model.Id;
  System.Collections.Generic.List<App.Contracts3.IEntity> entities = ElementExtensions.GetElementsByKey<App.Contracts3.IEntity>(cache, model.Id);
  if (entities != null) return entities;
  Document document = model.Document;
  // A missing project info only logs an error, and conversion goes on.
  ProjectInfo projectInfo = new FilteredElementCollector(document).OfClass(typeof(ProjectInfo)).FirstOrDefault() as ProjectInfo;
  if (projectInfo == null) Diagnostics.Logger.Error(Resources.StringTable.ProjectInfoNotFound());
  else projectInfo.ConvertProjectInfo(options, cache);
  // Every document change below happens inside this transaction and is undone by the rollback at
  // its end.
  using (Transaction transaction = new Transaction(document, Resources.StringTable.EnergyTransactionName())) {
    transaction.Start();
    // The failure preprocessor is installed on the transaction's failure options before any
    // settings or parameters are changed.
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
    // Energy settings are set to complex export with mullions and shading surfaces and to
    // conceptual-mass analysis, with the sliver tolerance given as 0.005 in converted length
    // units.
    EnergyDataSettings energySettings = EnergyDataSettings.GetFromDocument(document);
    energySettings.ExportComplexity = gbXMLExportComplexity.ComplexWithMullionsAndShadingSurfaces;
    energySettings.ExportDefaults = false;
    energySettings.SliverSpaceTolerance = ConvertFromInternal(0.005, SpecTypeId.Length);
    energySettings.AnalysisType = AnalysisMode.ConceptualMasses;
    energySettings.EnergyModel = false;
    // Every element of this category is unpinned, and each listed built-in parameter that exists
    // and is writable is set to 0.0.
    System.Collections.Generic.IEnumerable<Element> zones = new FilteredElementCollector(document).OfCategory((BuiltInCategory)(-2001271));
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
    // The analytical model is created with second-level boundaries and spatial-element type, after
    // the settings and parameter changes above.
    model = EnergyAnalysisDetailModel.Create(document, modelOptions);
    System.Collections.Generic.IList<EnergyAnalysisSpace> spaces = model.GetAnalyticalSpaces();
    // Surfaces are gathered by name across all spaces, so a surface shared by two spaces is
    // exported once; the first one seen under a name is kept.
    System.Collections.Generic.Dictionary<string, EnergyAnalysisSurface> surfaces = new System.Collections.Generic.Dictionary<string, EnergyAnalysisSurface>();
    foreach (EnergyAnalysisSpace space in spaces) {
      try {
        ConvertEnergySpace(space, options, cache);
        foreach (EnergyAnalysisSurface surface in space.GetAnalyticalSurfaces()) {
          if (!surfaces.ContainsKey(surface.SurfaceName)) surfaces.Add(surface.SurfaceName, surface);
        }
      }
      catch {
        // An exception in one space is reported and skipped, so the remaining spaces still
        // convert; a surface whose space failed part-way may be missing from the set.
        FamilyLoaderExtensions.ReportElementGuard(space);
      }
    }
    // Each surface is exported as an order, and its openings are converted and appended to it; an
    // exception skips the rest of that surface.
    foreach (System.Collections.Generic.KeyValuePair<string, EnergyAnalysisSurface> entry in surfaces) {
      try {
        App.Models4.Order order = ExportEnergySurface(entry.Value, options, cache);
        foreach (EnergyAnalysisOpening opening in entry.Value.GetAnalyticalOpenings()) {
          App.Models4.Shipment shipment = ConvertOpening(opening, options, cache);
          order.Shipments.Add(shipment);
        }
      }
      catch {
        FamilyLoaderExtensions.ReportElementGuard(entry.Value);
      }
    }
    // Shading surfaces come from the model directly and are handled the same way, without name
    // deduplication.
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
        FamilyLoaderExtensions.ReportElementGuard(shadingSurface);
      }
    }
    // The rollback discards the settings, parameter changes and analytical model in the document;
    // the converted objects already placed in the cache remain.
    transaction.RollBack();
  }
  // Levels are converted after the rollback, from the document as it is afterwards.
  System.Collections.Generic.IEnumerable<Level> levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>();
  foreach (Level level in levels) {
    ToLevelEntity(level, options, cache);
  }
  entities = new System.Collections.Generic.List<App.Contracts3.IEntity>();
  // The result is every list in the cache flattened, so it also holds entities cached before this
  // call. With a null cache it is an empty list.
  if (cache != null) foreach (System.Collections.Generic.List<App.Contracts3.IEntity> values in cache.Values) if (values != null) entities.AddRange(values);
  // The combined list is cached under the original model id, so a later call with the same cache
  // returns it from the lookup near the start.
  PointTransforms.AddToCache(cache, modelId, entities);
  return entities;
}
}
}
