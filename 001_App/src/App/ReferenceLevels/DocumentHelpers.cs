/*
 * Static helpers for Revit documents, elements and parameters. They find fill patterns, view
 * family types, design option filters and MEP instances, pair levels between two documents,
 * measure element sizes, trace room boundary corners and load a WPF style. Three static fields
 * cache results across calls. The solid fill cache is checked against the requested document, but
 * the schema and style caches are returned for any caller once they are set. The pane resolvers
 * ask RevitApplication.Current.PrimaryService for one object by type and use none of this class's
 * state.
 */
#region Namespaces

using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Plumbing;
using Diagnostics;
using FilterModels;
using Geometry;
using Geometry5;
using Models3;
using Resources;
using RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

#endregion // Namespaces

namespace App.ReferenceLevels
{
  static public class DocumentHelpers
  {
    /// <summary>
    /// Holds the Style loaded by LoadResourceStyle, stored as object. It stays null after a failed
    /// load, so the next call tries again.
    /// </summary>
    private static object _classifyStyle;

    //open/create the schema
    private static Schema _mySchema = null;

    /// <summary>
    /// Shared across documents; reused only while IsValidObject is true and it belongs to the
    /// requested document, otherwise the lookup runs again.
    /// </summary>
    private static Element _solidFillElement = null;

    /// <summary>
    /// Fixed identifier that GetOrCreateSchema uses both to look up the schema and to create it, so
    /// both paths refer to the same schema.
    /// </summary>
    private static Guid myEntitySchemaGUID =
      new Guid("3034135e-6ee5-40c5-b2f9-dd86634d26e2");

    /// <summary>
    /// Returns a display label for the given layer definition.
    /// </summary>
    public static string ToLabel(this LayerDefinition layer)
    {
      // A null layer and a null description both give the no-description text. Otherwise the
      // description is wrapped in the string table's prefix and suffix.
      if (layer?.Description == null)
      {
        return StringTable.NoDescriptionText();
      }
      return StringTable.DescriptionPrefix() + layer.Description + StringTable.DescriptionSuffix();
    }

    /// <summary>
    /// Returns the first fill pattern element whose pattern is a solid fill, or null if the
    /// document has none. The result is cached in _solidFillElement.
    /// </summary>
    public static Element GetSolidFillPattern(this Document doc)
    {
      //1. Try to find it on cache
      if (_solidFillElement != null && _solidFillElement.IsValidObject
        && _solidFillElement.Document.Equals(doc))
      {
        // The cached element is reused only if it is still valid and belongs to doc. Otherwise a
        // fresh scan runs and the cache is replaced.
        return _solidFillElement;
      }
      //2. Try to find it on document
      _solidFillElement = null;

      FilteredElementCollector filteredPatterns = new FilteredElementCollector(doc);
      filteredPatterns.OfClass(typeof(FillPatternElement));

      foreach (FillPatternElement element in filteredPatterns)
      {
        if (element.GetFillPattern().IsSolidFill == true)
        {
          _solidFillElement = element;
          break;
        }
      }
      // Null here means no solid fill pattern exists, and the cache stays empty so the next call
      // scans again.
      return _solidFillElement;
    }

    /// <summary>
    /// Returns the Schema based on schemaGUID. If it is not registered yet, it is created.
    /// </summary>
    public static Schema GetOrCreateSchema(this Document doc)
    {
      // This cache ignores doc: once any call has set _mySchema, later calls return it for every
      // document.
      if (_mySchema != null)
        return _mySchema;

      // Lookup takes only the GUID, so a schema that is already registered is reused before a new
      // one is created for doc.
      _mySchema = Schema.Lookup(myEntitySchemaGUID);

      if (_mySchema == null)
        _mySchema = ElementFilterFactory.CreateSchema(doc, myEntitySchemaGUID);

      return _mySchema;
    }

    /// <summary>
    /// Returns a filter that excludes the elements of all non-primary design options. If there are none, returns null.
    /// </summary>
    public static ElementFilter GetNonPrimaryDesignOptionFilter(this Document doc)
    {
      List<ElementFilter> filters = new List<ElementFilter>();
      FilteredElementCollector designOpts = new FilteredElementCollector(doc)
        .OfClass(typeof(DesignOption));
      foreach (DesignOption o in designOpts)
      {
        // Each non-primary option gets an inverted ElementDesignOptionFilter, which rejects that
        // option's elements. AND-ing them keeps only elements that belong to none of those
        // options.
        if (!o.IsPrimary)
          filters.Add(new ElementDesignOptionFilter(o.Id, true));
      }
      // With no non-primary options the result is null rather than an empty filter, so callers
      // must check for null before applying it.
      if (filters.Count > 0)
        return new LogicalAndFilter(filters);
      else
        return null;
    }

