/*
 * Extension methods that return remapped or transformed copies of geometry objects. Each one first
 * validates its geometric argument and, if the check fails, logs and returns null. It then clones
 * the input with Cloner.DeepClone and rewrites the copy's endpoint fields. The two Transform
 * overloads also carry a scalar through the rotation: they offset the original line by that
 * scalar, rotate the offset, and measure it back against the rotated line.
 */
using Diagnostics;
using Resources;
using Core.Models;
using App.Geometry;
using Layout.Rules;
using Geometry;
using Geometry.Sections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extensions

{ public static class GeometryExtensions { public static ILinkedPair Remap( this ILinkedPair pair, Curve2 axis)
                           { if ( !GeometryExtensions3.IsClosedDynamic( axis, 1e-6 ) ) { Logger.Log( StringTable.InvalidAxisMessage() ); return null; }
                             var copy = Cloner.DeepClone<ILinkedPair>( pair );
                             copy.Primary = GeometryExtensions2.Remap( copy.Primary, GeometryExtensions3.GetValue( axis ) );
                             copy.Secondary = GeometryExtensions2.Remap( copy.Secondary, GeometryExtensions3.EndPoint( axis ) );
                             return copy; }
                             
                           public static RuleSet Remap( this RuleSet rules, Vector3D primary, List<Vector3D> secondary)
                           { if ( !( rules != null && primary != null ) || secondary == null ) return null;
                             if ( secondary.Count < 2 ) { Logger.Log( StringTable.TooFewPointsMessage() ); return null; }
                             var copy = Cloner.DeepClone<RuleSet>( rules );
                             copy.Primary = primary;
                             copy.Secondary = secondary;
                             return copy; }
                             
                           public static SimplePipe Transform( this SimplePipe pipe, Matrix4x4 matrix, double tolerance = 1e-6 )
                           { if ( !GeometryExtensions3.IsRotationMatrix( matrix , tolerance) ) { Logger.Log( StringTable.InvalidTransformMessage() ); return null; }
                             var copy = Cloner.DeepClone<SimplePipe>( pipe );
                             copy.StartNode = GeometryExtensions2.TransformBy( copy.StartNode, matrix);
                             copy.EndNode = GeometryExtensions2.TransformBy( copy.EndNode, matrix);
                             // The offset line is built from the original pipe's nodes, not the
                             // copy's, so the offset is taken in the pre-rotation position.
                             LineSegment line = new LineSegment { First = pipe.StartNode, Second = pipe.EndNode };
                             Vector3 offset = GeometryExtensions3.OffsetCurve( line, pipe.Elevation );
                             Vector3 transformed = GeometryExtensions2.TransformBy( offset, matrix );
                             // Elevation is recomputed as the angle between the rotated offset and
                             // the rotated line, so it follows the pipe into its new orientation.
                             copy.Elevation = ProfileExtensions.AngleBetween( transformed, new LineSegment { First = copy.StartNode, Second = copy.EndNode } );
                             return copy; }
                             
                           public static ComplexPipe Transform( this ComplexPipe pipe, Matrix4x4 matrix, double tolerance = 1e-6 )
                           { if ( !GeometryExtensions3.IsRotationMatrix( matrix , tolerance) ) { Logger.Log( StringTable.InvalidTransformMessage() ); return null; }
                             var copy = Cloner.DeepClone<ComplexPipe>( pipe );
                             copy.InletNode = GeometryExtensions2.TransformBy( copy.InletNode, matrix);
                             copy.OutletNode = GeometryExtensions2.TransformBy( copy.OutletNode, matrix);
                             // Same steps as the SimplePipe overload, with Length in the role of
                             // Elevation: Length sets the offset and is then replaced by the
                             // measured angle.
                             LineSegment line = new LineSegment { First = pipe.InletNode, Second = pipe.OutletNode };
                             Vector3 offset = GeometryExtensions3.OffsetCurve( line, pipe.Length );
                             Vector3 transformed = GeometryExtensions2.TransformBy( offset, matrix );
                             copy.Length = ProfileExtensions.AngleBetween( transformed, new LineSegment { First = copy.InletNode, Second = copy.OutletNode } );
                             return copy; }
}
}
