/*
 * Builds the table entries shown for spaces, stores space boundary points in extensible storage,
 * and generates colour-coded floor plans of spaces, one per level and view type.
 * BuildElementRecord and BuildSkippedRecord turn a RoomRecord into a TableDefinition whose
 * background comes from GetStatusColor keyed by BottomLimit. CreateRoomViews marks each view it
 * creates with a boolean storage field. RemoveStaleViews finds views by that same field and
 * deletes them, so a later run can clear an earlier run's views. The view to open after creation
 * is kept in the shared cachedView field and activated from a one-shot Idling handler once the
 * creating transaction has committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CollectionModels;
using Families;
using RevitToolsCore;
using RoomData;
using ScheduleModels;

namespace FireProtection.Placement;

public static partial class ElementQueries
{
    /// <summary>
    /// Builds a table entry for one space: header from the space's id and number, colour from its
    /// BottomLimit, one row per display band that exists as a parameter on the space, and a footer
    /// that depends on the label settings. With ShowLabels on, a space that is not both pinned and
    /// under ShowOutline is deleted from the document here, so the call needs an open Revit
    /// transaction.
    /// </summary>
    private static TableDefinition BuildElementRecord(
        this Document dDoc, 
        RoomRecord dEle, 
        string xVar, 
        RoomDisplaySettings newTag)
    {
        
        var args = new TableDefinition
        {
            Alignment = dEle.BottomLimit,
            HeaderId = ((SpatialElement)dEle.MechanicalSpace).Id,
            Header = ((SpatialElement)dEle.MechanicalSpace).Number,
            Subheader = ElementExtensions.GetSpatialText(dEle.MechanicalSpace),
            Background = GetStatusColor(dEle.BottomLimit, newTag)
        };

        // Caption source: stays null unless a band's parameter name equals xVar; if several bands
        // match, the last one wins.
        string? newTagString = null;
        foreach (var xPmKy in newTag.Bands)
        {
            // Bands are matched to space parameters by the name of the band's Background; a band
            // with no such parameter adds no row.
            var xPmKyParam = dEle.MechanicalSpace.LookupParameter(xPmKy.Background.Name);
            if (xPmKyParam == null)
            {
                continue;
            }

            var xPmKyParamValue = ReadParameterValue(xPmKyParam, null, null).DDD;

            if (xVar != null && xPmKyParam.Definition.Name == xVar)
            {
                newTagString = xPmKyParamValue!;
            }

            // The row fields are filled crosswise: ValueText holds the space name, FormatText the
            // parameter value, ParameterName the space number and UnitText the parameter name.
            var xPmKyData = new ParameterRow
            {
                ValueText = dEle.MechanicalSpace.Name, FormatText = xPmKyParamValue, ParameterId = args.HeaderId,
                ParameterName = ((SpatialElement)dEle.MechanicalSpace).Number,
                UnitText = xPmKyParam.Definition.Name
            };

            args.Rows.Add(xPmKyData);
        }

        if (newTagString != null)
        {
            args.Caption = newTagString;
        }

        // Three outcomes: labels on with ShowOutline and a pinned space gets one footer; labels on
        // otherwise deletes the space and leaves FooterLine unset; labels off gets a second
        // footer.
        if (newTag.ShowLabels)
        {
            if (newTag.ShowOutline && dEle.MechanicalSpace.Pinned)
            {
                args.FooterLine = StringTable.GetString2227();
            }
            else
            {
                dDoc.Delete(dEle.MechanicalSpace.Id);
            }
        }
        else
        {
            args.FooterLine = StringTable.GetString2228();
        }

        return args;
    }

    /// <summary>
    /// Entry for a space that is not processed: same header, subheader and colour as
    /// BuildElementRecord, no parameter rows, a fixed footer, and the document is not touched.
    /// </summary>
    private static TableDefinition BuildSkippedRecord(
        this Document dDoc,
        RoomRecord dEle,
        string xVar,
        RoomDisplaySettings newTag)
    {
        var args = new TableDefinition
        {
            Alignment = dEle.BottomLimit,
            HeaderId = ((SpatialElement)dEle.MechanicalSpace).Id,
            Header = ((SpatialElement)dEle.MechanicalSpace).Number,
            Subheader = ElementExtensions.GetSpatialText(dEle.MechanicalSpace),
            Background = GetStatusColor(dEle.BottomLimit, newTag),
            FooterLine = StringTable.GetString2229()
        };

        return args;
    }

    /// <summary>
    /// Writes each space's finish-face boundary points into the shared extensible storage schema in
    /// a single transaction, driving a progress window that can stop the run.
    /// </summary>
    private static void StoreSpaceBoundaries(
        this Document dDoc,
        List<RoomRecord> dElements,
        List<Space>? gRoom)
    {
        var schema = ElementExtensions.GetOrCreateSchema(dDoc);
        var field = schema.GetField(StringTable.CachedText2096());

        var opt = new SpatialElementBoundaryOptions
        {
            SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish
        };

        // An explicit gRoom list is used as given; otherwise spaces come from the records with
        // non-zero area. The loop below rechecks area and validity because a passed list is not
        // filtered.
        var listRoomPoints = gRoom ?? dElements.Select(x => x.MechanicalSpace).Where(x => x.Area != 0).ToList();
        var viewModel = KnownValues.ConstantGroup.Progress;
        viewModel.Start(StringTable.GetString2230(), listRoomPoints.Count, StringTable.CachedText2088());
        using (var hTransaction = new Transaction(dDoc, StringTable.GetString2231()))
        {
            hTransaction.Start();


            foreach (var xEle in listRoomPoints)
            {
                // Cancelling returns from inside the using block without Commit, so disposing the
                // transaction rolls back every entity written so far.
                if (viewModel.Step(null) == ButtonResult.ReportOutcome)
                {
                    viewModel.Close();
                    return;
                }

                if (!xEle.IsValidObject || xEle.Area == 0)
                {
                    continue;
                }

                var pts = App.ReferenceLevels.DocumentHelpers.GetBoundaryPoints(xEle, opt);
                var ent = new Entity(schema);
                // Points are stored with feet as the unit; SetEntity replaces any earlier entity
                // of this schema on the space, so a rerun overwrites rather than adds.
                ent.Set(field, pts, UnitTypeId.Feet);
                xEle.SetEntity(ent);
            }

            hTransaction.Commit();
        }

        viewModel.Close();
    }

    /// <summary>
    /// Creates one floor plan per pair of level and record Phase id that has at least one space,
    /// applying the Phase id as the view's family type. Each view hides most model and annotation
    /// categories, keeps spaces and their tags visible, and colours spaces through per-element
    /// overrides keyed by BottomLimit.
    /// </summary>
    private static void CreateRoomViews(
        this Document dDoc,
        List<RoomRecord> dElements,
        RoomDisplaySettings dData)
    {
        var defVftId = dDoc.GetDefaultElementTypeId(ElementTypeGroup.ViewTypeFloorPlan);

        if (defVftId == null)
        {
            Logger.Error(StringTable.GetString2232());
            return;
        }

        // Unless ShowArea is set, views from earlier runs are deleted first; this runs before the
        // transaction below opens, since RemoveStaleViews starts its own.
        if (!dData.ShowArea)
        {
            dDoc.RemoveStaleViews();
        }

        // The active view's level and type decide which new view opens afterwards; GenLevel is
        // null for views without a level, so then no new view matches on level.
        var activeLevel = dDoc.ActiveView.GenLevel?.Id;
        var activeVt = dDoc.ActiveView.get_Parameter(BuiltInParameter.VIEW_FAMILY_TYPE).AsElementId();

        var xOverrideSett = BuildOverrideSettings(dDoc, dData);

        var listRooms = dElements.Where(x => x.MechanicalSpace is SpatialElement).ToList();
        var schema = ElementExtensions.GetOrCreateSchema(dDoc);
        // Levels and types are enumerated separately, so 2 levels and 3 types give 6 pairs; pairs
        // with no space (jNum 0) are skipped without creating a view.
        var levelIds = listRooms.Select(x => x.Level.Id).Distinct().ToList();
        var viewTypesIds = listRooms.Select(x => x.Phase.Id).Distinct().ToList();
        var fieldPrepared = schema.GetField(StringTable.GetString2233());

        var newViewList = new List<View>();

        using (var hTransaction = new Transaction(dDoc, StringTable.GetString2234()))
        {
            hTransaction.Start();

            foreach (var jId in levelIds)
            {
                foreach (var kVftId in viewTypesIds)
                {
                    var jNum = listRooms.Count(x => x.Level.Id == jId && x.Phase.Id == kVftId);
                    if (jNum == 0)
                    {
                        continue;
                    }

                    // Created with the default floor plan type, then switched to kVftId further
                    // down.
                    var xView = ViewPlan.Create(dDoc, defVftId, jId);

                    var viewLevelName = dDoc.GetElement(jId).Name;
                    var viewVt = dDoc.GetElement(kVftId).Name;

                    // The name joins a prefix, the level name, the type name and the current time
                    // formatted by a string-table pattern.
                    xView.Name = StringTable.GetString2235() + viewLevelName + StringTable.Text71() + viewVt +
                                 StringTable.Text71() + DateTime.Now.ToString(StringTable.GetString2236());
                    // The template is cleared so the category and override settings below apply to
                    // the view itself.
                    if (xView.ViewTemplateId != null)
                    {
                        xView.ViewTemplateId = ElementId.InvalidElementId;
                    }


                    xView.ArePointCloudsHidden = true;
                    xView.AreImportCategoriesHidden = true;
                    xView.AreAnnotationCategoriesHidden = false;
                    xView.AreCoordinationModelHandlesHidden = true;
                    xView.AreAnalyticalModelCategoriesHidden = true;

                    xView.get_Parameter(BuiltInParameter.VIEW_FAMILY_TYPE).Set(kVftId);

                    // additional settings
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Mass), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Areas), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Planting), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Entourage), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Topography), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Parts), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_DetailComponents), true);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaces), false);
                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaceInteriorFill), false);

                    // Hides every hideable annotation category; this must come before space tags
                    // are shown again on the next step, or the tags would stay hidden.
                    foreach (Category categories in dDoc.Settings.Categories)
                    {
                        if (categories.CategoryType != CategoryType.Annotation)
                        {
                            continue;
                        }

                        if (xView.CanCategoryBeHidden(categories.Id))
                        {
                            xView.SetCategoryHidden(categories.Id, true);
                        }
                    }


                    xView.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaceTags), false);

                    // Floors are drawn with zero transparency and both surface patterns turned off
                    // in this view.
                    var floorCategory = Category.GetCategory(dDoc, BuiltInCategory.OST_Floors);
                    var floorCategoryOverrides = xView.GetCategoryOverrides(floorCategory.Id);
                    floorCategoryOverrides.SetSurfaceTransparency(0);
                    floorCategoryOverrides.SetSurfaceBackgroundPatternVisible(false);
                    floorCategoryOverrides.SetSurfaceForegroundPatternVisible(false);
                    xView.SetCategoryOverrides(floorCategory.Id, floorCategoryOverrides);

                    // Overrides are applied for every record in dElements, not only those on this
                    // level; spaces whose BottomLimit has no entry in the override map keep
                    // default graphics.
                    foreach (var xItem in dElements)
                    {
                        if (!xItem.MechanicalSpace.IsValidObject)
                        {
                            continue;
                        }

                        if (!xOverrideSett.ContainsKey(xItem.BottomLimit))
                        {
                            continue;
                        }

                        xView.SetElementOverrides(xItem.MechanicalSpace.Id, xOverrideSett[xItem.BottomLimit]);
                    }

                    newViewList.Add(xView);

                    // The true flag marks the view as generated; RemoveStaleViews deletes views by
                    // this flag.
                    var ent = new Entity(schema);
                    ent.Set(fieldPrepared, true);
                    xView.SetEntity(ent);

                    // The view matching the active view's level and type is chosen to open;
                    // failing that, the last view created is used.
                    if (jId == activeLevel && kVftId == activeVt)
                    {
                        cachedView = xView;
                    }
                }
            }

            cachedView ??= newViewList.LastOrDefault();

            hTransaction.Commit();
        }

        if (cachedView != null)
        {
            // Activation waits for the next Idling event after commit; the handler detaches
            // itself.
            KnownValues.ConstantGroup.UiApplication.Idling += OnIdlingActivateView;
        }
    }

    /// <summary>
    /// Runs once: opens cachedView, zooms any open window of it to fit, clears the field, and
    /// detaches from Idling even when the view is null or no longer valid.
    /// </summary>
    private static void OnIdlingActivateView(object? w, Autodesk.Revit.UI.Events.IdlingEventArgs x)
    {
        var uiapp = w as UIApplication;
        var doc = uiapp.ActiveUIDocument.Document;

        if (cachedView != null && cachedView.IsValidObject)
        {
            var uiDoc = new UIDocument(doc);
            uiDoc.RequestViewChange(cachedView);
            foreach (var uiView in uiDoc.GetOpenUIViews())
            {
                if (uiView.ViewId == cachedView.Id)
                {
                    uiView.ZoomToFit();
                }
            }

            cachedView = null;
        }

        KnownValues.ConstantGroup.UiApplication.Idling -= OnIdlingActivateView;
    }

    /// <summary>
    /// Writes text into a parameter according to its storage type and returns false when it cannot
    /// be stored. A measurable double is read in the parameter's display unit and converted, so "3"
    /// on a parameter shown in metres becomes about 9.84 internal feet. A zero for the built-in
    /// room number returns false without writing. ElementId and other storage types return false.
    /// Parsing uses the current culture.
    /// </summary>
    private static bool TrySetParameterValue(
        this Parameter param,
        string xValue)
        => param.StorageType switch
        {
            // parameter set as text
            StorageType.String => param.Set(xValue),
            // parameter set as number
            StorageType.Integer when int.TryParse(xValue, out var xValueInt) => param.Set(xValueInt),
            // parameter set as decimal number
            StorageType.Double when double.TryParse(xValue, out var xValueDbl) => xValueDbl == 0 && param.Definition is InternalDefinition { BuiltInParameter: BuiltInParameter.ROOM_NUMBER } 
                    ? false 
                    : ElementExtensions.IsMeasurableParameter(param) ? param.Set(UnitUtils.ConvertToInternalUnits(xValueDbl, param.GetUnitTypeId())) : param.Set(xValueDbl),
            _ => false
        };
    
    /// <summary>
    /// Copies spaces whose record Phase id differs from the active view's type between plan views
    /// of the same level, then deletes the originals together with the ids CreateMissingViewPlans
    /// reports. An empty list, or one where every Phase id equals the active view's type, returns
    /// before any change.
    /// </summary>
    private static void CopyElementsBetweenViews(
        this Document xDoc,
        List<RoomRecord> xWithVar)
    {
        xWithVar = xWithVar.Where(x => x.Phase != null).ToList();
        if (xWithVar.All(x => x.Phase.Id == xDoc.ActiveView.get_Parameter(BuiltInParameter.VIEW_FAMILY_TYPE).AsElementId()))
        {
            return;
        }

        var currentView = xDoc.ActiveView;
        var originalVt = xDoc.ActiveView.get_Parameter(BuiltInParameter.VIEW_FAMILY_TYPE).AsElementId();

        // vtFloors maps keys of the form type id, separator, level id to plan views; the ids given
        // back in floorsByLevels are queued for deletion at the end.
        var vtFloors = CreateMissingViewPlans(xDoc, out var floorsByLevels);
        var newCopyList = new List<ElementId>(floorsByLevels);

        foreach (var xVt in xWithVar.GroupBy(x => x.Phase.Id))
        {
            foreach (var xl in xVt.GroupBy(x => x.Level.Id))
            {
                var lvId = xl.Key;
                var vtId = xVt.Key;


                // Example: a group with type 7 on level 3 builds key 7+sep+3 while the active
                // view's type 5 gives 5+sep+3; equal keys mean the group already has the active
                // type and is skipped.
                var copyFromName = vtId + StringTable.Text216() + lvId;
                var copyToName = originalVt + StringTable.Text216() + lvId;

                if (copyToName == copyFromName)
                {
                    continue;
                }

                // The view of the original type becomes the source view argument and the record
                // type's view the destination; if either plan is missing, the group's spaces are
                // neither copied nor deleted.
                if (!vtFloors.TryGetValue(copyToName, out var copyFrom))
                {
                    continue;
                }

                if (!vtFloors.TryGetValue(copyFromName, out var copyTo))
                {
                    continue;
                }

                // The destination view is made active before its transaction opens; the original
                // view is restored once all groups are done.
                KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.ActiveView = copyTo;

                using (var hTransaction = new Transaction(xDoc, StringTable.GetString2239()))
                {
                    hTransaction.Start();

                    foreach (var xVar in xl)
                    {
                        if (xVar.Level.Id != lvId || xVar.Phase.Id != vtId)
                        {
                            continue;
                        }

                        // Each original is queued for deletion before its copy is made.
                        newCopyList.Add(xVar.MechanicalSpace.Id);

                        var xIdCol = new List<ElementId>
                        {
                            xVar.MechanicalSpace.Id
                        };

                        ElementTransformUtils.CopyElements(copyFrom, xIdCol, copyTo, null, new CopyPasteOptions());
                    }

                    hTransaction.Commit();
                }
            }
        }

        KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.ActiveView = currentView;

        // All deletions happen in one final transaction, after every copy has been committed.
        using (var hTransaction = new Transaction(xDoc, StringTable.GetString2240()))
        {
            hTransaction.Start();

            if (newCopyList.Any())
            {
                xDoc.Delete(newCopyList);
            }

            hTransaction.Commit();
        }
    }

    /// <summary>
    /// Deletes every view whose storage entity has the generated-view flag set. If the active view
    /// is one of them, another open view not in the list is activated first; when none exists, a
    /// warning names the view and it is kept while the rest are deleted.
    /// </summary>
    private static void RemoveStaleViews(this Document dDoc)
    {
        var uidoc = new UIDocument(dDoc);
        var schema = ElementExtensions.GetOrCreateSchema(dDoc);
        var listViewsId = new List<ElementId>();

        var field = schema.GetField(StringTable.GetString2233());
        foreach (View view in new FilteredElementCollector(dDoc).OfClass(typeof(View)))
        {
            var ent = view.GetEntity(schema);
            // A view without an entity of this schema yields an entity whose Schema is null; such
            // views are skipped.
            if (ent.Schema == null)
            {
                continue;
            }

            if (ent.Get<bool>(field))
            {
                listViewsId.Add(view.Id);
            }
        }

        if(listViewsId.Count==0) {return;}

        var currentViewId = dDoc.ActiveView.Id;
        
        if (listViewsId.Contains(currentViewId))
        {
            var switchDone = false;
            foreach (var uiv in uidoc.GetOpenUIViews())
            {
                if (!listViewsId.Contains(uiv.ViewId))
                {

                    // The switch happens before the delete transaction opens, outside any
                    // transaction.
                    uidoc.ActiveView = (View)dDoc.GetElement(uiv.ViewId);
                    switchDone = true;
                    break;
                }
            }

            if (!switchDone)
            {
                var name = dDoc.GetElement(currentViewId).Name;
                Logger.Warning(StringTable.GetString2237() + name);

                listViewsId = listViewsId.Where(x => x != currentViewId).ToList();
            }
        }

        if (listViewsId.Any())
        {
            using (var hTransaction = new Transaction(dDoc, StringTable.GetString2238()))
            {
                hTransaction.Start();

                dDoc.Delete(listViewsId);
                hTransaction.Commit();
            }
        }
    }



}
