/*
 * Joins curve chains end to end, combines meshes by re-indexing their faces, slices a mesh
 * carrying per-vertex values into segments per level and fills them as triangle fans, and offsets
 * a planar polyline by a set of distances. SweepProfile drives SliceFaces, which calls
 * InterpolatePoints on each face edge. ApplyDashPattern builds vertex and edge records for both
 * sides of the polyline and hands them to TraceStrands, with the distances turned into increments.
 * TraceStrands moves the records step by step and takes a snapshot as each distance is reached.
 * ComputeMinimumStep limits a step to the earliest vertex-to-edge contact, and the clone helpers
 * give each side and each snapshot its own records.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Core;
using Diagnostics2;
using Factories;
using Geometry.Model;
using Indexing;
using Contouring.Text;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Returns paths in which chains whose endpoints lie within tolerance of each other are
        /// joined. A Path2 in the input is used as is, so its curve list can receive the curves of
        /// other paths; any other curve becomes a new path built from its segments. Null input
        /// gives null.
        /// </summary>
        public static List<Path2> MergeChains ( this List<Curve3> curves, double tolerance = 0.000001 ) // merge paths
        {
            if ( curves == null )
                return null;

            List<Path2> paths = new List<Path2> ();
            foreach ( Curve3 curve in curves )
                if ( curve is Path2 )
                    paths.Add ( curve as Path2 );
                else
                    paths.Add ( new Path2 ()
                    {
                        Curves = GeometryExtensions3.GetSegments ( curve ).ToList ()
                    } );

            // With fewer than two paths there is nothing to join.
            if ( paths.Count < 2 )
                return paths;

            // Distances are compared squared to avoid square roots; the default tolerance 0.000001
            // gives a squared tolerance of 1e-12.
            double squaredTolerance = tolerance * tolerance;
            // When path i joins path j it is removed, and i is decremented before the break, so
            // the outer increment revisits the same index, which now holds the next path. Only
            // paths after i are tried as partners, and each join moves i's curves into j.
            for ( int i = 0; i < paths.Count; i++ )
            for ( int j = i + 1; j < paths.Count; j++ )
            {
                // Both chains start at the same point, so i is reversed to end there and is placed
                // in front of j. For example, i running A to B and j running A to C become
                // B..A..C.
                if ( GeometryExtensions3.SquaredDistance ( GeometryExtensions3.GetFirstPoint ( paths[j] ), GeometryExtensions3.GetFirstPoint ( paths[i] ) ) <= squaredTolerance )
                {
                    // A copy is reversed so a curve list possibly shared with the caller's path is
                    // left unchanged. Lines and arcs are turned around too, so the path stays joined.
                    paths[i].Curves = ( from segment in paths[i].Curves select segment is Segment line ? CurveExtensions2.Reverse ( line ) : segment is Circle arc ? CurveExtensions2.Reverse ( arc ) : segment ).ToList ();
                    paths[i].Curves.Reverse ();

                    paths[j].Curves.InsertRange ( 0, paths[i].Curves );
                    paths.RemoveAt ( i-- );
                    break;
                }
                // i ends where j starts, so i's curves go in front of j unchanged.
                if ( GeometryExtensions3.SquaredDistance ( GeometryExtensions3.GetFirstPoint ( paths[j] ), GeometryExtensions3.GetLastPoint ( paths[i] ) ) <= squaredTolerance )
                {
                    paths[j].Curves.InsertRange ( 0, paths[i].Curves );
                    paths.RemoveAt ( i-- );
                    break;
                }
                // j ends where i starts, so i's curves are appended to j unchanged.
                if ( GeometryExtensions3.SquaredDistance ( GeometryExtensions3.GetLastPoint ( paths[j] ), GeometryExtensions3.GetFirstPoint ( paths[i] ) ) <= squaredTolerance )
                {
                    paths[j].Curves.AddRange ( paths[i].Curves );
                    paths.RemoveAt ( i-- );
                    break;
                }
                // Both chains end at the same point, so i is reversed as in the first case and
                // appended. j then runs from its start to that point and on along i back to i's
                // start.
                if ( GeometryExtensions3.SquaredDistance ( GeometryExtensions3.GetLastPoint ( paths[j] ), GeometryExtensions3.GetLastPoint ( paths[i] ) ) <= squaredTolerance )
                {
                    paths[i].Curves = ( from segment in paths[i].Curves select segment is Segment line ? CurveExtensions2.Reverse ( line ) : segment is Circle arc ? CurveExtensions2.Reverse ( arc ) : segment ).ToList ();
                    paths[i].Curves.Reverse ();

                    paths[j].Curves.AddRange ( paths[i].Curves );
                    paths.RemoveAt ( i-- );
                    break;
                }
            }

            return paths;
        }

        /// <summary>
        /// Concatenates all meshes into one, starting from copies of the first mesh's vertex and
        /// face lists, then optionally welds coincident vertices with the given tolerance. Null or
        /// empty input gives null.
        /// </summary>
        public static Mesh2 MergeMeshes ( this List<Mesh2> meshes, bool weld = true, double tolerance = 0.000001 ) // combines meshes
        {
            if ( meshes == null || meshes.Count == 0 )
                return null;

            Mesh2 result = new Mesh2 ()
            {
                Vertices = meshes[0].Vertices.ToList (),
                Faces = meshes[0].Faces.ToList ()
            };

            for ( int i = 1; i < meshes.Count; i++ )
            {
                Mesh2 mesh = meshes[i];
                // Faces of each later mesh index into that mesh's own vertex list, so they are
                // shifted by the number of vertices already gathered. Example: after a first mesh
                // with 4 vertices, a face (0,1,2) of the second mesh becomes (4,5,6).
                int offset = result.Vertices.Count;

                result.Vertices.AddRange ( mesh.Vertices );
                // A fourth index of -1 is kept as -1 rather than shifted, so faces marked that way
                // keep the marker.
                foreach ( Face2 face in mesh.Faces )
                    result.Faces.Add ( new Face2 ()
                    {
                        A = face.A + offset,
                        B = face.B + offset,
                        C = face.C + offset,
                        D = face.D == -1 ? -1 : face.D + offset
                    } );
            }
            if ( weld )
                result = CurveExtensions2.WeldVertices ( result, tolerance );

            return result;
        }

        /// <summary>
        /// Builds one mesh per level by slicing each submesh's faces at every level and filling
        /// each resulting polyline with a triangle fan. The submesh count must equal the number of
        /// values, otherwise an error is logged and an empty list is returned; null levels also
        /// give an empty list.
        /// </summary>
        public static List<Mesh2> SweepProfile ( this MeshSource source, List<double> values, List<double> levels )
        {
            if ( source?.Submeshes == null || values == null || source.Submeshes.Count != values.Count ) { Logger.LogError ( StringTable.Text671 () ); return new List<Mesh2> (); }
            if ( levels == null ) return new List<Mesh2> ();

            // Vertices and faces are gathered per level across all submeshes, so each returned
            // mesh joins the pieces from every submesh at that level.
            List<List<Point2>> levelVertices = new List<List<Point2>> ();
            List<List<Face2>> levelFaces = new List<List<Face2>> ();
            for ( int i = 0; i < levels.Count; i++ )
            {
                levelVertices.Add ( new List<Point2> () );
                levelFaces.Add ( new List<Face2> () );
            }

            // The source is converted once to a single mesh, which is then remapped for each
            // submesh's face list.
            Mesh2 mesh = CurveExtensions.ToCurveListBundle ( source );
            foreach ( List<Face2> faces in GeometryExtensions3.GetSubmeshFaces ( source ) )
            {
                // The remapped pair supplies the mesh and the value list that SliceFaces needs;
                // SliceFaces returns segments per level, and each level's segments are joined into
                // polylines.
                Pair<Mesh2, List<double>> remapped = RemapMeshWithIndices ( mesh, faces, values );

                List<List<Polyline>> polylines = SliceFaces ( remapped.First, remapped.Second, levels ).Select ( segments => segments.ToPolylines () ).ToList ();
                for ( int level = 0; level < levels.Count; level++ )
                    foreach ( Polyline polyline in polylines[level] )
                    {
                        // The first point is dropped and the rest are appended; the fan below
                        // indexes only these appended points.
                        levelVertices[level].AddRange ( polyline.Points.Skip ( 1 ) );

                        // After the append, count - segmentCount is the first appended vertex, and
                        // the fan runs from it over consecutive pairs, giving segmentCount - 2
                        // triangles. Example: a 5-point polyline appended to an empty list adds 4
                        // points, so count is 4; k = 1 gives (0,2,3) and k = 2 gives (0,1,2).
                        // Polylines with fewer than 4 points add vertices but no face.
                        int count = levelVertices[level].Count;
                        int segmentCount = polyline.Points.Count - 1;
                        for ( int k = 1; k < segmentCount - 1; k++ )
                            levelFaces[level].Add ( new Face2 ()
                            {
                                A = count - segmentCount,
                                B = count - ( k + 1 ),
                                C = count - k
                            } );
                    }
            }
            // Both lists hold one entry per level, so Zip yields levels.Count meshes.
            return levelVertices.Zip ( levelFaces, ( points, faceList ) => new Mesh2 ()
            {
                Vertices = points,
                Faces = faceList
            } ).ToList ();
        }

        /// <summary>
        /// Cuts every face against each level and returns, per level, the segments where the
        /// interpolated value equals that level. Vertex and value counts must match, otherwise an
        /// error is logged and an empty list is returned.
        /// </summary>
        public static List<List<Segment>> SliceFaces ( this Mesh2 mesh, List<double> values, List<double> levels )
        {
            if ( mesh?.Vertices == null || values == null || mesh.Vertices.Count != values.Count ) { Logger.LogError ( StringTable.Text671 () ); return new List<List<Segment>> (); }
            if ( levels == null ) return new List<List<Segment>> ();

            List<List<Segment>> segments = new List<List<Segment>> ();
            for ( int i = 0; i < levels.Count; i++ )
                segments.Add ( new List<Segment> () );

            foreach ( Face2 face in mesh.Faces )
            {
                // pending holds, for each level, a crossing found on an earlier edge of this face
                // that has not been paired yet. Each second crossing closes a segment; an unpaired
                // crossing left when the face ends is dropped, because the array is recreated for
                // every face.
                Point2[] pending = new Point2[levels.Count];

                int[] indices = GeometryExtensions3.GetNodeIndices2 ( face );
                for ( int k = 0; k < indices.Length; k++ )
                {
                    // The walk goes around the face and wraps the last index back to the first, so
                    // every side is tested once.
                    int next = indices[( k + 1 ) % indices.Length];
                    int current = indices[k];

                    List<Point2> points = InterpolatePoints ( mesh.Vertices[current], values[current], mesh.Vertices[next], values[next], levels );

                    for ( int level = 0; level < points.Count; level++ )
                    {
                        Point2 point = points[level];
                        // null means the level lies outside this edge's value range.
                        if ( point == null ) continue;

                        // A face whose values cross a level on two sides yields one segment. Four
                        // crossings on a four-sided face yield two, paired in the order the edges
                        // are visited.
                        if ( pending[level] == null )
                            pending[level] = point;
                        else
                        {
                            segments[level].Add ( new Segment ()
                            {
                                Start = pending[level],
                                End = point
                            } );
                            pending[level] = null;
                        }
                    }
                }
            }
            return segments;
        }
        /// <summary>
        /// Returns one entry per level: the point on the edge where the linearly interpolated value
        /// reaches that level, or null when the level lies outside the two values' range by more
        /// than 0.000001.
        /// </summary>
        static List<Point2> InterpolatePoints ( Point2 start, double startValue, Point2 end, double endValue, List<double> levels ) // interpolate from ranges startValue and endValue from vertex positions start and end onto levels
        {
            Interval range = Builders2.CreateRange ( startValue, endValue );
            double span = range.Max - range.Min;

            List<Point2> points = new List<Point2> ();
            foreach ( double level in levels )
            {
                if ( !FloatCompare.Contains ( range, level, 0.000001 ) )
                {
                    points.Add ( null );
                    continue;
                }

                // t is the fraction of the way from start, measured by value, and the absolute
                // difference makes it work whichever end holds the larger value. Example: values 2
                // at start and 6 at end give span 4 and t = 0.25 for level 3; with the values
                // swapped, level 3 gives t = 0.75. On a flat edge span is 0 and the start point is
                // used.
                double t = span > 0 ? Math.Abs ( level - startValue ) / span : 0;
                points.Add ( start + ( end - start ) * t );
            }
            return points;
        }

        /// <summary>
        /// Offsets the polyline within its plane by each distance, positive distances to one side
        /// of the edge normals and negative ones to the other. It returns the input polyline if any
        /// distance is zero, followed by the offset strands. Null or too-short input gives null, as
        /// does an invalid polyline or, when no normal is given, an open polyline where no later
        /// point gives a cross product of at least tolerance.
        /// </summary>
        public static List<Polyline> ApplyDashPattern ( this Polyline polyline, List<double> distances, Vector normal = null, PathOptions options = null, bool alternateMode = false, double tolerance = 0.000001, double angleTolerance = 0.000001 ) // offset polyline
        {
            PathOptions settings = options ?? new PathOptions ();
            if ( polyline == null || GeometryExtensions3.Length ( polyline ) < tolerance ) return null;
            // An empty distance list gives an empty list; a single zero gives just the input
            // polyline.
            if ( distances == null || distances.Count == 0 ) return new List<Polyline> (); // not an error message
            if ( distances.Count == 1 && distances[0] == 0 ) return new List<Polyline> () { polyline };
            if ( !GeometryExtensions3.IsValid ( polyline, tolerance ) ) { Logger.LogError ( StringTable.Text672 () ); return null; }
            // Collision detection reads edge lengths and rates, so length tracking is switched on.
            // It is set on the copy returned by DeepClone rather than on the options passed in,
            // and a warning is logged.
            if ( settings.DetectCollisions && !settings.TrackLengths ) { settings = Cloner.DeepClone ( settings ); settings.TrackLengths = true; Logger.LogWarning ( StringTable.Text673 () ); }

            bool closed = GeometryExtensions3.IsClosed2 ( polyline, tolerance );
            List<Point2> points = new List<Point2> ( polyline.Points );
            if ( normal == null ) // offset plane
            {
                // For an open polyline, the normal is the cross product of the first edge with the
                // vector from the first point to each later point in turn, and the search stops at
                // the first product not shorter than tolerance.
                if ( !closed )
                {
                    int index = 2;
                    Vector firstEdge = points[1] - points[0];
                    do
                    {
                        if ( index >= points.Count ) { Logger.LogError ( StringTable.Text674 () ); return null; }

                        normal = GeometryExtensions3.Cross ( firstEdge, points[index] - points[0] );
                        index++;
                    } while ( GeometryExtensions3.Length ( normal ) < tolerance );
                }
                else
                    normal = GeometryExtensions3.PolygonNormal ( polyline, 0.000001 );
            }
            else
                normal = CurveExtensions2.Normalize ( normal );

            List<EdgeRecord> edges = new List<EdgeRecord> ();
            for ( int i = 0; i < points.Count - 1; i++ )
            {
                Vector direction = points[i + 1] - points[i];
                double length = GeometryExtensions3.Length ( direction );

                // With RemoveOverlaps, a point closer than tolerance to the previous one is
                // removed and the same index is tried again against the following point, so no
                // near-zero edge gets a record.
                if ( settings.RemoveOverlaps && length < tolerance ) // Overlapping vertex
                {
                    points.RemoveAt ( i + 1 );
                    i--;
                    continue;
                }

                // With RemoveOverlaps every kept length is at least tolerance. Without it, a
                // zero-length edge keeps its zero direction instead of being divided by zero.
                if ( settings.RemoveOverlaps || length > 0 )
                    direction *= ( 1 / length );
                // Each edge's normal is the in-plane perpendicular, the cross product of its unit
                // direction with the plane normal; offsetting moves the edge along it.
                edges.Add ( new EdgeRecord ()
                {
                    Length = length,
                    Direction = direction,
                    Normal = CurveExtensions2.Normalize ( GeometryExtensions3.Cross ( direction, normal ) ),
                    IsDirty = settings.TrackLengths,
                } );
            }

            // A closed polyline's last point repeats the first and is dropped, leaving as many
            // vertices as edges; an open one keeps one more vertex than edges.
            if ( closed ) points.RemoveAt ( points.Count - 1 );
            List<VertexRecord> vertices = ( from point in points
                                            select new VertexRecord ( point, settings ) ).ToList ();

            List<Polyline> result = new List<Polyline> ();
            if ( distances.Any ( d => d == 0 ) ) result.Add ( polyline );

            List<double> positive = ( from d in distances
                                      where d > 0
                                      orderby d ascending
                                      select d ).ToList ();

            List<double> negative = ( from d in distances
                                      where d < 0
                                      orderby Math.Abs ( d ) ascending
                                      select Math.Abs ( d ) ).ToList ();

            // Sorted distances become increments from the previous one, because TraceStrands keeps
            // moving the same records and records a strand after each increment. The loop runs
            // from the end so each difference uses the unchanged earlier value. Example: 1, 3 and
            // 4 become 1, 2 and 1.
            for ( int i = positive.Count - 1; i > 0; i-- )
                positive[i] = positive[i] - positive[i - 1];
            for ( int j = negative.Count - 1; j > 0; j-- )
                negative[j] = negative[j] - negative[j - 1];

            // The negative side gets its own copies, with edge normals flipped and the plane
            // normal negated. The copies are taken before the positive side moves the originals.
            List<VertexRecord> negativeVertices = ( from vertex in vertices select vertex.CloneNode () ).ToList ();
            List<EdgeRecord> negativeEdges = ( from edge in edges select edge.CloneSegment ( true ) ).ToList ();

            // Positive strands come first, then negative ones, each in order of increasing
            // distance.
            List<List<VertexRecord>> strands = TraceStrands ( edges, vertices, positive, normal, closed, settings, alternateMode, tolerance, angleTolerance, true );
            strands.AddRange ( TraceStrands ( negativeEdges, negativeVertices, negative, -normal, closed, settings, alternateMode, tolerance, angleTolerance, true ) );

            foreach ( List<VertexRecord> strand in strands ) result.Add ( new Polyline ()
            {
                Points = strand.Select ( vertex => vertex.Position ).ToList ()
            } );

            return result;
        }
        /// <summary>
        /// Moves the vertex records along their directions by each step in turn and appends a
        /// snapshot as each step completes. Within a step it moves in sub-steps, bounded by
        /// shrinking edges and, when enabled, by collisions. It returns early with the strands
        /// gathered so far when a collapse fails, too few vertices or edges remain, or a collision
        /// is passed to ResolveContacts. All lists passed in, including steps, are changed in
        /// place.
        /// </summary>
        static List<List<VertexRecord>> TraceStrands ( List<EdgeRecord> edges, List<VertexRecord> vertices, List<double> steps, Vector normal, bool closed, PathOptions options, bool alternateMode, double tolerance, double angleTolerance, bool allowNudge )
        {
            if ( steps.Count == 0 )
                return new List<List<VertexRecord>> ();

            // The squared length of the mean of two unit normals is cos² of half the angle between
            // them. It falls below sin²(angleTolerance/2) only when that angle is within
            // angleTolerance of a half turn, which marks the corner as sharp.
            double sharpLimit = Math.Pow ( Math.Sin ( angleTolerance / 2 ), 2 );
            List<List<VertexRecord>> strands = new List<List<VertexRecord>> ();
            // total, the sum of all steps, caps how far ahead ComputeMinimumStep looks for
            // collisions.
            double total = steps.Sum ();
            while ( steps.Count > 0 )
            {
                double remaining = steps[0];
                steps.RemoveAt ( 0 );

                // The iteration cap bounds the sub-steps per step. If it is reached with distance
                // left, the strand is still recorded where the records stopped.
                int maxIterations = 10000;
                int iteration = 0;
                while ( remaining > 0 && iteration < maxIterations )
                {
                    iteration++;
                    bool collapsed = false;
                    int passes = 0;
                    // Dirty vertices get new directions. A collapse changes the lists, so the pass
                    // repeats until a pass collapses nothing; passes feeds the nudge test below.
                    do
                    {
                        collapsed = false;
                        passes++;
                        for ( int i = 0; i < vertices.Count; i++ )
                        {
                            VertexRecord vertex = vertices[i];
                            if ( !vertex.IsDirty ) continue;
                            vertex.IsDirty = false;

                            // Each end of an open chain moves straight along the normal of its
                            // single edge.
                            if ( !closed && i == 0 )
                            {
                                vertex.Direction = edges[i].Normal;
                                edges[i].IsDirty = options.TrackLengths;
                            }
                            else if ( !closed && i == vertices.Count - 1 )
                            {
                                vertex.Direction = edges[i - 1].Normal;
                                edges[i - 1].IsDirty = options.TrackLengths;
                            }
                            else
                            {
                                // In a closed chain, vertex 0 sits between the last edge and edge
                                // 0.
                                int previousIndex = i == 0 ? edges.Count - 1 : i - 1;

                                EdgeRecord previous = edges[previousIndex];
                                EdgeRecord current = edges[i];

                                Vector bisector = ( previous.Normal + current.Normal ) / 2;
                                double squaredLength = GeometryExtensions3.SquaredLength ( bisector );

                                if ( options.CollapseSharpCorners && squaredLength < sharpLimit )
                                {
                                    if ( !TryCollapseEdge ( edges, vertices, normal, closed, allowNudge, tolerance, i, previousIndex, angleTolerance ) )
                                        return strands;
                                    collapsed = true;
                                }
                                else
                                {
                                    // Dividing the mean normal by its squared length makes its dot
                                    // product with each edge normal exactly 1, so both edges move
                                    // by the full step. Example: normals (1,0) and (0,1) average
                                    // to (0.5,0.5) with squared length 0.5, giving direction
                                    // (1,1).
                                    double scale = 1 / squaredLength;
                                    Vector direction = bisector * scale;

                                    // rate is the vertex's motion along the previous edge. For
                                    // this symmetric direction the motion along the current edge
                                    // has the same size and opposite sign, so each adjacent edge's
                                    // length changes by rate per unit of offset.
                                    double rate = GeometryExtensions3.Dot ( previous.Direction, direction );

                                    vertex.Direction = direction;
                                    vertex.Rate = rate;

                                    previous.IsDirty = options.TrackLengths;
                                    current.IsDirty = options.TrackLengths;

                                    vertex.CheckCollision = options.DetectCollisions;
                                }
                            }
                        }
                    } while ( collapsed );

                    double step = remaining;
                    if ( options.TrackLengths || options.DetectCollisions )
                    {
                        for ( int e = 0; e < edges.Count; e++ )
                            if ( edges[e].IsDirty )
                            {
                                // An edge's rate sums the rates of its two ends. On an open chain,
                                // the end vertices move along the edge normal and add no length
                                // change, so only the inner vertex counts for the first and last
                                // edges.
                                double rate = !closed && e == 0 ? vertices[e + 1].Rate
                                    : !closed && e == edges.Count - 1 ? vertices[e].Rate
                                    : vertices[e].Rate + vertices[( e + 1 ) % vertices.Count].Rate;

                                edges[e].Rate = rate;
                                edges[e].IsDirty = false;
                            }

                        for ( int e = 0; e < edges.Count; e++ )
                        {
                            // A negative rate means the edge shrinks, and Length / -Rate is the
                            // offset at which its length reaches zero, so the step is cut there.
                            // Example: length 2 and rate -2 cap the step at 1.
                            double limit = edges[e].Length / edges[e].Rate;
                            if ( limit < 0 ) step = Math.Min ( step, -limit );
                        }
                    }

                    if ( options.DetectCollisions )
                        step = Math.Min ( step, ComputeMinimumStep ( edges, vertices, total, closed, tolerance ) );

                    bool nudged = false;
                    // If a collapse happened and the limits still allow no movement, the records
                    // are pushed by 1.5 × tolerance so the loop can progress. allowNudge is
                    // cleared after the first sub-step, so this applies only to the first sub-step
                    // of the call.
                    if ( allowNudge && step == 0 && passes > 1 )
                    {
                        nudged = true;
                        step = tolerance * 1.5;
                    }

                    for ( int i = 0; i < vertices.Count; i++ )
                    {
                        VertexRecord vertex = vertices[i];
                        vertex.Position = vertex.Position + vertex.Direction * step;
                    }

                    remaining -= step;

                    // After a nudge, lengths are advanced and vertices that had a candidate edge
                    // are rechecked next time; nothing is closed or removed.
                    if ( nudged )
                    {
                        if ( options.TrackLengths )
                        {
                            foreach ( EdgeRecord edge in edges )
                                edge.Length += edge.Rate * step;
                        }
                        if ( options.DetectCollisions )
                        {
                            foreach ( VertexRecord vertex in vertices )
                                if ( vertex.HasCandidate ) vertex.CheckCollision = true;
                        }
                    }
                    else if ( remaining > 0 )
                    {
                        // An open chain whose ends have met becomes closed. The last vertex is
                        // dropped so vertices and edges have equal counts, and the first vertex is
                        // recomputed from the edges on both sides.
                        if ( !closed && GeometryExtensions3.SquaredDistance ( vertices[0].Position, vertices[vertices.Count - 1].Position ) < tolerance * tolerance )
                        {
                            closed = true;
                            vertices.RemoveAt ( vertices.Count - 1 );

                            vertices[0].IsDirty = true;
                            vertices[0].CheckCollision = true;

                            if ( options.TrackLengths )
                            {
                                foreach ( EdgeRecord edge in edges )
                                    edge.Length += edge.Rate * step;
                            }
                            if ( options.DetectCollisions )
                            {
                                // Stored collision distances are measured from the current
                                // positions, so each is reduced by the step just taken.
                                foreach ( VertexRecord vertex in vertices )
                                    if ( vertex.CollisionIndex != -1 )
                                        vertex.CollisionDistance -= step;
                            }
                        }
                        else
                        {
                            // An edge that would fall below tolerance is removed together with the
                            // vertex at the same index, its start. The following vertex takes that
                            // place and is marked for a new direction. Indices go from highest to
                            // lowest so earlier ones stay valid.
                            List<int> removed = new List<int> ();
                            if ( options.TrackLengths )
                            {
                                for ( int e = 0; e < edges.Count; e++ )
                                {
                                    EdgeRecord edge = edges[e];

                                    double newLength = edge.Length + edge.Rate * step;
                                    if ( newLength < tolerance )
                                    {
                                        removed.Add ( e );
                                        vertices[( e + 1 ) % vertices.Count].IsDirty = true;
                                    }
                                    else
                                        edges[e].Length = newLength;
                                }

                                foreach ( int index in removed.OrderByDescending ( r => r ) )
                                {
                                    vertices.RemoveAt ( index );
                                    edges.RemoveAt ( index );
                                }
                            }

                            if ( options.DetectCollisions )
                            {
                                // The sub-step was cut short and no edge vanished, so the cut came
                                // from a collision. The distance still to go is put back in front
                                // of the steps, and ResolveContacts receives the records, the
                                // steps and the step just taken; its strands are appended and this
                                // call ends.
                                if ( removed.Count == 0 )
                                {
                                    // found a collision

                                    steps.Insert ( 0, remaining ); // put back amount being offset
                                    strands.AddRange ( ResolveContacts ( edges, vertices, steps, step, normal, closed, options, alternateMode, tolerance, angleTolerance ) );
                                    return strands;
                                }

                                foreach ( VertexRecord vertex in vertices )
                                    if ( vertex.HasCandidate ) vertex.CheckCollision = true;
                            }
                        }
                    }
                    else
                    {
                        // The step finished, so lengths and stored collision distances are brought
                        // up to the new positions.
                        if ( options.TrackLengths )
                        {
                            foreach ( EdgeRecord edge in edges )
                                edge.Length += edge.Rate * step;
                        }
                        if ( options.DetectCollisions )
                        {
                            foreach ( VertexRecord vertex in vertices )
                                if ( vertex.CollisionIndex != -1 )
                                    vertex.CollisionDistance -= step;
                        }
                    }

                    // A chain needs at least two vertices and one edge (two edges when closed);
                    // otherwise the call ends without a strand for this step.
                    if ( vertices.Count < 2 || ( closed ? edges.Count < 2 : edges.Count < 1 ) )
                        return strands;

                    allowNudge = false;
                }

                if ( vertices.Count < 2 )
                    return strands;

                // Snapshots are new records, so later moves of the live records do not change
                // strands already taken. A closed strand repeats its first record at the end.
                List<VertexRecord> strand = ( from v in vertices select v.CloneNode () ).ToList ();
                if ( closed ) strand.Add ( strand[0] );
                strands.Add ( strand );
            }
            return strands;
        }
        /// <summary>
        /// Copies every field of a vertex record into a new record; used for the negative side and
        /// for strand snapshots.
        /// </summary>
        static VertexRecord CloneNode ( this VertexRecord vertex ) => new VertexRecord ()
        {
            Position = vertex.Position,
            Rate = vertex.Rate,
            HasCandidate = vertex.HasCandidate,
            CheckCollision = vertex.CheckCollision,
            IsDirty = vertex.IsDirty,
            CollisionDistance = vertex.CollisionDistance,
            CollisionIndex = vertex.CollisionIndex,
            Direction = vertex.Direction,
        };
        /// <summary>
        /// Copies an edge record; with flip set, the normal is negated so the copy offsets to the
        /// opposite side.
        /// </summary>
        static EdgeRecord CloneSegment ( this EdgeRecord edge, bool flip ) => new EdgeRecord ()
        {
            Length = edge.Length,
            Direction = edge.Direction,
            Normal = flip ? -edge.Normal : edge.Normal,
            IsDirty = edge.IsDirty,
            Tag = edge.Tag,
            Rate = edge.Rate,
        };
        /// <summary>
        /// Recomputes the collision of each vertex flagged CheckCollision, then returns the
        /// smallest stored collision distance, capped at limit. Unflagged vertices keep their
        /// stored CollisionDistance and CollisionIndex, which the caller reduces as the records
        /// move.
        /// </summary>
        static double ComputeMinimumStep ( List<EdgeRecord> edges, List<VertexRecord> vertices, double limit, bool closed, double tolerance )
        {
            double squaredTolerance = tolerance * tolerance;
            double result = limit;
            for ( int i = 0; i < vertices.Count; i++ )
            {
                VertexRecord vertex = vertices[i];
                if ( vertex.CheckCollision )
                {
                    vertex.CheckCollision = false;
                    vertex.HasCandidate = false;

                    Vector direction = vertex.Direction;

                    double distance = limit;
                    int index = -1;

                    List<Tuple<int, double>> candidates = new List<Tuple<int, double>> ();
                    for ( int j = 0; j < edges.Count; j++ )
                    {
                        if ( i == j ) continue;
                        // The two edges meeting at vertex i are skipped. Edge i starts there, and
                        // the previous edge ends there; for vertex 0 of a closed chain that
                        // previous edge is the last one.
                        if ( ( i == 0 && closed ) ? j == edges.Count - 1 : j == i - 1 ) continue;

                        Vector edgeNormal = edges[j].Normal;
                        Point2 origin = vertices[j].Position;

                        double gap = GeometryExtensions3.Dot ( edgeNormal, origin - vertex.Position );
                        double approach = GeometryExtensions3.Dot ( edgeNormal, direction );

                        // The edge's line moves one unit along its normal per unit of offset,
                        // while the vertex moves by approach along it, so they meet when gap =
                        // time × (approach - 1). Example: gap -2 and approach -1 give time 1. When
                        // approach is 1 the time is infinite or NaN and fails the range test.
                        double time = gap / ( approach - 1 );
                        if ( time > -tolerance && time < limit )
                        {
                            // A time within tolerance before zero counts as touching now and is
                            // clamped to 0.
                            if ( time < 0 )
                                time = 0;
                            vertex.HasCandidate = true;
                            candidates.Add ( new Tuple<int, double> ( j, time ) );
                        }
                    }
                    // Candidates are tried from the earliest, and the first one that hits is kept.
                    candidates = ( from c in candidates orderby c.Item2 ascending select c ).ToList ();

                    foreach ( Tuple<int, double> candidate in candidates )
                    {
                        double t = candidate.Item2;
                        int edgeIndex = candidate.Item1;

                        // At time t, the moved vertex hits the edge if it lies within tolerance of
                        // either moved end, or if its squared distance to each end is less than
                        // the squared length of the moved edge.
                        Point2 moved = vertex.Position + t * direction;

                        VertexRecord first = vertices[edgeIndex];
                        Point2 firstMoved = first.Position + t * first.Direction;

                        VertexRecord second = vertices[( edgeIndex + 1 ) % vertices.Count];
                        Point2 secondMoved = second.Position + t * second.Direction;

                        double toFirst = GeometryExtensions3.SquaredDistance ( moved, firstMoved );
                        bool hit = toFirst < squaredTolerance;

                        if ( !hit )
                        {
                            double toSecond = GeometryExtensions3.SquaredDistance ( moved, secondMoved );
                            hit = toSecond < squaredTolerance;

                            if ( !hit )
                            {
                                double span = GeometryExtensions3.SquaredDistance ( firstMoved, secondMoved );
                                hit = ( toFirst < span ) && ( toSecond < span );
                            }
                        }

                        if ( hit )
                        {
                            distance = t;
                            index = edgeIndex;
                            break;
                        }
                    }

                    if ( index != -1 )
                    {
                        vertices[i].CollisionDistance = distance;
                        vertices[i].CollisionIndex = index;
                    }
                    else
                    {
                        // If nothing hits now, any collision stored earlier is cleared.
                        if ( vertex.CollisionIndex != -1 )
                        {
                            vertices[i].CollisionDistance = double.MaxValue;
                            vertices[i].CollisionIndex = -1;
                        }
                    }
                }
            }

            // Every stored collision counts here, including those not recomputed in this call.
            foreach ( VertexRecord v in vertices )
                if ( v.CollisionIndex != -1 )
                    result = Math.Min ( v.CollisionDistance, result );

            return result;
        }
    }
}