    /// <summary>
    /// Returns the id of the first ViewFamilyType whose name exactly equals the string table's
    /// name, or null when none matches.
    /// </summary>
    public static ElementId FindViewFamilyTypeId(this Document doc)
    {
      foreach (ViewFamilyType viewFamilyType in new FilteredElementCollector(doc)
        .OfClass(typeof(ViewFamilyType)))
      {
        string typeName = viewFamilyType.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM).AsString();
        if (typeName == StringTable.ViewFamilyTypeName())
        {
          return viewFamilyType.Id;
        }
      }
      return null;
    }

    /// <summary>
    /// Collects element instances, excluding types, that pass the filter CreatePipeOrFilter builds
    /// from the three flags. A null elementIds searches the whole document; otherwise only those
    /// ids are searched.
    /// </summary>
    public static List<Element> CollectInstances(this Document doc, ICollection<ElementId> elementIds,
      bool first, bool second, bool third)
    {
      FilteredElementCollector collector;
      if (elementIds == null)
        collector = new FilteredElementCollector(doc);
      else
        collector = new FilteredElementCollector(doc, elementIds);

      return collector.WherePasses(ElementFilterFactory.CreatePipeOrFilter(first,
        second, third)).WhereElementIsNotElementType().ToList();
    }

    /// <summary>
    /// Same as CollectInstances, except the filter comes from CreateDuctOrFilter.
    /// </summary>
    public static List<Element> CollectInstancesFiltered(this Document doc, ICollection<ElementId> elementIds,
      bool first, bool second, bool third)
    {
      FilteredElementCollector collector;
      if (elementIds == null)
        collector = new FilteredElementCollector(doc);
      else
        collector = new FilteredElementCollector(doc, elementIds);

      return collector.WherePasses(ElementFilterFactory.CreateDuctOrFilter(first,
        second, third)).WhereElementIsNotElementType().ToList();
    }

    public static PrimaryGroup ResolvePrimaryGroup()
    {
      return RevitApplication.Current.PrimaryService.GetPane<PrimaryGroup>();
    }

    public static SecondaryGroup ResolveSecondaryGroup()
    {
      return RevitApplication.Current.PrimaryService.GetPane<SecondaryGroup>();
    }

    public static TertiaryGroup ResolveTertiaryGroup()
    {
      return RevitApplication.Current.PrimaryService.GetPane<TertiaryGroup>();
    }

    public static RecordGroup ResolveRecordGroup()
    {
      return RevitApplication.Current.PrimaryService.GetPane<RecordGroup>();
    }

    public static ViewStyle ResolveViewStyle()
    {
      return RevitApplication.Current.PrimaryService.GetPane<ViewStyle>();
    }

    /// <summary>
    /// True only when the parameter's data type is exactly the area spec.
    /// </summary>
    public static bool IsAreaParameter(this Parameter parameter)
    {
      return parameter.Definition.GetDataType() == SpecTypeId.Area;
    }

    public static bool IsMeasurableParameter(this Parameter parameter)
    {
      return UnitUtils.IsMeasurableSpec(parameter.Definition.GetDataType());
    }

    /// <summary>
    /// Categories that HasSupportedCategory accepts: duct, pipe, cable tray and conduit elements
    /// with their fittings, accessories, insulation and linings, plus equipment, fixture, device
    /// and generic model categories.
    /// </summary>
    private static readonly List<BuiltInCategory> DUCT_AND_PIPE_CATEGORIES = new List<BuiltInCategory>
{
  BuiltInCategory.OST_DuctCurves,
  BuiltInCategory.OST_DuctTerminal,
  BuiltInCategory.OST_DuctAccessory,
  BuiltInCategory.OST_DuctFitting,
  BuiltInCategory.OST_DuctInsulations,
  BuiltInCategory.OST_DuctCurvesInsulation,
  BuiltInCategory.OST_DuctFittingInsulation,
  BuiltInCategory.OST_DuctLinings,
  BuiltInCategory.OST_DuctCurvesLining,
  BuiltInCategory.OST_DuctFittingLining,
  BuiltInCategory.OST_FlexDuctCurves,
  BuiltInCategory.OST_FlexDuctCurvesInsulation,

  BuiltInCategory.OST_PipeCurves,
  BuiltInCategory.OST_PipeAccessory,
  BuiltInCategory.OST_PipeFitting,
  BuiltInCategory.OST_PipeInsulations,
  BuiltInCategory.OST_PipeCurvesInsulation,
  BuiltInCategory.OST_PipeFittingInsulation,
  BuiltInCategory.OST_FlexPipeCurves,
  BuiltInCategory.OST_FlexPipeCurvesInsulation,

  BuiltInCategory.OST_CableTray,
  BuiltInCategory.OST_CableTrayFitting,
  BuiltInCategory.OST_Conduit,
  BuiltInCategory.OST_ConduitFitting,

  BuiltInCategory.OST_MechanicalEquipment,
  BuiltInCategory.OST_CommunicationDevices,
  BuiltInCategory.OST_DataDevices,
  BuiltInCategory.OST_ElectricalEquipment,
  BuiltInCategory.OST_ElectricalFixtures,
  BuiltInCategory.OST_FireAlarmDevices,
  BuiltInCategory.OST_GenericModel,
  BuiltInCategory.OST_LightingDevices,
  BuiltInCategory.OST_LightingFixtures,
  BuiltInCategory.OST_NurseCallDevices,
  BuiltInCategory.OST_PlumbingFixtures,
  BuiltInCategory.OST_SecurityDevices,
  BuiltInCategory.OST_Sprinklers,
  BuiltInCategory.OST_TelephoneDevices
};

