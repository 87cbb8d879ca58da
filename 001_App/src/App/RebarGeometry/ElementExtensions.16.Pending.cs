// Members of ElementExtensions.16.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The group is copied with ToList before the cast. Non-MEPCurve members become null
            /// here, so callers apply this only to the true group from an "is MEPCurve" split.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.MEPCurve> MepCurvesOfGroup(System.Linq.IGrouping<bool, Autodesk.Revit.DB.Element> ay)
            {
                // The cast delegate is created on first use and stored in ElementAsMepCurve. Later
                // calls reuse it instead of allocating a new one.
                return System.Linq.Enumerable.Select(System.Linq.Enumerable.ToList(ay), ElementAsMepCurve ?? (ElementAsMepCurve = new Func<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.MEPCurve>(ElementExtensions.DelegateCache.Instance.AsMepCurve)));
            }
            internal Autodesk.Revit.DB.ElementId IdBoxToElementId(ElementTagExport.ElementKey2 ay)
            {
                // IdValue is stored as a number, so it is rebuilt into an ElementId for API calls.
                return RevitExtensions.ElementConverters.ToElementId(ay.IdValue);
            }
            internal bool IsBrdAligned(global::Geometry.Curve2 ay)
            {
                // The curve is parallel to the Y axis within a tolerance of 1E-06. Small drift
                // from unit conversion still counts as aligned, while anything beyond that does
                // not.
                return Routing.GeometryExtensions.IsParallel(App.Geometry.GeometryExtensions3.ToAmount(ay), global::Geometry.Vector3.UnitY, 1E-06);
            }
            internal bool IsBrDAligned(global::Geometry.Curve2 ay)
            {
                // Same as IsBrdAligned, but tested against the X axis.
                return Routing.GeometryExtensions.IsParallel(App.Geometry.GeometryExtensions3.ToAmount(ay), global::Geometry.Vector3.UnitX, 1E-06);
            }
            internal ElementTagExport.ElementKey2 ToIdBox(Autodesk.Revit.DB.ElementId ay)
            {
                // Stores the id as a plain integer so it can be serialized and later turned back
                // with ToElementId.
                return new ElementTagExport.ElementKey2
                {
                    IdValue = RevitExtensions.ElementExtensions.GetIntegerId(ay)
                };
            }
            internal Autodesk.Revit.DB.ElementId BoxedIdOf(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.IdValue);
            }
            internal Autodesk.Revit.DB.ElementId BoxedElementId(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.IdValue);
            }
            internal bool IsParameterBound(Diagram.Model.Reading ay)
            {
                return Routing.GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal bool HasBoundParameter(Diagram.Model.Reading ay)
            {
                return Routing.GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal bool AnySpecMatches(App.Settings.SettingsBase ay)
            {
                // The check delegate is created on first use and cached in IsHandleEnabled. Any
                // returns false for an empty entry list.
                return System.Linq.Enumerable.Any(ElementExtensions.GetSourceKey(ay).Render.Entries, IsHandleEnabled ?? (IsHandleEnabled = new Func<Diagram.Model.Reading, bool>(ElementExtensions.DelegateCache.Instance.MatchesSpec)));
            }
            internal Autodesk.Revit.DB.BuiltInCategory CategoryOfKey2(App.Settings.SettingsBase ay)
            {
                // CategoryId is a long narrowed to int before the enum cast. Values outside the
                // int range wrap in the default unchecked context.
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal bool HasSharedParameter(Diagram.Model.Reading ay)
            {
                return Routing.GeometryExtensions.IsMatchingKind(ay.Kind);
            }
            internal bool IsKeyFlagged(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategory(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal Autodesk.Revit.DB.ElementId BoxedIdTarget(ElementTagExport.ElementKey2 ay)
            {
                return RevitExtensions.ElementConverters.ToElementId(ay.IdValue);
            }
            internal bool IsDetailKey(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal long KeyCategoryValue(App.Settings.SettingsBase ay)
            {
                return ay.Detail.CategoryId;
            }
            internal int KeyCategoryCode(App.Settings.SettingsBase ay)
            {
                // Returns the code computed by GetCategoryCode for the settings, used as a sort or
                // group key.
                return ElementExtensions.GetCategoryCode(ay);
            }
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId> ElementIdsOfTags((Configuration2.LineOptions, System.Collections.Generic.List<Autodesk.Revit.DB.Element>) ay)
            {
                // The id selector is cached in ElementIdOfRecord on first use. Only the element
                // list of the tuple is read.
                return System.Linq.Enumerable.Select(ay.Item2, ElementIdOfRecord ?? (ElementIdOfRecord = new Func<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.ElementId>(ElementExtensions.DelegateCache.Instance.ElementIdOfSelect)));
            }
            internal bool IsKeyFlaggedB(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal long KeyCategoryLong(App.Settings.SettingsBase ay)
            {
                return ay.Detail.CategoryId;
            }
            internal bool IsSpecialDetailKey(App.Settings.SettingsBase ay)
            {
                // Both conditions must hold: the detail must be flagged and the settings must be
                // TypedSettings.
                if (ay.Detail.IsFlagged)
                {
                    return ay is App.Settings.TypedSettings;
                }

                return false;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategoryB(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal bool IsKeyFlaggedC(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategoryC(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal bool IsKeyFlaggedD(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal Autodesk.Revit.DB.BuiltInCategory KeyCategoryD(App.Settings.SettingsBase ay)
            {
                return (Autodesk.Revit.DB.BuiltInCategory)(int)ay.Detail.CategoryId;
            }
            internal bool IsKeyFlaggedE(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
        }

        private sealed partial class DelegateCache
        {
            internal global::Geometry.Polyline CurveInfoOf(Autodesk.Revit.DB.Curve ay)
            {
                return ElementExtensions.ToProfile(ay);
            }
            internal int ElementTypeCode(Autodesk.Revit.DB.Element ay)
            {
                // The grouping key is the summed connector air flow truncated to int. Elements
                // with equal sums fall into the same group.
                return ElementExtensions.SumConnectorAirFlow(ay);
            }
            internal bool IsNotLinkLoaded(Autodesk.Revit.DB.RevitLinkInstance ay)
            {
                // Returns true when IsNestedLinkInstance is false for the link.
                return !ElementExtensions.IsNestedLinkInstance(ay);
            }
        }
    }
}
