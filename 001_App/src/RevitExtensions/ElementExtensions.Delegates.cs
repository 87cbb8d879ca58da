/*
 * Supplies small one-step methods for LINQ queries over Revit elements, geometry, views,
 * connectors and records, through a serializable nested class inside ElementExtensions. Each
 * instance method does one job: a projection (an element's Id, a point coordinate, a solid's
 * volume or weighted centroid), a yes/no test (template view, solid with volume, wall type,
 * view-specific element), or a factory (category or workset filter, text rule). The static
 * delegate fields have signatures that match these methods. A delegate bound to a method of
 * SharedInstance can therefore be kept in a field and reused instead of being rebuilt for each
 * query. Several methods have identical bodies and differ only by name, so each can be paired with
 * its own field.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Geometry;
using App.Records;
using App.Graph;
using ChartModel;
using Model.Groups;

#nullable disable
namespace RevitExtensions
{
  public static partial class ElementExtensions
  {
      [Serializable]
      private sealed partial class DelegateCache
      {
          /// <summary>
          /// Created once when the class is initialized. The methods below are instance methods and
          /// need a target object, and this object serves as that target when delegates are bound
          /// to them.
          /// </summary>
          public static readonly ElementExtensions.DelegateCache SharedInstance = new ElementExtensions.DelegateCache();
          /// <summary>
          /// The signature of each field matches an instance method below; this one fits
          /// GetBoundingBox3, and MethodSuffixFilter fits HasMatchingSuffix.
          /// </summary>
          public static Func<Solid, BoundingBoxXYZ> BoundingBoxSelector;
          public static Func<MethodInfo, bool> MethodSuffixFilter;
          /// <summary>
          /// PointRecordSelector, PointRecordSelectorAlt and PointRecordSelectorBeta share this
          /// type, and ToPointRecord fits it.
          /// </summary>
          public static Func<XYZ, Vector3D> PointRecordSelector;
          public static Converter<CompositeCurve, Curve2> CurveRecordConverter;
          /// <summary>
          /// Fits IsNotNearZero, which keeps only curve records that fail the closed-loop test.
          /// </summary>
          public static Func<Curve2, bool> CurveRecordFilter;
          public static Func<ForgeTypeId, bool> UnitFilter;
          public static Func<Solid, bool> SolidVolumeFilter;
          public static Func<BoundingBoxXYZ, IEnumerable<XYZ>> BoxCornerSelector;
          /// <summary>
          /// The three point selectors and the three offset selectors have identical types, and the
          /// matching methods read the same X, Y or Z property. They suit Min or Max over the
          /// output of GetBoxCorners.
          /// </summary>
          public static Func<XYZ, double> PointXSelector;
          public static Func<XYZ, double> PointYSelector;
          public static Func<XYZ, double> PointZSelector;
          public static Func<XYZ, double> PointXOffsetSelector;
          public static Func<XYZ, double> PointYOffsetSelector;
          public static Func<XYZ, double> PointZOffsetSelector;
          /// <summary>
          /// Fits GetRecordY, which reads the Z component of the record.
          /// </summary>
          public static Func<Vector3D, double> RecordYSelector;
          public static Func<Solid, bool> SolidSignificantFilter;
          /// <summary>
          /// Together with PointAdder and SolidVolumeSelector, this fits the weighted-centroid
          /// steps of GetWeightedCentroid, AddPoints and GetVolume.
          /// </summary>
          public static Func<Solid, XYZ> SolidCentroidSelector;
          public static Func<XYZ, XYZ, XYZ> PointAdder;
          public static Func<Solid, double> SolidVolumeSelector;
          public static Func<ClosestPointsPairBetweenTwoCurves, double> PairDistanceSelector;
          public static Func<BuiltInCategory, ElementCategoryFilter> CategoryFilterFactory;
          public static Func<CurtainGrid, IEnumerable<ElementId>> MullionIdSelector;
          public static Func<Element, bool> ElementHasBoundsPredicate;
          public static Func<GeometryObject, bool> GeometryCurveFilter;
          public static Func<GeometryObject, bool> GeometrySolidFilter;
          public static Func<Solid, IEnumerable<Curve>> SolidEdgeCurveSelector;
          public static Func<View3D, bool> View3DNonTemplateFilter;
          public static Func<View3D, bool> View3DNamedFilter;
          public static Func<Element, bool> ElementViewSpecificFilter;
          public static Func<Element, bool> ElementHasLocationFilter;
          public static Func<DetailLine, bool> DetailLineCurveFilter;
          public static Func<DetailLine, Curve2> DetailLineRecordSelector;
          public static Func<App.Contracts3.IEntity, ElementId> GoIdSelector;
          public static Func<ElementId, bool> ElementIdValidFilter;
          public static Func<long, ElementId> LongToElementIdSelector;
          public static Func<Element, bool> ElementBoundsFilter;
          /// <summary>
          /// The numbered ElementIdSelector fields all have type Func&lt;Element, ElementId&gt;.
          /// Each fits one of the numbered GetElementId methods, and every one of those methods
          /// returns element.Id.
          /// </summary>
          public static Func<Element, ElementId> ElementIdSelectorOne;
          public static Func<Element, ElementId> ElementIdSelectorTwo;
          public static Func<Type, bool> WallTypeFilter;
          /// <summary>
          /// Fits GetGroupElements, which turns one dictionary entry into the elements of its list
          /// that pass GroupKeyMatcher.
          /// </summary>
          public static Func<KeyValuePair<FilterItem, List<Element>>, IEnumerable<Element>> ElementGroupFlattener;
          public static Func<Element, ElementId> ElementIdSelectorThree;
          public static Func<Element, ElementId> ElementIdSelectorFour;
          public static Func<Element, Element> ElementIdentitySelector;
          public static Func<App.Records.IRecord, IEnumerable<string>> TextValuesSelector;
          /// <summary>
          /// TextRuleFactory and TextRuleBuilder share a type but fit different methods.
          /// CreateTextRule leaves Flag unset, and CreateTextRuleWithFlag sets it to true.
          /// </summary>
          public static Func<string, OptionalFlag> TextRuleFactory;
          public static Func<App.Records.IRecord, IEnumerable<string>> TextValuesReader;
          public static Func<string, OptionalFlag> TextRuleBuilder;
          public static Func<KeyValuePair<Element, Type>, Element> ElementKeySelector;
          /// <summary>
          /// Fits HasNullType. ElementKeySelector and ElementKeyReader fit the two methods that
          /// read the key.
          /// </summary>
          public static Func<KeyValuePair<Element, Type>, bool> ElementKeyTypeNullFilter;
          public static Func<KeyValuePair<Element, Type>, Element> ElementKeyReader;
          public static Func<Element, ElementId> ElementIdSelectorFive;
          public static Func<Element, ElementId> ElementIdSelectorSix;
          public static Func<Element, ElementId> ElementIdSelectorSeven;
          public static Func<Element, ElementId> ElementIdSelectorEight;
          /// <summary>
          /// Declared as a Converter rather than a Func so that it can go straight to
          /// List&lt;T&gt;.ConvertAll. CreateWorksetFilter fits it.
          /// </summary>
          public static Converter<WorksetId, ElementFilter> WorksetFilterFactory;
          public static Func<Element, ElementId> ElementIdSelectorNine;
          public static Func<Element, ElementId> ElementIdSelectorTen;
          public static Func<Element, ElementId> ElementIdSelectorEleven;
          public static Func<ElementType, ElementId> ElementTypeIdSelector;
          public static Func<RevitLinkInstance, ElementId> LinkInstanceIdSelector;
          public static Func<RevitLinkInstance, ElementId> LinkInstanceIdSelectorAlt;
          public static Func<RevitLinkInstance, ElementId> LinkInstanceIdSelectorTwo;
          public static Func<RevitLinkInstance, ElementId> LinkInstanceIdSelectorThree;
          /// <summary>
          /// Fits HasNoTopology.
          /// </summary>
          public static Func<GeometryObject, bool> GeometryHasNoTopologyFilter;
          public static Func<Element, ElementId> ElementIdSelectorTwelve;
          public static Func<Element, ElementId> ElementIdSelectorThirteen;
          public static Func<Element, ElementId> ElementIdSelectorFourteen;
          /// <summary>
          /// ViewNonTemplateFilter and its two variants fit IsNonTemplateView and
          /// IsNonTemplateViewSecond.
          /// </summary>
          public static Func<View, bool> ViewNonTemplateFilter;
          public static Func<View, ElementId> ViewIdSelector;
          public static Func<View, bool> ViewNonTemplateFilterAlt;
          public static Func<View, ElementId> ViewIdSelectorAlt;
          public static Func<View, ElementId> ViewIdSelectorTwo;
          public static Func<View, ElementId> ViewIdSelectorThree;
          public static Func<View, bool> ViewNonTemplateFilterTwo;
          public static Func<View, ElementId> ViewIdSelectorFour;
          public static Func<ElementId, long> ElementIdValueSelector;
          public static Func<Element, bool> ElementPassThroughFilter;
          public static Func<Connector, Domain> ConnectorDomainSelector;
          public static Func<Connector, Domain> ConnectorDomainSelectorAlt;
          public static Func<Connector, Domain> ConnectorDomainSelectorTwo;
          public static Func<Element, bool> ElementIsInstanceFilter;
          public static Func<Element, bool> ElementIsTypeFilter;
          public static Func<Element, bool> ElementIsFamilyFilter;
          public static Func<BuiltInCategory, bool> CategoryIsSupportedFilter;
          public static Func<XYZ, Vector3D> PointRecordSelectorAlt;
          public static Func<GeometryObject, bool> GeometryIsFaceFilter;
          public static Func<GeometryObject, bool> GeometryIsEdgeFilter;
          public static Func<BuiltInCategory, bool> CategoryIsAnnotationFilter;
          public static Func<BuiltInCategory, bool> CategoryIsModelFilter;
          public static Func<BuiltInCategory, ElementFilter> CategoryElementFilterFactory;
          public static Func<BuiltInCategory, bool> CategoryIsHiddenFilter;
          public static Func<Face, bool> FaceFilter;
          public static Func<Face, ElementId> FaceIdSelector;
          public static Func<GeometryObject, bool> GeometryIsMeshFilter;
          public static Func<GeometryObject, bool> GeometryIsPlanarFilter;
          public static Func<Element, bool> ElementIsGroupFilter;
          public static Func<Element, ElementId> ElementIdSelectorFifteen;
          public static Func<Element, string> ElementNameSelector;
          public static Func<ViewSheet, string> SheetNumberSelector;
          public static Func<ForgeTypeId, bool> UnitIsSupportedFilter;
          public static Func<Level, double> LevelElevationSelector;
          public static Func<Level, double> LevelHeightSelector;
          public static Func<XYZ, double> PointDistanceSelector;
          public static Func<App.Contracts3.IEntity, bool> GoIsHostFilter;
          public static Func<App.Contracts3.IEntity, bool> GoIsLinkedFilter;
          public static Func<App.Contracts3.IEntity, bool> GoIsPlacedFilter;
          public static Func<App.Contracts3.IEntity, bool> GoIsGroupedFilter;
          public static Func<Solid, bool> SolidIsClosedFilter;
          public static Func<KeyValuePair<XYZ, double>, double> WeightedValueSelector;
          public static Func<KeyValuePair<XYZ, double>, XYZ> WeightedPointSelector;
          public static Func<Connector, bool> ConnectorIsConnectedFilter;
          public static Func<Connector, Vector3D> ConnectorRecordSelector;
          public static Func<Connector, bool> ConnectorIsOpenFilter;
          public static Func<Connector, Vector3D> ConnectorRecordSelectorAlt;
          public static Func<App.Graph2.Element2, bool> EntryFilter;
          public static Func<Connector, Vector3D> ConnectorRecordSelectorTwo;
          public static Func<GeometryObject, bool> GeometryIsLinearFilter;
          public static Func<Mesh, PointIndexSet> MeshFacetSelector;
          public static Func<Curve, PointIndexSet> CurveFacetSelector;
          public static Func<PointIndexSet, bool> FacetFilter;
          public static Func<HostObject, IEnumerable<ElementId>> HostDependentIdsSelector;
          public static Func<ElementId, bool> ElementIdNonEmptyFilter;
          public static Func<HostObject, IEnumerable<ElementId>> HostDependentIdsSelectorAlt;
          public static Func<Curve, Curve2> CurveRecordSelector;
          public static Func<CompositeCurve, ConstraintGroup> CurveLoopSelector;
          public static Func<CompositeCurve, Geometry.Element2> CurveSegmentSelector;
          public static Func<Geometry.Element2, bool> CurveSegmentFilter;
          public static Predicate<HostObject> HostObjectPredicate;
          public static Func<Solid, Solid> SolidCopySelector;
          public static Func<Solid, IEnumerable<Solid>> SolidSplitter;
          public static Func<Solid, bool> SolidIsEmptyFilter;
          public static Func<Solid, bool> SolidIsValidFilter;
          public static Func<CurveLoop, ConstraintGroup> CurveLoopRecordSelector;
          public static Func<HostObject, Document> HostDocumentSelector;
          public static Func<HostObject, ElementId> HostIdSelector;
          public static Func<HostObject, bool> HostIsLinkFilter;
          public static Func<HostObject, bool> HostIsValidFilter;
          public static Func<KeyValuePair<ElementId, Dictionary<ConstraintGroup, List<ConstraintGroup>>>, bool> LoopGroupFilter;
          public static Func<HostObject, Document> HostDocumentSelectorAlt;
          public static Func<ValueTuple<ElementId, IEnumerable<ElementId>>, ElementId> TupleFirstIdSelector;
          public static Func<Solid, Solid> SolidTransformSelector;
          public static Func<Solid, Solid> SolidCopySelectorAlt;
          public static Func<Solid, Solid> SolidCopySelectorTwo;
          public static Func<Solid, IEnumerable<Solid>> SolidSplitterAlt;
          public static Func<Solid, bool> SolidIsPositiveFilter;
          public static Func<Solid, bool> SolidIsNonEmptyFilter;
          public static Func<Solid, bool> SolidIsLargeFilter;
          public static Func<Solid, IEnumerable<Solid>> SolidSplitterTwo;
          public static Func<Curve2, ConstraintGroup> CurveRecordToLoopSelector;
          public static Func<Curve2, bool> CurveRecordFilterAlt;
          public static Func<Face, bool> FaceFilterAlt;
          public static Func<Curve2, ConstraintGroup> CurveRecordToLoopSelectorAlt;
          public static Func<Element, Document> ElementDocumentSelector;
          public static Func<CurveLoop, IEnumerable<Curve>> CurveLoopCurvesSelector;
          public static Func<GeometryObject, bool> GeometryIsNonCurveFilter;
          public static Func<Mesh, SeriesCollection> MeshVertexSelector;
          public static Func<KeyValuePair<Tuple<System.Type, System.Type>, MethodInfo>, System.Type> MethodKeyTypeSelector;
          public static Func<ConnectorElement, bool> ConnectorElementFilter;
          public static Func<GeometryObject, bool> GeometryIsSolidFilter;
          public static Func<Space, Document> SpaceDocumentSelector;
          public static Func<IGrouping<Document, Space>, bool> SpaceGroupFilter;
          public static Func<IGrouping<Document, Space>, Document> SpaceGroupDocumentSelector;
          public static Func<IGrouping<Document, Space>, Transform> SpaceGroupTransformSelector;
          public static Func<XYZ, Vector3D> PointRecordSelectorBeta;
          public static Func<Element, ElementId> ElementIdSelectorSixteen;
          public static Func<IGrouping<ElementId, Element>, ElementId> ElementGroupKeySelector;
          public static Func<IGrouping<ElementId, Element>, List<Element>> ElementGroupListSelector;
          public static Func<Element, ElementId> ElementIdSelectorSeventeen;
          public static Func<IGrouping<ElementId, Element>, ElementId> ElementGroupKeySelectorAlt;
          public static Func<IGrouping<ElementId, Element>, List<Element>> ElementGroupListSelectorAlt;
          public static Predicate<View> ViewPredicate;
          public static Func<CurveLoop, List<XYZ>> CurveLoopPointsSelector;
          public static Func<List<XYZ>, CurveLoop> PointsToCurveLoopSelector;

          /// <summary>
          /// Wraps Solid.GetBoundingBox so that it can serve as BoundingBoxSelector.
          /// </summary>
          internal BoundingBoxXYZ GetBoundingBox3(Solid solid)
      {
        return solid.GetBoundingBox();
      }

          internal bool HasMatchingSuffix(MethodInfo method)
      {
        // True when the method name ends with a suffix read from the string resource table.
        // EndsWith with one string argument compares case-sensitively and with the current
        // culture.
        return method.Name.EndsWith(Resources.StringTable.MethodNameSuffix());
      }

          internal Vector3D ToPointRecord(XYZ point)
      {
        // The conversion itself is done by ElementConverters.XyzToPointData.
        return ElementConverters.XyzToPointData(point);
      }

          internal Curve2 ToCurveRecord(CompositeCurve curve)
      {
        // No cast is written here, so the return depends on CompositeCurve being convertible to
        // Curve2.
        return curve;
      }

          internal bool IsNotNearZero(Curve2 curve)
      {
        // Negates GeometryExtensions3.IsClosedLoop at the fixed tolerance passed here. Used as a
        // filter, it drops curves that the call reports as closed loops and keeps the rest.
        return !App.Geometry.GeometryExtensions3.IsClosedLoop(curve, 0.000780368637062501);
      }

          internal bool IsAllowedUnit(ForgeTypeId unit)
      {
        // SubstringFilter holds the lowered label as state, so its ContainsText method can act as
        // the predicate for Any.
        ElementExtensions.SubstringFilter filter = new ElementExtensions.SubstringFilter();
        // The label for the unit comes from LabelUtils and is converted to lower case before any
        // comparison.
        filter.Text = LabelUtils.GetLabelForUnit(unit).ToLower();
        // Returns true only when no entry of LookupNames satisfies ContainsText. If LookupNames is
        // empty, Any is false, so every unit is allowed.
        return !((IEnumerable<string>) ElementExtensions.LookupNames).Any<string>(new Func<string, bool>(filter.ContainsText));
      }

          internal bool HasVolume(Solid solid)
      {
        // The null check comes first, so a null solid gives false instead of throwing. Volume is
        // in Revit internal cubic feet: a volume of 0 or 1E-07 is rejected, and 0.0005 is
        // accepted.
        return solid != null && solid.Volume > 1E-06;
      }

          internal IEnumerable<XYZ> GetBoxCorners(BoundingBoxXYZ box)
      {
        // The count and order of the corners come from GetCorners.
        return ElementExtensions.GetCorners(box);
      }

          /// <summary>
          /// Returns X; with Min or Max over box corners this gives one bound of an extent.
          /// </summary>
          internal double GetXOfPoint(XYZ point) => point.X;

          internal double GetYOfPoint(XYZ point) => point.Y;

          internal double GetZOfPoint(XYZ point) => point.Z;

          /// <summary>
          /// Same body as GetXOfPoint, kept as a separate method for the offset selector.
          /// </summary>
          internal double GetXOfOffset(XYZ offset) => offset.X;

          internal double GetYOfOffset(XYZ offset) => offset.Y;

          internal double GetZOfOffset(XYZ offset) => offset.Z;

          /// <summary>
          /// Returns the Z component of the record. A query that orders by this selector therefore
          /// sorts by Z.
          /// </summary>
          internal double GetRecordY(Vector3D record) => record.Z;

        internal bool HasSignificantVolume(Solid solid)
      {
        // Stricter than HasVolume: the volume must exceed 0.001, and there is no null check, so a
        // null solid throws. For example, a volume of 0.0005 passes HasVolume but fails here.
        return solid.Volume > 0.001;
      }

        internal XYZ GetWeightedCentroid(Solid solid)
      {
        // Scaling the centroid by volume lets a sum of these products, divided by the summed
        // volumes, give the combined centroid. Example: (1,0,0) with volume 2 gives (2,0,0), and
        // (4,0,0) with volume 1 gives (4,0,0). Their sum is (6,0,0), and dividing by 3 gives
        // (2,0,0).
        return solid.ComputeCentroid() * solid.Volume;
      }

        internal XYZ AddPoints(XYZ first, XYZ second)
      {
        // Its signature fits the accumulator of Aggregate over the weighted centroids that
        // GetWeightedCentroid produces.
        return first + second;
      }

          internal double GetVolume(Solid solid) => solid.Volume;

          internal double GetPairDistance(ClosestPointsPairBetweenTwoCurves pair)
      {
        // Ordering pairs by this value and taking the first one finds the closest pair.
        return pair.Distance;
      }

        internal ElementCategoryFilter CreateCategoryFilter(BuiltInCategory category)
      {
        // Builds a new ElementCategoryFilter on every call; nothing is cached.
        return new ElementCategoryFilter(category);
      }

        internal IEnumerable<ElementId> GetMullionIds(CurtainGrid grid)
      {
        // The Revit API returns a collection of mullion ids, which is exposed here as IEnumerable.
        return grid.GetMullionIds();
      }

        internal bool HasBounds(Element element)
      {
        // Passing a null view asks Revit for the model bounding box. Elements without model
        // geometry return null and fail the test.
        return element.get_BoundingBox((View) null) != null;
      }

        internal bool IsCurve(GeometryObject geometry)
      {
        // Uses a type test, so null or any non-curve geometry gives false.
        return geometry is Curve;
      }

        internal bool IsSolid(GeometryObject geometry)
      {
        return geometry is Solid;
      }

        internal IEnumerable<Curve> GetSolidEdges(Solid solid)
      {
        // The edge curves come from GetEdgeCurves.
        return ElementExtensions.GetEdgeCurves(solid);
      }

          /// <summary>
          /// All three conditions must hold: not a template, not perspective, and ViewType ThreeD.
          /// A perspective camera view or a 3D view template fails.
          /// </summary>
          internal bool IsNonTemplateOrthographic(View3D view) => !view.IsTemplate && !view.IsPerspective && view.ViewType == ViewType.ThreeD;

          /// <summary>
          /// Exact, case-sensitive comparison of the view name with a name from the string table.
          /// </summary>
          internal bool IsDefaultNamed3D(View3D view)
        => ((Element)view).Name == Resources.StringTable.Default3DViewName();

          /// <summary>
          /// Same body as IsDetailLineElement. Both use the is operator, so a null element gives
          /// false.
          /// </summary>
          internal bool IsDetailLine(Element element) => element is DetailLine;

          internal bool IsDetailLineElement(Element element) => element is DetailLine;

        internal bool HasLineGeometry(DetailLine line)
      {
        // Only straight lines count. A detail line whose geometry is an arc or a spline gives
        // false.
        return ((CurveElement) line).GeometryCurve is Line;
      }

        internal Curve2 GetDetailLineRecord(DetailLine line)
      {
        // The geometry curve is converted by ElementConverters.ToCurveData.
        return ElementConverters.ToCurveData(((CurveElement) line).GeometryCurve);
      }

        internal ElementId GetHostElementId(App.Contracts3.IEntity entity)
      {
        // The id is resolved by GetElementIdFromReference.
        return ElementExtensions.GetElementIdFromReference(entity);
      }

          internal bool IsValidId(ElementId id) => id != null;

        internal ElementId ToElementId(long value)
      {
        // The conversion is done by ElementConverters.ToElementId.
        return ElementConverters.ToElementId(value);
      }

          /// <summary>
          /// ViewSpecific is required, plus one of three: a FilledRegion, a LocationPoint, or a
          /// LocationCurve. A view-specific element with any other Location passes only if it is a
          /// FilledRegion.
          /// </summary>
          internal bool IsViewSpecificAnnotation(Element element) => element.ViewSpecific
            && (element is FilledRegion || element.Location is LocationPoint
                || element.Location is LocationCurve);

          internal ElementId GetElementIdFirst(Element element) => element.Id;

          internal ElementId GetElementIdSecond(Element element) => element.Id;

        internal bool IsWallType(Type type)
      {
        // IsAssignableFrom accepts Wall itself and any type derived from it. A null type gives
        // false.
        return typeof (Wall).IsAssignableFrom(type);
      }

        internal ElementId GetElementIdThird(Element element)
      {
        return element.Id;
      }

          internal ElementId GetElementIdFourth(Element element) => element.Id;

          internal Element AsElement(Element element) => element;

          /// <summary>
          /// Returns Tags3 as it is, without copying or filtering.
          /// </summary>
          internal IEnumerable<string> GetTextValues(App.Records.IRecord record) => record.Tags3;

        internal OptionalFlag CreateTextRule(string key)
      {
        // Flag is left unset here, which is what separates this method from
        // CreateTextRuleWithFlag.
        return new OptionalFlag() { Key = key };
      }

          internal IEnumerable<string> GetTextValuesSecond(App.Records.IRecord record) => record.Tags3;

        internal OptionalFlag CreateTextRuleWithFlag(string key)
      {
        // Same as CreateTextRule, except that Flag is set to true.
        return new OptionalFlag() { Key = key, Flag = new bool?(true) };
      }

          internal Element GetKeyElement(KeyValuePair<Element, Type> pair) => pair.Key;

          /// <summary>
          /// Selects pairs whose Type value is null. Followed by GetKeyElement, this gives the
          /// elements mapped to no type.
          /// </summary>
          internal bool HasNullType(KeyValuePair<Element, Type> pair)
      => pair.Value == (Type) null;

          internal Element GetKeyElementSecond(KeyValuePair<Element, Type> pair) => pair.Key;

          internal ElementId GetElementIdFifth(Element element) => element.Id;

          internal ElementId GetElementIdSixth(Element element) => element.Id;

          internal ElementId GetElementIdSeventh(Element element) => element.Id;

          internal ElementId GetElementIdEighth(Element element) => element.Id;

        internal ElementFilter CreateWorksetFilter(WorksetId worksetId)
      {
        // The second argument is the inverted flag. With false, the filter passes elements that
        // belong to the given workset, not the ones outside it.
        return (ElementFilter) new ElementWorksetFilter(worksetId, false);
      }

          internal ElementId GetElementIdNinth(Element element) => element.Id;

          internal ElementId GetElementIdTenth(Element element) => element.Id;

          internal ElementId GetElementIdEleventh(Element element) => element.Id;

          internal ElementId GetTypeElementId(ElementType elementType) => elementType.Id;

          /// <summary>
          /// Four link-id methods with the same body, one for each LinkInstanceIdSelector field.
          /// </summary>
          internal ElementId GetLinkElementId(RevitLinkInstance link) => link.Id;

          internal ElementId GetLinkElementIdSecond(RevitLinkInstance link) => link.Id;

          internal ElementId GetLinkElementIdThird(RevitLinkInstance link) => link.Id;

          internal ElementId GetLinkElementIdFourth(RevitLinkInstance link) => link.Id;

        internal bool HasNoTopology(GeometryObject geometry)
      {
        // True only for a Solid that has no edges and no faces. Any other geometry type gives
        // false, because the is test fails first.
        return geometry is Solid && ((Solid) (object) geometry).Edges.IsEmpty
            && ((Solid) (object) geometry).Faces.IsEmpty;
      }

          internal ElementId GetElementIdTwelfth(Element element) => element.Id;

          internal ElementId GetElementIdThirteenth(Element element) => element.Id;

          internal ElementId GetElementIdFourteenth(Element element) => element.Id;

          internal bool IsNonTemplateView(View view)
      {
        // Excludes view templates; non-template views of every view type pass.
        return !((View) view).IsTemplate;
      }

          internal ElementId GetViewIdFirst(View view) => view.Id;

          internal bool IsNonTemplateViewSecond(View view)
      {
        return !((View) view).IsTemplate;
      }

          internal ElementId GetViewIdSecond(View view) => view.Id;

          internal ElementId GetViewIdThird(View view) => view.Id;

        internal IEnumerable<Element> GetGroupElements(KeyValuePair<FilterItem, List<Element>> entry)
      {
        // GroupKeyMatcher keeps the whole entry, so its MatchesGroupKey method can see the entry's
        // key while it tests each element.
        ElementExtensions.GroupKeyMatcher matcher = new ElementExtensions.GroupKeyMatcher();
        matcher.GroupEntry = entry;
        // Where throws ArgumentNullException at once if the list is null. The per-element test
        // runs only when the result is enumerated.
        return Enumerable.Where<Element>((IEnumerable<Element>) matcher.GroupEntry.Value, new Func<Element, bool>(matcher.MatchesGroupKey));
      }
      }
    }
}
