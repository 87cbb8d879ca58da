namespace RevitExtensions;

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Diagnostics;
using Resources;

/// <summary>
/// Contains methods intended to select elements in a Revit document.
/// </summary>
public static partial class ElementExtensions
{
  #region IDs

  /// <summary>
  /// Converts a collection of element ids represented as long numbers into element ElementId:s.
  /// </summary>
  public static IEnumerable<ElementId> GetElementIdsByLongIds(this Document doc, IEnumerable<long> ids, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    HashSet<ElementId> result = new();
    if (ids != null)
    {
      HashSet<long> discardedIds = new();
      foreach (var id in ids)
      {
        var elementId = ElementConverters.ToElementId(id);
        // GetElement returns null for ids that do not exist in this document. Such ids are
        // collected for a single warning instead of being returned. Duplicate input ids appear
        // once in the result because it is a set.
        if (doc.GetElement(elementId) != null)
          result.Add(elementId);
        else
          discardedIds.Add(id);
      }
      if (discardedIds.Count != 0)
        Logger.Warning($"Revit elements with IDs {string.Join(", ", discardedIds)} do not exist. Skipped.");
      // Narrowing happens only when ids were given. With null ids the result is already empty.
      if (rentegIds != null)
        result.IntersectWith(rentegIds);
    }
    return result;
  }

  /// <summary>
  /// Takes unique ids and gets the Revit element:s with those unique ids, and optionally only returns
  /// those that also have an element id in the optional rentegIds list. 
  /// </summary>
  public static IEnumerable<ElementId> GetElementIdsByUniqueIds(this Document doc, IEnumerable<string> names, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    HashSet<ElementId> result = new();
    // An empty rentegIds could only make the intersection empty, so the lookup is skipped. A null
    // rentegIds means no narrowing.
    if (rentegIds != null && rentegIds.Count() == 0)
      return result;
    if (names != null)
    {
      HashSet<string> discardedNames = new();
      foreach (var name in names)
      {
        // Null or empty unique ids are skipped with one warning each. Unknown ones are gathered
        // and reported together.
        if (!string.IsNullOrEmpty(name))
        {
          var element = doc.GetElement(name);
          if (element != null)
            result.Add(element.Id);
          else
            discardedNames.Add(name);
        }
        else
          Logger.Warning($"Tried to select by empty name. Ignored");
      }
      if (discardedNames.Count != 0)
        Logger.Warning($"Revit elements with names {string.Join(", ", discardedNames)} do not exist. Skipped.");
      if (rentegIds != null)
        result.IntersectWith(rentegIds);
    }
    return result;
  }

  /// <summary>
  /// Filter selected elements in a document.
  /// </summary>
  /// <returns>All selected elements in the supplied document, including the members of selected groups.
  /// Returns empty if no elements are selected.</returns>
  public static IEnumerable<ElementId> GetSelectedIdsExpandingGroups(this UIDocument uiDoc, IEnumerable<ElementId> rentegIds = null)
  {
    // A null document gives null, while a missing Selection gives an empty list, so callers can
    // tell the two cases apart.
    if (uiDoc is null || uiDoc.Document is null)
      return null;
    if (uiDoc.Selection is null)
      return new List<ElementId>();
    var result = new HashSet<ElementId>(uiDoc.Selection.GetElementIds());
    // The selection is copied before the loop because UnionWith adds to the set being walked, and
    // changing a HashSet while enumerating it throws. Only ids that were directly selected are
    // checked for groups; member ids added here are not expanded again in this pass.
    foreach (var selectedId in new List<ElementId>(result))
    {
      var selectedElement = uiDoc.Document.GetElement(selectedId);
      if (selectedElement is Group groupElement)
        result.UnionWith(GetGroupMemberIds(groupElement));
    }
    if (rentegIds != null)
      result.IntersectWith(rentegIds);
    return result;
  }

