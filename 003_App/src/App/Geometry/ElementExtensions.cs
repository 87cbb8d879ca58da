/*
 * Builds an export model of element geometry for a document view, together with the imported
 * geometry shown in it. CreateExportModel gathers element lists, per-category id maps and
 * phase-status id lists into an ExportRequest. CreateExportModelFromData indexes the elements,
 * runs ExportElements under a progress tracker, and then optionally merges the import geometry.
 * ExportElement runs Revit's CustomExporter on the reference view and reads the result back from
 * the export context. CollectImportGeometry walks import instances in the host and in loaded
 * links, and ExtractGeometryRecords turns each geometry tree into clusters of segments and
 * polygons.
 */
namespace App.Geometry;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Contouring.Text;
using global::Geometry;
using global::Geometry.Model;
using global::Model;
using PathPlanning;
using RevitHelpers;

public static partial class ElementExtensions
{
  private static List<BuiltInCategory> CategoryList;
  private static MEPSystem MepSystem;
  private static Document ActiveDocument;
  private static List<Element> ElementBuffer;
  private static bool CacheReady;
  private static List<int> CategoryIds;
  private static bool FilterReady;
  private static ElementFilter CategoryFilter;
  private static Dictionary<ElementId, ElementStyle> ElementStyles;

  public static ExportModel CreateExportModel(this ElementSource source, Document document,
    DocumentContext documentContext, double tolerance, ExtractionContext context)
  {
    // The Context assigned here is read back through state.Context for the rest of the method, and
    // the cache keys at the end are produced by state.ToCacheKey.
    var state = new ExportState();
    state.Context = context;
    List<BuiltInCategory> source1 = state.Context!.Categories;
    List<ElementGroup> categoryFilterElements = CollectCategoryGroups(state.Context,
      new RouteSettings(), null, source1, documentContext);
    List<ElementGroup> exclusionFilterElements = CollectLinkedElements(state.Context,
      new RouteSettings(), null, documentContext).Groups;
    // Each group's selection is flattened into a plain element list: list1 holds the category
    // groups, list2 the linked groups and list3 the source's own groups. All three are
    // concatenated into list4.
    List<Element> list1 = ((IEnumerable<ElementGroup>) categoryFilterElements)
      .SelectMany((Func<ElementGroup, IEnumerable<Element>>) (group => group.Selection!.Elements)).ToList<Element>();
    List<Element> list2 = ((IEnumerable<ElementGroup>) exclusionFilterElements)
      .SelectMany((Func<ElementGroup, IEnumerable<Element>>) (group => group.Selection!.Elements)).ToList<Element>();
    List<Element> list3 = ((IEnumerable<ElementGroup>) source.ElementGroups).SelectMany<ElementGroup, Element>((Func<ElementGroup, IEnumerable<Element>>)
      (group => group.Selection!.Elements)).ToList<Element>();
    List<Element> list4 = Enumerable.Concat<Element>(Enumerable
      .Concat<Element>((IEnumerable<Element>) list1, (IEnumerable<Element>) list2),
      (IEnumerable<Element>) list3).ToList<Element>();
    Func<Element, BuiltInCategory> keySelector1 = (Func<Element, BuiltInCategory>)
      (element => element.GetBuiltInCategory());
    Func<IGrouping<BuiltInCategory, Element>, BuiltInCategory> keySelector2 = (Func<IGrouping<BuiltInCategory, Element>, BuiltInCategory>)
      (group => group.Key);
    Func<IGrouping<BuiltInCategory, Element>, List<ElementId>> elementSelector1 = (Func<IGrouping<BuiltInCategory, Element>, List<ElementId>>)
      (group => group.Select<Element, ElementId>((Func<Element, ElementId>) (element => element.Id)).ToList<ElementId>());
    // GroupBy yields one grouping per category, so ToDictionary cannot hit a duplicate key.
    // dictionary1 covers every collected element, while dictionary2 below covers only the source's
    // own groups and becomes SourceElementIds.
    var dictionary1 = Enumerable.ToDictionary<IGrouping<BuiltInCategory, Element>, BuiltInCategory, List<ElementId>>(
      Enumerable.GroupBy<Element, BuiltInCategory>((IEnumerable<Element>)list4, keySelector1), keySelector2, elementSelector1);
    Func<Element, BuiltInCategory> keySelector3 = (Func<Element, BuiltInCategory>)
      (element => element.GetBuiltInCategory());
    Func<IGrouping<BuiltInCategory, Element>, BuiltInCategory> keySelector4 = (Func<IGrouping<BuiltInCategory, Element>, BuiltInCategory>)
      (group => group.Key);
    Func<IGrouping<BuiltInCategory, Element>, List<ElementId>> elementSelector2 = (Func<IGrouping<BuiltInCategory, Element>, List<ElementId>>)
      (group => group.Select<Element, ElementId>((Func<Element, ElementId>) (element => element.Id)).ToList<ElementId>());
    var dictionary2 = Enumerable.ToDictionary<IGrouping<BuiltInCategory, Element>, BuiltInCategory, List<ElementId>>(
      Enumerable.GroupBy<Element, BuiltInCategory>((IEnumerable<Element>)list3, keySelector3), keySelector4, elementSelector2);
    var phaseBucketList = documentContext.LinkEntries.ToArray();
    Func<LinkIdEntry, bool> predicate1 = (Func<LinkIdEntry, bool>)
      (entry => entry.HasStatus("New"));
    Func<LinkIdEntry, long> selector1 = (Func<LinkIdEntry, long>)
      (entry => entry.Id);
    // list5 and list6 start as the ids of link entries whose status is "New" or "Demolished". They
    // then receive the same extra ids below, so a value can appear more than once in either list.
    var list5 = Enumerable.Select<LinkIdEntry, long>(
      Enumerable.Where<LinkIdEntry>((IEnumerable<LinkIdEntry>)phaseBucketList, predicate1), selector1).ToList<long>();
    Func<LinkIdEntry, bool> predicate2 = (Func<LinkIdEntry, bool>)
      (entry => entry.HasStatus("Demolished"));
    Func<LinkIdEntry, long> selector2 = (Func<LinkIdEntry, long>)
      (entry => entry.Id);
    var list6 = Enumerable.Select<LinkIdEntry, long>(
      Enumerable.Where<LinkIdEntry>((IEnumerable<LinkIdEntry>)phaseBucketList, predicate2), selector2).ToList<long>();
    // All three element lists are collected from the same category map. The dependent pass also
    // receives the model and annotation results.
    var list7 = CollectModelElements(document, list3, source1, state.Context,
      dictionary1, documentContext).ToList<Element>();
    var list8 =
      CollectAnnotationElements(document, list3, state.Context, dictionary1, documentContext);
    var list9 =
      CollectDependentElements(document, source1, state.Context, dictionary1, documentContext,
        list7, list8);
    // Additional categories are cast to their numeric values so that they can share the lists with
    // the link entry ids.
    long[] array = Enumerable.ToArray<long>(Enumerable.Select(state.Context.AdditionalCategories, category => (long)category));
    list5.AddRange((IEnumerable<long>) array);
    list6.AddRange((IEnumerable<long>) array);
    var hashSet = source.CollectHiddenCategoryIds();
    list5.AddRange((IEnumerable<long>) hashSet);
    list6.AddRange((IEnumerable<long>) hashSet);
    // The extra id is added to each list separately, and only when that list already holds the
    // trigger value.
    AddLinkedCategoryIds(list5);
    AddLinkedCategoryIds(list6);
    if (source1.Contains((BuiltInCategory)(-2000278L)))
    {
      list5.Add(-2000278L);
      list6.Add(-2000278L);
    }
    ExportRequest data = new ExportRequest()
    {
      Context = state.Context, SourceElementIds = dictionary2, DemolishedPhaseIds = list6,
      NewPhaseIds = list5, Categories = source1, Tolerance = tolerance
    };
    // Cache keys are built from list4, the full concatenation, so they cover the filter, linked
    // and source elements alike.
    List<ElementCacheKey> list10 = ((IEnumerable<Element>) list4).Select<Element, ElementCacheKey>(
      (Func<Element, ElementCacheKey>) state.ToCacheKey).ToList<ElementCacheKey>();
    return CreateExportModelFromData(data, list7, list8, list9, list10, state.Context, documentContext);
  }

