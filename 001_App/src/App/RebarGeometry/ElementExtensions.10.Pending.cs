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

    public static Configuration2.OptionsBase WrapElementForCategory( this App.Settings.SettingsBase ay , 
    Autodesk.Revit.DB.BuiltInCategory az , ElementTagExport.IExportSettings ba )
    {
      // Settings for primary categories get a fresh DefaultOptions that keeps only the Render
      // value of the source key; scaled settings are the only ones rewrapped.
      System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> bb = GetPrimaryCategories(ba );
      if ( bb . Contains ( az ) == true )
      {
        if ( ay is App.Settings.ScaledSettings bd )
        {
          Configuration2.DefaultOptions bf = new 
          Configuration2.DefaultOptions 
          { Render = GetSourceKey( ( App.Settings.SettingsBase )bd ).Render  };
          return bf;
        }
        else
        return GetSourceKey(ay );
      }
      else
      return GetSourceKey(ay );
    }
    public static App.Settings.SettingsProvider ResolveViewService()
    {
      return Geometry5.RevitApplication.Current.PrimaryService.Resolve<App.Settings.SettingsProvider>(  );
    }
    public static App.Settings.CompositeSettings ResolveService()
    {
      return Geometry5.RevitApplication.Current.PrimaryService.Resolve<App.Settings.CompositeSettings>(  );
    }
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
    public static System.Boolean IsValidSpatialElement( 
    this Autodesk.Revit.DB.SpatialElement ay , ElementTagExport.IExportSettings az , Autodesk.Revit.DB.Transform ba , 
    Autodesk.Revit.DB.ElementId bb )
    {
      // Unplaced or unbounded rooms with zero area are rejected first, before any geometry work.
      if(ay.Area == 0d )
      return false ;
      if( RevitExtensions.ElementExtensions.GetSpatialStatus( ay ) != 0 )
      return false ;
      // Linked rooms skip the view bounding box test, since a host view does not give boxes for
      // linked elements.
      if(!ay.Document.IsLinked && ay.get_BoundingBox( az.Profile.View )== null )
      return false ;
      // The raw parameter id is compared against the phase id from GetLinkedPhaseId, so only rooms
      // or spaces whose parameter holds that exact element id pass.
      if(ay.get_Parameter( ( Autodesk.Revit.DB.BuiltInParameter)(- 1012113 ) ) . AsElementId(  )!= bb )
      return false ;
      if(!IntersectsSpace( ay ,ba , az.Profile ) )
      return false ;
      return true ;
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
    public static Autodesk.Revit.DB.Transform GetCentroidTransform( 
    this Autodesk.Revit.DB.FamilyInstance ay , ElementTagExport.IExportSettings az )
    {
      global::Geometry.Vector3 ba = az.Profile.Left . Normal ;
      ElementTagExport.ElementKey2 bb = ToIdPair(ay ,az );
      // Cached offsets are read only for unmirrored instances, keyed first by the view plane
      // normal and then by element key, because a mirrored instance can flip the offset.
      if(!ay.Mirrored && transformCache.TryGetValue( ba , out System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Autodesk.Revit.DB.Transform> bc ))
      {
        if(bc.TryGetValue( bb , out Autodesk.Revit.DB.Transform bo ) )
        return bo ;
      }
      if( ay.Location == null )
      return null ;
      var bd = GetSolidGeometry( ay );
      if( bd.Count == 0)
      return null ;
      Autodesk.Revit.DB.XYZ be = 
      ( ay.Location as Autodesk.Revit.DB.LocationPoint )?.Point;
      if( be == null )
      return null ;
      global::Geometry.Pose bf = az.Profile.Left;
      // The largest solid by volume stands in for the element body when several solids exist.
      Autodesk.Revit.DB.Solid bg = bd . OrderByDescending ( xv => xv.Volume ) . First (  );
      Autodesk.Revit.DB.XYZ bh = null;
      // ComputeCentroid can throw on some solids; the element then gets no transform rather than
      // failing the whole export.
      try
      {
        bh = bg.ComputeCentroid(  );
      }
      catch(System.Exception)
      {
        return null ;
      }
      global::Geometry.Vector3D bi = App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( RevitExtensions.ElementConverters.XyzToPointData( bh ), bf ); 
      Autodesk.Revit.DB.BoundingBoxXYZ boundingBox = ay.get_BoundingBox( null );
      global::Geometry.BoundingBox bj = boundingBox == null?null:Routing.PathExtensions.TransformSegment( RevitExtensions.ElementConverters.ToBoundingBox( boundingBox ), bf );
      if(bj != null )
      {
        // When the projected centroid already lies inside the projected bounding box, no shift is
        // needed and Identity is returned; such results are not cached.
        if( App.Geometry.GeometryExtensions3.Intersects( bi, bj, 0.000001 ) == true )
        return Autodesk.Revit.DB.Transform.Identity ;
      }
      global::Geometry.Vector3D bl = 
      App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( RevitExtensions.ElementConverters.XyzToPointData( ay.GetTotalTransform(). Inverse . OfPoint( be ) ), bf );
      // The offset is the projected centroid minus the projected local location point, e.g.
      // centroid (3,2) and location (1,2) give a translation of (2,0,0).
      Autodesk.Revit.DB.Transform bm = 
      Autodesk.Revit.DB.Transform.CreateTranslation( RevitExtensions.ElementConverters.ToXyz( bi - bl ) );
      // Only unmirrored instances are written to the cache, matching the read condition above.
      if(!ay.Mirrored )
      {
        if(transformCache.TryGetValue( ba , out System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Autodesk.Revit.DB.Transform> ca ))
        ca[bb] = bm;
        else
        transformCache[ba] = 
        new System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Autodesk.Revit.DB.Transform>(  ){ {bb,bm}};
      }
      return bm;
    }
    public static System.Collections.Generic.List<Autodesk.Revit.DB.Solid> GetSolidGeometry( 
    this Autodesk.Revit.DB.Element ay )
    {
      Autodesk.Revit.DB.Document az = ay.Document;
      System.Collections.Generic.List<Autodesk.Revit.DB.Solid> 
      ba = new System.Collections.Generic.List<Autodesk.Revit.DB.Solid>(  );
      Autodesk.Revit.DB.Options bb = 
      new Autodesk.Revit.DB.Options (  ){ DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine };
      Autodesk.Revit.DB.GeometryElement bc = ay.get_Geometry( bb );
      foreach(Autodesk.Revit.DB.GeometryObject bd in bc )
      {
        if( bd is Autodesk.Revit.DB.Solid )
        {
          Autodesk.Revit.DB.Solid be = bd as Autodesk.Revit.DB.Solid;
          if( be.Volume > 0 && IsExcludedSolid( be , az ) == false)
          ba.Add( be );
        }
        else if( bd is Autodesk.Revit.DB.GeometryInstance )
        {
          foreach(Autodesk.Revit.DB.GeometryObject bg in ( bd as Autodesk.Revit.DB.GeometryInstance).GetSymbolGeometry(  ) )
          {
            if( bg is Autodesk.Revit.DB.Solid )
            {
              Autodesk.Revit.DB.Solid bh = bg as Autodesk.Revit.DB.Solid;
              if( bh.Volume > 0 && IsExcludedSolid( bh , az ) == false )
              ba.Add( bh );
            }
          }
        }
      }
      return ba;
    }
    public static Autodesk.Revit.DB.SpatialElement FindContainingSpace( 
    this Autodesk.Revit.DB.Element ay , Autodesk.Revit.DB.Document az , 
    System.Collections.Generic.List<Autodesk.Revit.DB.Phase> ba , 
    Diagram.Model.SharedKindD bb , Autodesk.Revit.DB.XYZ bc , ElementTagExport.IExportSettings bd )
    {
      if(bc == null )
      return null ;
      System.Collections.Generic.List<Autodesk.Revit.DB.XYZ > be = 
      GetProbePoints( ay ,bc,bd );
      // Phases are the outer loop, so a room found in an earlier phase at any probe point wins
      // over later phases.
      foreach ( Autodesk.Revit.DB.Phase bi in ba )
      {
        foreach( Autodesk.Revit.DB.XYZ bl in be )
        {
          Autodesk.Revit.DB.SpatialElement bm = null;
          // Kinds other than Kind0 and Kind1 never find a space, and the method returns null.
          if( bb == Diagram.Model.SharedKindD.Kind0 )
          {
            bm = az . GetRoomAtPoint( bl, bi );
          }
          else if( bb == Diagram.Model.SharedKindD.Kind1 )
          {
            bm = az . GetSpaceAtPoint( bl,bi );
          }
          if( bm != null )
          return bm;
        }
      }
      return null;
    }
    public static Autodesk.Revit.DB.XYZ ComputeBoundaryPoint( 
    this Autodesk.Revit.DB.FamilyInstance ay , Autodesk.Revit.DB.BoundingBoxXYZ az , 
    ElementTagExport.IExportSettings ba )
    {
      Autodesk.Revit.DB.Transform bb = GetCentroidTransform(ay , ba );
      if(bb == null )
      {
        return null ;
      }
      Autodesk.Revit.DB.Transform bc = ay.GetTotalTransform(  );
      // Order matters: the centroid translation bb acts first in local space, then the instance's
      // total transform places it in the model.
      Autodesk.Revit.DB.Transform bd = bc*bb;
      Autodesk.Revit.DB.XYZ be = GetPlacementPoint( 
      ay ,App.Options.SortOrder.Descending );
      // The placement point is first taken back into the instance's local frame, then the combined
      // total-and-centroid transform maps it out again, so the centroid offset is applied in
      // family coordinates.
      Autodesk.Revit.DB.XYZ bf = bc.Inverse.OfPoint( be );
      return bd.OfPoint( bf );
    }
}
}