  /// <summary>
  /// Filter selection filters in a Revit document by name.
  /// </summary>
  /// <param name="doc">A Revit document.</param>
  /// <param name="name">Name of the selection filter.</param>
  /// <param name="keepSameName">If true, the selection filter name must match <paramref name="name"/> exactly. Else the comparison ignores case.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>List of the resulting ids.</returns>
  public static IEnumerable<ElementId> GetSelectionFilterIds(this Document doc, string name, bool keepSameName, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    var selectionFilterElements = new FilteredElementCollector(doc).OfClass(typeof(SelectionFilterElement)).Cast<SelectionFilterElement>().ToList();
    SelectionFilterElement selectionFilter = null;
    // If several selection filters match, only the first one found is used.
    if (keepSameName)
      selectionFilter = selectionFilterElements.Find(x => x.Name == name);
    else
      selectionFilter = selectionFilterElements.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
    if (selectionFilter is null)
    {
      Logger.Warning($"Selection filter {name} not found");
      return new HashSet<ElementId>();
    }
    var result = new HashSet<ElementId>(selectionFilter.GetElementIds());
    if (rentegIds != null)
      result.IntersectWith(rentegIds);
    return result;
  }

  /// <summary>
  /// Selects all elements that intersect the solid volume of a named scope box.
  /// </summary>
  /// <param name="doc">The document.</param>
  /// <param name="name">Name of the scope box that has the solid volume. In a linked document the scope box is also searched from the host document.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>A list of element ids. Empty if the solid could not be found.</returns>
  public static IEnumerable<ElementId> GetElementIdsIntersectingNamed(this Document doc, string name, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    // The first scope box with an exactly matching name (case-sensitive) is used. A scope box that
    // yields no solid counts as not found.
    var element = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_VolumeOfInterest)
      .FirstOrDefault(x => x.Name == name);
    var solid = element is null ? null : ElementConverters.ToSolid(element, null);
    // A linked document is searched locally first. The host scope box is used only when no local
    // scope box with this name produces a solid.
    if (solid is null && doc.IsLinked)
    {
      var hostDoc = GetHostDocument(doc);
      var hostElement = new FilteredElementCollector(hostDoc).OfCategory(BuiltInCategory.OST_VolumeOfInterest)
        .FirstOrDefault(x => x.Name == name);
      solid = hostElement is null ? null : ElementConverters.ToSolid(hostElement, null);
      if (solid != null)
      {
        // The link transform maps linked coordinates into host coordinates, so its inverse moves
        // the host solid into the linked document's space. Without this, the intersection test
        // would compare geometry in two different coordinate systems.
        var transform = GetLinkTransform(doc); // From current RevitLinkInstance to the host projects document coordinates
        solid = SolidUtils.CreateTransformed(solid, transform.Inverse); // Transform to linked document coordinates
        Logger.Info($"Found solid '{name}' in the host document. Using it instead of the local solid.");
      }
    }
    if (solid is null)
    {
      Logger.Warning(StringTable.pv() + name + StringTable.Text166());
      return new HashSet<ElementId>();
    }
    // With rentegIds, the collector only looks at those ids, so the intersection needs no separate
    // IntersectWith step.
    var collector = rentegIds == null
      ? new FilteredElementCollector(doc)
      : new FilteredElementCollector(doc, rentegIds.ToList());
    var filter = new ElementIntersectsSolidFilter(solid);
    return collector.WherePasses(filter).ToElementIds();
  }
  #endregion // IDs

  #region Views

  /// <summary>
  /// Selects all elements that are visible in the active view. The elements do not have to be in the active view,
  /// but they must be visible in it.
  /// </summary>
  /// <param name="doc">The document.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>A list of element ids. Empty list if no element is visible in the view.</returns>
  public static IEnumerable<ElementId> GetExportedElementIds(this Document doc, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    // A linked document is exported through the host's active view, while the element ids are
    // still resolved against the linked document.
    var exportDoc = doc;
    if (doc.IsLinked)
      exportDoc = GetHostDocument(doc);
    // A 3D active view uses the 3D export context. Every other view type uses the 2D context.
    DocumentExportContext exportContext = exportDoc.ActiveView is View3D
        ? new DocumentExportContext(exportDoc, doc)
        : new DocumentExportContext2D(exportDoc, doc);
    var exporter = new CustomExporter(exportDoc, exportContext)
    {
      IncludeGeometricObjects = false,
      ShouldStopOnError = false,
      Export2DIncludingAnnotationObjects = true
    };
    try
    {
      exporter.Export(new List<ElementId> { exportDoc.ActiveView.Id });
    }
    catch (Autodesk.Revit.Exceptions.ArgumentException e)
    {
      // Only this argument error is treated as an unsupported view type, and the caller gets null
      // rather than an empty set. Any other argument error is rethrown.
      if (e.ParamName == "Invalid view family.")
      {
        Logger.Warning($"View type {exportDoc.ActiveView.ViewType} is not supported.");
        return null;
      }
      else
        throw;
    }
    // Ids are taken relative to the original document, so a linked document gets its own element
    // ids back.
    var result = exportContext.GetElementIds(doc);
    if (rentegIds != null)
      result.IntersectWith(rentegIds);
    return result;
  }

  /// <summary>
  /// Filters elements in a document that are visible in a specificed view.
  /// </summary>
  /// <param name="doc">The document.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>List of element ids. Empty if no elements were found in the view
  /// or if the specified view is not found. Returns null if the document is null.</returns>
  public static IEnumerable<ElementId> GetElementIdsInView(this Document doc, long viewId, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    var view = doc.GetElement(ElementConverters.ToElementId(viewId)) as View;
    if (view != null)
    {
      if (rentegIds != null && rentegIds.Count() == 0)
        return new HashSet<ElementId>();
      // A collector created with a view id only returns elements that are visible in that view.
      var collector = new FilteredElementCollector(doc, view.Id);
      if (rentegIds == null)
        return collector.ToElementIds();
      else
        return collector.ToElementIds().Intersect(rentegIds);
    }
    else
    {
      Logger.Warning($"Failed to find a view '{viewId}' from a Revit document '{doc.Title}'.");
      return new HashSet<ElementId>();
    }
  }

  /// <summary>
  /// Filters elements in a document that are owned by a specified view.
  /// </summary>
  /// <param name="doc">The document.</param>
  /// <param name="viewId">View id in core integer-format.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>List of element ids. Empty if the view is not found. Returns null if the document is null.</returns>
  public static IEnumerable<ElementId> GetViewElementIds(this Document doc, long viewId, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    var view = doc.GetElement(ElementConverters.ToElementId(viewId)) as View;
    if (view != null)
    {
      if (rentegIds != null && rentegIds.Count() == 0)
        return new List<ElementId>();
      var collector = rentegIds == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, rentegIds.ToList());
      // A FilteredElementCollector must have a filter applied before it can be iterated. Types OR
      // non-types matches every element, so ownership is then decided only by OwnerViewId. The
      // query is lazy and is evaluated when the caller enumerates it.
      return collector.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(), new ElementIsElementTypeFilter(true)))
        .Where(x => x.OwnerViewId == view.Id)
        .Select(x => x.Id);
    }
    else
    {
      Logger.Warning(string.Format(StringTable.px(), viewId));
      return new HashSet<ElementId>();
    }
  }

  #endregion // Views

  #region Workset

  /// <summary>
  /// Filters elements in a document that are associated to specific worksets.
  /// </summary>
  /// <param name="doc">The document.</param>
  /// <param name="ids">Workset ids.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>List of resulting element ids.</returns>
  public static IEnumerable<ElementId> GetElementIdsByWorksets(this Document doc, List<WorksetId> ids, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    var collector = rentegIds == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, rentegIds.ToList());
    // Null or empty workset ids give an empty result, not every element. The collector is built
    // before this check but is never enumerated in that case.
    if (ids is null || ids.Count == 0)
      return new List<ElementId>(); // No ids
    else
      return collector.WherePasses(new LogicalOrFilter(ids.ConvertAll(x => (ElementFilter)new ElementWorksetFilter(x)))).ToElementIds();
  }

  #endregion // Workset

  #region Active view

  public static IEnumerable<ElementId> GetActiveViewId(this Document doc, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (doc.IsLinked)
    {
      Logger.Warning("Cannot filter elements with an active view from links.");
      return null;
    }
    // Narrowing here only checks whether the active view id itself is in rentegIds. The result is
    // either that single id or empty.
    if (rentegIds != null && !rentegIds.Contains(doc.ActiveView.Id))
      return new List<ElementId>();
    return new List<ElementId> { doc.ActiveView.Id };
  }

  #endregion // Active view

  #region Energy model

  /// <summary>
  /// Selects energy model element(s) or empty list if allowed.
  /// </summary>
  /// <param name="doc">An active Revit document.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>Element ids.</returns>
  public static IEnumerable<ElementId> GetEnergyAnalysisModelIds(this Document doc, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    var result = new HashSet<ElementId>();
    if (rentegIds != null && rentegIds.Count() == 0)
      return result;
    var energyModel = Autodesk.Revit.DB.Analysis.EnergyAnalysisDetailModel.GetMainEnergyAnalysisDetailModel(doc);
    // The main energy model is added only if it exists and is still a valid object. Otherwise the
    // result is empty.
    if (energyModel != null && energyModel.IsValidObject)
      result.Add(energyModel.Id);
    if (rentegIds != null)
      result.IntersectWith(rentegIds);
    return result;
  }

  #endregion // Energy model

  #region All elements

  /// <summary>
  /// Collects all elements, both element types and other elements.
  /// </summary>
  /// <param name="doc">A Revit document.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  public static IEnumerable<ElementId> GetAllElementIds(this Document doc, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    var collector = rentegIds == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, rentegIds.ToList());
    // OR-ing the type filter with its inverse matches every element. It is needed because the
    // collector must have a filter before it can be enumerated.
    return collector.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(), new ElementIsElementTypeFilter(true))).ToElementIds();
  }

  /// <summary>
  /// Collects either the element types or the other elements of a document.
  /// </summary>
  /// <param name="doc">A Revit document.</param>
  /// <param name="includeTypes">If true, select element types. Otherwise select elements that are not types.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>Element ids.</returns>
  public static IEnumerable<ElementId> GetElementIdsByKind(this Document doc, bool includeTypes, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    var collector = rentegIds == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, rentegIds.ToList());
    var result = new HashSet<ElementId>(collector.WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(), new ElementIsElementTypeFilter(true)))
      .Where(x => (x is ElementType) == includeTypes)
      .Select(x => x.Id));
    // The collector was already restricted to rentegIds, so this intersection does not change the
    // result.
    if (rentegIds != null)
      result.IntersectWith(rentegIds);
    return result;
  }

  #endregion // All elements

  #region Families

  /// <summary>
  /// Filters families by their name.
  /// </summary>
  /// <param name="doc">A Revit document.</param>
  /// <param name="familyName">Family name. If empty, all families are selected.</param>
  /// <param name="exactMatch">If true, the family name must match exactly. Otherwise the comparison ignores case.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>A list of element ids that match the criteria. Empty list if no matches are found. Null if document is unvalid.</returns>
  public static IEnumerable<ElementId> GetFamilyIdsByName(this Document doc, string familyName = null, bool exactMatch = true, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    var collector = rentegIds == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, rentegIds.ToList());
    if (!string.IsNullOrEmpty(familyName))
    {
      IEnumerable<ElementId> filteredElementIds;
      if (exactMatch)
        filteredElementIds = collector.OfClass(typeof(Family)).Where(x => x.Name == familyName)
          .Select(x => x.Id);
      else
        filteredElementIds = collector.OfClass(typeof(Family)).Where(x => string.Equals(x.Name, familyName, StringComparison.OrdinalIgnoreCase))
          .Select(x => x.Id);
      // Each Count() call reruns the lazy collector query, and the caller runs it once more when
      // enumerating the returned value. Zero or several matches are only logged, and the matches
      // are still returned.
      if (filteredElementIds.Count() == 0)
        Logger.Error($"No family found with a name '{familyName}'.");
      else if (filteredElementIds.Count() > 1)
        Logger.Error($"Several families found with a name '{familyName}'. Names should be unique.");
      return filteredElementIds;
    }
    else
      return collector.OfClass(typeof(Family)).Select(x => x.Id);
  }

  /// <summary>
  /// Filters the family types of a family with a specific family ID.
  /// </summary>
  /// <param name="doc">A Revit document.</param>
  /// <param name="familyId">Family id to look for in integer format.</param>
  /// <param name="rentegIds">Optional element ids to deliver the filter result.</param>
  /// <returns>Element ids.</returns>
  public static IEnumerable<ElementId> GetFamilySymbolIdsByFamilyId(this Document doc, long familyId, IEnumerable<ElementId> rentegIds = null)
  {
    if (doc is null)
      return null;
    if (rentegIds != null && rentegIds.Count() == 0)
      return new List<ElementId>();
    // Any id that does not resolve to a Family, including ids of other element kinds, is treated
    // as not found.
    var family = doc.GetElement(ElementConverters.ToElementId(familyId)) as Family;
    if (family is null)
    {
      Logger.Warning($"The specified family {familyId} was not found in the Revit document.");
      return new List<ElementId>();
    }
    // These are the ids of the family's types (symbols), not of placed instances.
    var familyTypes = new HashSet<ElementId>(family.GetFamilySymbolIds());
    if (rentegIds != null)
      familyTypes.IntersectWith(rentegIds);
    return familyTypes;
  }

  #endregion // Families
}