  /// <summary>
  /// Reads the model, detail and link groups (but not ElementGroups) and collects the category id
  /// of every group whose metadata is marked hidden. The HashSet collapses repeats, so two hidden
  /// groups of one category give one id.
  /// </summary>
  public static HashSet<long> CollectHiddenCategoryIds(this ElementSource source)
  {
    ElementGroup[] array = ((IEnumerable<ElementGroup>) source.ModelGroups).Concat<ElementGroup>(source.DetailGroups)
      .Concat<ElementGroup>((IEnumerable<ElementGroup>) source.LinkGroups).ToArray<ElementGroup>();
    HashSet<long> set = new HashSet<long>();
    foreach (ElementGroup group in array)
    {
      GeometryMetadata metadata = group.Info.Metadata;
      if (metadata.IsHidden)
        set.Add(metadata.CategoryId);
    }
    return set;
  }

  /// <summary>
  /// Appends num2 when num1 is present. For example, a list holding num1 gains num2, while an empty
  /// list or one without num1 is returned unchanged. No duplicate check is made before adding num2.
  /// </summary>
  public static void AddLinkedCategoryIds(this List<long> categoryIds)
  {
    int num1 = -2000190;
    int num2 = -2002000;
    if (!(categoryIds.Contains(Convert.ToInt64(num1))))
      return;
    categoryIds.Add(Convert.ToInt64(num2));
  }

