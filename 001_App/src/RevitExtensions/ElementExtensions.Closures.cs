/*
 * Small private state holders that give ElementExtensions predicates and selectors over Revit
 * elements, ids, faces, solids, planes and levels. Each class keeps the values a test needs, such
 * as a name, an id, a plane, a tolerance or a document, in public fields, and exposes instance
 * methods shaped as predicates or selectors. A caller sets the fields first and then uses a
 * method. Nothing checks the fields, so they must be filled before the first call. Several holders
 * store a delegate with ??= on first use, so later calls reuse that one instance. Some holders
 * point at another holder (ToleranceHolder, LevelOffsetHolder, the plane tolerance holders,
 * InstanceIdFilter), so several tests share one tolerance object or one cached delegate.
 */
namespace RevitExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Autodesk.Revit.DB;
    using Microsoft.CSharp.RuntimeBinder;
    public static partial class ElementExtensions
    {
        private sealed class LinkIdFilter
        {
            public Autodesk.Revit.DB.RevitLinkInstance LinkInstance;
            public LinkIdFilter() {
            }
            /// <summary>
            /// Returns true for every id except the link instance's own. For example, with the link
            /// at id 512, id 512 gives false and id 300 gives true. Both sides go through
            /// GetIntegerId, so two separate ElementId objects with the same value count as equal.
            /// </summary>
            internal bool ExcludesLinkId(Autodesk.Revit.DB.ElementId ba) => !(ElementExtensions.GetIntegerId(ba) == ElementExtensions.GetIntegerId(((Autodesk.Revit.DB.Element)this.LinkInstance).Id));
        }
        private sealed class NameFilter
        {
            public string ElementName;
            public NameFilter() {
            }
            internal bool MatchesName(Autodesk.Revit.DB.Element ba) => ba.Name == this.ElementName;
            /// <summary>
            /// Both names are upper-cased with the current culture before comparing, so "Level 1"
            /// matches "LEVEL 1". A null Name on either side throws instead of returning false.
            /// </summary>
            internal bool MatchesNameIgnoreCase(Autodesk.Revit.DB.Element ba) => ba.Name.ToUpper() == this.ElementName.ToUpper();
        }
        private sealed class ViewTypeFilter
        {
            public Autodesk.Revit.DB.ViewType ViewKind;
            public ViewTypeFilter() {
            }
            /// <summary>
            /// Keeps views whose ViewType equals ViewKind. IsTemplate is not checked, so a template
            /// of the same kind also passes.
            /// </summary>
            internal bool MatchesViewType(Autodesk.Revit.DB.View ba) => ba.ViewType == this.ViewKind;
        }
        private sealed class TemplateViewQuery
        {
            public Autodesk.Revit.DB.View Template;
            public TemplateViewQuery() {
            }
            /// <summary>
            /// True when the view's assigned template is Template, comparing ElementIds with ==. A
            /// view with no template carries an invalid id and so does not match a real template.
            /// </summary>
            internal bool UsesTemplate(Autodesk.Revit.DB.View ba) => ba.ViewTemplateId == ((Autodesk.Revit.DB.Element)this.Template).Id;
        }
        private sealed class TemplateNameFilter
        {
            public string TemplateName;
            public TemplateNameFilter() {
            }
            /// <summary>
            /// IsTemplate is tested first, so an ordinary view with the same name is rejected and
            /// only view templates are compared by name.
            /// </summary>
            internal bool MatchesTemplateName(Autodesk.Revit.DB.View ba) => ba.IsTemplate && ((Autodesk.Revit.DB.Element)ba).Name == this.TemplateName;
            /// <summary>
            /// Same template-only rule with culture-aware upper-casing of both names; a null
            /// TemplateName throws.
            /// </summary>
            internal bool MatchesTemplateNameIgnoreCase(Autodesk.Revit.DB.View ba) => ba.IsTemplate && ((Autodesk.Revit.DB.Element)ba).Name.ToUpper() == this.TemplateName.ToUpper();
        }
        private sealed class ElementNameMatchFilter
        {
            public string ExpectedName;
            public ElementNameMatchFilter() {
            }
            /// <summary>
            /// Same exact, case-sensitive Name test as NameFilter.MatchesName and
            /// ElementNameEqualityFilter.
            /// </summary>
            internal bool MatchesExpectedName(Autodesk.Revit.DB.Element ba) => ba.Name == this.ExpectedName;
        }
        private sealed class FamilyTypeNameFilter<TType> where TType : Autodesk.Revit.DB.ElementType
        {
            public string FamilyName;
            public string TypeName;
            public FamilyTypeNameFilter() {
            }
            /// <summary>
            /// FamilyName and the type's own Name must both match. For example, a type in family
            /// "Door" named "900x2100" is rejected when TypeName is "800x2100".
            /// </summary>
            internal bool MatchesFamilyAndTypeName(TType ba) => ((Autodesk.Revit.DB.ElementType)ba).FamilyName == this.FamilyName && ((Autodesk.Revit.DB.Element)ba).Name == this.TypeName;
            /// <summary>
            /// Ignores FamilyName and tests only Name, and accepts any Element rather than TType.
            /// </summary>
            internal bool MatchesTypeName(Autodesk.Revit.DB.Element ba) => ba.Name == this.TypeName;
        }
        private sealed class FamilyLookupContext
        {
            public Model.Ports.TextValueList NameSource;
            public FamilyLookupContext() {
            }
            /// <summary>
            /// Reads NameSource.Name on every call, so changing NameSource between calls changes
            /// what matches. A null NameSource throws.
            /// </summary>
            internal bool MatchesSourceName(Autodesk.Revit.DB.Element ba) => ba.Name == this.NameSource.Name;
        }
        private sealed class MirrorOffsetContext
        {
            public global::Geometry.Pose Projection;
            public MirrorOffsetContext() {
            }
            /// <summary>
            /// Maps a Curve2 through GeometryExtensions2.TransformPoint with the stored Projection,
            /// the same single-pose mapping that MirroredOffsetContext applies.
            /// </summary>
            internal global::Geometry.Curve2 MapByProjection(global::Geometry.Curve2 ba) => App.Geometry.GeometryExtensions2.TransformPoint(ba, this.Projection);
        }
        private sealed class MirroredOffsetContext
        {
            public global::Geometry.Pose Projection;
            public MirroredOffsetContext() {
            }
            internal global::Geometry.Curve2 ApplyProjection(global::Geometry.Curve2 ba) => App.Geometry.GeometryExtensions2.TransformPoint(ba, this.Projection);
        }
        private sealed class DocumentElementLookup<TElement> where TElement : Autodesk.Revit.DB.Element
        {
            public Autodesk.Revit.DB.Document Document;
            public DocumentElementLookup() {
            }
            /// <summary>
            /// Converts the raw long to an ElementId with ElementConverters.ToElementId and looks
            /// it up in Document. Revit's GetElement returns null for an id with no element, so a
            /// projection over ids can yield nulls.
            /// </summary>
            internal Autodesk.Revit.DB.Element GetElementById(long ba) => Document.GetElement(ElementConverters.ToElementId(ba));
        }
        private sealed class CurtainGridFilter
        {
            public Autodesk.Revit.DB.FamilyInstance HostInstance;
            public System.Func<Autodesk.Revit.DB.ElementId, bool> PanelIdPredicate;
            public CurtainGridFilter() {
            }
            /// <summary>
            /// True when any panel id of the grid equals the host instance's id, meaning the
            /// instance is one of that grid's panels. The id predicate is built on the first call,
            /// stored in PanelIdPredicate and reused for every later grid.
            /// </summary>
            internal bool HasHostPanel(Autodesk.Revit.DB.CurtainGrid ba) => System.Linq.Enumerable.Any<Autodesk.Revit.DB.ElementId>((System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)ba.GetPanelIds(), this.PanelIdPredicate ??= new System.Func<Autodesk.Revit.DB.ElementId, bool>(this.IsHostPanelId));
            internal bool IsHostPanelId(Autodesk.Revit.DB.ElementId ba) => ba == ((Autodesk.Revit.DB.Element)this.HostInstance).Id;
        }
        private sealed class CategoryFilter
        {
            public Autodesk.Revit.DB.Element Element;
            public CategoryFilter() {
            }
            /// <summary>
            /// Compares the element's category id as an integer with the enum's integer value,
            /// because built-in category ids carry the enum value. The element must have a
            /// category; a null Category throws when its Id is read.
            /// </summary>
            internal bool IsInCategory(Autodesk.Revit.DB.BuiltInCategory ba) => ElementExtensions.GetIntegerId(this.Element.Category.Id) == (int)ba;
        }
        private sealed class PointContainmentState
        {
            public Autodesk.Revit.DB.XYZ Point;
            public double Tolerance;
            public PointContainmentState() {
            }
            /// <summary>
            /// Passes the stored Point and Tolerance unchanged to ContainsPoint for each solid
            /// tested.
            /// </summary>
            internal bool HasPointWithin(Autodesk.Revit.DB.Solid ba) => ElementExtensions.ContainsPoint(ba, this.Point, this.Tolerance);
        }
        private sealed class SolidHolder
        {
            public Autodesk.Revit.DB.Transform Transform;
            public SolidHolder() {
            }
            /// <summary>
            /// Builds a new solid mapped by the inverse of Transform, undoing it. For example, if
            /// Transform translates by (10,0,0), the result is shifted by (-10,0,0). The input
            /// solid is not changed, and Inverse is recomputed on every call.
            /// </summary>
            internal Autodesk.Revit.DB.Solid ApplyInverseTransform(Autodesk.Revit.DB.Solid ba) => Autodesk.Revit.DB.SolidUtils.CreateTransformed(ba, this.Transform.Inverse);
        }
        private sealed class TypeArrayFilter
        {
            public System.Type TargetType;
            public TypeArrayFilter() {
            }
            /// <summary>
            /// Uses Type equality through Contains, so an array holding only a subclass of
            /// TargetType gives false.
            /// </summary>
            internal bool ContainsTargetType(System.Type[] ba) => System.Linq.Enumerable.Contains<System.Type>((System.Collections.Generic.IEnumerable<System.Type>)ba, this.TargetType);
        }
        private sealed class FamilyNameMatcher
        {
            public Autodesk.Revit.DB.Family Family;
            public FamilyNameMatcher() {
            }
            /// <summary>
            /// Picks element types of the family by comparing their FamilyName with the Family's
            /// Name; only names are compared, not ids.
            /// </summary>
            internal bool MatchesFamilyName(Autodesk.Revit.DB.ElementType ba) => ba.FamilyName == ((Autodesk.Revit.DB.Element)this.Family).Name;
        }
        private sealed class ElementTypeIdFilter
        {
            public Autodesk.Revit.DB.ElementType ElementType;
            public ElementTypeIdFilter() {
            }
            /// <summary>
            /// Selects elements of ElementType: an element's GetTypeId must equal that type's Id.
            /// </summary>
            internal bool HasSameTypeId(Autodesk.Revit.DB.Element ba) => ba.GetTypeId() == ((Autodesk.Revit.DB.Element)this.ElementType).Id;
        }
        private sealed class ViewTemplateMatcher
        {
            public Autodesk.Revit.DB.View View;
            public ViewTemplateMatcher() {
            }
            /// <summary>
            /// View serves as the template here: a view passes when its ViewTemplateId equals
            /// View.Id, the same rule as TemplateViewQuery.UsesTemplate.
            /// </summary>
            internal bool UsesSameTemplate(Autodesk.Revit.DB.View ba) => ba.ViewTemplateId == ((Autodesk.Revit.DB.Element)this.View).Id;
        }
        private sealed class LevelSearchState
        {
            public global::Options.ConfigRoot ElevationTolerances;
            public double MinElevation;
            public LevelSearchState() {
            }
            /// <summary>
            /// Keeps levels at or above MinElevation, adding ElevationTolerances.Ratio to the
            /// level's ProjectElevation as slack. With Ratio 0.5 and MinElevation 10, a level at
            /// 9.5 passes (10 ≥ 10) and one at 9.4 fails (9.9 &lt; 10).
            /// </summary>
            internal bool IsAboveMinElevation(Autodesk.Revit.DB.Level ba) => ba.ProjectElevation + this.ElevationTolerances.Ratio >= this.MinElevation;
        }
        private sealed class DescendingLevelSearchState
        {
            public global::Options.ConfigRoot ElevationTolerances;
            public double MaxElevation;
            public DescendingLevelSearchState() {
            }
            /// <summary>
            /// Mirror of the ascending check, with the slack subtracted. With Ratio 0.5 and
            /// MaxElevation 10, a level at 10.5 passes (10 ≤ 10) and one at 10.6 fails.
            /// </summary>
            internal bool IsBelowMaxElevation(Autodesk.Revit.DB.Level ba) => ba.ProjectElevation - this.ElevationTolerances.Ratio <= this.MaxElevation;
        }
        private sealed class HalfSpaceCutter
        {
            public Autodesk.Revit.DB.Plane CutPlane;
            public HalfSpaceCutter() {
            }
            /// <summary>
            /// Returns a new solid holding only the part of the input on the positive side of
            /// CutPlane, the side its normal points to. The input solid is left as it was.
            /// </summary>
            internal Autodesk.Revit.DB.Solid CutWithPlane(Autodesk.Revit.DB.Solid ba) => Autodesk.Revit.DB.BooleanOperationsUtils.CutWithHalfSpace(ba, this.CutPlane);
        }
        /// <summary>
        /// A separate object, so that every holder given the same instance reads one shared
        /// tolerance value.
        /// </summary>
        private sealed class ToleranceHolder
        {
            public double Tolerance;
            public ToleranceHolder() {
            }
        }
        private sealed class ParallelLineFilter
        {
            public Autodesk.Revit.DB.Line Line;
            public ElementExtensions.ToleranceHolder Tolerance;
            public ParallelLineFilter() {
            }
            /// <summary>
            /// A direction counts as parallel when 1 − |dot| stays within Tolerance, so opposite
            /// directions pass too. With unit vectors, a dot product of −1 gives 0 and passes; a
            /// 10° tilt gives about 0.015 and passes only if Tolerance is at least that. The test
            /// assumes the tested vector has unit length, as Line.Direction does.
            /// </summary>
            internal bool IsParallelToLine(Autodesk.Revit.DB.XYZ ba) => 1.0 - System.Math.Abs(ba.DotProduct(this.Line.Direction)) <= this.Tolerance.Tolerance;
        }
        private sealed class ElementNameEqualityFilter
        {
            public string Name;
            public ElementNameEqualityFilter() {
            }
            internal bool MatchesElementName(Autodesk.Revit.DB.Element ba) => ba.Name == this.Name;
        }
        private sealed class HostInsertFilter
        {
            public Autodesk.Revit.DB.FamilyInstance FamilyInstance;
            public long ElementIdValue;
            public System.Func<Autodesk.Revit.DB.ElementId, bool> IdPredicate;
            public HostInsertFilter() {
            }
            /// <summary>
            /// Asks the host for its inserts with all four FindInserts flags set (rectangular
            /// openings, shadows, embedded walls, shared embedded inserts). Returns true when any
            /// insert id matches. The id predicate is created once and kept in IdPredicate.
            /// </summary>
            internal bool HasMatchingInsert(Autodesk.Revit.DB.HostObject ba) => System.Linq.Enumerable.Any<Autodesk.Revit.DB.ElementId>((System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)ba.FindInserts(true, true, true, true), this.IdPredicate ??= new System.Func<Autodesk.Revit.DB.ElementId, bool>(this.MatchesInsertOrHostId));
            /// <summary>
            /// An insert id matches when its integer value equals the family instance's id or the
            /// separately supplied ElementIdValue, so one host query finds either of two elements.
            /// </summary>
            internal bool MatchesInsertOrHostId(Autodesk.Revit.DB.ElementId ba) => ElementExtensions.GetIntegerId(ba) == ElementExtensions.GetIntegerId(((Autodesk.Revit.DB.Element)this.FamilyInstance).Id) || ElementExtensions.GetIntegerId(ba) == this.ElementIdValue;
        }
        private sealed class NotInstanceFilter
        {
            public Autodesk.Revit.DB.FamilyInstance Instance;
            public NotInstanceFilter() {
            }
            /// <summary>
            /// Inverse of InstanceIdFilter.IsInstanceId: true for every id except the instance's
            /// own, compared as integers.
            /// </summary>
            internal bool IsNotInstanceId(Autodesk.Revit.DB.ElementId ba) => !(ElementExtensions.GetIntegerId(ba) == ElementExtensions.GetIntegerId(((Autodesk.Revit.DB.Element)this.Instance).Id));
        }
        private sealed class InstanceIdFilter
        {
            public Autodesk.Revit.DB.FamilyInstance Instance;
            public System.Func<Autodesk.Revit.DB.ElementId, bool> IdPredicate;
            public InstanceIdFilter() {
            }
            internal bool IsInstanceId(Autodesk.Revit.DB.ElementId ba) => ElementExtensions.GetIntegerId(ba) == ElementExtensions.GetIntegerId(((Autodesk.Revit.DB.Element)this.Instance).Id);
        }
        private sealed class GeneratingInstanceFilter
        {
            public Autodesk.Revit.DB.HostObject Host;
            public ElementExtensions.InstanceIdFilter InstanceIdFilter;
            public GeneratingInstanceFilter() {
            }
            /// <summary>
            /// True when the face was generated by the instance, meaning any id from the host's
            /// GetGeneratingElementIds for that face equals the instance's id. The delegate is
            /// cached on the shared InstanceIdFilter rather than on this class, so every holder
            /// pointing at that filter reuses one delegate.
            /// </summary>
            internal bool GeneratedByInstance(Autodesk.Revit.DB.Face ba) => System.Linq.Enumerable.Any<Autodesk.Revit.DB.ElementId>((System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)((Autodesk.Revit.DB.Element)this.Host).GetGeneratingElementIds((Autodesk.Revit.DB.GeometryObject)ba), this.InstanceIdFilter.IdPredicate ??= new System.Func<Autodesk.Revit.DB.ElementId, bool>(this.InstanceIdFilter.IsInstanceId));
        }
        private sealed class LevelOffsetHolder
        {
            public global::Options.ConfigRoot ElevationTolerances;
            public LevelOffsetHolder()
            {
            }
        }
        private sealed class CutPlaneSolidCutter
        {
            public System.Collections.Generic.List<Autodesk.Revit.DB.Plane> Planes;
            /// <summary>
            /// Linked so that PlanarFaceMatcher can reach the shared tolerances through this
            /// cutter.
            /// </summary>
            public ElementExtensions.LevelOffsetHolder LevelOffsetHolder;
            public CutPlaneSolidCutter()
            {
            }
            /// <summary>
            /// Uses only Planes[0]; an empty list throws ArgumentOutOfRangeException. Returns a new
            /// solid holding the part on that plane's positive side and leaves the input solid
            /// intact.
            /// </summary>
            internal Autodesk.Revit.DB.Solid CutWithFirstPlane(Autodesk.Revit.DB.Solid ba) => Autodesk.Revit.DB.BooleanOperationsUtils.CutWithHalfSpace(ba, this.Planes[0]);
        }
        private sealed class PlanarFaceMatcher
        {
            public Autodesk.Revit.DB.PlanarFace Face;
            public ElementExtensions.CutPlaneSolidCutter CutPlaneSolidCutter;
            public PlanarFaceMatcher() {
            }
            /// <summary>
            /// A plane matches when its normal faces the same way as the face's and the face lies
            /// on it. First |1 − n_face·n_plane| must be within Ratio; then the face origin's
            /// offset along the plane normal must be within Scale. Opposite normals give |1 − (−1)|
            /// = 2 and fail for any Ratio below 2. With Scale 0.01, a parallel face 0.005 away
            /// matches and one 0.02 away does not.
            /// </summary>
            internal bool MatchesFacePlane(Autodesk.Revit.DB.Plane ba) => Math.Abs(1.0 - this.Face.FaceNormal.DotProduct(ba.Normal)) <= this.CutPlaneSolidCutter.LevelOffsetHolder.ElevationTolerances.Ratio && Math.Abs((this.Face.Origin - ba.Origin).DotProduct(ba.Normal)) <= this.CutPlaneSolidCutter.LevelOffsetHolder.ElevationTolerances.Scale;
        }
        private sealed class ConnectorDistanceCalculator
        {
            public Autodesk.Revit.DB.XYZ Point;
            public ConnectorDistanceCalculator() {
            }
            /// <summary>
            /// Straight-line distance from each connector's Origin to Point, usable as a sort key
            /// to find the nearest connector.
            /// </summary>
            internal double DistanceFromPoint(Autodesk.Revit.DB.Connector ba) => ba.Origin.DistanceTo(this.Point);
        }
        private sealed class FloorPlaneClosure
        {
            public global::Options.ConfigRoot ElevationTolerances;
            public FloorPlaneClosure() {
            }
        }
        private sealed class FloorFaceClosure
        {
            public Autodesk.Revit.DB.Plane Plane;
            public ElementExtensions.FloorPlaneClosure PlaneOffsetHolder;
            public FloorFaceClosure() {
            }
            /// <summary>
            /// Keeps planes that IsGeometricallyEqual, using the shared ElevationTolerances and the
            /// flag true, does not treat as equal to Plane. This drops the reference plane and its
            /// near-duplicates.
            /// </summary>
            internal bool IsNotExcludedPlane(Autodesk.Revit.DB.Plane ba) => !ElementExtensions.IsGeometricallyEqual(ba, this.Plane, this.PlaneOffsetHolder.ElevationTolerances, true);
        }
        private sealed class RoofPlaneClosure
        {
            public global::Options.ConfigRoot ElevationTolerances;
            public RoofPlaneClosure()
            {
            }
        }
        private sealed class RoofFaceClosure
        {
            public Autodesk.Revit.DB.Plane Plane;
            public ElementExtensions.RoofPlaneClosure SecondaryOffsetHolder;
            public RoofFaceClosure() {
            }
            /// <summary>
            /// Same exclusion test as FloorFaceClosure, reading tolerances through its own
            /// RoofPlaneClosure holder.
            /// </summary>
            internal bool IsNotExcludedSecondPlane(Autodesk.Revit.DB.Plane ba) => !ElementExtensions.IsGeometricallyEqual(ba, this.Plane, this.SecondaryOffsetHolder.ElevationTolerances, true);
        }
        private sealed class CeilingPlaneClosure
        {
            public global::Options.ConfigRoot ElevationTolerances;
            public CeilingPlaneClosure()
            {
            }
        }
        private sealed class CeilingFaceClosure
        {
            public Autodesk.Revit.DB.Plane Plane;
            public ElementExtensions.CeilingPlaneClosure TertiaryOffsetHolder;
            public CeilingFaceClosure() {
            }
            /// <summary>
            /// Same exclusion test as FloorFaceClosure, reading tolerances through its own
            /// CeilingPlaneClosure holder.
            /// </summary>
            internal bool IsNotExcludedTertiaryPlane(Autodesk.Revit.DB.Plane ba) => !ElementExtensions.IsGeometricallyEqual(ba, this.Plane, this.TertiaryOffsetHolder.ElevationTolerances, true);
        }
        private sealed class AllElementIdsMatcher
        {
            public System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId> ElementIds;
            public AllElementIdsMatcher() {
            }
            /// <summary>
            /// True when ba matches none of ElementIds by integer value. An empty ElementIds gives
            /// true, because All over no items is true. A new IdInequalityFilter is created on
            /// every call, so each tested id costs one full scan of ElementIds.
            /// </summary>
            internal bool AllIdsDiffer(Autodesk.Revit.DB.ElementId ba)
            {
                ElementExtensions.IdInequalityFilter filter = new ElementExtensions.IdInequalityFilter();
                filter.ElementId = ba;
                return System.Linq.Enumerable.All<Autodesk.Revit.DB.ElementId>(this.ElementIds, new System.Func<Autodesk.Revit.DB.ElementId, bool>(filter.IsDifferentId));
            }
        }
        private sealed class IdInequalityFilter
        {
            public Autodesk.Revit.DB.ElementId ElementId;
            public IdInequalityFilter() {
            }
            internal bool IsDifferentId(Autodesk.Revit.DB.ElementId ba) => !(ElementExtensions.GetIntegerId(this.ElementId) == ElementExtensions.GetIntegerId(ba));
        }
        private sealed class CutPlaneContext
        {
            public System.Collections.Generic.List<Autodesk.Revit.DB.Plane> Planes;
            public CutPlaneContext() {
            }
            /// <summary>
            /// Cuts the passed solid in place with Planes[0], keeping the part on the positive
            /// side. Nothing is returned, so callers keep using the same solid object. An empty
            /// Planes list throws.
            /// </summary>
            internal void CutSolidByFirstPlane(Autodesk.Revit.DB.Solid ba) => Autodesk.Revit.DB.BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(ba, this.Planes[0]);
        }
        private sealed class PlaneSolidCutter
        {
            public Autodesk.Revit.DB.Plane Plane;
            public PlaneSolidCutter() {
            }
            /// <summary>
            /// Same in-place half-space cut, using one stored Plane instead of the first entry of a
            /// list.
            /// </summary>
            internal void CutSolidByPlane(Autodesk.Revit.DB.Solid ba) => Autodesk.Revit.DB.BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(ba, this.Plane);
        }
        private sealed class GeneratingIdsMatcher
        {
            public Autodesk.Revit.DB.HostObject HostObject;
            public System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId> ElementIds;
            public System.Func<Autodesk.Revit.DB.ElementId, bool> IdPredicate;
            public GeneratingIdsMatcher() {
            }
            /// <summary>
            /// True when any element that generated the face appears in ElementIds. For each
            /// generating id, MatchesAnyGeneratorId scans ElementIds again, so the cost grows with
            /// the number of generating ids times the size of ElementIds. The outer predicate is
            /// cached in IdPredicate.
            /// </summary>
            internal bool GeneratedFromAnyId(Autodesk.Revit.DB.Face ba) => System.Linq.Enumerable.Any<Autodesk.Revit.DB.ElementId>(
                (System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)((Autodesk.Revit.DB.Element)this.HostObject).GetGeneratingElementIds((Autodesk.Revit.DB.GeometryObject)ba), this.IdPredicate ??= new System.Func<Autodesk.Revit.DB.ElementId, bool>(this.MatchesAnyGeneratorId));
            internal bool MatchesAnyGeneratorId(Autodesk.Revit.DB.ElementId ba)
            {
                ElementExtensions.GeneratorIdFilter filter = new ElementExtensions.GeneratorIdFilter();
                filter.ElementId = ba;
                return System.Linq.Enumerable.Any<Autodesk.Revit.DB.ElementId>(this.ElementIds, new System.Func<Autodesk.Revit.DB.ElementId, bool>(filter.IsSameGeneratorId));
            }
        }
        private sealed class GeneratorIdFilter
        {
            public Autodesk.Revit.DB.ElementId ElementId;
            public GeneratorIdFilter() {
            }
            internal bool IsSameGeneratorId(Autodesk.Revit.DB.ElementId ba) => ElementExtensions.GetIntegerId(this.ElementId) == ElementExtensions.GetIntegerId(ba);
        }
        private sealed class ParameterContext
        {
            public Autodesk.Revit.DB.Parameter Parameter;
            public System.Func<string, bool> NamePredicate;
            public ParameterContext() {
            }
            /// <summary>
            /// True when any of the record's Tags3 strings exactly equals the parameter
            /// definition's name, case-sensitive. The predicate is cached in NamePredicate after
            /// the first call but reads Parameter afresh each time.
            /// </summary>
            internal bool HasParameterName(App.Records.IRecord ba) => System.Linq.Enumerable.Any<string>((System.Collections.Generic.IEnumerable<string>)ba.Tags3, this.NamePredicate ??= new System.Func<string, bool>(this.MatchesParameterName));
            internal bool MatchesParameterName(string ba) => ba == this.Parameter.Definition.Name;
        }
        private sealed class DocumentElementResolver
        {
            public Autodesk.Revit.DB.Document Document;
            public DocumentElementResolver() {
            }
            internal Autodesk.Revit.DB.Element ResolveElement(long ba) => this.Document.GetElement(ElementConverters.ToElementId(ba));
        }
        private sealed class BoundsContext
        {
            public Autodesk.Revit.DB.Options Options;
            public BoundsContext()
            {
            }
            /// <summary>
            /// Returns GetSolids for the element with the stored Options and null as the third
            /// argument. The same Options object is shared by every element.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Solid> GetElementSolids(Autodesk.Revit.DB.Element ba) => ElementExtensions.GetSolids(ba, this.Options, null);
        }
        private sealed class PipeScheduleLookup
        {
            public Autodesk.Revit.DB.ElementId MaterialId;
            public Autodesk.Revit.DB.ElementId ScheduleTypeId;
            public PipeScheduleLookup() {
            }
            /// <summary>
            /// A pipe segment matches only when both its MaterialId and its ScheduleTypeId equal
            /// the stored ids.
            /// </summary>
            internal bool MatchesPipeMaterialAndType(Autodesk.Revit.DB.Plumbing.PipeSegment ba) => ((Autodesk.Revit.DB.Segment)ba).MaterialId == this.MaterialId && ba.ScheduleTypeId == this.ScheduleTypeId;
        }
        private sealed class FaceAreaFilter
        {
            public double MinArea;
            public FaceAreaFilter() {
            }
            /// <summary>
            /// Strict comparison: a face whose Area equals MinArea is rejected. IsLargeFaceArea
            /// applies the identical test.
            /// </summary>
            internal bool IsLargeFace(Autodesk.Revit.DB.Face ba) => ba.Area > this.MinArea;
            internal bool IsLargeFaceArea(Autodesk.Revit.DB.Face ba) => ba.Area > this.MinArea;
        }
        private sealed class SubstringFilter
        {
            public string Text;
            public SubstringFilter() {
            }
            /// <summary>
            /// The stored Text is searched for the candidate, not the reverse. With Text "W-Wide
            /// Flange", "Flange" passes and "W-Wide Flange-Column" fails. An empty candidate always
            /// passes, because string.Contains("") is true.
            /// </summary>
            internal bool ContainsText(string ba) => this.Text.Contains(ba);
        }
        private sealed class AssignableTypePairFilter
        {
            public System.Type FirstType;
            public System.Type SecondType;
            public AssignableTypePairFilter() {
            }
            /// <summary>
            /// Only Item2 of each key is checked against both types; Item1 and the MethodInfo value
            /// are ignored. For example, with FirstType Element, a key whose Item2 is Wall passes
            /// because Wall derives from Element.
            /// </summary>
            internal bool IsAssignableFromEitherType(System.Collections.Generic.KeyValuePair<System.Tuple<System.Type, System.Type>, System.Reflection.MethodInfo> ba) => this.FirstType.IsAssignableFrom(ba.Key.Item2) || this.SecondType.IsAssignableFrom(ba.Key.Item2);
        }
        private sealed class SectionShapeFilter
        {
            public string Text;
            public System.Func<string, bool> TextPredicate;
            public SectionShapeFilter() {
            }
            /// <summary>
            /// True when Text ends with the candidate, using the culture-sensitive default overload
            /// of EndsWith.
            /// </summary>
            internal bool EndsWithSuffix(string ba) => this.Text.EndsWith(ba);
        }
        private sealed class ForgeTypeIdValueMatcher
        {
            public Autodesk.Revit.DB.ForgeTypeId ForgeTypeId;
            public ForgeTypeIdValueMatcher() {
            }
            /// <summary>
            /// Finds entries of a string-to-ForgeTypeId map by value. The key takes no part; values
            /// are compared with ForgeTypeId.Equals.
            /// </summary>
            internal bool MatchesForgeTypeId(System.Collections.Generic.KeyValuePair<string, Autodesk.Revit.DB.ForgeTypeId> ba) => ba.Value.Equals(this.ForgeTypeId);
        }
        private sealed class InterfaceMatchFilter
        {
            public System.Type TargetType;
            public System.Func<System.Type, bool> TypePredicate;
            public InterfaceMatchFilter() {
            }
            /// <summary>
            /// Exact Type equality, so a type derived from TargetType, or an interface inheriting
            /// it, does not match.
            /// </summary>
            internal bool IsTargetType(System.Type ba) => ba == this.TargetType;
        }
        private sealed class DocumentElementIdResolver
        {
            public Autodesk.Revit.DB.Document Document;
            public System.Func<long, Autodesk.Revit.DB.Element> ElementResolver;
            public DocumentElementIdResolver() {
            }
            /// <summary>
            /// Same lookup as DocumentElementLookup.GetElementById: long to ElementId, then
            /// Document.GetElement, which yields null for an unknown id.
            /// </summary>
            internal Autodesk.Revit.DB.Element ResolveElementId(long ba) => this.Document.GetElement(ElementConverters.ToElementId(ba));
        }
        private sealed class ForgeTypeIdFilter
        {
            public Autodesk.Revit.DB.ForgeTypeId ForgeTypeId;
            public ForgeTypeIdFilter() {
            }
            internal bool MatchesForgeType(System.Collections.Generic.KeyValuePair<string, Autodesk.Revit.DB.ForgeTypeId> ba) => ba.Value.Equals(this.ForgeTypeId);
        }
        private sealed class ViewLookupContext
        {
            public Model.Ports.StyleInfo ViewInfo;
            public string Title;
            public ViewLookupContext() {
            }
            /// <summary>
            /// Compares the view's Name with ViewInfo.Name10. MatchesViewTitle compares against the
            /// separately stored Title instead, so a caller can search by either value.
            /// </summary>
            internal bool MatchesViewName(Autodesk.Revit.DB.View ba) => ((Autodesk.Revit.DB.Element)ba).Name == this.ViewInfo.Name10;
            internal bool MatchesViewTitle(Autodesk.Revit.DB.View ba) => ba.Title == this.Title;
        }
        private sealed class ViewFamilyContext
        {
            public Autodesk.Revit.DB.ViewFamily ViewFamily;
            public ViewFamilyContext() {
            }
            /// <summary>
            /// Selects view family types of ViewFamily; for example, FloorPlan keeps only floor
            /// plan types.
            /// </summary>
            internal bool MatchesViewFamily(Autodesk.Revit.DB.ViewFamilyType ba) => this.ViewFamily == ba.ViewFamily;
        }
        private sealed class CropBoxContext
        {
            public Autodesk.Revit.DB.View View;
            public CropBoxContext() {
            }
            /// <summary>
            /// Applies the crop box's Transform, which maps points given in the box's own
            /// coordinates into model coordinates. CropBox is read from the view on every call.
            /// </summary>
            internal Autodesk.Revit.DB.XYZ ToCropBoxSpace(Autodesk.Revit.DB.XYZ ba) => this.View.CropBox.Transform.OfPoint(ba);
        }
        private sealed class TransformContext
        {
            public Autodesk.Revit.DB.Transform Transform;
            public TransformContext() {
            }
            internal Autodesk.Revit.DB.XYZ ApplyTransformPoint(Autodesk.Revit.DB.XYZ ba) => this.Transform.OfPoint(ba);
        }
        private sealed partial class CategoryFilterContext
        {
            public bool Flag;
            public CategoryFilterContext() {
            }
        }

        private sealed class FaceTriangulator
        {
            public Autodesk.Revit.DB.Options Options;
            public FaceTriangulator() {
            }
            /// <summary>
            /// Triangulates the face with a level of detail derived from Options.DetailLevel
            /// through GetDetailLevelScale, then converts the resulting mesh with
            /// ElementConverters.ToMeshData.
            /// </summary>
            internal global::Geometry.PointIndexSet TriangulateFace(Autodesk.Revit.DB.Face ba) => ElementConverters.ToMeshData(ba.Triangulate(ElementExtensions.GetDetailLevelScale(this.Options.DetailLevel)));
        }

        private sealed class ElementIdWithInsertsSelector
        {
            public Shared.Codes.CodeB InsertLookup;
            public System.Func<Autodesk.Revit.DB.HostObject, System.ValueTuple<Autodesk.Revit.DB.ElementId, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>>> InsertSelector;
            public ElementIdWithInsertsSelector() {
            }
            /// <summary>
            /// Pairs the host's own id with the ids that GetInsertIds returns for it using
            /// InsertLookup. The pair has the same shape that DocumentContext.LoadSolids accepts.
            /// </summary>
            internal System.ValueTuple<Autodesk.Revit.DB.ElementId, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>> SelectIdWithGenerated(Autodesk.Revit.DB.HostObject ba) => new System.ValueTuple<Autodesk.Revit.DB.ElementId, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>>(((Autodesk.Revit.DB.Element)ba).Id, (System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)ElementExtensions.GetInsertIds(ba, this.InsertLookup));
        }
        private sealed class ConnectionSearch
        {
            public System.Collections.Generic.List<Autodesk.Revit.DB.ElementId> ExcludedIds;
            public Autodesk.Revit.DB.Element ReferenceElement;
            public ConnectionSearch() {
            }
            /// <summary>
            /// Keeps elements whose integer id is not in ExcludedIds. The list is mapped to longs
            /// again on every call, through a selector cached in DelegateCache, so each check scans
            /// the whole list.
            /// </summary>
            internal bool IsNotExcluded(Autodesk.Revit.DB.Element ba) => !System.Linq.Enumerable.Contains<long>(System.Linq.Enumerable.Select<Autodesk.Revit.DB.ElementId, long>((System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>)this.ExcludedIds, DelegateCache.ElementIdValueSelector ??= new System.Func<Autodesk.Revit.DB.ElementId, long>(DelegateCache.SharedInstance.ElementIdToLong)), ElementExtensions.GetIntegerId(ba.Id));
            /// <summary>
            /// Distance between the element's centre point and the reference element's, both taken
            /// from GetCenterPoint with false. The reference centre is recomputed on every call.
            /// </summary>
            internal double DistanceToReference(Autodesk.Revit.DB.Element ba) => ElementExtensions.GetCenterPoint(ba, false).DistanceTo(ElementExtensions.GetCenterPoint(this.ReferenceElement, false));
        }

        private sealed class ParameterGroupFilter
        {
            public object Value;
            public ParameterGroupFilter() {
            }
            /// <summary>
            /// Compares the enum with the object Value through runtime binding. On first use it
            /// builds two call sites and stores them in ParameterGroupCallSites for reuse: one for
            /// an equality that takes the group at its compile-time type and Value at its runtime
            /// type, and one that converts the result to bool. A Value holding the same
            /// BuiltInParameterGroup gives true. A Value type with no == against the enum makes the
            /// binder throw RuntimeBinderException.
            /// </summary>
            internal bool MatchesParameterGroup(Autodesk.Revit.DB.BuiltInParameterGroup ba)
            {
                if (ParameterGroupCallSites.IsParameterSite == null)
                    ParameterGroupCallSites.IsParameterSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(bool), typeof(ElementExtensions)));
                Func<CallSite, object, bool> func = ParameterGroupCallSites.IsParameterSite.Target;
                CallSite<Func<CallSite, object, bool>> convertSite = ParameterGroupCallSites.IsParameterSite;
                if (ParameterGroupCallSites.ParameterGroupSite == null)
                    ParameterGroupCallSites.ParameterGroupSite = CallSite<Func<CallSite, Autodesk.Revit.DB.BuiltInParameterGroup, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(ElementExtensions), new CSharpArgumentInfo[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                    }));
                return func(convertSite, ParameterGroupCallSites.ParameterGroupSite.Target(ParameterGroupCallSites.ParameterGroupSite, ba, this.Value));
            }
        }

        private sealed class DocumentContext
        {
            public Autodesk.Revit.DB.Document Document;
            public DocumentContext() {
            }
            /// <summary>
            /// Resolves Item1 in Document and returns null when no element has that id; Item2 is
            /// never read. Otherwise it collects every solid from GetSolids, taken with a fresh
            /// default Options, into a new list after passing each through
            /// DelegateCache.CloneSolidCopy, whose delegate is cached on first use.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.Revit.DB.Solid> LoadSolids(System.ValueTuple<Autodesk.Revit.DB.ElementId, System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.ElementId>> ba)
            {
                Autodesk.Revit.DB.Element element = this.Document.GetElement(ba.Item1);
                System.Collections.Generic.List<Autodesk.Revit.DB.Solid> solids;
                if (element == null)
                {
                    solids = null;
                }
                else
                {
                    solids = System.Linq.Enumerable.ToList<Autodesk.Revit.DB.Solid>(System.Linq.Enumerable.Select<Autodesk.Revit.DB.Solid, Autodesk.Revit.DB.Solid>(
                        ElementExtensions.GetSolids(element, new Autodesk.Revit.DB.Options(), null), DelegateCache.SolidTransformSelector ??= new System.Func<Autodesk.Revit.DB.Solid, Autodesk.Revit.DB.Solid>(DelegateCache.SharedInstance.CloneSolidCopy)));
                }
                return solids;
            }
        }


        private sealed class WorksetNameFilter
        {
            public string WorksetName;
            public WorksetNameFilter() {
            }
            /// <summary>
            /// Exact, case-sensitive match on the workset's name, read through its WorksetPreview
            /// base.
            /// </summary>
            internal bool IsNamedWorkset(Autodesk.Revit.DB.Workset ba) => ((Autodesk.Revit.DB.WorksetPreview)ba).Name == this.WorksetName;
        }

        private sealed class WorksetIdNameFilter
        {
            public string WorksetName;
            public WorksetIdNameFilter()
            {
            }
            /// <summary>
            /// Same name test as WorksetNameFilter.IsNamedWorkset.
            /// </summary>
            internal bool IsNamedWorksetPreview(Autodesk.Revit.DB.Workset ba) => ((Autodesk.Revit.DB.WorksetPreview)ba).Name == this.WorksetName;
        }
    }
}
