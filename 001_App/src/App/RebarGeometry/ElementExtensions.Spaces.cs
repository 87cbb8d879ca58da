/*
 * Turns Revit rooms and MEP spaces into planar boundary routes keyed per element, finds the room
 * or space that holds an element, and copies or wraps settings objects. BuildRoomPlacements drives
 * the main path: CollectFilteredElements gathers candidates, IsValidSpatialElement filters them,
 * and GetBoundaryLoops projects each boundary onto the profile's Left plane. The outer loop is
 * split when it self-intersects, and each piece gets the holes it encloses. GetCentroidTransform
 * builds a planar shift from an instance's placement point to its largest solid's centroid and
 * caches it in the shared transformCache per plane normal and element key; ComputeBoundaryPoint
 * applies that shift. FindContainingSpace tests GetProbePoints results against phases in the order
 * given, which GetPhasesReversed supplies latest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;

namespace App.RebarGeometry 
{
    using Configuration2 = global::Configuration2;
    using Routing = global::Routing;
  public static partial class ElementExtensions 
  {    

    /// <summary>
    /// Casting to dynamic moves overload resolution to run time, so a GeometrySettings or
    /// ElementSettings instance reaches its own CopyToPlain overload, and any other SettingsBase
    /// reaches the identity overload.
    /// </summary>
    public static App.Settings.SettingsBase ConvertDynamic( 
    this App.Settings.SettingsBase ay )
    {   
      return CopyToPlain( ( dynamic )ay );
    }
    public static App.Settings.SettingsBase CopyToPlain( 
    this App.Settings.GeometrySettings ay )
    {
      // Only Label, Detail and Payload.Render are carried into the new NamedOptions; other members
      // of the source are not copied.
      return new App.Settings.NamedOptions (  )
      {
        Label = ay.Label,
        Detail = ay.Detail,
        Payload = new global::Configuration2.FlagOptions (  )
        { Render = ay.Payload.Render   },
      };
    }
    public static App.Settings.SettingsBase CopyToPlain( 
    this App.Settings.ElementSettings ay )
    {
      // Same field copy as the GeometrySettings overload, but the result is a SettingsFilter.
      return new App.Settings.SettingsFilter (  )
      {
        Label = ay.Label,
        Detail = ay.Detail,
        Payload = new global::Configuration2.FlagOptions (  )
        { Render = ay.Payload.Render  },
      };
    }
    /// <summary>
    /// Fallback returns the same instance rather than a copy, so later changes to the result affect
    /// the caller's object.
    /// </summary>
    public static App.Settings.SettingsBase CopyToPlain( 
    this App.Settings.SettingsBase ay )
    => ay;
    /// <summary>
    /// The OR filter keeps elements of either the Rooms or the MEP Spaces category;
    /// BuildRoomPlacements casts each entry to SpatialElement as it iterates.
    /// </summary>
    public static System.Collections.Generic.List<Autodesk.Revit.DB.Element> CollectFilteredElements( 
    this Autodesk.Revit.DB.Document ay )
    {
      Autodesk.Revit.DB.ElementCategoryFilter az = 
      new Autodesk.Revit.DB.ElementCategoryFilter( Autodesk.Revit.DB.BuiltInCategory.OST_Rooms );
      Autodesk.Revit.DB.ElementCategoryFilter ba = 
      new Autodesk.Revit.DB.ElementCategoryFilter( Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces );
      Autodesk.Revit.DB.LogicalOrFilter bb = 
      new Autodesk.Revit.DB.LogicalOrFilter( az , ba );
      Autodesk.Revit.DB.FilteredElementCollector bc = 
      new Autodesk.Revit.DB.FilteredElementCollector( ay ).WherePasses( bb );
      return bc . ToList ( );
    }
    /// <summary>
    /// Copies Document.Phases in document order and then reverses it, so phases A, B, C come back
    /// as C, B, A and FindContainingSpace tries the last phase first.
    /// </summary>
    public static System.Collections.Generic.List<Autodesk.Revit.DB.Phase> GetPhasesReversed( 
    this Autodesk.Revit.DB.Document ay )
    {
      System.Collections.Generic.List<Autodesk.Revit.DB.Phase> az = 
      new System.Collections.Generic.List<Autodesk.Revit.DB.Phase>(  );
      foreach(Autodesk.Revit.DB.Phase bb in ay.Phases )
      az.Add( bb );
      az.Reverse(  );
      return az;
    }
    /// <summary>
    /// Linear search over every measurable spec that returns the first spec whose valid units
    /// contain the given id; null input or no match gives null.
    /// </summary>
    public static Autodesk.Revit.DB.ForgeTypeId GetMeasurableSpec( 
    this Autodesk.Revit.DB.ForgeTypeId ay )
    {
      if(ay == null )
      return null ;
      foreach( Autodesk.Revit.DB.ForgeTypeId bc in 
      Autodesk.Revit.DB.UnitUtils.GetAllMeasurableSpecs(  ) )
      {
        System.Collections.Generic.IList<Autodesk.Revit.DB.ForgeTypeId> bd = 
        Autodesk.Revit.DB.UnitUtils.GetValidUnits( bc );
        if(bd != null && bd . Contains ( ay ) == true )
        return bc;
      }
      return null;
    }

    public static System.Collections.Generic.List<ElementTagExport.ElementGroup> ToGroupList( 
    this System.Collections.Generic.Dictionary<App.Settings.SettingsBase,System.Collections.Generic.List<Autodesk.Revit.DB.Element>> ay )
    {
      // One group per dictionary entry, in the dictionary's enumeration order; each group shares
      // the entry's element list and settings object.
      return ay . Select ( bc => new ElementTagExport.ElementGroup ( ) 
      { Elements = bc.Value, Settings = bc.Key   } ).ToList();
    }
    public static Autodesk.Revit.DB.XYZ GetPointAtLevel( 
    this Autodesk.Revit.DB.Element ay , Autodesk.Revit.DB.Level az , 
    Autodesk.Revit.DB.Transform ba = null )
    {
      // A LocationPoint gives its point and a LocationCurve its midpoint at normalized parameter
      // 0.5; any other location, or none, ends in null.
      Autodesk.Revit.DB.XYZ bb = null;
      Autodesk.Revit.DB.Location bc = ay.Location;
      if(bc is Autodesk.Revit.DB.LocationPoint bd )
      bb = bd . Point ;
      else if( bc is Autodesk.Revit.DB.LocationCurve
      be )
      bb = be.Curve.Evaluate( 0.5,true );
      if( bb == null )
      return null ;
      // The transform is applied before the level override, so X and Y are in transformed
      // coordinates while Z is then replaced outright.
      if(ba != null )
      {
        bb = ba.OfPoint( bb );
      }
      if(az != null )
      {
        // Z becomes the level's ProjectElevation plus levelOffset; for elevation 10 and offset 2
        // the point gets Z 12, whatever its original Z was.
        System.Double bl = 
        az.ProjectElevation + levelOffset;
        bb = new Autodesk.Revit.DB.XYZ( bb.X , bb.Y , bl );
      }
      return bb;
    }
    public static System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> GetProbePoints( 
    this Autodesk.Revit.DB.Element ay , Autodesk.Revit.DB.XYZ az , ElementTagExport.IExportSettings ba )
    {
      // The probe list starts with the point itself, then adds four offset points and one
      // projected point, seven points in all.
      System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> 
      bb = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>(  ){ az };
      Autodesk.Revit.DB.XYZ bc = Autodesk.Revit.DB.XYZ.BasisX, 
      bd = Autodesk.Revit.DB.XYZ.BasisY ;
      if( ay is Autodesk.Revit.DB.FamilyInstance )
      {
        // Family instances use their HandOrientation and its cross product with world Z as the two
        // horizontal axes; other elements use world X and Y.
        bc = ( ay as Autodesk.Revit.DB.FamilyInstance ).HandOrientation;
        bd=bc.CrossProduct( Autodesk.Revit.DB.XYZ.BasisZ );
      }
      foreach(Autodesk.Revit.DB.XYZ be in 
      new Autodesk.Revit.DB.XYZ[] { bc , -bc , bd , -bd } )
      {
        // Each probe is shifted by pointOffset along plus and minus both axes.
        bb . Add ( az + ( be * pointOffset ) );
      }
      global::Geometry.Pose bf = ba.Profile . Left;
      // The last probe is the point projected onto the profile's Left plane and then raised by one
      // unit along world Z.
      bb . Add ( RevitExtensions.PointTransforms.ProjectOntoPlane( az, RevitExtensions.ElementConverters.ToPlane( bf ) ) + 
      Autodesk.Revit.DB.XYZ.BasisZ );
      return bb;
    }
    public static System.Collections.Generic.List<Diagram.Model.Block2> GetNonEmptyItems( 
    this System.Collections.Generic.List<ElementTagExport.ElementGroup> ay )
    {
      System.Collections.Generic.List<Diagram.Model.Block2> az = 
      new System.Collections.Generic.List<Diagram.Model.Block2>(  );
      foreach( ElementTagExport.ElementGroup bb in ay )
      {
        foreach( Diagram.Model.Block2 bd in bb.Blocks )
        {
          // A null block is skipped through ?. and ?? false; a block is kept only if its Items has
          // at least one entry.
          if( bd?.Items.Any(  ) ?? false )
          az.Add( bd );
        }
      }
      return az;
    }
    public static System.Collections.Generic.List<global::Geometry.Vector3D> GetBoundingBoxCorners( 
    this Autodesk.Revit.DB.Element ay , ElementTagExport.IExportSettings az )
    {
      // No bounding box in the profile view gives null, not an empty list.
      Autodesk.Revit.DB.BoundingBoxXYZ 
      ba = ay.get_BoundingBox( az.Profile.View );
      if(ba == null )
      return null ;
      global::Geometry.Vector3 
      bb = az.Profile.Header;
      global::Geometry.Vector3 
      bc = az.Profile.Footer;
      global::Geometry.Pose bd = az.Profile . Left ;
      global::Geometry.Vector3D be = App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( 
      RevitExtensions.ElementConverters.XyzToPointData( ba.Min ), bd  );
      global::Geometry.Vector3D bf = App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( 
      RevitExtensions.ElementConverters.XyzToPointData( ba.Max ), bd  );
      // Box Min and Max are projected onto the Left plane; their midpoint is the center of the
      // four returned points.
      global::Geometry.Vector3D bg = ( be + bf )/2;
      // Half of DistanceAlong is used as the reach along each direction; if DistanceAlong along
      // Header gives 4, the points are center plus and minus 2 times Header.
      System.Double bh = App.Geometry.GeometryExtensions3.DistanceAlong( be , bf ,bb )/2;
      System.Double bi = App.Geometry.GeometryExtensions3.DistanceAlong( be , bf ,bc )/2;
      return 
      new System.Collections.Generic.List<global::Geometry.Vector3D>(  ){ bg+( bb * bh ), bg - ( bb * bh ), 
      bg+( bc * bi ), bg - ( bc * bi ) };
    }
    public static System.Collections.Generic.Dictionary<Diagram.Model.ElementNode,App.Settings.SettingsBase> MapItemsToValues( 
    this System.Collections.Generic.List<Diagram.Model.ElementNode> ay , ChangeSets az , ElementTagExport.IExportSettings ba )
    {
      System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,App.Settings.SettingsBase> bb = 
      new System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,App.Settings.SettingsBase>(  );
      // Indexer assignment means that when one element key appears in several groups, the settings
      // of the last group win.
      foreach( ElementTagExport.ElementGroup be in CollectAllTags( az) )
      {
        foreach( Autodesk.Revit.DB.Element bg in be.Elements )
        {
          ElementTagExport.ElementKey2 bh = ToIdPair(bg ,ba );
          bb[ bh ] = be.Settings;
        }
      }
      var bc = 
      new System.Collections.Generic.Dictionary<Diagram.Model.ElementNode,App.Settings.SettingsBase>(  );
      // Nodes whose Owner key has no entry are left out of the result instead of being mapped to
      // null.
      foreach( Diagram.Model.ElementNode bj in ay )
      {
        ElementTagExport.ElementKey2 bl = ToIdPair(bj.Owner );
        App.Settings.SettingsBase bm;
        if( bb.TryGetValue( bl , out bm ) )
        {
          bc[ bj ] = bm;
        }
      }
      return bc;
    }
    public static App.Settings.ExportOptions ApplyDistance(this App.Settings.ExportOptions ay, double az)
    {
      // The options are deep-cloned, so scaling the sections never changes the caller's object.
      var ba = Diagnostics.Cloner.DeepClone<App.Settings.ExportOptions>( ay );
      foreach(var bc in ba.Sections)
      {
        ViewTagExtensions.ScaleGeometryDynamic( bc , az );
      }
      return ba;
    }
    public static Configuration2.OptionsBase WrapElementForCategory( this App.Settings.SettingsBase ay , 
    Autodesk.Revit.DB.BuiltInCategory az , ElementTagExport.IExportSettings ba )
    {
      // Only a ScaledSettings whose category is in the primary list gets a fresh DefaultOptions
      // carrying just Render; every other case returns GetSourceKey's result directly.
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
      // Both resolvers read a pane from the current application's PrimaryService, so they need a
      // current application instance.
      return Geometry5.RevitApplication.Current.PrimaryService.GetPane<App.Settings.SettingsProvider>(  );
    }
    public static App.Settings.CompositeSettings ResolveService()
    {
      return Geometry5.RevitApplication.Current.PrimaryService.GetPane<App.Settings.CompositeSettings>(  );
    }
    public static System.Boolean IsValidSpatialElement( 
    this Autodesk.Revit.DB.SpatialElement ay , ElementTagExport.IExportSettings az , Autodesk.Revit.DB.Transform ba , 
    Autodesk.Revit.DB.ElementId bb )
    {
      // Checks run from cheap to costly: zero area, non-zero spatial status, missing bounding box,
      // parameter id mismatch, and finally the IntersectsSpace test.
      if(ay.Area == 0d )
      return false ;
      if( RevitExtensions.ElementExtensions.GetSpatialStatus( ay ) != 0 )
      return false ;
      // The bounding box check applies only to elements of the host document; elements from a
      // linked document skip it.
      if(!ay.Document.IsLinked && ay.get_BoundingBox( az.Profile.View )== null )
      return false ;
      // The element id stored in this built-in parameter must equal bb, which BuildRoomPlacements
      // fills from GetLinkedPhaseId.
      if(ay.get_Parameter( ( Autodesk.Revit.DB.BuiltInParameter)(- 1012113 ) ) . AsElementId(  )!= bb )
      return false ;
      if(!IntersectsSpace( ay ,ba , az.Profile ) )
      return false ;
      return true ;
    }
    public static Autodesk.Revit.DB.Transform GetCentroidTransform( 
    this Autodesk.Revit.DB.FamilyInstance ay , ElementTagExport.IExportSettings az )
    {
      // Cache lookup is keyed first by the Left plane's normal and then by element key; mirrored
      // instances neither read from nor write to the cache.
      global::Geometry.Vector3 ba = az.Profile.Left . Normal ;
      ElementTagExport.ElementKey2 bb = ToIdPair(ay ,az );
      if(!ay.Mirrored && transformCache.TryGetValue( ba , out System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Autodesk.Revit.DB.Transform> bc ))
      {
        if(bc.TryGetValue( bb , out Autodesk.Revit.DB.Transform bo ) )
        return bo ;
      }
      // Null is returned, and nothing is cached, when there is no location, no usable solid, no
      // point location, or a centroid failure.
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
      // The largest solid by volume is chosen; the count check above guarantees First has an
      // element.
      Autodesk.Revit.DB.Solid bg = bd . OrderByDescending ( xv => xv.Volume ) . First (  );
      Autodesk.Revit.DB.XYZ bh = null;
      try
      {
        // A ComputeCentroid exception becomes a null result instead of propagating to the caller.
        bh = bg.ComputeCentroid(  );
      }
      catch(System.Exception)
      {
        return null ;
      }
      global::Geometry.Vector3D bi = App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( RevitExtensions.ElementConverters.XyzToPointData( bh ), bf ); 
      Autodesk.Revit.DB.BoundingBoxXYZ boundingBox = ay.get_BoundingBox( null );
      global::Geometry.BoundingBox bj = boundingBox == null?null:Routing.PathExtensions.TransformSegment( RevitExtensions.ElementConverters.ToBoundsData( boundingBox ), bf );
      if(bj != null )
      {
        // A projected centroid that lies inside the plane-transformed bounding box within 1e-6
        // yields Identity, which returns before the caching step.
        if( App.Geometry.GeometryExtensions3.Intersects( bi, bj, 0.000001 ) == true )
        return Autodesk.Revit.DB.Transform.Identity ;
      }
      // The location point is mapped through the inverse total transform and projected; the
      // returned translation is the vector from that point to the projected centroid.
      global::Geometry.Vector3D bl = 
      App.Geometry.GeometryExtensions2.ProjectPointOntoPlane( RevitExtensions.ElementConverters.XyzToPointData( ay.GetTotalTransform(). Inverse . OfPoint( be ) ), bf );
      Autodesk.Revit.DB.Transform bm = 
      Autodesk.Revit.DB.Transform.CreateTranslation( RevitExtensions.ElementConverters.ToXyz( bi - bl ) );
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
      // Fine detail level is requested so the collected solids reflect the most detailed geometry.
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
          if( be.Volume > 0 && IsDashed( be , az ) == false)
          ba.Add( be );
        }
        else if( bd is Autodesk.Revit.DB.GeometryInstance )
        {
          // Only one level of GeometryInstance is opened; its symbol geometry is read in the
          // symbol's own coordinates, and deeper nested instances are not visited.
          foreach(Autodesk.Revit.DB.GeometryObject bg in ( bd as Autodesk.Revit.DB.GeometryInstance).GetSymbolGeometry(  ) )
          {
            if( bg is Autodesk.Revit.DB.Solid )
            {
              Autodesk.Revit.DB.Solid bh = bg as Autodesk.Revit.DB.Solid;
              if( bh.Volume > 0 && IsDashed( bh , az ) == false )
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
      // A null point gives null before any probe points are built.
      if(bc == null )
      return null ;
      System.Collections.Generic.List<Autodesk.Revit.DB.XYZ > be = 
      GetProbePoints( ay ,bc,bd );
      // Phases form the outer loop, so all seven probe points are tried in one phase before the
      // next; the first hit wins.
      foreach ( Autodesk.Revit.DB.Phase bi in ba )
      {
        foreach( Autodesk.Revit.DB.XYZ bl in be )
        {
          Autodesk.Revit.DB.SpatialElement bm = null;
          // Kind0 queries rooms and Kind1 queries spaces; any other kind queries nothing and ends
          // in null.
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
      // A missing centroid transform, for any of its null cases, propagates here as null.
      Autodesk.Revit.DB.Transform bb = GetCentroidTransform(ay , ba );
      if(bb == null )
      {
        return null ;
      }
      Autodesk.Revit.DB.Transform bc = ay.GetTotalTransform(  );
      // Composition order matters: the centroid shift acts first in local coordinates, then the
      // instance transform maps to model space; with Identity the placement point comes back
      // unchanged.
      Autodesk.Revit.DB.Transform bd = bc*bb;
      Autodesk.Revit.DB.XYZ be = GetPlacementPoint( 
      ay ,App.Options.SortOrder.Descending );
      Autodesk.Revit.DB.XYZ bf = bc.Inverse.OfPoint( be );
      return bd.OfPoint( bf );
    }
    public static System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Diagram.Model.Bundle> BuildRoomPlacements( 
    this Autodesk.Revit.DB.Document ay , Autodesk.Revit.DB.RevitLinkInstance az , ElementTagExport.IExportSettings ba , 
    App.Settings.ExportOptions bb )
    {
      // The link's total transform is used for linked documents, and identity when az is null.
      Autodesk.Revit.DB.Transform bd = 
      az?.GetTotalTransform(  )??Autodesk.Revit.DB.Transform.Identity;
      Autodesk.Revit.DB.ElementId be = GetLinkedPhaseId(ay ,az, ba.Profile.View );
      var bf = 
      new System.Collections.Generic.Dictionary<ElementTagExport.ElementKey2,Diagram.Model.Bundle>(  );
      // LogWhenFiltered is subscribed for the duration of the loop and unsubscribed with a new
      // delegate for the same method once all rooms are processed.
      Diagnostics.Logger.Subscribe( 
      new System.EventHandler<App.Attachments.TimestampedRecord>( Routing.RoutingExtensions.LogWhenFiltered ) );
      var bg = CollectFilteredElements(ay );
      foreach( Autodesk.Revit.DB.SpatialElement bi in bg )
      {
        if(!IsValidSpatialElement( bi ,ba, bd , be ) )
        continue;
        // GetBoundaryLoops returns loops by area descending, so the first is taken as the outer
        // boundary and the rest as candidate holes.
        System.Collections.Generic.List<global::Geometry.Polyline> bj = GetBoundaryLoops(bi ,ba );
        global::Geometry.Polyline bl = App.Geometry.GeometryExtensions2.CloseLoop( new global::Geometry.Polyline (  )
        { Corners = App.Geometry.GeometryExtensions3.ToVertexList( ( global::Geometry.Contour )bj . First (  ), 0.000001, 0.000001 ) }, 1E-06 );
        System.Collections.Generic.List<global::Geometry.Polyline> bm = bj.Skip( 1 ) . ToList (  ); 
        System.Collections.Generic.List<global::Geometry.Polyline> bn = new System.Collections.Generic.List<global::Geometry.Polyline>(  );
        // A self-intersecting outer loop is split by BuildOutline; if that throws, the whole room
        // is skipped and gets no entry.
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
          // Each outer piece keeps only the holes it encloses; a hole enclosed by several pieces
          // is listed under each of them.
          System.Collections.Generic.List<global::Geometry.Polyline> bu = 
          bm . Where ( bwv => bt.Encloses( bwv ) ) . ToList (  ); 
          Diagram.Model.Route bv = new Diagram.Model.Route(  )
          { Sequence = RevitExtensions.ElementExtensions.GetIntegerId( bi.Id ) , Head = bt , Stops = bu };
          // When the export options are read-only, each route is subdivided with defaultTolerance;
          // otherwise it is kept whole.
          if(bb.IsReadOnly)          
          bo . AddRange( Routing.GeometryExtensions.Subdivide( bv , defaultTolerance )); 
          else
          bo . Add( bv );
        }
        // Entries are written by key, so two rooms with the same key leave only the later bundle.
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
      // Boundaries use default SpatialElementBoundaryOptions; each loop's curves are tessellated,
      // projected onto the Left plane, simplified at 1e-6 and closed.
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
      // Sorting by area descending puts the largest loop first, which BuildRoomPlacements relies
      // on to pick the outer boundary.
      ba = ba.OrderByDescending ( xr => xr.GetArea(null))
      .ToList (  );
      return ba;
    }
  }
}
