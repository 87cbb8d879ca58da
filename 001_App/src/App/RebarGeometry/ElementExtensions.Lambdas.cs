/*
 * Holds small selector, predicate, converter and comparison methods on a nested DelegateCache
 * instance, each reading one value from a Revit element, settings object, grouping or key/value
 * pair, or building a Revit filter from a category or type. Several methods share identical bodies
 * under different names, so a change to one does not affect its twins. A few methods compose
 * others: they pass methods of the shared DelegateCache.Instance into LINQ calls, creating each
 * delegate on first use and storing it in a field so later calls reuse it. No method keeps state
 * of its own apart from those cached delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    using Configuration2 = global::Configuration2;
    using Routing = global::Routing;
    public static partial class ElementExtensions
    {
        private sealed partial class DelegateCache
        {
            internal Autodesk.Revit.DB.ElementId ElementIdOf(Autodesk.Revit.DB.Element ay) => ay.Id;

            /// <summary>
            /// Predicate over export options that passes IsEnabled through unchanged, so a Where
            /// using it keeps only enabled entries.
            /// </summary>
            internal bool IsCategoryEnabled(ElementTagExport.ExportOptions ay)
            {
                return ay.IsEnabled;
            }

            /// <summary>
            /// Reads Depth, not a category id, and widens it to long; CategoryKeyValue below
            /// returns the same value.
            /// </summary>
            internal long CategoryIdValue2(ElementTagExport.ExportOptions ay)
            {
                return ay.Depth;
            }

            /// <summary>
            /// Inverts IsVisible, so it is true for options whose IsVisible is false.
            /// </summary>
            internal bool IsCategoryHidden(ElementTagExport.ExportOptions ay)
            {
                return !ay.IsVisible;
            }

            internal long CategoryKeyValue(ElementTagExport.ExportOptions ay)
            {
                return ay.Depth;
            }

            /// <summary>
            /// Casts the enum to int and then widens it to long, so the sign and value of the
            /// underlying category number are kept exactly.
            /// </summary>
            internal long BuiltInCategoryValue(Autodesk.Revit.DB.BuiltInCategory ay)
            {
                return (int)ay;
            }

            internal long GroupKeyId(System.Collections.Generic.KeyValuePair<long, System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>> ay)
            {
                return ay.Key;
            }

            /// <summary>
            /// Removes repeated ids from the group's list using the default equality for ElementId
            /// and returns a new list; the list inside the pair is left as it is. For ids [5, 7, 5]
            /// the result holds 5 and 7.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> DistinctGroupIds(System.Collections.Generic.KeyValuePair<long, System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>> ay)
            {
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(ay.Value));
            }

            /// <summary>
            /// Reads the path of the document that owns the element, so elements from different
            /// documents, such as linked models, give different paths.
            /// </summary>
            internal string DocumentPath(Autodesk.Revit.DB.Element ay)
            {
                return ay.Document.PathName;
            }

            /// <summary>
            /// Type test that is also true for any subclass of MEPCurve and false for a null
            /// element.
            /// </summary>
            internal bool IsMepCurve(Autodesk.Revit.DB.Element ay)
            {
                return ay is Autodesk.Revit.DB.MEPCurve;
            }

            /// <summary>
            /// The grouping key is a bool, so this selector and IsNonMepGroup split a two-way
            /// GroupBy into its true and false halves.
            /// </summary>
            internal bool GroupKeyFlag(System.Linq.IGrouping<bool, Autodesk.Revit.DB.Element> ay)
            {
                return ay.Key;
            }


            /// <summary>
            /// Uses an as cast, so elements that are not MEP curves become null instead of
            /// throwing.
            /// </summary>
            internal Autodesk.Revit.DB.MEPCurve AsMepCurve(Autodesk.Revit.DB.Element ay)
            {
                return ay as Autodesk.Revit.DB.MEPCurve;
            }

            internal bool IsNonMepGroup(System.Linq.IGrouping<bool, Autodesk.Revit.DB.Element> ay)
            {
                return !ay.Key;
            }

            /// <summary>
            /// Copies the group into a new list, so enumerating the result more than once does not
            /// enumerate the grouping again.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Element> ElementsOfGroup(System.Linq.IGrouping<bool, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.ToList(ay);
            }

            internal Autodesk.Revit.DB.ElementId ElementIdOfElement2(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }

            internal Autodesk.Revit.DB.ElementId MepCurveId(Autodesk.Revit.DB.MEPCurve ay)
            {
                return ay.Id;
            }

            internal Autodesk.Revit.DB.ElementId ElementIdOfItem(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }


            internal Autodesk.Revit.DB.ElementId ElementIdOfTarget2(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }

            /// <summary>
            /// Groups produced by GroupBy are never empty, so First here does not throw; taking the
            /// first element collapses elements that share an id to one.
            /// </summary>
            internal Autodesk.Revit.DB.Element FirstElementOfGroup3(System.Linq.IGrouping<Autodesk.Revit.DB.ElementId, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.First(ay);
            }

            internal bool IsMepCurveElement(Autodesk.Revit.DB.Element ay)
            {
                return ay is Autodesk.Revit.DB.MEPCurve;
            }

            internal Autodesk.Revit.DB.ElementId MepCurveIdOf2(Autodesk.Revit.DB.MEPCurve ay)
            {
                return ay.Id;
            }

            /// <summary>
            /// Turns the curve into a sequence of points through AsPointList; CurveSegmentsAlt
            /// below does the same.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<global::Geometry.Vector3D> CurveSegments(global::Geometry.Curve2 ay)
            {
                return App.Geometry.GeometryExtensions3.AsPointList(ay);
            }

            /// <summary>
            /// Converts a Revit curve into the app's own curve type so the geometry helpers can
            /// work on it without Revit types.
            /// </summary>
            internal global::Geometry.Curve2 CurveHandleOf(Autodesk.Revit.DB.Curve ay)
            {
                return RevitExtensions.ElementConverters.ToCurveData(ay);
            }

            internal System.Collections.Generic.IEnumerable<global::Geometry.Vector3D> CurveSegmentsAlt(global::Geometry.Curve2 ay)
            {
                return App.Geometry.GeometryExtensions3.AsPointList(ay);
            }




            /// <summary>
            /// Tessellate returns points lying on the curve, ends included, so a straight line
            /// yields its two end points and an arc yields many.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.XYZ> TessellateCurve2(Autodesk.Revit.DB.Curve ay)
            {
                return ay.Tessellate();
            }

            internal double LineLength(Autodesk.Revit.DB.Line ay)
            {
                return ay.Length;
            }

            /// <summary>
            /// Keeps a pair only when its key differs from ElementExtensions.UnassignedKey, using
            /// the != operator defined for ElementKey.
            /// </summary>
            internal bool HasNonDefaultKey(System.Collections.Generic.KeyValuePair<ElementTagExport.ElementKey, System.Collections.Generic.List<Autodesk.Revit.DB.Element>> ay)
            {
                return ay.Key != ElementExtensions.UnassignedKey;
            }

            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Element> ElementsByProfile(System.Collections.Generic.KeyValuePair<ElementTagExport.ElementKey, System.Collections.Generic.List<Autodesk.Revit.DB.Element>> ay)
            {
                return ay.Value;
            }

            internal ElementTagExport.ElementKey ProfileKeyOf(System.Collections.Generic.KeyValuePair<ElementTagExport.ElementKey, System.Collections.Generic.List<Autodesk.Revit.DB.Element>> ay)
            {
                return ay.Key;
            }

            /// <summary>
            /// Builds a HashSet from the list to drop repeated elements under the default equality
            /// for Element, then copies it back to a list; set order, not list order, decides the
            /// result order.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.Revit.DB.Element> DistinctElementsByProfile(System.Collections.Generic.KeyValuePair<ElementTagExport.ElementKey, System.Collections.Generic.List<Autodesk.Revit.DB.Element>> ay)
            {
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.ToHashSet(ay.Value));
            }


            /// <summary>
            /// Materialises a grouping keyed by int into a list; ElementsByName and
            /// ElementsByOrientation below do the same for string and vector keys.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.Revit.DB.Element> ElementsByCode(System.Linq.IGrouping<int, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.ToList(ay);
            }

            internal System.Collections.Generic.List<Autodesk.Revit.DB.Element> ElementsByName(System.Linq.IGrouping<string, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.ToList(ay);
            }

            /// <summary>
            /// Wraps one element in a new one-item list so a single element fits where a group of
            /// elements is expected.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.Revit.DB.Element> SingleElementList(Autodesk.Revit.DB.Element ay)
            {
                return new System.Collections.Generic.List<Autodesk.Revit.DB.Element> { ay };
            }

            /// <summary>
            /// Reads Category.Id, so the element must have a category; an element whose Category is
            /// null makes this throw NullReferenceException.
            /// </summary>
            internal Autodesk.Revit.DB.ElementId CategoryIdOfElement(Autodesk.Revit.DB.Element ay)
            {
                return ay.Category.Id;
            }

            internal Autodesk.Revit.DB.ElementId CategoryIdOfItem(Autodesk.Revit.DB.Element ay)
            {
                return ay.Category.Id;
            }

            /// <summary>
            /// Takes the line segment from an element/segment tuple so a segment measure can be
            /// applied to it.
            /// </summary>
            internal global::Geometry.LineSegment SecondMeasure((Autodesk.Revit.DB.Element, global::Geometry.LineSegment) pair)
            {
                return pair.Item2;
            }

            /// <summary>
            /// Length of a segment as computed by SegmentLength; for a segment from (0,0,0) to
            /// (3,4,0) a Euclidean length would be 5.
            /// </summary>
            internal double MeasureValue(global::Geometry.LineSegment ay)
            {
                return App.Geometry.GeometryExtensions3.SegmentLength(ay);
            }

            internal Autodesk.Revit.DB.ElementId TypeIdOf(Autodesk.Revit.DB.Element ay)
            {
                return ay.GetTypeId();
            }

            /// <summary>
            /// Turns a stored long back into an ElementId through ToElementId; IdFromLongAlt below
            /// does the same.
            /// </summary>
            internal Autodesk.Revit.DB.ElementId IdFromLong(long ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay);
            }

            /// <summary>
            /// Takes the Render of the settings' source key and looks up its entry of kind Kind7
            /// through FindEntry; no null check is made here, and IsNotNull is a predicate over the
            /// same type.
            /// </summary>
            internal Diagram.Model.Reading ToParameterRef(App.Settings.SettingsBase ay)
            {
                return ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(ay).Render, Diagram.Model.SharedKindP.Kind7);
            }

            internal bool IsNotNull(Diagram.Model.Reading ay)
            {
                return ay != null;
            }

            /// <summary>
            /// Reads the record id of a reading through GetRecordId and passes the value on as a
            /// long.
            /// </summary>
            internal long ParameterRefValue(Diagram.Model.Reading ay)
            {
                return ElementExtensions.GetRecordId(ay);
            }


            internal Autodesk.Revit.DB.ElementId IndependentTagId(Autodesk.Revit.DB.IndependentTag ay)
            {
                return ay.Id;
            }

            internal Autodesk.Revit.DB.ElementId RoomTagId(Autodesk.Revit.DB.Architecture.RoomTag ay)
            {
                return ay.Id;
            }

            internal Autodesk.Revit.DB.ElementId SpaceTagId(Autodesk.Revit.DB.Mechanical.SpaceTag ay)
            {
                return ay.Id;
            }


            /// <summary>
            /// Returns the room that the tag points to as a LinkElementId, which can name a room in
            /// a linked model as well as in the host document.
            /// </summary>
            internal Autodesk.Revit.DB.LinkElementId RoomTaggedLink(Autodesk.Revit.DB.Architecture.RoomTag ay)
            {
                return ay.TaggedRoomId;
            }

            /// <summary>
            /// True only for readings whose Kind is Kind8; IsInstanceParameter below tests Kind7
            /// the same way.
            /// </summary>
            internal bool IsRoomParameter(Diagram.Model.Reading ay)
            {
                return ay.Kind == Diagram.Model.SharedKindP.Kind8;
            }

            internal System.Collections.Generic.List<Autodesk.Revit.DB.Element> ElementsByOrientation(System.Linq.IGrouping<global::Geometry.Vector3, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.ToList(ay);
            }

            /// <summary>
            /// Reads the double carried in the pair's Second slot, so ordering by this selector
            /// ranks elements by that number; WeightedElement returns the First slot.
            /// </summary>
            internal double WeightedValue(Pair2<Autodesk.Revit.DB.Element, double> ay)
            {
                return ay.Second;
            }

            internal Autodesk.Revit.DB.Element WeightedElement(Pair2<Autodesk.Revit.DB.Element, double> ay)
            {
                return ay.First;
            }

            /// <summary>
            /// Builds a category filter that keeps elements of the given category only.
            /// </summary>
            internal Autodesk.Revit.DB.ElementCategoryFilter CategoryFilterOf2(Autodesk.Revit.DB.BuiltInCategory ay)
            {
                return new Autodesk.Revit.DB.ElementCategoryFilter(ay);
            }



            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Element> GroupElements(ElementTagExport.ElementGroup ay)
            {
                return ay.Elements;
            }

            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Element> GroupElementsAlt(ElementTagExport.ElementGroup ay)
            {
                return ay.Elements;
            }

            internal App.Settings.SettingsBase KeyOfPair2((App.Settings.SettingsBase, Autodesk.Revit.DB.Element) ay)
            {
                return ay.Item1;
            }

            internal Autodesk.Revit.DB.Element ElementOfPair2((App.Settings.SettingsBase, Autodesk.Revit.DB.Element) ay)
            {
                return ay.Item2;
            }

            /// <summary>
            /// Turns one grouping keyed by settings into an ElementGroup, copying its elements into
            /// a new list and storing the grouping key as Settings.
            /// </summary>
            internal ElementTagExport.ElementGroup ToElementGroup(System.Linq.IGrouping<App.Settings.SettingsBase, Autodesk.Revit.DB.Element> ay)
            {
                return new ElementTagExport.ElementGroup
                {
                    Elements = System.Linq.Enumerable.ToList(ay),
                    Settings = ay.Key
                };
            }

            internal App.Settings.SettingsBase PairKey((App.Settings.SettingsBase, Autodesk.Revit.DB.Element) ay)
            {
                return ay.Item1;
            }

            internal Autodesk.Revit.DB.Element PairElement((App.Settings.SettingsBase, Autodesk.Revit.DB.Element) ay)
            {
                return ay.Item2;
            }


            /// <summary>
            /// Type test that is also true for subclasses of ElementOptions and false for null.
            /// </summary>
            internal bool IsGroupKeySubtype(App.Settings.SettingsBase ay)
            {
                return ay is App.Settings.ElementOptions;
            }





            internal bool IsInstanceParameter(Diagram.Model.Reading ay)
            {
                return ay.Kind == Diagram.Model.SharedKindP.Kind7;
            }



            /// <summary>
            /// Reads Depth as a BuiltInCategory value with no range check, so any number becomes an
            /// enum value even when the enum defines no member for it; variants A, B and C repeat
            /// this.
            /// </summary>
            internal Autodesk.Revit.DB.BuiltInCategory CategoryOfRecord(ElementTagExport.ExportOptions ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)ay.Depth;
            }

            /// <summary>
            /// Passes inverted: true, so the resulting filter matches every element whose category
            /// differs from the given one rather than elements of that category.
            /// </summary>
            internal Autodesk.Revit.DB.ElementCategoryFilter CategoryFilterWithSubs(Autodesk.Revit.DB.BuiltInCategory ay)
            {
                return new Autodesk.Revit.DB.ElementCategoryFilter(ay, inverted: true);
            }





            internal double FaceArea(Autodesk.Revit.DB.Face ay)
            {
                return ay.Area;
            }

            /// <summary>
            /// Converts a Revit point to the app's point type; ToPointValueAlt and ToPointValueB
            /// are identical.
            /// </summary>
            internal global::Geometry.Vector3D ToPointValue(Autodesk.Revit.DB.XYZ ay)
            {
                return RevitExtensions.ElementConverters.XyzToPointData(ay);
            }

            /// <summary>
            /// Identity selector, used where a LINQ call needs a function, for example to count or
            /// group bools by their own value.
            /// </summary>
            internal bool IdentityBool(bool ay)
            {
                return ay;
            }



            /// <summary>
            /// Projects a point to its Z coordinate only, so ordering or min/max by this value
            /// compares heights and ignores X and Y; PointMeasureAlt is identical.
            /// </summary>
            internal double PointMeasure(global::Geometry.Vector3D ay)
            {
                return ay.Z;
            }

            internal double PointMeasureAlt(global::Geometry.Vector3D ay)
            {
                return ay.Z;
            }

            /// <summary>
            /// Computes the solid's centroid in Revit and converts it to the app's point type.
            /// </summary>
            internal global::Geometry.Vector3D SolidCentroid(Autodesk.Revit.DB.Solid ay)
            {
                return RevitExtensions.ElementConverters.XyzToPointData(ay.ComputeCentroid());
            }

            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.XYZ> TessellateCurveAlt(Autodesk.Revit.DB.Curve ay)
            {
                return ay.Tessellate();
            }

            internal global::Geometry.Vector3D ToPointValueAlt(Autodesk.Revit.DB.XYZ ay)
            {
                return RevitExtensions.ElementConverters.XyzToPointData(ay);
            }

            internal global::Geometry.Vector3D ToPointValueB(Autodesk.Revit.DB.XYZ ay)
            {
                return RevitExtensions.ElementConverters.XyzToPointData(ay);
            }

            /// <summary>
            /// Orders connector nodes by integer id, returning only -1, 0 or 1 through two
            /// comparisons rather than a subtraction. For ids 5 and 9 the first test (5 &gt; 9)
            /// fails and the second (5 &lt; 9) gives -1; equal ids give 0; 9 against 5 gives 1.
            /// </summary>
            internal int CompareSortKeys(ElementTagExport.ConnectorNode ay, ElementTagExport.ConnectorNode az)
            {
                if (!(RevitExtensions.ElementExtensions.GetIntegerId(ay.NodeId) > RevitExtensions.ElementExtensions.GetIntegerId(az.NodeId)))
                {
                    return RevitExtensions.ElementExtensions.GetIntegerId(ay.NodeId) < RevitExtensions.ElementExtensions.GetIntegerId(az.NodeId) ? (-1) : 0;
                }

                return 1;
            }


            internal Autodesk.Revit.DB.ElementId ElementIdOfSelect(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }

            /// <summary>
            /// As cast, so non-MEP elements come out as null; IsMepNotNull is the predicate that
            /// drops those nulls.
            /// </summary>
            internal Autodesk.Revit.DB.MEPCurve AsMepCurveAlt(Autodesk.Revit.DB.Element ay)
            {
                return ay as Autodesk.Revit.DB.MEPCurve;
            }

            internal bool IsMepNotNull(Autodesk.Revit.DB.MEPCurve ay)
            {
                return ay != null;
            }

            internal Autodesk.Revit.DB.ElementId MepCurveIdAlt2(Autodesk.Revit.DB.MEPCurve ay)
            {
                return ay.Id;
            }

            internal int IdentityInt(int ay)
            {
                return ay;
            }

            internal bool IsMepCurveCheck(Autodesk.Revit.DB.Element ay)
            {
                return ay is Autodesk.Revit.DB.MEPCurve;
            }

            internal Autodesk.Revit.DB.ElementId MepCurveIdB(Autodesk.Revit.DB.MEPCurve ay)
            {
                return ay.Id;
            }

            /// <summary>
            /// Returns the array itself typed as a sequence, so a SelectMany can flatten arrays of
            /// MEP curves without copying them.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.MEPCurve> AsEnumerable(Autodesk.Revit.DB.MEPCurve[] ay)
            {
                return ay;
            }

            /// <summary>
            /// True only when a name maps to two or more ids; names with one id or an empty list
            /// are excluded.
            /// </summary>
            internal bool HasMultipleIds(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>> ay)
            {
                return ay.Value.Count > 1;
            }

            internal string NameKeyOf(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>> ay)
            {
                return ay.Key;
            }

            /// <summary>
            /// GetLinkDocument returns null when the linked model is not loaded, so this predicate
            /// keeps only link instances whose document can be read.
            /// </summary>
            internal bool HasLinkDocument(Autodesk.Revit.DB.RevitLinkInstance ay)
            {
                return ay.GetLinkDocument() != null;
            }

            internal Autodesk.Revit.DB.Document LinkDocument(Autodesk.Revit.DB.RevitLinkInstance ay)
            {
                return ay.GetLinkDocument();
            }

            internal Autodesk.Revit.DB.Document LinkDocumentAlt(Autodesk.Revit.DB.RevitLinkInstance ay)
            {
                return ay.GetLinkDocument();
            }

            /// <summary>
            /// The null-conditional operator yields null when the curve has no MEP system, and
            /// IsTypeNotNull is the matching predicate for removing those nulls.
            /// </summary>
            internal System.Type MepSystemType(Autodesk.Revit.DB.MEPCurve ay)
            {
                return ay.MEPSystem?.GetType();
            }

            internal bool IsTypeNotNull(System.Type ay)
            {
                return ay != null;
            }

            /// <summary>
            /// Builds a filter that matches elements of exactly the given runtime type.
            /// </summary>
            internal Autodesk.Revit.DB.ElementClassFilter ClassFilterOf(System.Type ay)
            {
                return new Autodesk.Revit.DB.ElementClassFilter(ay);
            }



            internal long GroupKeyLong(System.Linq.IGrouping<long, App.Settings.SettingsBase> ay)
            {
                return ay.Key;
            }

            /// <summary>
            /// Copies a grouping of settings, keyed by a long, into a list; GroupKeyLong returns
            /// that key.
            /// </summary>
            internal System.Collections.Generic.List<App.Settings.SettingsBase> KeysOfGroup(System.Linq.IGrouping<long, App.Settings.SettingsBase> ay)
            {
                return System.Linq.Enumerable.ToList(ay);
            }

            internal string LinkNameOf(System.Collections.Generic.KeyValuePair<string, Autodesk.Revit.DB.RevitLinkInstance> ay)
            {
                return ay.Key;
            }

            /// <summary>
            /// GetTotalTransform combines the instance placement with the link type's transform,
            /// giving the full mapping from the linked model's coordinates into the host.
            /// </summary>
            internal Autodesk.Revit.DB.Transform LinkTransformOf(System.Collections.Generic.KeyValuePair<string, Autodesk.Revit.DB.RevitLinkInstance> ay)
            {
                return ay.Value.GetTotalTransform();
            }

            internal string ElementNameOf(Autodesk.Revit.DB.Element ay)
            {
                return ay.Name;
            }

            /// <summary>
            /// Takes the first element of each name group, keeping one element per distinct name;
            /// groups from GroupBy are never empty.
            /// </summary>
            internal Autodesk.Revit.DB.Element FirstNamedElement(System.Linq.IGrouping<string, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.First(ay);
            }

            internal string ElementNameAlt(Autodesk.Revit.DB.Element ay)
            {
                return ay.Name;
            }

            /// <summary>
            /// As cast, giving null for elements that are not parameter filter elements.
            /// </summary>
            internal Autodesk.Revit.DB.ParameterFilterElement AsParameterFilter(Autodesk.Revit.DB.Element ay)
            {
                return ay as Autodesk.Revit.DB.ParameterFilterElement;
            }

            /// <summary>
            /// True only for GeometrySettings with ShowAnnotations set; any other settings type,
            /// and null, gives false.
            /// </summary>
            internal bool IsDetailPair(App.Settings.SettingsBase ay)
            {
                App.Settings.GeometrySettings geometrySettings = ay as App.Settings.GeometrySettings;
                if (geometrySettings != null)
                {
                    return geometrySettings.ShowAnnotations;
                }

                return false;
            }

            /// <summary>
            /// True only for GeometrySettings with ExcludeLinked set; any other settings type, and
            /// null, gives false.
            /// </summary>
            internal bool IsSpecialKeyFlag(App.Settings.SettingsBase ay)
            {
                App.Settings.GeometrySettings geometrySettings = ay as App.Settings.GeometrySettings;
                if (geometrySettings != null)
                {
                    return geometrySettings.ExcludeLinked;
                }

                return false;
            }

            internal double FaceAreaA(Autodesk.Revit.DB.Face ay)
            {
                return ay.Area;
            }

            internal double FaceAreaB(Autodesk.Revit.DB.Face ay)
            {
                return ay.Area;
            }

            internal Autodesk.Revit.DB.BuiltInCategory CategoryOfRecordA(ElementTagExport.ExportOptions ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)ay.Depth;
            }


            internal Autodesk.Revit.DB.BuiltInCategory CategoryOfRecordB(ElementTagExport.ExportOptions ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)ay.Depth;
            }





            /// <summary>
            /// Plain category filter, the same as CategoryFilterOf2 and CategoryFilterPlainB, and
            /// unlike CategoryFilterWithSubs it is not inverted.
            /// </summary>
            internal Autodesk.Revit.DB.ElementCategoryFilter CategoryFilterPlain(Autodesk.Revit.DB.BuiltInCategory ay)
            {
                return new Autodesk.Revit.DB.ElementCategoryFilter(ay);
            }

            internal Autodesk.Revit.DB.ElementId IdFromLongAlt(long ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay);
            }

            internal Autodesk.Revit.DB.ElementId ElementIdOfSource2(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }

            internal Autodesk.Revit.DB.ElementId ElementIdOfOwner2(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }

            /// <summary>
            /// Picks one element per id group to drop repeated elements; FirstElementOfIdGroupB is
            /// identical.
            /// </summary>
            internal Autodesk.Revit.DB.Element FirstElementOfIdGroup(System.Linq.IGrouping<Autodesk.Revit.DB.ElementId, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.First(ay);
            }

            internal Autodesk.Revit.DB.ElementId ElementIdOfHost(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }



            internal Autodesk.Revit.DB.BuiltInCategory CategoryOfRecordC(ElementTagExport.ExportOptions ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)ay.Depth;
            }

            internal Autodesk.Revit.DB.ElementCategoryFilter CategoryFilterPlainB(Autodesk.Revit.DB.BuiltInCategory ay)
            {
                return new Autodesk.Revit.DB.ElementCategoryFilter(ay);
            }

            internal Autodesk.Revit.DB.ElementId ElementIdOfRoot(Autodesk.Revit.DB.Element ay)
            {
                return ay.Id;
            }

            internal Autodesk.Revit.DB.Element FirstElementOfIdGroupB(System.Linq.IGrouping<Autodesk.Revit.DB.ElementId, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.First(ay);
            }

            /// <summary>
            /// Delegates the kind test to IsSpecialKind; AnySpecMatches passes this method as its
            /// predicate.
            /// </summary>
            internal bool MatchesSpec(Diagram.Model.Reading ay)
            {
                return ElementExtensions.IsSpecialKind(ay.Kind);
            }
        }
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Materialises the group into a list, then maps each element through AsMepCurve;
            /// elements that are not MEP curves appear in the result as null entries. The delegate
            /// is created from the shared Instance on first call and stored in ElementAsMepCurve.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.MEPCurve> MepCurvesOfGroup(System.Linq.IGrouping<bool, Autodesk.Revit.DB.Element> ay)
            {
                return System.Linq.Enumerable.Select(System.Linq.Enumerable.ToList(ay), ElementAsMepCurve ?? (ElementAsMepCurve = new Func<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.MEPCurve>(ElementExtensions.DelegateCache.Instance.AsMepCurve)));
            }
            /// <summary>
            /// Rebuilds an ElementId from the long held in the key; BoxedIdOf, BoxedElementId and
            /// BoxedIdTarget do exactly the same.
            /// </summary>
            internal Autodesk.Revit.DB.ElementId IdBoxToElementId(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.ElementIdValue);
            }
            /// <summary>
            /// Takes the vector that ToAmount derives from the curve and tests it against the Y
            /// axis with a tolerance of 1E-06, so small numeric noise in the direction still counts
            /// as parallel.
            /// </summary>
            internal bool IsParallelToY(global::Geometry.Curve2 ay)
            {
                return Routing.GeometryExtensions.IsParallel(App.Geometry.GeometryExtensions3.ToAmount(ay), global::Geometry.Vector3.UnitY, 1E-06);
            }
            internal bool IsParallelToX(global::Geometry.Curve2 ay)
            {
                // Same as IsParallelToY, but tested against the X axis.
                return Routing.GeometryExtensions.IsParallel(App.Geometry.GeometryExtensions3.ToAmount(ay), global::Geometry.Vector3.UnitX, 1E-06);
            }
            /// <summary>
            /// Stores the integer value of an ElementId in a key object; the Boxed methods above
            /// turn that value back into an ElementId.
            /// </summary>
            internal ElementTagExport.ElementKey2 ToIdBox(Autodesk.Revit.DB.ElementId ay)
            {
                return new ElementTagExport.ElementKey2
                {
                    ElementIdValue = RevitExtensions.ElementExtensions.GetIntegerId(ay)
                };
            }
            internal Autodesk.Revit.DB.ElementId BoxedIdOf(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.ElementIdValue);
            }
            internal Autodesk.Revit.DB.ElementId BoxedElementId(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.ElementIdValue);
            }
            /// <summary>
            /// Delegates the kind test to IsMatchingKind; HasBoundParameter and HasSharedParameter
            /// have the same body.
            /// </summary>
            internal bool IsParameterBound(Diagram.Model.Reading ay)
            {
                return Routing.GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal bool HasBoundParameter(Diagram.Model.Reading ay)
            {
                return Routing.GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            /// <summary>
            /// True when at least one segment of the settings' source key Render passes
            /// MatchesSpec; an empty segment list gives false. The predicate delegate is created on
            /// first call and kept in IsHandleEnabled.
            /// </summary>
            internal bool AnySpecMatches(App.Settings.SettingsBase ay)
            {
                return System.Linq.Enumerable.Any(ElementExtensions.GetSourceKey(ay).Render.Segments, IsHandleEnabled ?? (IsHandleEnabled = new Func<Diagram.Model.Reading, bool>(ElementExtensions.DelegateCache.Instance.MatchesSpec)));
            }
            /// <summary>
            /// Casts the long category id to int before the enum, and in an unchecked context that
            /// cast keeps only the low 32 bits; KeyCategory, KeyCategoryB, KeyCategoryC and
            /// KeyCategoryD repeat this.
            /// </summary>
            internal Autodesk.Revit.DB.BuiltInCategory CategoryOfKey2(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal bool HasSharedParameter(Diagram.Model.Reading ay)
            {
                return Routing.GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategory(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal Autodesk.Revit.DB.ElementId BoxedIdTarget(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.ElementIdValue);
            }
            internal long KeyCategoryValue(App.Settings.SettingsBase ay)
            {
                return ay.Detail.CategoryId;
            }
            /// <summary>
            /// Maps the element list in the tuple's second item to ids, ignoring the options in the
            /// first item; the selector delegate is cached in ElementIdOfRecord on first use.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId> ElementIdsOfTags((Configuration2.LineOptions, System.Collections.Generic.List<Autodesk.Revit.DB.Element>) ay)
            {
                return System.Linq.Enumerable.Select(ay.Item2, ElementIdOfRecord ?? (ElementIdOfRecord = new Func<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.ElementId>(ElementExtensions.DelegateCache.Instance.ElementIdOfSelect)));
            }
            internal long KeyCategoryLong(App.Settings.SettingsBase ay)
            {
                return ay.Detail.CategoryId;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategoryB(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategoryC(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategoryD(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }

        }
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Converts a Revit curve into a polyline through ToProfile.
            /// </summary>
            internal global::Geometry.Polyline CurveInfoOf(Autodesk.Revit.DB.Curve ay)
            {
                return ElementExtensions.ToProfile(ay);
            }
            /// <summary>
            /// Returns the int from SumConnectorAirFlow for the element, so grouping by it puts
            /// elements with equal summed values together.
            /// </summary>
            internal int ElementTypeCode(Autodesk.Revit.DB.Element ay)
            {
                return ElementExtensions.SumConnectorAirFlow(ay);
            }
            /// <summary>
            /// Negates IsNestedLinkInstance, so a Where using it keeps link instances for which
            /// that check is false.
            /// </summary>
            internal bool IsNotLinkLoaded(Autodesk.Revit.DB.RevitLinkInstance ay)
            {
                return !ElementExtensions.IsNestedLinkInstance(ay);
            }
        }

        private sealed partial class DelegateCache
        {
            /// <summary>
            /// True only for segments of type Space, the gaps in a line pattern; IsDashSegmentCheck
            /// is identical.
            /// </summary>
            internal bool IsDashSegment(Autodesk.Revit.DB.LinePatternSegment ay)
            {
                return ay.Type == Autodesk.Revit.DB.LinePatternSegmentType.Space;
            }
            internal bool IsDashSegmentCheck(Autodesk.Revit.DB.LinePatternSegment ay)
            {
                return ay.Type == Autodesk.Revit.DB.LinePatternSegmentType.Space;
            }
        }
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Reads Detail.IsEnabled, so Detail must not be null; IsDetailKey and the B, C, D and
            /// E variants do the same.
            /// </summary>
            internal bool IsKeyFlagged(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsEnabled;
            }
            internal bool IsDetailKey(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsEnabled;
            }
            internal int KeyCategoryCode(App.Settings.SettingsBase ay)
            {
                // Returns the code computed by GetPriority for the settings, used as a sort or
                // group key.
                return ElementExtensions.GetPriority(ay);
            }
            internal bool IsKeyFlaggedB(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsEnabled;
            }
            /// <summary>
            /// Both conditions must hold: Detail.IsEnabled must be true and the settings must be
            /// TypedSettings or a subclass; an enabled settings object of another type gives false.
            /// </summary>
            internal bool IsSpecialDetailKey(App.Settings.SettingsBase ay)
            {
                if (ay.Detail.IsEnabled)
                {
                    return ay is App.Settings.TypedSettings;
                }

                return false;
            }
            internal bool IsKeyFlaggedC(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsEnabled;
            }
            internal bool IsKeyFlaggedD(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsEnabled;
            }
            internal bool IsKeyFlaggedE(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsEnabled;
            }
        }
    }
}