  public static ExportModel CreateExportModelFromData(this ExportRequest request, List<Element> modelElements,
    List<Element> annotationElements, List<Element> dependentElements, List<ElementCacheKey> cacheKeys,
    ExtractionContext context, DocumentContext documentContext)
  {
    // The index records are filled by category-specific adders before export, and that same
    // dictionary is handed to ExportElements as elementRecords.
    var index = new ElementIndex();
    index.Records = new Dictionary<ElementId, ElementInfo>();
    modelElements.ForEach((Action<Element>) index.AddModelElement);
    annotationElements.ForEach((Action<Element>) index.AddAnnotationElement);
    dependentElements.ForEach((Action<Element>) index.AddDependentElement);
    // The combined list keeps the order model, then annotation, then dependent. A copy of
    // modelElements is used, so the concatenation does not alter the caller's list.
    var list = Enumerable
      .Concat<Element>(new List<Element>((IEnumerable<Element>)modelElements), (IEnumerable<Element>)annotationElements)
      .Concat<Element>((IEnumerable<Element>)dependentElements).ToList<Element>();

    var progressTracker = AppState.Current.Progress;
    // The tracker is begun before the export and completed only after any import merge, so both
    // steps run inside one progress session.
    progressTracker.Begin(StringTable.GetProgressTitle(), 2, StringTable.GetProgressUnit());
    progressTracker.SetChildTitle(null);
    var cc = ExportElements(list, request, cacheKeys, context, index.Records);

    if (documentContext.IncludeImports)
      MergeImportGeometry(cc, request);

    progressTracker.Complete();

    return cc;
  }

