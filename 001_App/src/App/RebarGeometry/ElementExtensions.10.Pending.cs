// Members of ElementExtensions.10.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;

namespace App.RebarGeometry 
{
  public static partial class ElementExtensions 
  {    

    public static System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Diagram.Model.Bundle> BuildRoomPlacements( 
    this Autodesk.Revit.DB.Document ay , Autodesk.Revit.DB.RevitLinkInstance az , ElementTagExport.IExportSettings ba , 
    App.Settings.ExportOptions bb )
    {
      Autodesk.Revit.DB.Transform bd = 
      az?.GetTotalTransform(  )??Autodesk.Revit.DB.Transform.Identity;
      Autodesk.Revit.DB.ElementId be = GetLinkedPhaseId(ay ,az, ba.Profile.View );
      var bf = 
      new System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Diagram.Model.Bundle>(  );
      // The log handler is attached only for the room loop and detached after it; an exception
      // inside the loop leaves it attached.
      Diagnostics.Logger.Subscribe( 
      new System.EventHandler<App.Attachments.TimestampedRecord>( Routing.RoutingExtensions.LogWhenFiltered ) );
      var bg = CollectFilteredElements(ay );
      foreach( Autodesk.Revit.DB.SpatialElement bi in bg )
      {
        if(!IsValidSpatialElement( bi ,ba, bd , be ) )
        continue;
        System.Collections.Generic.List<global::Geometry.Polyline> bj = GetBoundaryLoops(bi ,ba );
        // Only the first loop, the largest by area after GetBoundaryLoops sorts them, is treated
        // as the outer outline; near-duplicate corners are dropped before closing it.
        global::Geometry.Polyline bl = App.Geometry.GeometryExtensions2.CloseLoop( new global::Geometry.Polyline (  )
        { Corners = App.Geometry.GeometryExtensions3.RemoveNearDuplicates( ( global::Geometry.Contour )bj . First (  ), 0.000001, 0.000001 ) }, 1E-06 );
        // The remaining loops are holes and are later assigned to whichever outline encloses them.
        System.Collections.Generic.List<global::Geometry.Polyline> bm = bj.Skip( 1 ) . ToList (  ); 
        System.Collections.Generic.List<global::Geometry.Polyline> bn = new System.Collections.Generic.List<global::Geometry.Polyline>(  );
        // A self-intersecting outline is split into separate outlines; if that fails the room is
        // skipped entirely and gets no entry in the result.
        if(App.Geometry.GeometryExtensions3.IsSelfIntersecting( bl , 1E-06 ) == true )
        {
          try
          {
            bn . AddRange( App.Geometry.GeometryExtensions.BuildOutline( bl , 1E-06 ) );
          }
          catch
          {
            continue;
          }
        }
        else
        bn . Add( bl );
        System.Collections.Generic.List<Diagram.Model.Route> bo = 
        new System.Collections.Generic.List<Diagram.Model.Route>(  );       
        foreach(global::Geometry.Polyline bt in bn )
        {
          System.Collections.Generic.List<global::Geometry.Polyline> bu = 
          bm . Where ( bwv => bt.Encloses( bwv ) ) . ToList (  ); 
          Diagram.Model.Route bv = new Diagram.Model.Route(  )
          { Sequence = RevitExtensions.ElementExtensions.GetIntegerId( bi.Id ) , Head = bt , Stops = bu };
          // Read-only export options get each route subdivided; otherwise the route is kept whole.
          if(bb.IsReadOnly)          
          bo . AddRange( Routing.GeometryExtensions.Subdivide( bv , defaultTolerance )); 
          else
          bo . Add( bv );
        }
        // A later room with the same key overwrites an earlier one.
        bf[ToIdPair( bi ,ba )] = new Diagram.Model.Bundle (  )
        { Routes = bo }; 
      }
      Diagnostics.Logger.Unsubscribe( 
      new System.EventHandler<App.Attachments.TimestampedRecord>( Routing.RoutingExtensions.LogWhenFiltered ) );
      return bf; 
    }
    public static System.Collections.Generic.List<global::Geometry.Polyline> GetBoundaryLoops( 
    this Autodesk.Revit.DB.SpatialElement ay , ElementTagExport.IExportSettings az )
    {
      System.Collections.Generic.List<global::Geometry.Polyline> ba = 
      new System.Collections.Generic.List<global::Geometry.Polyline>(  );
      foreach( System.Collections.Generic.IList<Autodesk.Revit.DB.BoundarySegment> bb in 
      ay.GetBoundarySegments( new Autodesk.Revit.DB.SpatialElementBoundaryOptions (  ) ) )
      {
        System.Collections.Generic.List<Autodesk.Revit.DB.Curve> bc = 
        bb.Select(bcx => bcx.GetCurve()).ToList(  );
        System.Collections.Generic.List<global::Geometry.Vector3D> bd = Routing.PathExtensions.SimplifyPolyline( 
        bc.SelectMany( xa => xa.Tessellate(  ) ).Select ( xae => App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( 
        RevitExtensions.ElementConverters.XyzToPointData( xae ), az.Profile.Left ) )
        .ToList (  ), 1E-06 );
        ba.Add( App.Geometry.GeometryExtensions2.CloseLoop( new global::Geometry.Polyline ( ) { Corners = bd }, 0.000001 ) );
      }
      // Loops are sorted by area, largest first, so callers can take the first as the outer
      // boundary.
      ba = ba.OrderByDescending ( xr => xr.GetArea(null))
      .ToList (  );
      return ba;
    }
}
}
