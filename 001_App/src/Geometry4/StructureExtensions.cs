/*
 * Converts between a RecordCollection, whose lines refer to its entries by index, and a list of
 * region records (Catalog2). SplitIntoSubstructures turns each line into a closed polyline and
 * then a region, copying the collection's summary, collection and labels onto each one.
 * MergeSubstructure goes the other way: it takes one closed, childless region, reduces its contour
 * to three or four corners, and builds a single-face mesh wrapped as a curve member. Both methods
 * return null when a check fails, and most checks log a message first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using App.Geometry;
using Geometry;
using Pricing;
using Geometry.Sections;
using App.Models3;
using Records4;

using Resources;

using static Resources.StringTable;

namespace Geometry4
{
  public static class StructureExtensions
  {
    public static List<Catalog2> SplitIntoSubstructures( this RecordCollection a )
    {
      if( DynamicBindingHelpers.Validate( a, true, true, null, Text010(), TextSplitIntoSubstructures() ) )
        return null;

      if( a.Entries.Count < 3 )
      {
        Logger.Log( TextTooFewEntries() );
        return null;
      }

      if( a.Lines.Count < 1 )
      {
        Logger.Log( TextNoLines() );
        return null;
      }

      var b = new List<Polyline>();

      foreach( var j in a.Lines )
      {
        var l = new List<Vector3D>();

        foreach( var k in j.Samples )
          l.Add( a.Entries[ k ].Source );

        // Appending the first sample's position again closes the chain, so samples 0,1,2 give
        // points 0,1,2,0; a line with no samples makes First() throw.
        l.Add( a.Entries[ j.Samples.First() ].Source );

        b.Add( GeometryFactory.CreatePointChain( l ) );
      }

      var pw = new List<Catalog2>();
      var w = new Catalog2();

      foreach( var p in b )
      {
        // Each region is built with a fixed tolerance of 1e-06, and every region receives the same
        // Description.
        w = ModelFactory.CreateRegion( p, null, null, null, a.Description, 1e-06 );

        if( a.Summary != null )
          w.Info = a.Summary;

        if( a.Collection.Count > 0 )
          w.Collection = a.Collection;

        if( a.Labels.Count > 0 )
          w.Labels = a.Labels;

        pw.Add( w );
      }

      return pw;
    }

    public static RecordCollection MergeSubstructure( this Catalog2 a, double b = 0.001 )
    {
      if( DynamicBindingHelpers.Validate( a, Text010(), TextMergeSubstructure() ) )
        return null;

      // The tolerance b is used both for this closed-loop check and for merging clustered vertices
      // below.
      if( !ShapeExtensions.IsClosedLoopOfRegion( a, true, b ) )
      {
        Logger.Log( TextNotClosedLoop() );
        return null;
      }

      if( a.Children.Count > 0 )
      {
        Logger.Log( TextHasChildren() );
        return null;
      }

      // Only the first chain returned by the merge is used.
      var c = GeometryExtensions.MergeCloseChains( ShapeExtensions.ToContourOfRegion( a ).Curves, 1e-06 )[ 0 ];

      if( GeometryExtensions3.FlattenInstruments( c ).Any( l => !GeometryExtensions3.IsClosedDynamic( l, 1e-06 ) ) )
      {
        Logger.Log( TextOpenCurve() );
        return null;
      }

      var d = GeometryExtensions3.ToVertexList( c, 1e-06, 1e-06 );

      // Vertices closer than b are merged, then ordered against the chain c; the count that
      // remains picks the face type.
      d = GeometryExtensions.DispatchSort( GeometryExtensions.CollapseClusters( d, b ), c, 1e-06, 1e-06 );

      IndexRange e;

      // Four corners give the face indices 0,1,2,3; three give 0,1,2 with -1 as the fourth.
      if( d.Count == 4 )
        e = GeometryFactory.CreateTriangleIndex( 0, 1, 2, 3 );
      else if( d.Count == 3 )
        e = GeometryFactory.CreateTriangleIndex( 0, 1, 2, -1 );
      else
      {
        Logger.Log( TextUnsupportedCornerCount() );
        return null;
      }

      var f = new List<IndexRange>() { e };

      var g = GeometryFactory.CreateMesh( d, f );

      var h = new RecordCollection();

      // The RecordCollection created above is replaced by the curve member built from the mesh.
      h = ModelFactory.CreateCurveMember( g, a.Info, null, a.Description );

      if( a.Labels.Count > 0 )
        h.Labels = a.Labels;

      return h;
    }
  }
}
