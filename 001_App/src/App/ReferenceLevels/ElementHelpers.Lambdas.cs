/*
 * Deletes views flagged in extensible storage, activates a pending view once Revit is idle, writes
 * parameter values from text, and moves room records' spaces into the plan of their own phase and
 * level. It also builds colour override settings per palette entry. CopyElementsToViewPlans calls
 * EnsureViewPlans, which keys every plan by a formatted phase and level string. The plans it
 * creates are returned so the caller can delete them with the original spaces after copying.
 * OnIdlingActivateView reads the shared LastCreatedView, clears it and then unsubscribes itself.
 * The nested DelegateCache supplies the stateless method groups passed to LINQ calls here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using App.Options;
using Conversion;
using Diagnostics;
using FilterModels;
using Geometry;
using Models3;
using App.Features;
using Geometry5;
using Resources;
using RevitExtensions;
using RoomExport;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        // Parameter that must not be set to zero
        private const int ReservedZeroParameterId = -1006924;
        
        /// <summary>
        /// Delete the views marked in extensible storage.
        /// </summary>
        private static void DeleteUnusedMarkedViews( this Autodesk.Revit.DB.Document doc )
        {
            // ExcludedId is set to the active view below, and IsNotSame later serves as the Where
            // predicate that drops it from the list.
            var activeViewFilter = new NotIdFilter();
            // The UIDocument wrapper is needed to list the open UI views and to change the active
            // view.
            var UIDoc = new UIDocument( doc );
            
            // Define the schema for storing view data
            Autodesk.Revit.DB.ExtensibleStorage.Schema m_sma = DocumentHelpers.GetOrCreateSchema( doc );
            
            // Accumulate all marked views
            var markedViewIds = new List<Autodesk.Revit.DB.ElementId>();
            
            // The field is looked up once from the schema and read on every view below.
            var field = m_sma.GetField( StringTable.ud() );
            
            // Every View element in the document is scanned, not only the views open in the UI.
            foreach ( Autodesk.Revit.DB.View view in new FilteredElementCollector( doc ).OfClass( typeof( Autodesk.Revit.DB.View ) ) )
            {
                // A view with no stored data for this schema yields an entity whose Schema is
                // null, which the next check filters out.
                var entity = view.GetEntity( m_sma );
                
                // Check if the view has data storage entity
                if ( entity.Schema != null )
                {
                    // A view is collected only when its stored flag is true, so views holding
                    // false are kept.
                    if ( entity.Get<bool>( field ) )
                        markedViewIds.Add( view.Id );
                }
            }
            
            // With nothing marked, the method returns before any view switch or transaction.
            if ( markedViewIds.Count == 0 )
                return;
            
            // The active view gets separate handling, because the code switches away from it
            // before deleting the marked views.
            activeViewFilter.ExcludedId = doc.ActiveView.Id;
            
            // If active view is included
            if ( markedViewIds.Contains( activeViewFilter.ExcludedId ) )
            {
                // Records whether an unmarked open view was found to take over as the active view.
                var switched = false;
                
                // Find another view
                foreach ( Autodesk.Revit.UI.UIView view in UIDoc.GetOpenUIViews() )
                {
                    // The first open view, in the order GetOpenUIViews returns them, that is not
                    // marked becomes the replacement.
                    if ( !markedViewIds.Contains( view.ViewId ) )
                    {
                        // The active view is replaced here, before the transaction that deletes
                        // the old one.
                        UIDoc.ActiveView = (Autodesk.Revit.DB.View)doc.GetElement( view.ViewId );
                        switched = true;
                        break;
                    }
                }
                
                // Could not find a suitable replacement
                if ( !switched )
                {
                    // The name is read now, while the view still exists, for the warning below.
                    var activeViewName = doc.GetElement( activeViewFilter.ExcludedId ).Name;
                    
                    // The warning is a StringTable prefix followed by the view name.
                    Logger.RecordWarning( StringTable.uG() + activeViewName );
                    
                    // Just delete other views
                    markedViewIds = markedViewIds.Where( activeViewFilter.IsNotSame ).ToList();
                }
            }
            
            // The list can now be empty. For example, if only the active view was marked and no
            // other view was open, the filter removes it and nothing is deleted.
            if ( markedViewIds.Any() )
            {
                // All marked views are removed with one Delete call inside a single transaction.
                using ( var transaction = new Autodesk.Revit.DB.Transaction( doc, StringTable.ug() ) )
                {
                    transaction.Start();
                    
                    doc.Delete( markedViewIds );
                    
                    transaction.Commit();
                }
            }
        }
        
        /// <summary>
        /// Switch to the pending view once the application is idle.
        /// </summary>
        private static void OnIdlingActivateView( object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e )
        {
            // The sender is expected to be the UIApplication that raised the Idling event.
            var uiApplication = sender as UIApplication;
            var doc = uiApplication.ActiveUIDocument.Document;
            
            // Switch active view to the pending view
            if ( LastCreatedView != null && LastCreatedView.IsValidObject )
            {
                // A new UIDocument over the active document provides RequestViewChange and the
                // open UI views.
                var uiDocument = new UIDocument( doc );
                // The view change is requested rather than assigned through ActiveView.
                uiDocument.RequestViewChange( LastCreatedView );
                
                // Zoom to fit the requested view
                foreach ( var view in uiDocument.GetOpenUIViews() )
                {
                    // Only an open UI view whose id matches the pending view is zoomed, so a view
                    // not yet listed as open is not zoomed.
                    if ( view.ViewId == LastCreatedView.Id )
                    {
                        view.ZoomToFit();
                    }
                }
                
                // Clearing the pending view means a later idle call has nothing to switch to. The
                // handler removes itself from Idling even when no view was pending, so each
                // subscription runs once.
                LastCreatedView = null;
            }
            
            // Remove events
            RevitApplication.Current.UiApplication.Idling -= new EventHandler<IdlingEventArgs>( OnIdlingActivateView );
        }
        
        /// <summary>
        /// Force to set parameter with string.
        /// </summary>
        private static bool SetParameterFromString( this Autodesk.Revit.DB.Parameter parameter, string text )
        {
            // ElementId, None and any other storage type fall to the default branch and return
            // false without writing.
            switch ( parameter.StorageType )
            {
            case Autodesk.Revit.DB.StorageType.String:
                // For a string parameter the text is written unchanged, and the result of Set is
                // returned.
                return parameter.Set( text );
            case Autodesk.Revit.DB.StorageType.Integer:
                
                var intValue = 0;
                
                // int.TryParse uses the current culture. Text such as "12a" fails, breaks out of
                // the switch and the method returns false.
                if ( int.TryParse( text, out intValue ) )
                {
                    return parameter.Set( intValue );
                }
                
                break;
            case Autodesk.Revit.DB.StorageType.Double:
                
                var doubleValue = 0.0;
                
                // double.TryParse also uses the current culture, so whether "1.5" or "1,5" parses
                // depends on the user's settings.
                if ( double.TryParse( text, out doubleValue ) )
                {
                    // Explicit handling for reserved value.
                    if ( doubleValue == 0
                        && parameter.Definition is Autodesk.Revit.DB.InternalDefinition definition
                        && (int)definition.BuiltInParameter == ReservedZeroParameterId )
                        return false;
                    
                    // Convert to internal units for text input
                    if ( DocumentHelpers.IsMeasurableParameter( parameter ) )
                        doubleValue = Autodesk.Revit.DB.UnitUtils.ConvertToInternalUnits( doubleValue, parameter.GetUnitTypeId() );
                    
                    // As an example, if GetUnitTypeId reported millimetres, the text "3000" is
                    // converted to about 9.8425 internal feet before being stored.
                    return parameter.Set( doubleValue );
                }
                // A parse failure breaks out of the switch and reaches the final return false.
                break;
            default:
                return false;
            }
            
            // Reached only through a break after failed parsing.
            return false;
        }
        
        /// <summary>
        /// Copy the records' spaces into the view plans of their phase and level.
        /// </summary>
        private static void CopyElementsToViewPlans( this Autodesk.Revit.DB.Document doc, List<RoomRecord> records )
        {
            // IsInActiveView on this matcher checks each record against the given document's
            // active view.
            var activeViewMatcher = new ActiveViewMatcher();
            activeViewMatcher.ActiveDocument = doc;
            
            // Reassigning the parameter leaves the caller's list untouched. If no record passes
            // the filter, All on the empty list below is true and the method returns.
            records = records
                .Where( DelegateCache.Instance.IsRoomType )
                .ToList();
            
            // Nothing to do when every record matches the active view
            if ( records.All( activeViewMatcher.IsInActiveView ) )
                return;
            
            // Save active view to revert later.
            var originalView = doc.ActiveView;
            
            // Phase of the active view
            var activePhaseId = ( (Autodesk.Revit.DB.Element)doc.ActiveView ).get_Parameter( BuiltInParameter.VIEW_PHASE ).AsElementId();
            
            // Get Collection of ViewPlan.
            List<Autodesk.Revit.DB.ElementId> createdViewIds;
            // EnsureViewPlans runs its own transaction, so plans for every phase and level pair
            // exist before the copy transactions open.
            var viewPlans = doc.EnsureViewPlans( out createdViewIds );
            
            // Elements to delete afterwards
            var idsToDelete = new List<Autodesk.Revit.DB.ElementId>( createdViewIds );
            
            // For each phase and level
            foreach ( var phaseGroup in records.GroupBy( DelegateCache.Instance.GetDuctId ) )
            {
                // The outer group key is used as the phase id and this inner key as the level id.
                // Both go into the same key format that EnsureViewPlans uses, so the dictionary
                // lookups line up.
                foreach ( var levelGroup in phaseGroup.GroupBy( DelegateCache.Instance.GetSpaceElementId ) )
                {
                    var levelId = levelGroup.Key;
                    var phaseId = phaseGroup.Key;
                    
                    // Key of the target view plan
                    var targetKey = string.Format( StringTable.qY(), phaseId, levelId );
                    
                    // Key of the view plan with the active view's phase and the same level
                    var sourceKey = string.Format( StringTable.qY(), activePhaseId, levelId );
                    
                    // Skip to copy to same view
                    if ( sourceKey == targetKey )
                        continue;
                    
                    // For example, with the active view in phase P1 and a record in phase P2 on
                    // level L1, the source is the (P1, L1) plan and the target is the (P2, L1)
                    // plan.
                    Autodesk.Revit.DB.ViewPlan sourceView;
                    
                    // Missing plans are skipped. They are normally present, because
                    // EnsureViewPlans fills every phase and level pair.
                    if ( !viewPlans.TryGetValue( sourceKey, out sourceView ) )
                        continue;
                    
                    Autodesk.Revit.DB.ViewPlan targetView;
                    
                    if ( !viewPlans.TryGetValue( targetKey, out targetView ) )
                        continue;
                    
                    // Set active view as ViewPlan
                    RevitApplication.Current.UiApplication.ActiveUIDocument.ActiveView = (Autodesk.Revit.DB.View)targetView;
                    
                    // Copy the spaces to the ViewPlan
                    using ( var transaction = new Autodesk.Revit.DB.Transaction( doc, StringTable.uH() ) )
                    {
                        // Each phase and level group is copied and committed in its own
                        // transaction, after the target plan is made active.
                        transaction.Start();
                        
                        // A record is copied only when its own BaseLevel and CreationPhase ids
                        // equal the group keys. Any other record in the group is neither copied
                        // nor queued for deletion.
                        foreach ( var record in levelGroup )
                        {
                            // Only records of this phase and level
                            if ( record.BaseLevel.Id != levelId || record.CreationPhase.Id != phaseId )
                                continue;
                            
                            // Delete the original afterwards
                            idsToDelete.Add( record.MechanicalSpace.Id );
                            
                            // The copy call takes a collection, so the single space id is wrapped
                            // in a one-element list.
                            var elementIds = new List<Autodesk.Revit.DB.ElementId>() { record.MechanicalSpace.Id };
                            
                            // The null transform leaves the copy at the same position in the
                            // target view.
                            Autodesk.Revit.DB.ElementTransformUtils.CopyElements( sourceView, elementIds, targetView, null, new Autodesk.Revit.DB.CopyPasteOptions() );
                        }
                        
                        transaction.Commit();
                    }
                }
            }
            
            // Switch active view to original one.
            RevitApplication.Current.UiApplication.ActiveUIDocument.ActiveView = originalView;
            
            // Delete temporary elements
            using ( var transaction = new Autodesk.Revit.DB.Transaction( doc, StringTable.uh() ) )
            {
                // This runs after the original view is restored, so none of the temporary plans
                // being deleted is active. The deleted ids are the plans EnsureViewPlans created
                // plus the original spaces that were copied.
                transaction.Start();
                
                // The list is empty only when no plan was created and no space was copied.
                if ( idsToDelete.Any() )
                    doc.Delete( idsToDelete );
                
                transaction.Commit();
            }
        }
        
        /// <summary>
        /// Creates a view plan for each phase and level where views do NOT already exist.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string , Autodesk.Revit.DB.ViewPlan> EnsureViewPlans( this Autodesk.Revit.DB.Document doc, out List<Autodesk.Revit.DB.ElementId> createdViewIds )
        {
            // The out list receives only plans created here, so the caller can tell them apart
            // from plans that already existed.
            createdViewIds = new List<Autodesk.Revit.DB.ElementId>();
            var viewPlans = new Dictionary<string , Autodesk.Revit.DB.ViewPlan>();
            
            // Every ViewPlan in the document is grouped. The group key is used as the phase id,
            // and null keys are skipped below.
            var phaseGroups = new Autodesk.Revit.DB.FilteredElementCollector( doc ).OfClass( typeof( Autodesk.Revit.DB.ViewPlan ) ).GroupBy( DelegateCache.Instance.GetParameterElementId );
            
            foreach ( var phaseGroup in phaseGroups )
            {
                var phaseId = phaseGroup.Key;
                
                // Skip views without a phase
                if ( phaseId == null )
                    continue;
                
                // Plans without a level (templates) are left out.
                foreach ( var levelGroup in phaseGroup.Where( view => ( (Autodesk.Revit.DB.ViewPlan)view ).GenLevel != null ).GroupBy( DelegateCache.Instance.GetViewPlanLevelId ) )
                {
                    // The key joins the phase id and level id in the same format
                    // CopyElementsToViewPlans uses for its lookups.
                    var key = string.Format( StringTable.qY(), phaseGroup.Key, levelGroup.Key );
                    
                    var existingView = levelGroup.FirstOrDefault();
                    
                    if ( existingView == null )
                        continue;
                    
                    // When several plans share a phase and level, the first one in the group is
                    // registered.
                    viewPlans[key] = existingView as Autodesk.Revit.DB.ViewPlan;
                }
            }
            
            // All missing plans are created inside one transaction.
            using ( var transaction = new Autodesk.Revit.DB.Transaction( doc, StringTable.uI() ) )
            {
                transaction.Start();
                
                // Make combination of (phase, level) to create ViewPlan
                foreach ( Autodesk.Revit.DB.Phase phase in doc.Phases )
                {
                    // The levels are collected again for each phase, so the loop covers every
                    // phase and level pair in the document.
                    foreach ( Autodesk.Revit.DB.Level level in new Autodesk.Revit.DB.FilteredElementCollector( doc ).OfClass( typeof( Autodesk.Revit.DB.Level ) ) )
                    {
                        var key = string.Format( StringTable.qY(), phase.Id, level.Id );
                        
                        // Skip existing combinations
                        if ( viewPlans.ContainsKey( key ) )
                            continue;
                        
                        // Each new plan uses the active view's type on the given level. Its phase
                        // is set right after creation so it matches its key.
                        var viewPlan = Autodesk.Revit.DB.ViewPlan.Create( doc, ( (Autodesk.Revit.DB.Element)doc.ActiveView ).GetTypeId(), level.Id );
                        
                        ( (Autodesk.Revit.DB.Element)viewPlan ).get_Parameter( BuiltInParameter.VIEW_PHASE ).Set( phase.Id );
                        
                        // Register the created view
                        viewPlans[key] = viewPlan;
                        // Only newly created plan ids go into the out list. Existing plans are
                        // never reported for deletion.
                        createdViewIds.Add( ( (Autodesk.Revit.DB.Element)viewPlan ).Id );
                    }
                }
                
                transaction.Commit();
            }
            
            // The returned dictionary holds existing and created plans together, one per phase and
            // level key.
            return viewPlans;
        }
        
        /// <summary>
        /// Each Palette value gets a colour from the style only when its matching flag is set. Red
        /// and Yellow share BackgroundColor, and Cyan and Purple share AccentColor. For example, a
        /// style with only AllowEdit true yields two entries, Cyan and Purple, both filled with
        /// AccentColor.
        /// </summary>
        private static Dictionary<Palette , Autodesk.Revit.DB.OverrideGraphicSettings> BuildOverrideSettings( this Autodesk.Revit.DB.Document doc, ViewStyle style )
        {
            var overrides = new Dictionary<Palette , Autodesk.Revit.DB.OverrideGraphicSettings>();
            
            // Enum.GetValues walks the declared Palette values, including any without a case,
            // which fall to the default branch.
            foreach ( Palette palette in Enum.GetValues( typeof( Palette ) ) )
            {
                Autodesk.Revit.DB.Color color = null;
                
                switch ( palette )
                {
                case Palette.Red:
                case Palette.Yellow:
                    if ( style.AllowRotate )
                        color = ElementConverters.ToRevitColor( style.BackgroundColor );
                    break;
                case Palette.Green:
                    if ( style.EnableSnap )
                        color = ElementConverters.ToRevitColor( style.PrimaryColor );
                    break;
                case Palette.Blue:
                    if ( style.EnableTooltips )
                        color = ElementConverters.ToRevitColor( style.SecondaryColor );
                    break;
                case Palette.Black:
                    if ( style.AllowResize )
                        color = ElementConverters.ToRevitColor( style.HighlightColor );
                    break;
                case Palette.Cyan:
                case Palette.Purple:
                    if ( style.AllowEdit )
                        color = ElementConverters.ToRevitColor( style.AccentColor );
                    break;
                case Palette.Magenta:
                    if ( style.AllowDelete )
                        color = ElementConverters.ToRevitColor( style.WarningColor );
                    break;
                case Palette.Brown:
                    if ( style.AllowCopy )
                        color = ElementConverters.ToRevitColor( style.BorderColor );
                    break;
                default:
                    break;
                }
                
                // Palettes whose flag is off, or that have no case, get no dictionary entry at
                // all.
                if ( color == null )
                    continue;
                
                var settings = new Autodesk.Revit.DB.OverrideGraphicSettings();
                settings.SetSurfaceForegroundPatternColor( color );
                // Each entry pairs its colour with the document's solid fill pattern as the
                // surface foreground. The pattern is looked up once per palette entry.
                settings.SetSurfaceForegroundPatternId( DocumentHelpers.GetSolidFillPattern( doc ).Id );
                overrides.Add( palette, settings );
            }
            
            return overrides;
        }
        
        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// A single shared instance supplies instance methods that are passed as method groups
            /// to Where, GroupBy and OrderBy. None of the members keeps any state.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();
            
            internal bool IsModeRight( SegmentRule rule ) => rule.Mode == Alignment.Right;
            internal bool IsFlagged2( SegmentRule rule ) => rule.IsEnabled;
            internal bool IsEnabled( SegmentRule rule ) => rule.IsVisible;
            internal string GetDbName( SegmentRule rule ) => rule.SecondaryTarget.DbN;
            internal Room GetRoom( RoomInfo info ) => info.Room;
            /// <summary>
            /// A LINQ grouping always holds at least one element, so First does not throw here.
            /// </summary>
            internal RoomInfo GetFirstRoomInfo( IGrouping<Room , RoomInfo> group ) => group.First();
            internal bool IsRightAligned( SegmentRule rule ) => rule.Mode == Alignment.Right;
            /// <summary>
            /// A record passes when it has a source room or when its AreaMode is Green, even
            /// without a room.
            /// </summary>
            internal bool HasRoomOrGreenMode( RoomRecord record ) => record.SourceRoom != null || record.AreaMode == Palette.Green;
            internal bool HasDistinctUnit( ParameterEntry entry ) => entry.Unit != entry.Prefix;
            internal Room GetRoomOfItem( RoomRecord record ) => record.SourceRoom;
            internal bool IsRoomSet( Room room ) => room != null;
            internal bool IsRuleEnabled( SegmentRule rule ) => rule.IsEnabled;
            internal Vector3D ToPointData( XYZ point ) => ElementConverters.XyzToPointData( point );
            internal bool IsRuleLocked( SegmentRule rule ) => rule.IsLocked;
            internal string GetSecondaryDbName( SegmentRule rule ) => rule.SecondaryTarget.DbN;
            internal bool IsVisibleAndNotRight( SegmentRule rule ) => rule.IsVisible && !( rule.Mode == Alignment.Right );
            internal string GetSecondaryDbName2( SegmentRule rule ) => rule.SecondaryTarget.DbN;
            internal long GetCreationPhaseIntegerId( RoomRecord record ) => ElementExtensions.GetIntegerId( record.CreationPhase.Id );
            internal bool IsRuleVisible( SegmentRule rule ) => rule.IsVisible;
            internal bool IsRuleLocked2( SegmentRule rule ) => rule.IsLocked;
            internal string GetSecondaryDbName3( SegmentRule rule ) => rule.SecondaryTarget.DbN;
            internal bool IsVisibleAndNotRight2( SegmentRule rule ) => rule.IsVisible && !( rule.Mode == Alignment.Right );
            internal string GetPrimaryDbName( SegmentRule rule ) => rule.PrimaryTarget.DbN;
            internal ElementId GetLinkId( RevitLinkInstance link ) => link.Id;
            internal Document GetLinkDocument( RevitLinkInstance link ) => link.GetLinkDocument();
            internal ElementId GetElementId( ElementDistance distance ) => distance.Element.Id;
            internal List<ElementDistance> ToDistanceList( IGrouping<ElementId , ElementDistance> group ) => group.ToList();
            /// <summary>
            /// Distances are sorted ascending and the smallest wins. For example, [3.2, 0.5, 1.0]
            /// gives the 0.5 entry. An empty list makes First throw.
            /// </summary>
            internal ElementDistance GetNearest( List<ElementDistance> distances ) => distances.OrderBy( GetCost ).First();
            internal double GetCost( ElementDistance distance ) => distance.Distance;
            /// <summary>
            /// The comparison is strict, so a distance of exactly zero is excluded.
            /// </summary>
            internal bool HasPositiveCost( ElementDistance distance ) => distance.Distance > 0d;
            internal double GetCostValue( ElementDistance distance ) => distance.Distance;
            internal ElementId GetElementId2( ElementDistance distance ) => distance.Element.Id;
            /// <summary>
            /// This works like GetNearest but on a grouping, which is never empty.
            /// </summary>
            internal ElementDistance GetNearestInGroup( IGrouping<ElementId , ElementDistance> group ) => group.OrderBy( GetCostAmount ).First();
            internal double GetCostAmount( ElementDistance distance ) => distance.Distance;
            internal string GetPropertyName( PropertyInfo property ) => property.Name;
            internal string ConvertToTitleWords( string text ) => WpfHelpers.ToTitleWords( text );
            internal bool IsRightAligned2( SegmentRule rule ) => rule.Mode == Alignment.Right;
            internal bool HasDistinctUnit2( ParameterEntry entry ) => entry.Unit != entry.Prefix;
            internal long GetIntegerElementId( Element element ) => ElementExtensions.GetIntegerId( element.Id );
            /// <summary>
            /// Matches only elements that are Pipe or Duct instances.
            /// </summary>
            internal bool IsPipeOrDuct( Element element ) => element is Pipe || element is Duct;
            internal ElementId GetId( Element element ) => element.Id;
            internal long GetIntegerElementId2( Element element ) => ElementExtensions.GetIntegerId( element.Id );
            internal double GetMinValue( ValueRange range ) => range.MinValue;
            /// <summary>
            /// The range is passed on unchanged to ElementHelpers.ConvertRangeToInternalUnits.
            /// </summary>
            internal ValueRange ConvertRange( ValueRange range ) => ElementHelpers.ConvertRangeToInternalUnits( range );
            internal ElementId GetId2( Element element ) => element.Id;
            internal long GetIntegerElementId3( Element element ) => ElementExtensions.GetIntegerId( element.Id );
            internal double GetMinValue2( ValueRange range ) => range.MinValue;
            internal ValueRange ConvertRange2( ValueRange range ) => ElementHelpers.ConvertRangeToInternalUnits( range );
            /// <summary>
            /// True when the element has any Location, whatever its kind.
            /// </summary>
            internal bool HasLocation( Element element ) => element.Location != null;
        }
    }
}