    public static bool HasSupportedCategory(this Element e)
    {
      if (null == e.Category)
      {
        return false;
      }
      // The category id's integer value is cast to BuiltInCategory, and any value not in the list
      // returns false.
      BuiltInCategory enm = (BuiltInCategory)ElementExtensions.GetIntegerId(e.Category.Id);

      return DUCT_AND_PIPE_CATEGORIES.Contains(enm);
    }

    /// <summary>
    /// Maps each level id in dbDoc to the refDoc level whose project elevation, after the
    /// transform's vertical offset, is closest within tolerance. Levels with no match within
    /// tolerance get no entry.
    /// </summary>
    public static Dictionary<long, Level> MapLevelsByElevation(
        this Document dbDoc, Document refDoc,
        Transform projectTransform, double tolerance)
    {
      // The Z of the transformed origin is the vertical offset between the documents. For example,
      // an offset of 10 pairs a dbDoc level at 3 with a refDoc level at 13.
      double refBaseElevation = projectTransform.OfPoint(XYZ.Zero).Z;

      Dictionary<long, Level> pairedLevels = new Dictionary<long, Level>();

      FilteredElementCollector collector = new FilteredElementCollector(refDoc)
        .OfClass(typeof(Level));

      foreach (Level referenceLevel in new FilteredElementCollector(dbDoc)
        .OfClass(typeof(Level)))
      {
        // Reset for each dbDoc level, so the best-so-far distance never carries over to the next
        // level.
        double elevationDiff = double.MaxValue;

        foreach (Level refLevel in collector)
        {
          var diff = System.Math.Abs(refLevel.ProjectElevation -
            (referenceLevel.ProjectElevation + refBaseElevation));
          // An entry is overwritten whenever a candidate is at least as close as the best so far
          // and within tolerance. With tolerance 0.5 and candidates at 0.4 then 0.1, the 0.1 level
          // is kept; on ties, the later candidate wins.
          if (diff <= System.Math.Min(tolerance, elevationDiff))
          {
            pairedLevels[ElementExtensions.GetIntegerId(referenceLevel.Id)] = refLevel;

            elevationDiff = diff;
          }
        }
      }

      return pairedLevels;
    }

