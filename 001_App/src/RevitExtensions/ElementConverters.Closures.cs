/*
 * Small holder classes that each keep one or two public fields and expose a predicate or a curve
 * mapping, used to filter or transform Revit elements, network nodes and geometry curves. They
 * match by integer element id, by reference identity, or by a distance or difference checked
 * against a tolerance, which usually comes from a ConfigRoot's Ratio. Every field must be assigned
 * before its method runs, since each method dereferences its fields directly. The static classes
 * hold dynamic CallSite fields, grouped by conversion. Most pair a site that binds or converts an
 * argument with a site that casts the object result to a typed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// HasSameMullionType reads only TargetType, while HasSameHostAndType needs both Target and
        /// TargetType set.
        /// </summary>
        private sealed class MullionContext
        {
            public Autodesk.Revit.DB.MullionType TargetType;
            public Autodesk.Revit.DB.Mullion Target;

            /// <summary>
            /// Compares type ids as integers via GetIntegerId, and also rejects a same-typed
            /// mullion when GetMullionEndPoints returns null for it.
            /// </summary>
            internal bool HasSameMullionType(Autodesk.Revit.DB.Mullion w) => ElementExtensions.GetIntegerId(w.MullionType.Id) == ElementExtensions.GetIntegerId(TargetType.Id) && GetMullionEndPoints(w) != null;

            /// <summary>
            /// Unlike HasSameMullionType there is no end-point check here, and both w.Host and
            /// Target.Host are read, so both mullions need a host.
            /// </summary>
            internal bool HasSameHostAndType(Autodesk.Revit.DB.Mullion w) => ElementExtensions.GetIntegerId(w.Host.Id) == ElementExtensions.GetIntegerId(Target.Host.Id) && ElementExtensions.GetIntegerId(w.MullionType.Id) == ElementExtensions.GetIntegerId(TargetType.Id);
        }

        /// <summary>
        /// Shared through ElevationCheck.Settings, so one tolerance instance can serve several
        /// checks.
        /// </summary>
        private sealed class ProfileContext
        {
            public Options.ConfigRoot Tolerance;
        }

        private sealed class ProfileTransform
        {
            public Geometry.Vector3 Mode;

            /// <summary>
            /// Moves each curve by Mode, which makes the method usable as a Select projection over
            /// curves.
            /// </summary>
            internal Geometry.Curve2 Transform(Geometry.Curve2 w) => App.Geometry.GeometryExtensions2.TranslatePrimitive(w, Mode);
        }

        private sealed class MullionRotation
        {
            public double Offset;

            /// <summary>
            /// Rotates about the Z axis through the origin, passing Offset to DispatchRotation
            /// unchanged.
            /// </summary>
            internal Geometry.Curve2 ApplyOffset(Geometry.Curve2 w) => App.Geometry.GeometryExtensions2.DispatchRotation(w, Geometry.Vector3D.Zero, Geometry.Vector3.UnitZ, Offset);
        }

        private sealed class DualOffsetTransform
        {
            public double Offset;

            /// <summary>
            /// Both methods use the same Offset but different axes, Y here and Z below, and
            /// rotations about different axes do not commute, so the order in which the two are
            /// applied changes the result.
            /// </summary>
            internal Geometry.Curve2 ApplyFirstOffset(Geometry.Curve2 w) => App.Geometry.GeometryExtensions2.DispatchRotation(w, Geometry.Vector3D.Zero, Geometry.Vector3.UnitY, Offset);

            internal Geometry.Curve2 ApplySecondOffset(Geometry.Curve2 w) => App.Geometry.GeometryExtensions2.DispatchRotation(w, Geometry.Vector3D.Zero, Geometry.Vector3.UnitZ, Offset);
        }

        private sealed class ElevationCheck
        {
            public double Value;
            public ProfileContext Settings;

            /// <summary>
            /// Strict comparison: with Value 1.0 and Ratio 0.001, a radius of 1.0005 passes because
            /// 0.0005 &lt; 0.001, but a difference exactly equal to Ratio fails.
            /// </summary>
            internal bool IsWithinTolerance(Geometry.CircularArc w) => Math.Abs(w.Radius - Value) < Settings.Tolerance.Ratio;
        }

        /// <summary>
        /// Tolerance is not used by IsUniqueCurve itself; WithinDistanceFilter reads it through its
        /// Counter field.
        /// </summary>
        private sealed class UniqueCurveCounter
        {
            public double Tolerance;
            public List<App.Network.Node> Curves;

            /// <summary>
            /// Builds a matcher for w and counts reference-equal entries in Curves, so the result
            /// is true only when w occurs exactly once. A node that is missing (count 0) or listed
            /// twice (count 2) gives false, and each call scans the whole list.
            /// </summary>
            internal bool IsUniqueCurve(App.Network.Node w)
            {
                var match = new SameReferenceMatch { Reference = w };
                return Curves.Count(match.IsSameReference) == 1;
            }
        }

        private sealed class WithinDistanceFilter
        {
            public Geometry.Vector3D Point;
            public UniqueCurveCounter Counter;

            /// <summary>
            /// The value returned by DistanceSquared is compared with Counter.Tolerance directly,
            /// with no square root taken, and the bound is inclusive.
            /// </summary>
            internal bool IsWithinDistance(ValueTuple<App.Network.Node, Geometry.Vector3D> w) => App.Geometry.GeometryExtensions3.DistanceSquared(w.Item2, Point) <= Counter.Tolerance;
        }

        private sealed class SameReferenceMatch
        {
            public App.Network.Node Reference;

            /// <summary>
            /// Uses identity rather than Equals, so two distinct nodes with equal data never match.
            /// </summary>
            internal bool IsSameReference(App.Network.Node w) => ReferenceEquals(Reference, w);
        }

        private sealed class DistanceTolerance
        {
            public Options.ConfigRoot Settings;
        }

        private sealed class NearReferenceFilter
        {
            public Geometry.Vector3D Point;
            public DistanceTolerance Tolerance;

            /// <summary>
            /// Nodes with a null Measure are dropped before any distance is computed. The
            /// comparison is inclusive (&lt;=), unlike the strict &lt; in ElevationCheck and
            /// LevelMatcher.
            /// </summary>
            internal bool IsNearReference(App.Network.Node w) => w.Measure != null && App.Geometry.GeometryExtensions3.Length(Point, w.Measure) <= Tolerance.Settings.Ratio;
        }

        private sealed class WallDocumentLookup
        {
            public Autodesk.Revit.DB.Wall Wall;

            /// <summary>
            /// Looks ids up in the wall's own document, so the ids must belong to that document.
            /// </summary>
            internal Autodesk.Revit.DB.Element GetElement(Autodesk.Revit.DB.ElementId w) => Wall.Document.GetElement(w);
        }

        private sealed class ElementHolder
        {
            public Autodesk.Revit.DB.MultiSegmentGrid Grid;

            /// <summary>
            /// The as cast turns any non-Grid element into null instead of throwing, so callers
            /// must filter out nulls.
            /// </summary>
            internal Autodesk.Revit.DB.Grid GetGrid(Autodesk.Revit.DB.ElementId w) => Grid.Document.GetElement(w) as Autodesk.Revit.DB.Grid;
        }

        private sealed class LevelMatcher
        {
            public App.Configuration.ValuedSetting NameSource;
            public double Elevation;
            public Options.ConfigRoot Tolerance;

            /// <summary>
            /// C# string == is an exact, case-sensitive ordinal comparison, so "Level 1" does not
            /// match "level 1".
            /// </summary>
            internal bool HasLevelName(Autodesk.Revit.DB.Level w) => w.Name == NameSource.Description;

            /// <summary>
            /// Example: with ProjectElevation 10.0, Elevation 10.0004 and Ratio 0.001, the
            /// difference of 0.0004 is below Ratio, so the level matches.
            /// </summary>
            internal bool HasElevation(Autodesk.Revit.DB.Level w) => Math.Abs(w.ProjectElevation - Elevation) < Tolerance.Ratio;
        }

        /// <summary>
        /// CreateSite takes a type, an object, a Document, settings and a Guid-to-id-list map.
        /// CastSite then turns the object it returns into a FamilyInstance.
        /// </summary>
        private static class DynamicCallSites
        {
            public static CallSite<Func<CallSite, Type, object, Autodesk.Revit.DB.Document, Options.ConfigRoot, Dictionary<Guid, List<long>>, object>> CreateSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.FamilyInstance>> CastSite;
        }

        /// <summary>
        /// Same signature as DynamicCallSites.CreateSite, but the cast targets Rebar.
        /// </summary>
        private static class CallSiteCache
        {
            public static CallSite<Func<CallSite, Type, object, Autodesk.Revit.DB.Document, Options.ConfigRoot, Dictionary<Guid, List<long>>, object>> CreateSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.Structure.Rebar>> CastSite;
        }

        /// <summary>
        /// A converted object passes through ObjectSite and then TestSite, which reduces it to a
        /// bool.
        /// </summary>
        private static class CurveBinderSites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, object>> ObjectSite;
            public static CallSite<Func<CallSite, object, bool>> TestSite;
        }

        private static class ElementCallSites
        {
            /// <summary>
            /// Binds a StyleBinding and settings to an object, which ElementCastSite then turns
            /// into an Element.
            /// </summary>
            public static CallSite<Func<CallSite, Type, Model.Ports.StyleBinding, object, Options.ConfigRoot, object>> BindSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.Element>> ElementCastSite;
        }

        private static class ElementLookupSites
        {
            public static CallSite<Func<CallSite, Type, object, Autodesk.Revit.DB.Document, Options.ConfigRoot, Dictionary<Guid, List<long>>, object>> CreateSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.Element>> ElementCastSite;
        }

        private static class GeometrySites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, Geometry.Component>> DocumentCastSite;
        }

        private static class FaceConvertSites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, Geometry.Element2>> ModeCastSite;
        }

        /// <summary>
        /// BuildSite feeds an object into a BRepBuilder. ObjectSite and TestSite then test the
        /// returned object as a bool, the same shape as BuilderSites and BooleanSites.
        /// </summary>
        private static class BRepBuilderSites
        {
            public static CallSite<Func<CallSite, Type, Autodesk.Revit.DB.BRepBuilder, object, object>> BuildSite;
            public static CallSite<Func<CallSite, object, object>> ObjectSite;
            public static CallSite<Func<CallSite, object, bool>> TestSite;
        }

        private static class CurveConvertSites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.Curve>> CurveCastSite;
        }

        private static class DynamicCallSites2
        {
            /// <summary>
            /// Unlike the Document-based create sites, this one takes a map from string keys to
            /// IEntity lists and casts the result to ConvertedValue.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, object, Options.ConfigRoot, Dictionary<string, List<App.Contracts3.IEntity>>, object>> CreateSite;
            public static CallSite<Func<CallSite, object, Models.ConvertedValue>> FamilyCastSite;
        }

        private static class ElementKindSites
        {
            /// <summary>
            /// Two bind and cast pairs: BindSite takes an extra string argument that BindSite2 does
            /// not.
            /// </summary>
            public static CallSite<Func<CallSite, Type, Text.TextValue, string, object, object>> BindSite;
            public static CallSite<Func<CallSite, object, App.Contracts3.IEntity>> GroupCastSite;
            public static CallSite<Func<CallSite, Type, Text.TextValue, object, object>> BindSite2;
            public static CallSite<Func<CallSite, object, App.Contracts3.IEntity>> GroupCastSite2;
        }

        private static class SolidCallSites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.Solid>> SolidCastSite;
        }

        private static class CallSiteCache2
        {
            /// <summary>
            /// Binds with a View as well as settings, then casts the result to Element.
            /// </summary>
            public static CallSite<Func<CallSite, Type, Model.Ports.StyleInfo, object, Autodesk.Revit.DB.View, Options.ConfigRoot, object>> BindSite;
            public static CallSite<Func<CallSite, object, Autodesk.Revit.DB.Element>> ElementCastSite;
        }

        private static class GroupSites
        {
            /// <summary>
            /// The result is cast to a list of entities, not a single entity.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, Shared.Codes.CodeB, Options.ConfigRoot, Dictionary<string, List<App.Contracts3.IEntity>>, object>> CreateSite;
            public static CallSite<Func<CallSite, object, List<App.Contracts3.IEntity>>> ListCastSite;
        }

        private static class TransformSites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, Geometry.Curve2>> GeometryCastSite;
        }

        private static class BuilderSites
        {
            public static CallSite<Func<CallSite, Type, Autodesk.Revit.DB.BRepBuilder, object, object>> BuildSite;
            public static CallSite<Func<CallSite, object, object>> ObjectSite;
            public static CallSite<Func<CallSite, object, bool>> TestSite;
        }

        private static class BooleanSites
        {
            public static CallSite<Func<CallSite, Type, Autodesk.Revit.DB.BRepBuilder, object, object>> BuildSite;
            public static CallSite<Func<CallSite, object, object>> ObjectSite;
            public static CallSite<Func<CallSite, object, bool>> TestSite;
        }

        private static class CurveListSites
        {
            public static CallSite<Func<CallSite, Type, object, object>> ConvertSite;
            public static CallSite<Func<CallSite, object, List<Autodesk.Revit.DB.Curve>>> CurveListCastSite;
        }
        private sealed partial class NonTemplateViewFilter
        {
            /// <summary>
            /// Skips view templates and placeholder sheets, then requires an exact match between
            /// SheetNumber and Source.Text.
            /// </summary>
            internal bool MatchesSheetNumber(Autodesk.Revit.DB.ViewSheet w) => !w.IsTemplate && !w.IsPlaceholder && w.SheetNumber == Source.Text;
        }

        private sealed class SweepContext
        {
            public Geometry.Vector3 Mode;
            public Func<Geometry.ConstraintGroup, Geometry.Curve2> Mapper;

            /// <summary>
            /// Translates the group's Parent curve by Mode, not the group itself.
            /// </summary>
            internal Geometry.Curve2 Transform(Geometry.ConstraintGroup w) => App.Geometry.GeometryExtensions2.Translate(w.Parent, Mode);
        }

        private sealed class PlanarFaceContext
        {
            public Geometry.BoundingBox Origin;

            /// <summary>
            /// Keeps composites whose bounds differ from Origin, using a fixed 1e-06 tolerance
            /// rather than a configured ratio.
            /// </summary>
            internal bool IsDistinctPoint(Geometry.CompositeCurve w) => !App.Geometry.GeometryExtensions3.IsAlmostEqual(App.Geometry.GeometryExtensions3.BoundsOfShapeGroup(w), Origin, 1e-06);
        }
    }
}