  /// <summary>
  /// Import clusters whose Source is null are dropped. Otherwise a cluster is matched by key
  /// against existing clusters: with no match it is appended, and with a match the existing cluster
  /// is removed and replaced by a merge of the import and existing clusters, in that order.
  /// </summary>
  public static void MergeImportGeometry(this ExportModel model, ExportRequest request)
  {
    double tolerance = request.Tolerance;
    var geometry = CollectImportGeometry(request.Context, tolerance);
    foreach (var gti in geometry)
    {
      if(gti.Source != null)
      {
        var guid2 = PlanningExtensions.GetKey(gti);
        var gt = model.Clusters.FirstOrDefault(g => g.Id.Key == guid2);
        if (gt == null)
          model.Clusters.Add(gti);
        else
        {
          model.Clusters.Remove(gt);
          // The merged cluster is added at the end of Clusters, not at the position of the one it
          // replaces.
          var glt = MergeGroups(new List<ClusterData> { gti, gt }, tolerance);
          model.Clusters.Add(glt);
        }
      }
    }
  }

  public static ExportModel ExportElements(this List<Element> elements, ExportRequest request,
    List<ElementCacheKey> cacheKeys,
    ExtractionContext context, Dictionary<ElementId, ElementInfo> elementRecords)
  {
    // An empty input returns an empty model without starting the Revit exporter.
    if (elements.Count == 0)
    {
      return new ExportModel();
    }

    // Element ids are bucketed by the link instance whose document path matches the element's
    // document. Elements from a document not found in LinkInstances, such as the host, fall under
    // key -1.
    var instanceIdsByLinkedDocPath = new Dictionary<long, List<ElementId>>();
    foreach (Element index in elements)
    {
      long key = -1L;
      if (request.Context.LinkInstances.TryGetValue(index.Document.PathName,
            out var revitLinkInstance2))
      {
        key = RevitExtensions.GetIdValue(revitLinkInstance2.Id);
      }

      if (!instanceIdsByLinkedDocPath.ContainsKey(key))
        instanceIdsByLinkedDocPath[key] = new List<ElementId>();
      instanceIdsByLinkedDocPath[key].Add(index.Id);
    }
    var doc = request.Context.Document;
    // The export context receives a new dictionary built from these buckets, although the id lists
    // inside it are the same list objects.
    var idsByLink = instanceIdsByLinkedDocPath.ToDictionary(
      (Func<KeyValuePair<long, List<ElementId>>, long>) (pair => pair.Key),
      (Func<KeyValuePair<long, List<ElementId>>, List<ElementId>>) (pair => pair.Value));

    var ei = new GeometryExportContext(doc, idsByLink, true, request, cacheKeys, elementRecords);
    var cc = ExportElement(ei, doc, true, request.Context.ExportRef);
    return cc;
  }

  /// <summary>
  /// The export runs on the single reference view, so the view must be non-null. GetResult is read
  /// only after Export returns, because the context fills itself through the exporter's callbacks
  /// during that call.
  /// </summary>
  public static ExportModel ExportElement(this GeometryExportContext exportContext, Document document, bool includeAnnotations,
    ExportElementRef exportRef)
  {
    var customExporter = new CustomExporter(document, exportContext)
    {
      ShouldStopOnError = true,
      IncludeGeometricObjects = true,
      Export2DIncludingAnnotationObjects = includeAnnotations
    };
    List<ElementId> elementIdList = new List<ElementId>()
      { exportRef.View!.Id };
    customExporter.Export(elementIdList);
    return exportContext.GetResult(exportRef);
  }

