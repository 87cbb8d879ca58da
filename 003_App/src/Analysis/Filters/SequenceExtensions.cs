/*
 * Extension methods that build and relabel lists of Order and Batch objects (outlines, notes,
 * stamps, kinds, sub-steps) and a few Record, Entry and Shelf helpers. Most methods deep- or
 * shallow-copy their input and return changed copies. NormalizeCoordinates, MarkInRange,
 * SwapLabels, CollapseSteps, AssignMatches, UniquifyIds and SetBondTags change the objects they
 * are given. Kinds are chosen from flat heights, angles and counts of notes other than
 * StringTable.IgnoredLabel. Stamps and footers are looked up by name among EntryList items from
 * PathIndex. The splitting methods (SplitNode, SplitNodeBy, SplitAll, ExpandNodes, ResolveGroups)
 * cut outlines at neighbours' edges and turn each open piece into a closed outline on a CloneNode
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Calibration;
using App.Core;
using App.FileLookup;
using App.Graph;
using Charting.Filters;
using Contouring.Model;
using Contouring.Sampling;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Model.Entities;
using Model.Interop;

namespace Analysis.Filters
{
   /// <summary>
   /// Has no fields; each method works only on its arguments and on lookups through PathIndex and
   /// StringTable.
   /// </summary>
   public static class SequenceExtensions 
   {
      
      
      /// <summary>
      /// Writes the label f into the second note of every order in a deep-copied list; a null list
      /// is logged and returned as null.
      /// </summary>
      public static List<Order> SetLabels ( this List<Order> e , string f )
      {
         if ( e == null ) { Logger.LogError(StringTable.SetLabelsNullError()); return e ; }
         // Deep copies keep the caller's orders and their note lists unchanged.
         List<Order> g = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         // Notes ["A"] become ["A", f] and ["A","B","C"] become ["A", f, "C"]. With no notes, f is
         // appended and so becomes the first note, not the second.
         foreach ( Order h in g ) if ( h.Notes.Count < 2 ) h.Notes.Add( f ) ; else h.Notes[1] = f ;
         return g ;
         
      }
      
      
      /// <summary>
      /// Single-order form of SetLabels. The order is copied here and copied again inside
      /// SetLabels, and the one result is taken back out of the list.
      /// </summary>
      public static Order SetLabel ( this Order e , string f )
      {
         if ( e == null ) { Logger.LogError(StringTable.SetLabelNullError()); return e ; }
         Order g = e.DeepCopy<Order>() ;
         return new List<Order>() { g }.SetLabels( f )[ 0 ] ;
         
      }
      
      
      /// <summary>
      /// Gives each batch to the order whose outline contains the batch's centre. Works on deep
      /// copies of both lists, so the caller's orders and batches are unchanged. g is the tolerance
      /// for the centre and h the tolerance for the containment test.
      /// </summary>
      public static List<Order> AssignSteps ( this List<Order> e , List<Batch> f , double g = 0.000001E0 , double h = 0.000001E0 )
      {
         if ( e == null ) { Logger.LogError(StringTable.AssignStepsNodesNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.AssignStepsStepsNullError()); return e ; }
         List<Order> i = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         foreach ( Batch k in new List<Batch>( f.Select( b => b.DeepCopy<Batch>( ) ).ToList()) )
         {
            // A batch whose centre cannot be found (null) is skipped and is missing from every
            // order in the result.
            Point2 l = ( (global::Geometry.Model.Curve2)k.ToPolyline() ).GetCenter(g) ;
            if ( l != null )
            {
               // Only the first containing order gets the batch, so overlapping orders never share
               // a batch. A batch inside no order is dropped.
               Order m = ( i.FindContaining(l, false, h) ).Matches.FirstOrDefault() ;
               if ( m != null )
               {
                  // Orders that had no batch list get one here, so only orders that receive a
                  // batch are changed.
                  if ( m.Batches == null ) m.Batches = new List<Batch>() ;
                  m.Batches.Add( k ) ;
               }
               
            }
            
         }
         
         return i ;
         
      }
      
      
      /// <summary>
      /// Returns a copy of the order with Stamp set to the EntryList whose name fits the order's
      /// Priority. When f is true, each of its batches also gets a footer through ResolveStep.
      /// </summary>
      public static Order ResolveNode ( this Order e , bool f = false )
      {
         if ( e == null ) { Logger.LogError(StringTable.ResolveNodeNullError()); return null ; }
         Order g = e.DeepCopy<Order>() ;
         // Each PathIndex item under the stamp key is cast with "as", so the list can hold nulls
         // for items that are not EntryList.
         List<EntryList> h = PathIndex.GetItemsFor( StringTable.StampLookupKey() ).Select( ( IResettable item ) => item as EntryList ).ToList() ;
         // When no entries exist, the error is logged and the copy is returned with its old Stamp.
         if ( h.Count == 0 ) { Logger.LogError(StringTable.NoStampsError()); return g ; }
         // An existing stamp is overwritten after a warning, so calling this twice on an order
         // replaces the first stamp.
         if ( g.Stamp != null ) Logger.LogWarning(string.Format(StringTable.NodeStampReplacedWarning(), g.Id)) ; else Logger.LogInfo(string.Format(StringTable.NodeStampAssignedInfo(), g.Id)) ;
         // The six Horizontal kinds share the primary stamp, the three Sloped kinds share the
         // secondary stamp, and VerticalShared uses the tertiary stamp. Every other kind,
         // VerticalSingle and Unassigned included, takes the default stamp.
         switch ( g.Priority )
         {
            case FeatureKind.HorizontalUpper :
            case FeatureKind.HorizontalLower :
            case FeatureKind.HorizontalShared :
            case FeatureKind.HorizontalInner :
            case FeatureKind.HorizontalSingle :
            case FeatureKind.HorizontalOther :
               g.Stamp = h.Where( p => p.Name == StringTable.PrimaryStampName( ) ).FirstOrDefault() ;
               break ;
            case FeatureKind.SlopedShared :
            case FeatureKind.SlopedSingle :
            case FeatureKind.SlopedOther :
               g.Stamp = h.Where( p => p.Name == StringTable.SecondaryStampName( ) ).FirstOrDefault() ;
               break ;
            case FeatureKind.VerticalShared :
               g.Stamp = h.Where( p => p.Name == StringTable.TertiaryStampName( ) ).FirstOrDefault() ;
               break ;
            default :
               // FirstOrDefault leaves Stamp null when no entry carries the wanted name; no error
               // is logged for that case.
               g.Stamp = h.Where( p => p.Name == StringTable.DefaultStampName( ) ).FirstOrDefault() ;
               break ;
         }
         
         
         // Needs a non-null Batches list when f is true. Each batch is replaced by its resolved
         // copy, in the same position.
         if ( f ) { for ( int i = 0 ; i < g.Batches.Count ; i++ ) g.Batches[ i ] = g.Batches[ i ].ResolveStep( ) ; }
         return g ;
         
      }
      
      
      /// <summary>
      /// Returns a copy of the batch with Footer set from the PathIndex entries. It uses the same
      /// lookup key and the same empty-list handling as ResolveNode.
      /// </summary>
      public static Batch ResolveStep ( this Batch e )
      {
         if ( e == null ) { Logger.LogError(StringTable.ResolveStepNullError()); return null ; }
         Batch f = e.DeepCopy<Batch>() ;
         List<EntryList> g = PathIndex.GetItemsFor( StringTable.StampLookupKey() ).Select( ( IResettable item ) => item as EntryList ).ToList() ;
         if ( g.Count == 0 ) { Logger.LogError(StringTable.NoStampsError()); return f ; }
         // Replacing an existing footer logs a warning; setting the first one logs info.
         if ( f.Footer != null ) Logger.LogWarning(string.Format(StringTable.StepFooterReplacedWarning(), f.Id)) ; else Logger.LogInfo(string.Format(StringTable.StepFooterAssignedInfo(), f.Id)) ;
         ComponentFlag h = f.Status ;
         if ( (int) h >= 0 && (int) h <= 10 )
            f.Footer = g.Where( p => p.Name == StringTable.StepFooterName( ) ).FirstOrDefault() ;
         else
            f.Footer = g.Where( p => p.Name == StringTable.StepFooterName( ) ).FirstOrDefault() ;
         
         
         return f ;
         
      }
      
      
      /// <summary>
      /// Copies the order and replaces every note equal to f with g. Notes that do not match stay
      /// as they are.
      /// </summary>
      public static Order ReplaceLabel ( this Order e , string f , string g )
      {
         if ( e == null ) { Logger.LogError(StringTable.ReplaceLabelNullError()); return e ; }
         Order h = e.DeepCopy<Order>() ;
         for ( int i = 0 ; i < h.Notes.Count ; i++ ) if ( h.Notes[ i ] == f ) h.Notes[ i ] = g ;
         return h ;
         
      }
      
      
      /// <summary>
      /// Applies the pairs (f[i], g[i]) to every order one pair at a time, through ReplaceLabel.
      /// </summary>
      public static List<Order> ReplaceLabels ( this List<Order> e , List<string> f , List<string> g )
      {
         if ( e == null ) { Logger.LogError(StringTable.ReplaceLabelsNullError()); return e ; }
         List<Order> h = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         // When the two lists differ in length, the copies are returned with no replacement made.
         if ( f.Count != g.Count ) { Logger.LogError(StringTable.LabelCountMismatchError()); return h ; }
         // Pairs run in list order, so replacements chain. With f = ["A","B"] and g = ["B","C"], a
         // note "A" becomes "B" and then "C". Each pass copies every order again.
         for ( int i = 0 ; i < f.Count ; i++ ) { for ( int j = 0 ; j < h.Count ; j++ ) h[ j ] = h[ j ].ReplaceLabel( f[ i ] , g[ i ] ) ; }
         return h ;
         
      }
      
      
      /// <summary>
      /// Replaces each copied order's Items with the wrapped result of OffsetPolyline, called with
      /// f and g. There is no null check, so a null list fails in Select.
      /// </summary>
      public static List<Order> AssignCoordinates ( this List<Order> e , double f = 0.000001E0 , double g = 0.000001E0 )
      {
         List<Order> h = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         foreach ( Order l in h ) l.Items = GeometryExtensions3.WrapShapes( l.ToPolyline().OffsetPolyline( f , g ) );
         return h ;
         
      }
      
      
      /// <summary>
      /// Makes a copy whose Items, Batches, Notes and Components are new collections. Adding to or
      /// removing from the clone's lists leaves the original's lists alone, but the elements in
      /// them are shared.
      /// </summary>
      public static Order CloneNode ( this Order e )
      {
         if ( e == null ) { Logger.LogError(StringTable.CloneNodeNullError()); return null ; }
         Order f = e.ShallowCopy<Order>( true ) ;
         f.Items = new List<Shelf>( e.Items ) ;
         f.Batches = new List<Batch>( e.Batches ) ;
         f.Notes = new List<string>( e.Notes ) ;
         f.Stamp = e.Stamp ;
         f.Priority = e.Priority ;
         // A null or empty Components on the source gives the clone an empty collection, never
         // null.
         if ( e.Components != null && e.Components.Count > 0 ) f.Components = new ComponentCollection( e.Components ) ; else f.Components = new ComponentCollection() ;
         return f ;
         
      }
      
      
      /// <summary>
      /// Greedy pass that keeps the first pending order and drops its neighbours from the pending
      /// list. The kept orders are the same instances, not copies.
      /// </summary>
      public static List<Order> OrderNodes ( this List<Order> e )
      {
         List<Order> f = new List<Order>( e ) ;
         List<Order> g = new List<Order>() ;
         while ( f.Count > 0 )
         {
            Order h = f[ 0 ] ;
            // Neighbours are searched in the full input, so a neighbour already kept or dropped is
            // simply not found in the pending list. For a chain A-B-C, A is kept, B is dropped,
            // then C is kept, giving [A, C].
            foreach ( Order j in h.FindNeighbors( e ) ) f.Remove( j ) ;
            g.Add( h ) ;
            f.RemoveAt( 0 ) ;
         }
         
         return g ;
         
      }
      
      
      /// <summary>
      /// Deep-copies the groups, then shallow-copies each order into new group lists. In each
      /// group, orders whose first note is the group's most frequent name get their outline
      /// reversed, unless IsHollowRegion is true for them.
      /// </summary>
      public static List<List<Order>> RefineGroups ( this List<List<Order>> e )
      {
         List<List<Order>> o = new List<List<Order>>( e.Select( group => group.Select( n => n.DeepCopy<Order>( ) ).ToList<Order>() ).ToList()) ;
         List<List<Order>> f = new List<List<Order>>() ;
         foreach ( List<Order> p in o )
         {
            f.Add( new List<Order>() ) ;
            // Only the new group lists and shallow copies are changed below, so the caller's
            // groups stay as they were.
            foreach ( Order i in p ) f.Last( ).Add( i.ShallowCopy<Order>( ) ) ;
         }
         
         foreach ( List<Order> j in f )
         {
            string k = j.FindMostFrequentName() ;
            // The reversal is only done when the order has at least one note. IsHollowRegion is
            // checked against the order's own group with tolerance 1e-6.
            foreach ( Order l in j ) if ( l.Notes.Count > 0 && l.Notes[ 0 ] == k && ! l.IsHollowRegion( j , 0.000001E0 ) ) l.Items = GeometryExtensions3.WrapShapes( l.ToPolyline().Reversed() );
         }
         
         return f ;
         
      }
      
      
      /// <summary>
      /// Changes the given orders in place, with no copy. Each order's outline, and each batch
      /// outline, is reversed when IsHollowRegion against the whole list is false. Needs non-null
      /// Batches on every order.
      /// </summary>
      public static void NormalizeCoordinates ( this List<Order> e )
      {
         if ( e == null ) return ;
         foreach ( Order g in e )
         {
            if ( ! g.IsHollowRegion( e , 0.000001E0 ) ) g.Items = GeometryExtensions3.WrapShapes( g.ToPolyline().Reversed() );
            for ( int h = 0 ; h < g.Batches.Count ; h++ ) if ( ! g.Batches[ h ].ToPolyline().IsHollowRegion( e , 0.000001E0 ) ) g.Batches[ h ].Shelves = GeometryExtensions3.WrapShapes( g.Batches[ h ].ToPolyline().Reversed() );
         }
         
      }
      
      
      /// <summary>
      /// Changes the order in place. When the areas of its batches add up exactly to the area of
      /// its own outline, each batch is rebuilt from its outline offset by -0.01. In any other case
      /// the order is returned as it is.
      /// </summary>
      public static Order CollapseSteps ( this Order e )
      {
         if ( e == null ) { Logger.LogError(StringTable.CollapseStepsNullError()); return e ; }
         if ( e.Batches.Count == 0 ) return e ;
         List<double> g = new List<double>() ;
         List<Path2> h = new List<Path2>() ;
         double j ;
         Path2 k ;
         double m ;
         foreach ( Batch p in e.Batches )
         {
            // Each batch's shelf contents are joined into one path; both the path and its area are
            // kept for the rebuild below.
            k = CurveFactory.ToPath( p.Shelves.Select( shelf => shelf.Contents ).ToList<Curve3>() ) ;
            m = ( (Surface3) k ).Area( 0.000001E0 ) ;
            g.Add( m ) ;
            h.Add( k ) ;
         }
         
         double n = g.Sum() ;
         j = ( (Surface3) CurveFactory.ToPath( e.Items.Select( shelf => shelf.Contents ).ToList<Curve3>() ) ).Area( 0.000001E0 ) ;
         // The areas are compared with exact equality, so a total that differs in the last digit
         // leaves the order untouched.
         if ( n != j ) return e ;
         double s = - 0.01E0 ;
         // The old batches are cleared only after every area has been read, because the paths kept
         // in h come from them.
         e.Batches.Clear( ) ;
         foreach ( Path2 t in h )
         {
            // Each kept path is turned back into a polyline through its vertices, then offset by
            // s. The new batch holds only these shelves; no other property of the old batch is
            // carried over.
            List<Shelf> u = GeometryExtensions3.WrapShapes( CurveFactory.ToPolyline( t.GetVerticesDynamic( 0.000001E0 , 0.000001E0 ) ).Offset( s , (Vector) null , false , 0.000001E0 , 0.000001E0 ) ).ToList() ;
            Batch v = new Batch() { Shelves = u } ;
            e.Batches.Add( v ) ;
         }
         
         return e ;
         
      }
      
      
      /// <summary>
      /// Returns shallow copies of the orders with empty batch lists; the originals keep their
      /// batches.
      /// </summary>
      public static List<Order> ClearSteps ( this List<Order> e )
      {
         List<Order> f = new List<Order>() ;
         foreach ( Order i in e )
         {
            Order h = i.ShallowCopy<Order>( ) ;
            h.Batches = new List<Batch>() ;
            f.Add( h ) ;
         }
         
         return f ;
         
      }
      
      
      /// <summary>
      /// Returns shallow copies of the orders that keep only batches whose Name differs from f. The
      /// kept batches are themselves shallow-copied.
      /// </summary>
      public static List<Order> RemoveStepsLabeled ( this List<Order> e , string f )
      {
         List<Order> g = new List<Order>() ;
         foreach ( Order l in e )
         {
            Order i = l.ShallowCopy<Order>( ) ;
            i.Batches = new List<Batch>() ;
            foreach ( Batch k in l.Batches ) if ( k.Name != f ) i.Batches.Add( k.ShallowCopy<Batch>() ) ;
            g.Add( i ) ;
         }
         
         return g ;
         
      }
      
      
      public static List<Order> ExcludeNode ( this List<Order> e , Order f )
      {
         // Deep-copies the list and drops every order with the same Id as f, so duplicates of that
         // Id all go.
         return new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()).Where( n => n.Id != f.Id ).ToList() ;
         
      }
      
      
      /// <summary>
      /// Removes every order whose Id matches any order in f. Each ExcludeNode call deep-copies the
      /// list again.
      /// </summary>
      public static List<Order> ExcludeNodes ( this List<Order> e , List<Order> f )
      {
         List<Order> g = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         foreach ( Order i in new List<Order>( f.Select( n => n.DeepCopy<Order>( ) ).ToList()) ) g = g.ExcludeNode( i ) ;
         return g ;
         
      }
      
      
      /// <summary>
      /// Renames notes in place on the given orders, using f as the source labels and g as their
      /// replacements. The result holds the same instances. A length mismatch logs an error and
      /// returns the input.
      /// </summary>
      public static List<Order> SwapLabels ( this List<Order> e , List<string> f , List<string> g )
      {
         if ( e == null ) return e ;
         if ( f.Count != g.Count ) { Logger.LogError(StringTable.SwapLabelsCountMismatchError()); return e ; }
         List<Order> h = new List<Order>() ;
         foreach ( Order j in e ) if ( j.Notes == null ) h.Add( j ) ; else {
         // Each note is looked up once against its original value, so pairs can swap. With f =
         // ["A","B"] and g = ["B","A"], notes ["A","B"] become ["B","A"]. When f holds a value
         // twice, IndexOf uses its first position.
         for ( int k = 0 ; k < j.Notes.Count ; k++ ) if ( f.Contains( j.Notes[ k ] ) )
         {
            int l = f.IndexOf( j.Notes[ k ] ) ;
            j.Notes[ k ] = g[ l ] ;
         }
         
         h.Add( j ) ;
         }

         return h ;
         
      }
      
      
      /// <summary>
      /// The copy gets the list f itself, so later changes to f show up in the order's notes.
      /// </summary>
      public static Order SetLabelList ( this Order e , List<string> f )
      {
         if ( e == null ) { Logger.LogError(StringTable.SetLabelListNullError()); return e ; }
         Order g = e.DeepCopy<Order>() ;
         g.Notes = f ;
         return g ;
         
      }
      
      
      /// <summary>
      /// Sets Stamp to f on copies of all orders when g is null or empty. Otherwise only orders
      /// whose Tags component has Notes contained in g are stamped. Orders without Tags are left
      /// unchanged.
      /// </summary>
      public static List<Order> SetNodeKind ( this List<Order> e , Label2 f , List<string> g = null )
      {
         List<Order> n = new List<Order>( e.Select( o => o.DeepCopy<Order>( ) ).ToList()) ;
         List<Order> h = new List<Order>() ;
         foreach ( Order j in n )
         {
            if ( g == null || g.Count( ) == 0 ) j.Stamp = f ; else {
            Tags k = j.GetComponent<Tags>( typeof( Tags ) ) ;
            if ( k != null && g.Contains( k.Notes ) ) j.Stamp = f ;
            }

            h.Add( j ) ;
         }
         
         return h ;
         
      }
      
      
      /// <summary>
      /// Batch form of SetNodeKind that sets Footer. Unlike the order form, only a null g selects
      /// all batches; an empty g matches no batch.
      /// </summary>
      public static List<Batch> SetNodeKind ( this List<Batch> e , Label2 f , List<string> g = null )
      {
         List<Batch> n = new List<Batch>( e.Select( b => b.DeepCopy<Batch>( ) ).ToList()) ;
         List<Batch> h = new List<Batch>() ;
         foreach ( Batch j in n )
         {
            if ( g == null ) j.Footer = f ; else {
            Tags k = j.GetComponent<Tags>( typeof( Tags ) ) ;
            if ( k != null && g.Contains( k.Notes ) ) j.Footer = f ;
            }

            h.Add( j ) ;
         }
         
         return h ;
         
      }
      
      
      /// <summary>
      /// Among orders that are flat (equal min and max height at argument 3), finds those at the
      /// lowest such height. Those with one non-ignored note get kind g, those with two get kind f.
      /// </summary>
      public static List<Order> AssignKinds ( this List<Order> e , FeatureKind f = FeatureKind.HorizontalShared , FeatureKind g = FeatureKind.HorizontalSingle )
      {
         List<Order> i = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         // The start value 1E10 stands above any real height. When no order is flat, no order can
         // match and the warning path below is taken.
         double j = 1E10 ;
         foreach ( Order l in i ) if ( l.GetMinHeight( 3 ) == l.GetMaxHeight( 3 ) ) j = Math.Min( j , l.GetMinHeight( 3 ) ) ;
         // With flat orders at heights 0 and 3, only those at 0 are picked. An order with more
         // than two non-ignored notes keeps its kind.
         List<Order> m = new List<Order>( i.Where( n => n.GetMinHeight( 3 ) == j && n.GetMaxHeight( 3 ) == j ).ToList()) ;
         if ( m.Count == 0 ) { Logger.LogWarning(StringTable.NoLevelNodesWarning()); return i; }
         foreach ( Order n in m ) if ( new List<string>( n.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 1 ) n.Priority = g ; else if ( new List<string>( n.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 2 ) n.Priority = f ;
         return i ;
         
      }
      
      
      /// <summary>
      /// Returns a shallow copy of the entry whose Source is a deep copy of the point. A null entry
      /// or point is logged and the entry is returned.
      /// </summary>
      public static Entry WithTarget ( this Entry e , Point2 f )
      {
         if ( e == null ) { Logger.LogError(StringTable.EntryNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.PointNullError()); return e ; }
         Entry g = e.ShallowCopy<Entry>( ) ;
         g.Source = f.DeepCopy<Point2>( ) ;
         return g ;
         
      }
      
      /// <summary>
      /// Uses dynamic dispatch, so the WithTarget overload is chosen from the runtime types of e
      /// and f. Pairs with no matching public overload fall to the private Entity/Curve3 overload,
      /// which returns null.
      /// </summary>
      public static Entity ConvertTo ( this Entity e , Curve3 f )
      {
         return SequenceExtensions.WithTarget( (dynamic) e , (dynamic) f ) ;
      }
      
      /// <summary>
      /// Returns a shallow copy of the order whose Items wrap a deep copy of the curve. Other
      /// fields are shared with the source.
      /// </summary>
      public static Order WithTarget ( this Order e , Curve3 f )
      {
         if ( e == null ) { Logger.LogError(StringTable.NodeNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.NodeCurveNullError()); return e ; }
         Order g = e.ShallowCopy<Order>( ) ;
         g.Items = GeometryExtensions2.WrapShapes( f.DeepCopy<Curve3>( ) );
         return g ;
         
      }
      
      
      /// <summary>
      /// Same as the Order form, but replaces the batch's Shelves.
      /// </summary>
      public static Batch WithTarget ( this Batch e , Curve3 f )
      {
         if ( e == null ) { Logger.LogError(StringTable.StepNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.StepCurveNullError()); return e ; }
         Batch g = e.ShallowCopy<Batch>( ) ;
         g.Shelves = GeometryExtensions2.WrapShapes( f.DeepCopy<Curve3>( ) );
         return g ;
         
      }
      
      
      /// <summary>
      /// Returns a shallow copy of the shelf holding a deep copy of the curve in Contents.
      /// </summary>
      public static Shelf WithTarget ( this Shelf e , Curve3 f )
      {
         if ( e == null ) { Logger.LogError(StringTable.ShelfNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.ShelfCurveNullError()); return e ; }
         Shelf g = e.ShallowCopy<Shelf>( ) ;
         g.Contents = f.DeepCopy<Curve3>( ) ;
         return g ;
         
      }
      
      
      /// <summary>
      /// Deep-copies the record but assigns the point itself to Layout, so the caller's point and
      /// the copy share it.
      /// </summary>
      public static Record WithTarget ( this Record e , Point2 f )
      {
         if ( e == null ) { Logger.LogError(StringTable.RecordNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.RecordPointNullError()); return e ; }
         Record g = e.DeepCopy<Record>( ) ;
         g.Layout = f ;
         return g ;
         
      }
      
      /// <summary>
      /// Fallback for ConvertTo's dynamic call; returns null.
      /// </summary>
      private static Entity WithTarget ( Entity e , Curve3 f ) => null ;
      public static Order WithSteps ( this Order e , List<global::Model.Interop.Shape> f )
      {
         if ( e == null ) { Logger.LogError(StringTable.WithStepsNodeNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.WithStepsListNullError()); return e ; }
         Order g = e.ShallowCopy<Order>( ) ;
         // Each shape must be a Batch at runtime; Cast throws InvalidCastException on the first
         // one that is not.
         g.Batches = new List<Batch>( f.Cast<Batch>( ).ToList()) ;
         return g ;
         
      }
      
      
      /// <summary>
      /// Runs the batch form of SetNodeKind on every copied order's batches, with the same rule for
      /// g.
      /// </summary>
      public static List<Order> SetChildKinds ( this List<Order> e , Label2 f , List<string> g = null )
      {
         List<Order> h = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         foreach ( Order l in h ) l.Batches = l.Batches.SetNodeKind(f , g) ;
         return h ;
         
      }
      
      
      public static List<Batch> SetStepKind ( this List<Batch> e , ComponentFlag f )
      {
         // The whole list is deep-copied at once, and then every batch gets Status f.
         List<Batch> g = e.DeepCopy<List<Batch>>() ;
         foreach ( Batch i in g ) i.Status = f ;
         return g ;
         
      }
      
      
      public static Batch WithCurves ( this Batch e , List<Coordinate> f )
      {
         if ( e == null ) { Logger.LogError(StringTable.StepAppendNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.StepAppendListNullError()); return e ; }
         Batch g = e.ShallowCopy<Batch>( ) ;
         // Every coordinate must be a Curve3 at runtime, or Cast throws. The curves become the new
         // shelves of a shallow copy.
         g.Shelves = GeometryExtensions2.WrapShapes( f.Cast<Curve3>( ).ToList<Curve3>() );
         return g ;
         
      }
      
      
      public static Order WithCurves ( this Order e , List<Coordinate> f )
      {
         if ( e == null ) { Logger.LogError(StringTable.NodeAppendNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.NodeAppendListNullError()); return e ; }
         Order g = e.ShallowCopy<Order>( ) ;
         // Order form: the curves become the new Items of a shallow copy.
         g.Items = GeometryExtensions2.WrapShapes( f.Cast<Curve3>( ).ToList<Curve3>() );
         return g ;
         
      }
      
      
      public static Record WithCurves ( this Record e , List<Coordinate> f )
      {
         if ( e == null ) { Logger.LogError(StringTable.RecordAppendNullError()); return e ; }
         if ( f == null ) { Logger.LogError(StringTable.RecordAppendListNullError()); return e ; }
         Record g = e.ShallowCopy<Record>( ) ;
         // The curves are merged into chains with tolerance 1e-6, and only the first chain is kept
         // as the copy's Style.
         g.Style = global::Geometry.GeometryExtensions2.MergeChains( f.Cast<Curve3>( ).ToList<Curve3>() , 0.000001E0 ) [ 0 ] ;
         return g ;
         
      }
      
      
      /// <summary>
      /// Sets Stamp to f on copied orders whose Priority equals g.
      /// </summary>
      public static List<Order> SetNodeKindWhere ( this List<Order> e , Label2 f , FeatureKind g )
      {
         List<Order> h = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         foreach ( Order j in h ) if ( j.Priority == g ) j.Stamp = f ;
         return h ;
         
      }
      
      
      /// <summary>
      /// Sets every copied order's Priority to f.
      /// </summary>
      public static List<Order> SetKindAll ( this List<Order> e , FeatureKind f )
      {
         List<Order> g = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         foreach ( Order k in g ) k.Priority = f ;
         return g ;
         
      }
      
      
      public static List<Order> AssignKindsByLabels ( this List<Order> e )
      {
         List<Order> f = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         // Kinds follow the count of notes other than the ignored label: 0 gives Unassigned, 1
         // VerticalSingle, 2 VerticalShared. Three or more leave the kind unchanged.
         foreach ( Order h in f ) if ( new List<string>( h.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 0 ) h.Priority = FeatureKind.Unassigned ; else if ( new List<string>( h.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 1 ) h.Priority = FeatureKind.VerticalSingle ; else if ( new List<string>( h.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 2 ) h.Priority = FeatureKind.VerticalShared ;
         return f ;
         
      }
      
      
      /// <summary>
      /// Changes orders in place. An order gets kind g when its angle (from GetAngle with
      /// tolerances j and k) lies in [h, i], by default 88 to 92 inclusive, and its outline meets
      /// at least one of the segments.
      /// </summary>
      public static void MarkInRange ( this List<Order> e , List<Segment> f , FeatureKind g , double h = 0.88E2 , double i = 0.92E2 , double j = 0.000001E0 , double k = 0.000001E0 )
      {
         if ( e == null || f == null ) return ;
         foreach ( Segment m in f )
         {
            for ( int n = 0 ; n < e.Count ; n++ )
            {
               double o = ( (Entity) e[ n ] ).GetAngle( j , k ) ;
               // An order that meets several segments is set again each time, always to the same
               // g.
               if ( o >= h && o <= i && !e[ n ].ToPolyline().IntersectionPoints( m , false , 0.000001E0 ) .Count.Equals( 0 ) ) e[ n ].Priority = g ;
            }
            
         }
         
      }
      
      
      /// <summary>
      /// For each pin holder, replaces its Outline with the first polyline that contains the
      /// midpoint taken from the old outline. Holders are changed in place and returned in the same
      /// order.
      /// </summary>
      public static List<IPinHolder> AssignMatches ( this List<Polyline> e , List<IPinHolder> f )
      {
         List<IPinHolder> g = new List<IPinHolder>() ;
         foreach ( IPinHolder i in f )
         {
            Point2 j = i.Outline.FindIntersectionMidpoint(false , 0.000001E0 ) ;
            // When no polyline contains the point, Outline becomes null.
            Polyline k = e.Where( s => ( (Curve3) s ).DispatchContains( new List<Point2>() { j } , true , 0.000001E0 ) ).FirstOrDefault() ;
            i.Outline = k ;
            g.Add( i ) ;
         }
         
         return g ;
         
      }
      
      
      /// <summary>
      /// Gives kinds to sloped orders: those whose max height is not the lowest flat height and
      /// whose rounded angle is 92 or more, or 88 or less. One non-ignored note gives f and two
      /// give g.
      /// </summary>
      public static List<Order> AssignKindsByRange ( this List<Order> e , FeatureKind f = FeatureKind.SlopedSingle , FeatureKind g = FeatureKind.SlopedShared , FeatureKind h = FeatureKind.HorizontalShared )
      {
         List<Order> i = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         double j = 1E10 ;
         double k = - 1E10 ;
         // j and k end as the lowest and highest flat heights. With no flat order they stay at
         // 1E10 and -1E10.
         foreach ( Order n in i ) if ( n.GetMinHeight( 3 ) == n.GetMaxHeight( 3 ) )
         {
            j = Math.Min( j , n.GetMinHeight( 3 ) ) ;
            k = Math.Max( k , n.GetMaxHeight( 3 ) ) ;
         }
         
         // The angle is rounded first, so 91.6 becomes 92 and counts as sloped, while 91.4 becomes
         // 91 and does not.
         List<Order> l = new List<Order>( i.Where( n => n.GetMaxHeight( 3 ) != j && ( Math.Round( ( (Entity) n ).GetAngle( 0.000001E0 , 0.000001E0 ) ) >= 0.92E2 || Math.Round( ( (Entity) n ).GetAngle( 0.000001E0 , 0.000001E0 ) ) <= 0.88E2 ) ).ToList()) ;
         foreach ( Order o in l ) if ( new List<string>( o.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 1 ) o.Priority = f ; else if ( new List<string>( o.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 2 ) o.Priority = g ;
         // Candidates now of kind SlopedShared whose max height is below the top flat height k
         // become h. With the defaults, shared sloped orders that do not reach the highest flat
         // level become HorizontalShared.
         foreach ( Order p in l ) if ( p.Priority == FeatureKind.SlopedShared && p.GetMaxHeight( 3 ) != k ) p.Priority = h ;
         return i ;
         
      }
      
      
      public static List<Order> SetUnlabeledKind ( this List<Order> e , FeatureKind f = FeatureKind.Unassigned )
      {
         // A kind for which IsMarkedKind is false is rejected with null, not with a list.
         if ( ! f.IsMarkedKind() ) { Logger.LogError(StringTable.InvalidKindError()); return null ; }
         List<Order> g = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         // Only copies with no non-ignored notes get kind f; all others keep their kind.
         foreach ( Order i in g ) if ( new List<string>( i.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 0 ) i.Priority = f ;
         return g ;
         
      }
      
      
      public static List<Order> AssignKindsByCount ( this List<Order> e , FeatureKind f = FeatureKind.VerticalSingle , FeatureKind g = FeatureKind.VerticalShared )
      {
         List<Order> h = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         double i = 1E10 ;
         foreach ( Order l in h ) if ( l.GetMinHeight( 3 ) == l.GetMaxHeight( 3 ) ) i = Math.Min( i , l.GetMinHeight( 3 ) ) ;
         // Picks orders whose angle is strictly between 88 and 92, so exactly 88 or 92 is left
         // out, while 90 is picked. One non-ignored note gives f and two give g.
         List<Order> j = new List<Order>( h.Where( n => ( (Entity) n ).GetAngle( 0.000001E0 , 0.000001E0 ) < 0.92E2 && ( (Entity) n ).GetAngle( 0.000001E0 , 0.000001E0 ) > 0.88E2 ).ToList()) ;
         if ( j.Count == 0 ) { Logger.LogWarning(StringTable.NoRightAngleNodesWarning()); return h; }
         foreach ( Order m in j ) if ( new List<string>( m.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 1 ) m.Priority = f ; else if ( new List<string>( m.Notes.Where( s => s != StringTable.IgnoredLabel( ) ).ToList()).Count == 2 ) m.Priority = g ;
         return h ;
         
      }
      
      
      /// <summary>
      /// Cuts a copy of the order by each segment in turn and returns the resulting orders. The
      /// copy alone is returned when there are no segments.
      /// </summary>
      public static List<Order> SplitNode ( this Order e , List<Segment> f )
      {
         Order g = e.DeepCopy<Order>( ) ;
         if ( g == null || f.Count == 0 ) return new List<Order>() { g } ;
         List<Order> h = new List<Order>() { g } ;
         foreach ( Segment j in f )
         {
            // Iterates over a snapshot, since pieces are removed from and added to h inside the
            // loop. Pieces made for one segment are cut again by later segments.
            foreach ( Order l in new List<Order>( h) )
            {
               Polyline u = l.ToPolyline( ) ;
               List<Point2> m = u.IntersectionPoints( j , true , 0.000001E0 ) ;
               List<Polyline> n = u.SplitPolyline( m , 0.000001E0 ) ;
               // A result of one polyline means the segment did not cut this piece, so it stays.
               if ( n.Count != 1 )
               {
                  h.Remove( l ) ;
                  // Only open pieces become new orders. Each is closed by repeating its first
                  // sampled point, then placed on a CloneNode of the first copy g, so attributes
                  // come from the original order and not from the piece being cut.
                  foreach ( Polyline p in n ) if ( ! p.IsClosed( 0.000001E0 ) )
                  {
                     List<Point2> v = p.SamplePoints();
                     v.Add( v [ 0 ] ) ;
                     Polyline q = CurveFactory.ToPolyline( v );
                     Order r = g.CloneNode();
                     r.Items = GeometryExtensions3.WrapShapes( q );
                     h.Add( r ) ;
                  }
                  
               }
               
            }
            
         }
         
         return h ;
         
      }
      
      
      /// <summary>
      /// Cuts a copy of the order where its outline crosses the other order's outline, and turns
      /// each open piece into a closed order.
      /// </summary>
      public static List<Order> SplitNodeBy ( this Order e , Order f )
      {
         Order g = e.DeepCopy<Order>( ) ;
         if ( g == null || f == null ) return new List<Order>() { g } ;
         Polyline q = g.ToPolyline();
         Polyline h = f.ToPolyline();
         List<Point2> i = q.IntersectionPoints( h , 0.000001E0 , 0.000001E0 ) ;
         List<Polyline> j = q.SplitPolyline( i , 0.000001E0 ) ;
         // When the outlines do not cut each other, the single copy is returned, so callers test
         // Count > 1 to detect a split.
         if ( j.Count == 1 ) return new List<Order>() { g } ;
         List<Order> k = new List<Order>() ;
         foreach ( Polyline m in j ) if ( ! m.IsClosed( 0.000001E0 ) )
         {
            List<Point2> s = m.SamplePoints();
            s.Add( s [ 0 ] ) ;
            Polyline n = CurveFactory.ToPolyline( s );
            Order o = g.CloneNode();
            o.Items = GeometryExtensions3.WrapShapes( n );
            // Properties get a new dictionary per piece, so pieces do not share one.
            o.Properties = new Dictionary<string, object>( g.Properties ) ;
            k.Add( o);
         }

         return k ;
         
      }
      
      
      /// <summary>
      /// Cuts every order against each of its neighbours. For each order, its own pieces are
      /// returned, or the order itself when it gets no pieces.
      /// </summary>
      public static List<Order> SplitAll ( this List<Order> e )
      {
         List<Order> f = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         List<Order> g = new List<Order>() ;
         Dictionary<Order , List<Order>> h = new Dictionary<Order , List<Order>>() ;
         // Neighbours are found once, among the deep copies. Keys are those copies, so later
         // lookups use these instances.
         foreach ( Order j in f ) h.Add( j , j.FindNeighbors( f )) ;
         foreach ( KeyValuePair<Order , List<Order>> l in h )
         {
            Dictionary<Order , List<Order>> m = new Dictionary<Order , List<Order>>() ;
            Dictionary<Order , List<Polyline>> n = new Dictionary<Order , List<Polyline>>() ;
            Polyline o = l.Key.ToPolyline();
            Polyline q ;
            Dictionary<Order , List<Polyline>> r ;
            List<Polyline> s ;
            foreach ( Order p in l.Value )
            {
               q = p.ToPolyline();
               r = new Dictionary<Order , List<Polyline>>() ;
               r.Add( l.Key , new List<Polyline>() ) ;
               r.Add( p , new List<Polyline>() ) ;
               // s holds the overlap shapes between the order and this neighbour. Both outlines
               // are split at the points of every overlap shape.
               s = o.IntersectShapes( q , 0.000001E0 , 0.000001E0 ) ;
               foreach ( Polyline u in s )
               {
                  r [ l.Key ].AddRange( o.SplitPolyline( u.Points , 0.000001E0 ) ) ;
                  r [ p ].AddRange( q.SplitPolyline( u.Points , 0.000001E0 ) ) ;
               }
               
               foreach ( KeyValuePair<Order , List<Polyline>> x in r )
               {
                  List<Polyline> y = new List<Polyline>() ;
                  foreach ( Polyline z in x.Value )
                  {
                     // A piece is dropped when any of its points is also a point of any overlap
                     // shape. Only pieces clear of the overlap stay.
                     bool aa = true ;
                     foreach ( Point2 ac in z.Points )
                     {
                        foreach ( Polyline at in s )
                        {
                           if ( at.Points.Contains( ac ) ) aa = false ;
                           if ( ! aa )
                           {
                              break ;
                           }

                        }
                        
                        if ( ! aa )
                        {
                           break ;
                        }

                     }
                     
                     if ( ! aa ) y.Add( z ) ;
                  }
                  
                  foreach ( Polyline ag in y ) x.Value.Remove( ag ) ;
               }
               
               foreach ( KeyValuePair<Order , List<Polyline>> ah in r )
               {
                  // A remaining piece is extended until its last point is within 0.01 of its
                  // first. This loop is only reached when s is non-empty, since with no overlap
                  // shapes there are no pieces, so s[0] exists here.
                  foreach ( Polyline ai in ah.Value ) while ( ai.Points.Last().Distance( ai.Points.First() ) > 0.1E-1 )
                  {
                     bool aj = false ;
                     // It extends with points of the first overlap shape that match the last point
                     // and are in neither the piece nor this order's outline. When no such point
                     // is found, the first point is appended, which closes the piece and ends the
                     // loop.
                     foreach ( Point2 ak in s [ 0 ].Points ) if ( ! ai.Points.Contains( ak ) && ! ah.Key.ToPolyline().Points.Contains( ak ) && ak.IsSamePoint( ai.Points.Last() ) )
                     {
                        ai.Points.Add( ak ) ;
                        aj = true ;
                     }
                     
                     if ( ! aj ) ai.Points.Add( ai.Points [ 0 ] ) ;
                  }
                  
               }
               
               foreach ( KeyValuePair<Order , List<Polyline>> al in r )
               {
                  if ( ! n.ContainsKey( al.Key ) ) n.Add( al.Key , new List<Polyline>() ) ;
                  n [ al.Key ].AddRange( al.Value ) ;
               }
               
            }
            
            // An order with no neighbours gets an empty entry and is returned unchanged below.
            if ( n.Count == 0 ) m.Add( l.Key , new List<Order>() ) ;
            foreach ( KeyValuePair<Order , List<Polyline>> am in n )
            {
               Order an = am.Key ;
               // More than one piece gives one shallow copy per piece, each with Items set to that
               // piece alone.
               if ( am.Value.Count > 1 )
               {
                  foreach ( Polyline ap in am.Value )
                  {
                     Order aq = an.ShallowCopy<Order>();
                     if ( aq.Items.Count == 0 ) aq.Items = new List<Shelf>( an.Items ) ;
                     aq.Items = GeometryExtensions3.WrapShapes( ap );
                     if ( ! m.ContainsKey( an ) ) m.Add( an , new List<Order>() ) ;
                     m [ an ].Add( aq ) ;
                  }

                  continue ;
               }

               // No pieces keeps the order itself; exactly one piece leaves its list empty.
               if ( am.Value.Count == 0 )
               {
                  if ( ! m.ContainsKey( an ) ) m.Add( an , new List<Order>() ) ;
                  m [ an ].Add( an ) ;
               }
               else
               if ( am.Value.Count == 1 ) m.Add( an , new List<Order>() ) ;
            }
            
            // An empty list means the order was not split, so it is added as it is.
            if ( m [ l.Key ].Count == 0 ) g.Add( l.Key ) ; else g.AddRange( m [ l.Key ] ) ;
         }
         
         return g ;
         
      }
      
      
      /// <summary>
      /// Clips the batch outline by every edge of the given polylines, giving one shallow-copied
      /// batch per clipped piece. A null outline returns null.
      /// </summary>
      public static List<Batch> SplitStep ( this Batch e , List<Polyline> f )
      {
         Polyline g = e.ToPolyline( ) ;
         if ( g == null ) { Logger.LogError(StringTable.SplitStepNullError()); return null ; }
         // All polylines are broken into their segments, so the clip runs against one flat list of
         // edges.
         List<Segment> h = f.SelectMany<Polyline , Segment>( s => s.GetSegments() ).ToList<Segment>() ;
         List<Batch> i = new List<Batch>() ;
         foreach ( Polyline k in g.ClipShapeByEdges( h , 0.000001E0 ) )
         {
            Batch l = e.ShallowCopy<Batch>();
            l.Shelves = GeometryExtensions3.WrapShapes( k );
            i.Add( l ) ;
         }
         
         return i ;
         
      }
      
      
      /// <summary>
      /// Takes the deep copies one at a time. An order with no neighbours, either still pending or
      /// already emitted, is emitted as it is. Any other order is cut by all its neighbours' edges
      /// through SplitNode.
      /// </summary>
      public static List<Order> ExpandNodes ( this List<Order> e )
      {
         List<Order> f = new List<Order>() ;
         List<Order> g = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         while ( g.Count > 0 )
         {
            Order h = g[ 0 ] ;
            List<Order> i = h.FindNeighbors( g ) ;
            // Neighbours already emitted count as well, so an order is also cut by pieces made
            // earlier.
            i.AddRange( h.FindNeighbors( f )) ;
            if ( i.Count == 0 ) f.Add( h ) ;
            else
            {
               List<Segment> j = new List<Segment>() ;
               foreach ( Order l in i ) j.AddRange( l.ToPolyline().GetSegments());
               f.AddRange( h.SplitNode( j )) ;
            }

            g.RemoveAt( 0 ) ;
         }
         
         return f ;
         
      }
      
      
      /// <summary>
      /// Splits orders against each other until none is cut by another. Pieces go back into the
      /// queue and are tested again; orders that no other order cuts are returned.
      /// </summary>
      public static List<Order> ResolveGroups ( this List<Order> e )
      {
         List<Order> f = new List<Order>() ;
         List<Order> g = new List<Order>( e.Select( n => n.DeepCopy<Order>( ) ).ToList()) ;
         while ( g.Count > 0 )
         {
            Order h = g[ 0 ] ;
            bool i = false ;
            List<Order> j = new List<Order>() ;
            // The other order is matched by Id, so an order is never split by itself or by another
            // copy with the same Id. Only the first other order that cuts h is used.
            for ( int k = 0 ; k < g.Count ; k++ ) if ( ! ( g [ k ].Id == h.Id ) )
            {
               j = h.SplitNodeBy( g [ k ] ) ;
               if ( j.Count > 1 )
               {
                  // Pieces are appended here, taken off the end of the list below and appended
                  // again, so each piece is queued once.
                  g.AddRange( j ) ;
                  i = true ;
                  break ;
               }
               
            }
            
            // The head goes in every case. When it was split, its pieces take its place at the end
            // of the queue.
            g.RemoveAt( 0 ) ;
            if ( ! i ) f.Add( h ) ;
            else
            {
               // The pieces appended in the loop are still the last entries in the list, so they
               // are taken off by position.
               g.RemoveRange( g.Count - j.Count , j.Count ) ;
               g.AddRange( j ) ;
            }

         }
         
         return f ;
         
      }
      
      
      /// <summary>
      /// Returns a shallow copy of the record with its Style curve and Layout point moved by the
      /// transform. A transform that fails IsValidTransform with tolerance g gives null.
      /// </summary>
      public static Record ApplyTransform ( this Record e , Transform2 f , double g = 0.000001E0 )
      {
         if ( ! global::Geometry.GeometryExtensions3.IsValidTransform( f , g ) ) { Logger.LogError(StringTable.InvalidTransformError()); return null ; }
         Record h = e.ShallowCopy<Record>();
         h.Style = global::Geometry.CurveExtensions2.ApplyTransform( h.Style , f );
         h.Layout = global::Geometry.CurveExtensions2.TransformPoint( h.Layout , f );
         return h ;
         
      }
      
      
      /// <summary>
      /// Renames records in place to Name plus the StringTable.Text495 text plus Kind. When a Kind
      /// occurs more than once, a running number is added.
      /// </summary>
      public static void UniquifyIds ( this List<Record> e )
      {
         if ( e == null ) return ;
         List<Record> f = new List<Record>() ;
         foreach ( Record j in e )
         {
            string i = j.Name + StringTable.Text495() + j.Kind.ToString() ;
            // Two records "W" of kind X both share the prefix "W"+text+"X". The first finds no
            // earlier name with that prefix and gets "1"; the second finds one and gets "2". A
            // record whose Kind is unique gets no number.
            if ( e.Where( r => r.Kind == j.Kind ).Count() > 1 )
            {
               // Only records already renamed in this pass are counted, through f, so the numbers
               // grow in list order.
               int k = f.Where( r => r.Name.StartsWith( i ) ).Count() ;
               i = i + ( k + 1 ).ToString() ;
            }
            
            j.Name = i ;
            f.Add( j ) ;
         }
         
      }
      
      
      /// <summary>
      /// Changes the record itself. When g is true, Names is replaced by f; otherwise f is
      /// appended. Duplicates are then removed.
      /// </summary>
      public static Record SetBondTags ( this Record e , List<string> f , bool g = false )
      {
         if ( e == null ) { Logger.LogError(StringTable.SetBondTagsNullError()); return e ; }
         // With g false, Names must already be non-null for AddRange.
         if ( g ) e.Names = f ; else e.Names.AddRange( f ) ;
         e.Names = e.Names.Distinct().ToList();
         return e ;
         
      }
      
   }
   
}
