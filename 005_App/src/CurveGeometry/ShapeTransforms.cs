/*
 * Projects shapes onto a plane, given as a Line2 with Origin and Normal. Project drops each point
 * straight onto the plane, ProjectAlong slides it along a given direction, and MapByLine moves a
 * shape from one coordinate frame to another. Points and vectors use dot-product formulas. Circles
 * and arcs lying parallel to the plane are only moved; otherwise they become ellipses or conics.
 * Ellipses go through an affine matrix from ArcFactory. Compound shapes rebuild by projecting each
 * child, and children of a general type reach the right overload through the ProjectAny dynamic
 * dispatchers.
 */
namespace CurveGeometry{using Geometry.Frames;using AssemblyHooks;using App.Strings;using Geometry;using System;using System.Linq;using System.Collections.Generic;
public static partial class ShapeTransforms{
/// <summary>
/// The affine built from source to target goes through TransformAny, and the result is cast back to
/// T, so TransformAny must return an instance of T.
/// </summary>
public static T MapByLine<T>(this T shape,CoordinateFrame source,CoordinateFrame target)where T:LevelSource{var affine=ArcFactory.FrameToFrame(source,target);return(T)TransformAny(shape,affine);}
/// <summary>
/// The normal is normalised so the dot gives a true signed distance. Example: origin (0,0,0),
/// normal (0,0,2) becomes (0,0,1); point (1,2,5) has distance 5 and lands on (1,2,0).
/// </summary>
public static Point2 Project(this Point2 point,Line2 plane){var normal=Normalize(plane.Normal);return point-GeometryExtensions.Dot(normal,point-plane.Origin)*normal;}
public static Point2 Project(this Point2 point,LineSegment segment){return GeometryExtensions.ClosestPoint(segment,point,true);}
/// <summary>
/// A vector has no position, so only the component along the unit normal is removed and the plane
/// origin is ignored. Example: (1,2,5) against normal (0,0,1) gives (1,2,0).
/// </summary>
public static Vector3 Project(this Vector3 vector,Line2 plane){var normal=Normalize(plane.Normal);return vector-GeometryExtensions.Dot(vector,normal)*normal;}
/// <summary>
/// Returns the component of vector along axis. Example: vector (3,4,0) with axis (2,0,0) normalises
/// to (1,0,0), length 3, result (3,0,0).
/// </summary>
public static Vector3 Project(this Vector3 vector,Vector3 axis){axis=Normalize(axis);var length=GeometryExtensions.Dot(vector,axis);var result=axis*length;return result;}
/// <summary>
/// Returns null when the two normals are perpendicular within 1e-6. Otherwise the result takes the
/// plane's normal, reversed when the dot is negative so it faces the same side as the line's
/// normal.
/// </summary>
public static Line2 Project(this Line2 line,Line2 plane){var dot=GeometryExtensions.Dot(line.Normal,plane.Normal);if(Math.Abs(dot)<=1e-6)return null;var normal=dot>0?plane.Normal:Reverse(plane.Normal);return new Line2{Origin=Project(line.Origin,plane),Normal=normal};}
/// <summary>
/// ParallelSign is nonzero when the arc's Z axis lies along the plane normal in either sense. The
/// arc then lies parallel to the plane, so only its origin moves and its axes, radius and angles
/// are kept. Any other arc is handed on as a conic.
/// </summary>
public static Curve2 Project(this Arc arc,Line2 plane){if(GeometryExtensions.ParallelSign(arc.Frame.ZAxis,plane.Normal,1e-6)!=0){return new Arc{Frame=new CoordinateFrame(Project(arc.Frame.Origin,plane),arc.Frame.XAxis,arc.Frame.YAxis,arc.Frame.ZAxis),Radius=arc.Radius,StartAngle=arc.StartAngle,EndAngle=arc.EndAngle};}else return Project(CurveConverter.ToConic(arc),plane);}
/// <summary>
/// For a tilted circle, the cross of the two normals lies in both planes, so that diameter keeps
/// its full radius as the major axis. The perpendicular diameter shrinks by the dot of the normals.
/// Example: radius 2, unit normals at 60 degrees give a dot of 0.5 and a minor radius of 1.
/// </summary>
public static Curve2 Project(this Circle3D circle,Line2 plane){if(GeometryExtensions.ParallelSign(circle.Normal,plane.Normal,1e-6)!=0)return new Circle3D{Center=Project(circle.Center,plane),Normal=circle.Normal,Radius=circle.Radius};else{var majorAxis=GeometryExtensions.Cross(plane.Normal,circle.Normal);var minorAxis=GeometryExtensions.Cross(majorAxis,plane.Normal);var minorRadius=circle.Radius*GeometryExtensions.Dot(circle.Normal,plane.Normal);return new Ellipse3D{Center=Project(circle.Center,plane),MajorAxis=majorAxis,MinorAxis=minorAxis,MajorRadius=circle.Radius,MinorRadius=minorRadius};}}
/// <summary>
/// Orthogonal projection is expressed as projection along the plane's own normal, so the same
/// affine path serves ellipses here and in ProjectAlong.
/// </summary>
public static Curve2 Project(this Ellipse3D ellipse,Line2 plane){var affine=ArcFactory.ProjectionAlong(plane,plane.Normal);return Transform(ellipse,affine);}
public static LineSegment Project(this LineSegment segment,Line2 plane){return new LineSegment{Start=Project(segment.Start,plane),End=Project(segment.End,plane)};}
/// <summary>
/// IsClosed and Tag are carried over so the projected contour keeps its closure and identity.
/// </summary>
public static Contour Project(this Contour contour,Line2 plane){return new Contour{Points=Enumerable.ToList(Enumerable.Select(contour.Points,point=>Project(point,plane))),IsClosed=contour.IsClosed,Tag=contour.Tag};}
/// <summary>
/// Each curve goes through ProjectAny, so mixed curve types in one path each reach their own
/// overload at run time.
/// </summary>
public static CompositePath Project(this CompositePath path,Line2 plane){return new CompositePath{Curves=Enumerable.ToList(Enumerable.Select(path.Curves,curve=>ProjectAny(curve,plane)))};}
public static Barrier Project(this Barrier barrier,Line2 plane){return new Barrier{Points=Enumerable.ToList(Enumerable.Select(barrier.Points,point=>Project(point,plane)))};}
/// <summary>
/// Data is assigned as is; only the shape and the anchor are projected.
/// </summary>
public static Group3 Project(this Group3 group,Line2 plane){return new Group3{Shape=ProjectAny(group.Shape,plane),Anchor=Project(group.Anchor,plane),Data=group.Data};}
public static Ring Project(this Ring ring,Line2 plane){return new Ring{Curves=Enumerable.ToList(Enumerable.Select(ring.Curves,curve=>ProjectAny(curve,plane)))};}
/// <summary>
/// Only the control points and the edges move. Degrees, knots and weights are passed to the new
/// surface unchanged.
/// </summary>
public static NurbsSurface Project(this NurbsSurface surface,Line2 plane){var outerEdges=Enumerable.ToList(Enumerable.Select(surface.OuterEdges,edge=>Project(edge,plane)));var innerEdges=Enumerable.ToList(Enumerable.Select(surface.InnerEdges,edge=>Project(edge,plane)));return new NurbsSurface(Enumerable.Select(surface.ControlPoints,point=>Project(point,plane)),surface.DegreeU,surface.DegreeV,surface.KnotsU,surface.KnotsV,surface.Weights,outerEdges,innerEdges);}
public static Constraint Project(this Constraint constraint,Line2 plane){return new Constraint(ProjectAny(constraint.Host,plane),Enumerable.ToList(Enumerable.Select(constraint.Curves,curve=>ProjectAny(curve,plane))));}
public static PanelSpecList Project(this PanelSpecList list,Line2 plane){return new PanelSpecList{Items=Enumerable.ToList(Enumerable.Select(list.Items,item=>ProjectAny(item,plane)))};}
/// <summary>
/// Layers are copied into a new list so the projected label does not share the list object with the
/// source.
/// </summary>
public static Label2 Project(this Label2 label,Line2 plane){return new Label2{Points=Enumerable.ToList(Enumerable.Select(label.Points,point=>Project(point,plane))),Layers=Enumerable.ToList(label.Layers)};}
/// <summary>
/// When the normal lies along a coordinate axis, projecting Min and Max is enough to bound the
/// result. For any other normal the code logs a warning and projects all corners from
/// GeometryExtensions.Corners, because other corners can land outside the span of the two. Example:
/// normal (0,0,1) and box (0,0,0)-(1,1,1) give (0,0,0) and (1,1,0).
/// </summary>
public static BoundingVolume Project(this BoundingVolume box,Line2 plane){List<Point2>corners=new List<Point2>{box.Min,box.Max};if(GeometryExtensions.ParallelSign(plane.Normal,Vector3.UnitX,1e-6)==0&&GeometryExtensions.ParallelSign(plane.Normal,Vector3.UnitY,1e-6)==0&&GeometryExtensions.ParallelSign(plane.Normal,Vector3.UnitZ,1e-6)==0){Logger.Warn(StringTable.CachedString848());corners=GeometryExtensions.Corners(box);}return GeometryExtensions.BoundsOf(Enumerable.ToList(Enumerable.Select(corners,point=>Project(point,plane))));}
public static Dimension2 Project(this Dimension2 dimension,Line2 plane){return new Dimension2{Items=Enumerable.ToList(Enumerable.Select(dimension.Items,item=>ProjectAny(item,plane)))};}
/// <summary>
/// The dynamic cast defers overload choice to run time, so the object's actual type picks the
/// Project overload.
/// </summary>
public static LevelSource ProjectAny(this LevelSource shape,Line2 plane){return Project((dynamic)shape,plane);}
public static Curve2 ProjectAny(this Curve2 curve,Line2 plane){return Project((dynamic)curve,plane);}
public static Group2 ProjectAny(this Group2 group,Line2 plane){return Project((dynamic)group,plane);}
/// <summary>
/// Dynamic dispatch reaches this overload when no more specific Project matches the runtime type;
/// it logs the type name and returns null, so callers must expect null.
/// </summary>
private static LevelSource Project(this LevelSource shape,Line2 plane){Logger.Warn(StringTable.CachedString849()+shape.GetType().Name);return null;}
/// <summary>
/// Returns null when direction is parallel to the plane within 1e-6. Otherwise this is the
/// ray-plane formula t = n·(origin−point)/(n·direction). Example: plane z=0 with normal (0,0,1),
/// point (1,1,4), direction (0,1,−2): t = −4/−2 = 2, result (1,3,0).
/// </summary>
public static Point2 ProjectAlong(this Point2 point,Line2 plane,Vector3 direction){if(Math.Abs(GeometryExtensions.Dot(direction,plane.Normal))<=1e-6)return null;var distance=plane.Normal*(plane.Origin-point)/(plane.Normal*direction);return point+distance*direction;}
/// <summary>
/// The direction is turned into a segment starting at point, and the result is its intersection
/// with segment under the given tolerance.
/// </summary>
public static Point2 ProjectAlong(this Point2 point,LineSegment segment,Vector3 direction,double tolerance=1e-6){var ray=new LineSegment{Start=point,End=point+direction};return GeometryExtensions.Intersect(segment,ray,true,tolerance,1e-6);}
public static Line2 ProjectAlong(this Line2 line,Line2 plane,Vector3 direction){var dot=GeometryExtensions.Dot(line.Normal,plane.Normal);if(Math.Abs(dot)<=1e-6)return null;var normal=dot>0?plane.Normal:Reverse(plane.Normal);return new Line2{Origin=ProjectAlong(line.Origin,plane,direction),Normal=normal};}
/// <summary>
/// The arc always becomes a conic first; unlike Project there is no shortcut for arcs parallel to
/// the plane.
/// </summary>
public static Curve2 ProjectAlong(this Arc arc,Line2 plane,Vector3 direction){return ProjectAlong(CurveConverter.ToConic(arc),plane,direction);}
/// <summary>
/// A parallel circle only moves its center along direction. Otherwise the oblique affine projection
/// turns it into the transformed curve.
/// </summary>
public static Curve2 ProjectAlong(this Circle3D circle,Line2 plane,Vector3 direction){if(GeometryExtensions.ParallelSign(circle.Normal,plane.Normal,1e-6)!=0)return new Circle3D{Center=ProjectAlong(circle.Center,plane,direction),Normal=circle.Normal,Radius=circle.Radius};else{var affine=ArcFactory.ProjectionAlong(plane,direction);return Transform(circle,affine);}}
public static Curve2 ProjectAlong(this Ellipse3D ellipse,Line2 plane,Vector3 direction){var affine=ArcFactory.ProjectionAlong(plane,direction);return Transform(ellipse,affine);}
public static LineSegment ProjectAlong(this LineSegment segment,Line2 plane,Vector3 direction){return new LineSegment{Start=ProjectAlong(segment.Start,plane,direction),End=ProjectAlong(segment.End,plane,direction)};}
public static Contour ProjectAlong(this Contour contour,Line2 plane,Vector3 direction){return new Contour{Points=Enumerable.ToList(Enumerable.Select(contour.Points,point=>ProjectAlong(point,plane,direction))),Tag=contour.Tag,IsClosed=contour.IsClosed};}
public static CompositePath ProjectAlong(this CompositePath path,Line2 plane,Vector3 direction){return new CompositePath{Curves=Enumerable.ToList(Enumerable.Select(path.Curves,curve=>ProjectAlongAny(curve,plane,direction)))};}
public static Barrier ProjectAlong(this Barrier barrier,Line2 plane,Vector3 direction){return new Barrier{Points=Enumerable.ToList(Enumerable.Select(barrier.Points,point=>ProjectAlong(point,plane,direction)))};}
/// <summary>
/// The anchor is projected orthogonally with Project, while the shape follows direction.
/// </summary>
public static Group3 ProjectAlong(this Group3 group,Line2 plane,Vector3 direction){return new Group3{Shape=ProjectAlongAny(group.Shape,plane,direction),Anchor=Project(group.Anchor,plane),Data=group.Data};}
public static Ring ProjectAlong(this Ring ring,Line2 plane,Vector3 direction){return new Ring{Curves=Enumerable.ToList(Enumerable.Select(ring.Curves,curve=>ProjectAlongAny(curve,plane,direction)))};}
/// <summary>
/// The pattern from Project holds: control points and edges move along direction, while degrees,
/// knots and weights are reused.
/// </summary>
public static NurbsSurface ProjectAlong(this NurbsSurface surface,Line2 plane,Vector3 direction){var outerEdges=Enumerable.ToList(Enumerable.Select(surface.OuterEdges,edge=>ProjectAlong(edge,plane,direction)));var innerEdges=Enumerable.ToList(Enumerable.Select(surface.InnerEdges,edge=>ProjectAlong(edge,plane,direction)));return new NurbsSurface(Enumerable.Select(surface.ControlPoints,point=>ProjectAlong(point,plane,direction)),surface.DegreeU,surface.DegreeV,surface.KnotsU,surface.KnotsV,surface.Weights,outerEdges,innerEdges);}
public static Constraint ProjectAlong(this Constraint constraint,Line2 plane,Vector3 direction){return new Constraint(ProjectAlongAny(constraint.Host,plane,direction),Enumerable.ToList(Enumerable.Select(constraint.Curves,curve=>ProjectAlongAny(curve,plane,direction))));}
public static PanelSpecList ProjectAlong(this PanelSpecList list,Line2 plane,Vector3 direction){return new PanelSpecList{Items=Enumerable.ToList(Enumerable.Select(list.Items,item=>ProjectAlongAny(item,plane,direction)))};}
}}