  /// <summary>
  /// Runs in two passes. The first covers import instances visible in the host view; the second
  /// covers import instances inside each loaded link whose ids are listed in LinkedElementIds. Each
  /// instance yields one cluster, or one merged cluster when extraction returns several.
  /// </summary>
  public static List<ClusterData> CollectImportGeometry(
    this ExtractionContext context, double copyThreshold = 0.000780368637062501)
  {
    var doc = context.Document;
    Autodesk.Revit.DB.View view = context.ExportRef.View;
    var options = new Options()
    {
      View = view
    };
    var filterBoxes = context.ExportRef.FilterBoxes;

    var instances = Enumerable.Cast<ImportInstance>((IEnumerable)new
      FilteredElementCollector(doc, view.Id)
      .OfClass(typeof(ImportInstance))).ToArray<ImportInstance>();

    var gte = new List<ClusterData>();
    foreach (ImportInstance importInstance in instances)
    {
      var scope = new ImportInstanceScope();
      scope.Instance = importInstance;
      BoundingBoxXYZ boundingBoxXyz = importInstance.get_BoundingBox(view);

      // Instances with no bounding box in this view, or whose box misses the filter boxes, are
      // skipped before their geometry is fetched.
      BoundingBox bounds = (boundingBoxXyz == null)
        ? null
        : GeometryConverter.ToBoundingBox(boundingBoxXyz);

      if (bounds == null || !IntersectsFilter(bounds, context))
        continue;

      GeometryElement geometryElement = importInstance.get_Geometry(options);

      if (IsGraphicsStyleHidden(geometryElement, view))
        continue;

      // No transform is passed because host imports are already in host coordinates.
      List<ClusterData> gt =
        ExtractGeometryRecords(geometryElement, context,
          copyThreshold, null, doc, view, false);

      gt.ForEach((Action<ClusterData>) scope.Apply);
      // ExtractGeometryRecords always returns at least its own top cluster, so a count above one
      // means nested instances added clusters that now need merging.
      if (gt.Count > 1)
        gte.Add(MergeGroups(gt, copyThreshold));
      else if (gt.Count == 1)
        gte.Add(Enumerable.First<ClusterData>((IEnumerable<ClusterData>)gt));
    }

    foreach (KeyValuePair<string, RevitLinkInstance> revitLink in context.LinkInstances)
    {
      var linkScope = new LinkScope2();
      var linkInstance = revitLink.Value;
      var linkDoc = linkInstance.GetLinkDocument();

      // Unloaded links have no link document and are skipped.
      if (linkDoc == null)
      {
        continue;
      }

      linkScope.LinkId = RevitExtensions.GetIdValue(linkInstance.Id);

      if (!context.ExportRef.LinkedElementIds.TryGetValue(linkScope.LinkId, out var list) || list.Count == 0)
        continue;
      // Only the ids listed for this link are collected, so the collector searches just those
      // elements in the link document.
      var collection = Enumerable.ToList<ElementId>(Enumerable.Select<long, ElementId>((IEnumerable<long>)list, (Func<long, ElementId>)(id => new ElementId(id))));
      var instances2 = Enumerable.ToArray<ImportInstance>(Enumerable.Cast<ImportInstance>((IEnumerable)new
        FilteredElementCollector(linkDoc, (ICollection<ElementId>)collection)
          .OfClass(typeof(ImportInstance))));

      if (instances2.Length == 0)
      {
        continue;
      }

      Autodesk.Revit.DB.View targetView = view;
      Document targetDoc = doc;
      var transform = linkInstance.GetTotalTransform();
      var bw = false;
      // When the link's visibility setting is Custom, bw is true and every hidden-style check for
      // this link is bypassed, both here and inside extraction.
      bw = GetLinkVisibility(linkInstance, view) == LinkVisibility.Custom;
      // If a linked view exists, hidden-style checks use the link document and that view.
      // Otherwise they fall back to the host document and view. The geometry options still use the
      // host view either way.
      var linkedView = GetLinkedView(linkInstance, view, linkDoc);
      if (linkedView != null)
      {
        targetDoc = linkDoc;
        targetView = linkedView;
      }

      foreach (ImportInstance importInstance in instances2)
      {
        var importScope = new LinkedImportScope();
        importScope.Link = linkScope;
        importScope.Instance = importInstance;
        var element1 = importInstance.get_Geometry(options);
        if ((GeometryObject)element1 == (GeometryObject)null)
          continue;

        if (!bw &&
            IsGraphicsStyleHidden((GeometryObject)element1, targetDoc, targetView))
          continue;
        // The link's total transform is passed so that the extracted points land in host
        // coordinates.
        var ca = ExtractGeometryRecords(element1, context,
          copyThreshold, transform, targetDoc, targetView, bw);
        ca.ForEach((Action<ClusterData>) importScope.Apply);
        if (ca.Count > 1)
          gte.Add(MergeGroups(ca, copyThreshold));
        else if (ca.Count == 1)
          gte.Add(Enumerable
            .First<ClusterData>((IEnumerable<ClusterData>)
              ca));
      }
    }

    return gte;
  }