    public static double GetElementSize(this Element e)
    {
      // The category is read without a null check, so callers must pass an element that has a
      // category.
      var collectionCat = (BuiltInCategory)ElementExtensions.GetIntegerId(e.Category.Id);

      double diameter = double.NaN;

      // Results are in Revit internal units, and NaN means no size applies. Pipes and flex pipes
      // read the diameter parameter, while pipe accessories and fittings read the outer diameter.
      if (e is Pipe || collectionCat == BuiltInCategory.OST_FlexPipeCurves)
      {
        diameter = ElementExtensions.GetDoubleBuiltInParameter(e, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, false);
      }
      else if (collectionCat == BuiltInCategory.OST_PipeAccessory ||
        collectionCat == BuiltInCategory.OST_PipeFitting)
      {
        diameter = ElementExtensions.GetDoubleBuiltInParameter(e, BuiltInParameter.RBS_PIPE_OUTER_DIAMETER, false);
      }
      else if (e is Autodesk.Revit.DB.Mechanical.Duct ||
        collectionCat == BuiltInCategory.OST_FlexDuctCurves)
      {
        // Ducts and flex ducts are cast to MEPCurve so their connectors can be read directly.
        var pipeConnectorSet = ((MEPCurve)e).ConnectorManager.Connectors;

        foreach (Connector con in pipeConnectorSet)
        {
          // Rectangular and oval profiles report width, and round profiles report twice the
          // radius. For example, a radius of 0.25 gives 0.5.
          if (con.Shape == ConnectorProfileType.Rectangular ||
            con.Shape == ConnectorProfileType.Oval)
          {
            diameter = con.Width;
            break;
          }
          else if (con.Shape == ConnectorProfileType.Round)
          {
            diameter = con.Radius * 2;
            break;
          }
          Logger.WriteLog("No se puede obtener el diámetro para este conductor");

          return diameter;
        }
      }
      else if (collectionCat == BuiltInCategory.OST_DuctAccessory ||
        collectionCat == BuiltInCategory.OST_DuctFitting)
      {
        // Family instances expose connectors through MEPModel. If the model or its connector
        // manager is missing, the null-conditional chain yields null and the method returns NaN.
        var pipeConnectorSet = ((FamilyInstance)e).MEPModel?.ConnectorManager?.Connectors;

        if (pipeConnectorSet == null) return double.NaN;

        foreach (Connector con in pipeConnectorSet)
        {
          // Only a connector marked primary in its MEP info is measured.
          if (con.GetMEPConnectorInfo().IsPrimary)
          {
            if (con.Shape == ConnectorProfileType.Rectangular ||
            con.Shape == ConnectorProfileType.Oval)
            {
              diameter = con.Width;
              break;
            }
            else if (con.Shape == ConnectorProfileType.Round)
            {
              diameter = con.Radius * 2;
              break;
            }
            Logger.WriteLog("No se puede obtener el diámetro para este conductor");

            return diameter;
          }
        }
      }
      else
      {
        // Every other category is logged and gets NaN.
        Logger.WriteLog("No se puede obtener el diámetro para este conductor");
        return diameter;
      }

      return diameter;
    }

    /// <summary>
    /// Retrieves all the corners from the curve boundary of a given spatial element a Room, MEPSpace or Space.
    /// </summary>
    /// <param name="spatialElement">The given spatial element</param>
    /// <param name="options">The spatial element boundary option</param>
    /// <returns>corners from the curve boundary of a given spatial element</returns>
    public static IList<XYZ> GetBoundaryPoints(this SpatialElement spatialElement,
        SpatialElementBoundaryOptions options)
      {
        // Tessellated, flattened points from every loop returned by GetBoundarySegments are
        // appended to this one list in loop order, so all loops are packed together.
        List<Vector3D> segInfo = new List<Vector3D>(); // ordered
        foreach (var boundaryList in spatialElement.GetBoundarySegments(options))
        {
          foreach (BoundarySegment bs in boundaryList)
          {
            segInfo.AddRange(bs.GetCurve().Tessellate().Select(K => ElementConverters.XyzToPointData(XYZExtensions.Flatten(K))));
          }
        }

        // The points are chained after clustering, and the chain is then closed. Both steps use
        // the same tolerance of 1e-6 that vertex extraction uses below.
        var packed = GeometryFactory.CreatePointChain(GeometryExtensions.CollapseClusters(segInfo, 1e-6));
        packed = GeometryExtensions2.CloseLoop(packed, 1e-6);

        return GeometryExtensions3.GetVertices(packed, 1e-6, 1e-6).Select(K => ElementConverters.ToXyz(K)).ToList();
      }

    public static string GetSpatialLabel(this SpatialElement spatialElement)
    {
      // Returns the room name parameter's string value.
      return spatialElement.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
    }

    /// <summary>
    /// Loads ClassifyStyle once from Templates.xaml in a resource assembly and caches it. On an
    /// exception it logs and returns null, leaving the cache empty so the next call retries.
    /// </summary>
    public static Style LoadResourceStyle()
    {
      if (_classifyStyle != null) return (Style)_classifyStyle;
      try
      {
        string assName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

        // The resource assembly name is this assembly's name with a fixed substring replaced; if
        // that substring is absent, the name is unchanged.
        string assyName = assName.Replace("Fentetor", "Renamer_Tools_UI_Resources");
        // Relative WPF URI of the form /AssemblyName;component/path, which points at a XAML
        // resource compiled into that assembly.
        Uri source = new Uri("/" + assyName + ";component/templates/Templates.xaml", UriKind.Relative);
        ResourceDictionary resdict = new ResourceDictionary() { Source = source };

        // A missing key or a value that is not a Style leaves the cache null, so later calls load
        // the dictionary again.
        _classifyStyle = resdict["ClassifyStyle"] as Style;
        return (Style)_classifyStyle;
      }

      catch (Exception e)
      {
        Logger.WriteLog("No se encontró la referencia a: " + e.Message);
        return null;
      }
    }
  }
}