  /// <summary>
  /// Recursive. The first cluster collects this level's curves, polylines, solid faces and mesh
  /// triangles, and each visible nested instance appends its own clusters after it. The result is
  /// never empty.
  /// </summary>
  public static List<ClusterData> ExtractGeometryRecords(
    this GeometryElement geometry, ExtractionContext context,
    double tolerance, Transform transform, Document document, Autodesk.Revit.DB.View view, bool ignoreVisibility = false)
  {
    ClusterData gt = new ClusterData();
    var gte = new List<ClusterData> { gt };

    foreach (GeometryObject gn in geometry)
    {
      // With a document the style check is resolved in that document, and without one only the
      // view is used. Setting ignoreVisibility skips both checks.
      if (!ignoreVisibility && ((document != null)
            ? IsGraphicsStyleHidden(gn, document, view)
            : IsGraphicsStyleHidden(gn, view)))
        continue;
      // Instances not marked Visible match no branch and are dropped, whatever ignoreVisibility
      // says.
      if (gn is GeometryInstance geometryInstance &&
          geometryInstance.Visibility == Visibility.Visible)
      {
        GeometryElement go = geometryInstance.GetInstanceGeometry();
        if (!ignoreVisibility && ((document != null)
              ? IsGraphicsStyleHidden(go, document, view)
              : IsGraphicsStyleHidden(go, view)))
          continue;
        gte.AddRange(ExtractGeometryRecords(go, context, tolerance, transform, document, view, ignoreVisibility));
      }
      else if (gn is Curve curve)
      {
        List<Segment> list = Tessellate3(curve, context, tolerance, transform);
        gt.Components2.AddRange((IEnumerable<Segment>)list);
      }
      else if (gn is PolyLine polyLine)
      {
        List<Segment> list = Tessellate2(polyLine, context, tolerance, transform);
        gt.Components2.AddRange((IEnumerable<Segment>)list);
      }
      else if (gn is Solid solid)
      {
        if (solid.Faces.Size > 0)
        {
          foreach (Autodesk.Revit.DB.Face gp in solid.Faces)
          {
            // Zero-area faces are skipped. Each remaining face contributes one polygon per edge
            // loop, and loops that convert to null are discarded.
            if (gp.Area == 0.0)
              continue;
            IList<CurveLoop> loops = gp.GetEdgesAsCurveLoops();

            foreach (CurveLoop loop in loops)
            {
              Polyline polygon = ToPolygon(loop, context, tolerance, transform);
              if (polygon != null)
                gt.Edges.Add(polygon);
            }
          }
        }

        // Edges are tessellated only for solids without faces, so a solid with faces is never
        // represented twice.
        if (solid.Edges.Size > 0 && solid.Faces.Size == 0)
        {
          foreach (Edge gq in solid.Edges)
          {
            Curve edgeCurve = gq.AsCurve();
            if ((GeometryObject)edgeCurve != (GeometryObject)null)
            {
              List<Segment> list = Tessellate3(edgeCurve, context, tolerance, transform);
              gt.Components2.AddRange((IEnumerable<Segment>)list);
            }
          }
        }
      }
      else if (gn is Mesh mesh)
      {
        // Each mesh triangle becomes its own polygon. Triangles that convert to null are dropped.
        for (int index = 0; index < mesh.NumTriangles; ++index)
        {
          Polyline polygon = TriangleToPolygon(mesh, index, context, tolerance, transform);
          if (polygon != null)
            gt.Edges.Add(polygon);
        }
      }
    }

    // Source is the bounding box of this level's own cluster points. Nested clusters receive their
    // Source in their own recursive call.
    gt.Source = GeometryExtensions3.BoundingBox(PlanningExtensions.GetPoints(gt).ToList<Point2>());
    return gte;
  }
}
