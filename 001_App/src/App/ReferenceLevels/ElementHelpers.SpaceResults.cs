/*
 * Applies room data from selected linked models to MEP spaces in the host model and then reports
 * what changed. CheckSelectedSpaces turns on volume computation, collects rooms from the links and
 * builds one RoomRecord per space. CommitSpaceResults then works inside one transaction group.
 * BuildSpaceRecords creates, updates, moves or deletes each space according to its AreaMode
 * palette, StoreBoundaryPoints saves each space's finish boundary into extensible storage, and
 * CreateSpaceViews can build colour-coded floor plans. RoomRecord objects are shared and changed
 * along the way: MechanicalSpace and Extent are replaced when a space is created or re-hosted, and
 * later steps read the updated values.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Models3;
using RoomExport;
using App.Options;
using ElementSchema;
using Geometry5;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Windows.Controls;
using Diagnostics;
using Catalog;
using Resources;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        /// <summary>
        /// Each exit taken after volume computation is switched on switches it back off if it was
        /// off at the start, so the document's setting is left as it was found.
        /// </summary>
        static void CheckSelectedSpaces(Document doc, List<Space> selectedSpaces, List<RevitLinkInstance> selectedLinks) {
            
            ViewStyle folderParams = LoadSettings(doc);
            // This return comes before the volume setting is touched, so nothing needs restoring
            // here.
            if (folderParams == null || HasInvalidParameters(folderParams)) return;
            bool originalComputeVolumesSetting = AreaVolumeSettings.GetAreaVolumeSettings(doc).ComputeVolumes;
            if (!originalComputeVolumesSetting) doc.SetComputeVolumes(true);
            // numLinesAdded is the count reported by link collection; zero means there is nothing
            // to match the spaces against, so the run logs an error and stops.
            Dictionary<RevitLinkInstance, List<RoomInfo>> pointsPerLink = CollectRoomsFromLinks(selectedLinks, folderParams, out int numLinesAdded);
            if (numLinesAdded == 0) {
                Logger.RecordError(StringTable.UU());
                if (!originalComputeVolumesSetting) doc.SetComputeVolumes(false);
                return;
            };
            // A null list from placement stops the run before any results are written.
            List<RoomRecord> spaceData = ComputeSpacePlacement(doc, folderParams, selectedSpaces, selectedLinks, pointsPerLink);
            if (spaceData == null) {
                if (!originalComputeVolumesSetting) doc.SetComputeVolumes(false);
                return;
            }
            // The setting is restored before the commit, so the parameter writes, boundary storage
            // and views below run under the document's original volume setting.
            if (!originalComputeVolumesSetting) doc.SetComputeVolumes(false);
            CommitSpaceResults(doc, folderParams, spaceData, selectedSpaces);
            if (!originalComputeVolumesSetting) doc.SetComputeVolumes(false);
            return;
        }

        /// <summary>
        /// AreaVolumeSettings can only be modified inside a transaction, so the change gets its own
        /// committed one; the transaction name is formatted with the new value n.
        /// </summary>
        static void SetComputeVolumes(this Document doc, bool n) {
            using (Transaction tc = new Transaction(doc, string.Format(StringTable.Uu(), n)))
            {
                tc.Start();
                Autodesk.Revit.DB.AreaVolumeSettings.GetAreaVolumeSettings(doc).ComputeVolumes = n;
                tc.Commit();
            }
        }

        public static void CommitSpaceResults(Document doc, ViewStyle folderParams, List<RoomRecord> spaceData, List<Space> originalSpaces)
        {
            // Assimilate at the end merges every inner transaction and subtransaction into one
            // undo entry.
            using (TransactionGroup tg = new TransactionGroup(doc, StringTable.UV()))
            {
                tg.Start();

                // Records are built first because that step creates, moves and deletes the spaces
                // whose boundaries and views the next calls work on.
                List<NodeBase> spaceResults = doc.BuildSpaceRecords(spaceData, folderParams);
                doc.StoreBoundaryPoints(spaceData, originalSpaces);
                CopyElementsToViewPlans(doc, spaceData);

                // With no result nodes, for example when every record has a mode with no switch
                // case, a dialog is shown and no plans are created.
                if (spaceResults.Count > 0)
                {
                    if (folderParams.ShowDimensions)
                    {
                        doc.CreateSpaceViews(spaceData, folderParams);
                    }
                    spaceResults.ShowResultsWindow();
                }
                else TaskDialog.Show(StringTable.Uv(), StringTable.UW());

                tg.Assimilate();
            }


        }

        /// <summary>
        /// Wraps the results in an EntryGroup with a prefix and opens the results window with
        /// single-item parameter and category lists, a false flag, standard virtualization and the
        /// loaded resource style.
        /// </summary>
        static void ShowResultsWindow(this List<NodeBase> spaceResults)
        {
            List<string> scheduleCategories = new List<string>() { StringTable.Tq() };
            List<string> scheduleParameters = new List<string>() { StringTable.Tr() };
            EntryGroup<NodeBase> selectionObject = new EntryGroup<NodeBase>() { Prefix = StringTable.Uw(), Entries = spaceResults };
            RevitUiExtensions.CreateWindow(StringTable.Ts(), StringTable.UX(), new object[] { selectionObject, scheduleParameters, scheduleCategories, false, VirtualizationMode.Standard, DocumentHelpers.LoadResourceStyle() });
        }

        static List<NodeBase> BuildSpaceRecords(this Document doc, List<RoomRecord> spaceData, ViewStyle folderParams) {
            List<NodeBase> spaceResults = new List<NodeBase>();

            // This yields either that table string or null when no rule's secondary target carries
            // it; null turns off Tag assignment in every handler below.
            string nameParameter = folderParams.Rules.FirstOrDefault(x => x.SecondaryTarget?.DbN == StringTable.BAn())?.SecondaryTarget.DbN;

            
            // Group ids taken before any change; MoveSpaceFromLinkedGroup compares against this
            // list to find the group it has just created, and appends each one it finds.
            List<ElementId> allRevitGroups = new FilteredElementCollector(doc).OfClass(typeof(Group))
                .Select(x => x.Id).ToList();

            List<Palette> legacyFillSpaceTypes = new List<Palette>() { Palette.Yellow, Palette.Green, Palette.Pink };

            // All creations, parameter writes, moves and deletions for every record run in this
            // single transaction, which is committed once after the loop.
            using (Transaction t = new Transaction(doc, StringTable.Ux()))
            {
                t.Start();

                foreach (RoomRecord ld in spaceData)
                {
                    // A record with no source room is sent to ReadExistingSpace unless its mode is
                    // Yellow, Green or Pink; for example a Blue record without a SourceRoom
                    // becomes Magenta and is read instead of written.
                    if (ld.SourceRoom == null && !legacyFillSpaceTypes.Contains(ld.AreaMode))
                        ld.AreaMode = Palette.Magenta;
                    // Modes with no case, Yellow among them, add no result node.
                    switch (ld.AreaMode)
                    {
                        case Palette.Green: spaceResults.Add(doc.PlaceNewSpace(ld, nameParameter, folderParams)); break;
                        case Palette.Blue: spaceResults.Add(ld.BuildRecordFromSpace(nameParameter, folderParams)); break;
                        case Palette.Black: spaceResults.Add(ld.BuildRecordFromSpace(nameParameter, folderParams)); break;
                        // With ShowOutline off, Cyan and Purple records only get parameter writes
                        // and stay where they are; with it on they are also moved, and re-hosted
                        // when their level differs.
                        case Palette.Cyan or Palette.Purple: if (folderParams.ShowOutline) spaceResults.Add(doc.MoveSpaceFromLinkedGroup(ld, nameParameter, folderParams, ref allRevitGroups)); else spaceResults.Add(ld.BuildRecordFromSpace(nameParameter, folderParams)); break;
                        case Palette.Magenta: spaceResults.Add(doc.ReadExistingSpace(ld, nameParameter, folderParams)); break;
                        case Palette.Pink: spaceResults.Add(doc.BuildSkippedRecord(ld, nameParameter, folderParams)); break;
                    }
                }

                t.Commit();
            }
            // ReadExistingSpace rows never set GroupCaption, so for them the filter drops only
            // rows whose read value is also null.
            foreach (NodeBase spaceResult in spaceResults)
            {
                // Only the rows whose old and new values differ are kept for display. The parameter
                // writes already made stay in the model.
                spaceResult.Children = spaceResult.Children.Where(x => x.GroupCaption != x.GroupFooter).ToList();
            }

            
            return spaceResults;
        }

        static NodeBase PlaceNewSpace(this Document doc, RoomRecord spaceData, string nameParameter, ViewStyle folderParams) {
            
            // Only X and Y of Origin are used; NewSpace places the space on BaseLevel in
            // CreationPhase.
            UV pointIn2D = new UV(spaceData.Origin.X, spaceData.Origin.Y);
            spaceData.MechanicalSpace = doc.Create.NewSpace(spaceData.BaseLevel, spaceData.CreationPhase, pointIn2D);
            // Binding each entry to the new space gives its rows the new element id and lets
            // BuildRecordFromSpace write without a second lookup; a label the space lacks binds
            // null, and is looked up again and warned about later.
            foreach (ParameterEntry paraValue in spaceData.Parameters)
            {
                paraValue.ElementRef = spaceData.MechanicalSpace.Id;
                paraValue.BoundParameter = spaceData.MechanicalSpace.LookupParameter(paraValue.Label);
            }
            var spaceResult = spaceData.BuildRecordFromSpace(nameParameter, folderParams);
            return spaceResult;
        }

        static NodeBase BuildRecordFromSpace(this RoomRecord spaceData, string nameParameter, ViewStyle folderParams)
        {
            //apply common parameters
            NodeBase spaceResult = new NodeBase() { LeftMode = spaceData.AreaMode, NodeId = spaceData.MechanicalSpace.Id, RightMode = spaceData.UsageMode, BackColor = GetStatusColor(spaceData.AreaMode, folderParams), ForeColor = GetStatusColor(spaceData.UsageMode, folderParams) };
            foreach (ParameterEntry para in spaceData.Parameters)
            {
                string paraName = para.Label;
                // A parameter bound earlier is used first; otherwise the label is looked up on the
                // record's current space.
                Autodesk.Revit.DB.Parameter parameterToSet = para.BoundParameter ?? spaceData.MechanicalSpace.LookupParameter(paraName);

                if (parameterToSet == null)
                {
                    Logger.RecordWarning(StringTable.UY() + paraName + StringTable.Uy());
                    continue;
                }

                string setValue = para.Prefix;
                // Tag is taken from the value to be written before the read-only and visibility
                // checks, so a read-only name parameter still supplies the tag.
                if (nameParameter is not null && parameterToSet.Definition.Name == nameParameter) spaceResult.Tag = setValue;
                if (!parameterToSet.IsReadOnly && para.IsVisible)
                {
                    // A row is added only when the write succeeds; read-only, hidden or failed
                    // writes leave no row and no warning.
                    if (SetParameterFromString(parameterToSet, setValue)) spaceResult.Children.Add(para.BuildParameterRow(spaceData.MechanicalSpace));
                }
            }
            // Number and label are read after the writes, so they reflect any values just written.
            spaceResult.NodeTitle = spaceData.MechanicalSpace.Number;
            spaceResult.NodePath = DocumentHelpers.GetSpatialLabel(spaceData.MechanicalSpace);
            return spaceResult;
        }

        static ColorGroup BuildParameterRow(this ParameterEntry para, Space space)
        {
            string unit = para.Unit;
            string prefix = para.Prefix;
            // For right-aligned entries, a unit or prefix that is null or equal to one table
            // string is replaced by a second table string.
            if (para.Kind == Alignment.Right)
            {
                if (unit == null || unit == StringTable.UZ()) unit = StringTable.Uz();
                if (prefix == null || prefix == StringTable.UZ()) prefix = StringTable.Uz();
            }
            // Caption holds the written value and footer the unit; these are the two fields
            // compared by the filter in BuildSpaceRecords.
            ColorGroup row = new ColorGroup() { GroupCaption = prefix, GroupFooter = unit, GroupId = para.ElementRef, GroupHeader = para.Label, HeaderTint = para.Tint, GroupRemarks = para.Suffix };
            if (space != null)
            {
                row.GroupDescription = space.Name;
                row.GroupTitle = space.Number;
            }
            return row;
        }

        static NodeBase MoveSpaceFromLinkedGroup(this Document doc, RoomRecord spaceData, string nameParameter, ViewStyle folderParams, ref List<ElementId> allRevitGroups)
        {
            //apply common parameters
            NodeBase spaceResult = spaceData.BuildRecordFromSpace(nameParameter, folderParams);
            // Parameters are written first on the space as it stands; the element is then fetched
            // again by id to read its current level.
            var originalSpace = doc.GetElement(spaceData.MechanicalSpace.Id) as Space;

            try
            {
                // Only a space on a different level from BaseLevel is re-hosted: it is grouped,
                // the group's level is set, and the ungrouped member is taken as the space on the
                // new level.
                if (originalSpace.Level.Id != spaceData.BaseLevel.Id)
                {
                    Group gp = null;
                    // A subtransaction is used because the outer transaction is still open;
                    // Regenerate runs before its commit so the level change is applied.
                    using (SubTransaction st = new SubTransaction(doc))
                    {
                        st.Start();
                        gp = doc.Create.NewGroup(new List<ElementId>() { originalSpace.Id });
                        gp.get_Parameter(BuiltInParameter.GROUP_LEVEL).Set(spaceData.BaseLevel.Id);
                        doc.Regenerate();
                        st.Commit();
                    }
                    // New groups are those in the document now but not in the snapshot, and the
                    // first one is taken as the group just made; if none is found, the result gets
                    // a note and the space is neither re-hosted nor moved.
                    var existingElementIds = allRevitGroups.ToList();
                    var allRevitGroupsNew = new FilteredElementCollector(doc).OfClass(typeof(Group)).ToList();
                    var expandedElementIdsOfNewRevitGroups = allRevitGroupsNew.Where(x => !existingElementIds.Contains(x.Id)).ToList();
                    var expandedElementIds = expandedElementIdsOfNewRevitGroups.FirstOrDefault();
                    if (expandedElementIds == null)
                    {
                        spaceResult.NodeNotes = StringTable.uA();
                        return spaceResult;
                    }
                    // Added to the shared snapshot so later records in the same loop do not pick
                    // up this group again.
                    allRevitGroups.Add(expandedElementIds.Id);

                    // An empty member list throws here and is caught below, leaving the result
                    // without the move.
                    var groupMember = (expandedElementIds as Group).UngroupMembers().First();
                    var newSpace = doc.GetElement(groupMember) as Autodesk.Revit.DB.Mechanical.Space;
                    spaceData.MechanicalSpace = newSpace;
                    originalSpace = newSpace;

                    spaceResult.NodeId = newSpace.Id;

                    // Extent becomes the re-hosted space's location, so the move below is measured
                    // from where that space landed.
                    spaceData.Extent = ((newSpace.Location as LocationPoint).Point);
                }



                bool isTargetPinned = originalSpace.Pinned;

                // The pin is lifted only for the move and put back afterwards, so the element
                // keeps its pinned state.
                if (isTargetPinned) originalSpace.Pinned = false;
                // The offset is Origin minus Extent with Z set to zero, e.g. Origin (10,5,3) and
                // Extent (4,1,0) give a move of (6,4,0).
                XYZ newLocation = spaceData.Origin - spaceData.Extent;
                XYZ operationalPoint = new XYZ(newLocation.X, newLocation.Y, 0);
                ElementTransformUtils.MoveElement(doc, originalSpace.Id, operationalPoint);
                if (isTargetPinned) originalSpace.Pinned = true;
            }
            catch (Exception e)
            {

                // Any failure is logged as a warning and the result built so far is still
                // returned, so one space does not stop the loop.
                Logger.RecordWarning(e.Message);
            }

            return spaceResult;
        }

        static NodeBase ReadExistingSpace(this Document doc, RoomRecord spaceData, string nameParameter, ViewStyle folderParams)
        {

            // Nothing is written here: one row is made for each rule whose secondary target
            // parameter exists on the space, with its current value in GroupFooter.
            NodeBase spaceResult = new NodeBase() { LeftMode = spaceData.AreaMode, NodeId = spaceData.MechanicalSpace.Id, NodeTitle = spaceData.MechanicalSpace.Number, NodePath = DocumentHelpers.GetSpatialLabel(spaceData.MechanicalSpace), BackColor = GetStatusColor(spaceData.AreaMode, folderParams) };
            string spaceName = null;
            foreach (SegmentRule p in folderParams.Rules)
            {
                Autodesk.Revit.DB.Parameter parameter = spaceData.MechanicalSpace.LookupParameter(p.SecondaryTarget.DbN);
                if (parameter == null) continue;
                string parameterValue = GetParameterValue(parameter, null, null).First;
                if (nameParameter is not null && parameter.Definition.Name == nameParameter)
                {
                    spaceName = parameterValue;
                }
                ColorGroup conditionalParameterData = new ColorGroup() { GroupDescription = spaceData.MechanicalSpace.Name, GroupFooter = parameterValue, GroupId = spaceResult.NodeId, GroupTitle = spaceData.MechanicalSpace.Number, GroupHeader = parameter.Definition.Name };
                spaceResult.Children.Add(conditionalParameterData);
            }
            if (spaceName is not null) spaceResult.Tag = spaceName;

            // With ShowGrid on, the space is deleted unless ShowLabels is on and the space is
            // pinned; with ShowGrid off, it is kept and only given a note. Later steps skip
            // deleted spaces through their IsValidObject checks.
            if (folderParams.ShowGrid)
            {
                if (folderParams.ShowLabels && spaceData.MechanicalSpace.Pinned)
                    spaceResult.NodeNotes = StringTable.ua();
                else doc.Delete(spaceData.MechanicalSpace.Id);
            }
            else spaceResult.NodeNotes = StringTable.uB();

            return spaceResult;
        }


        /// <summary>
        /// Builds a node that only reports the record; no parameter or geometry of the space is
        /// touched.
        /// </summary>
        static NodeBase BuildSkippedRecord(this Document doc, RoomRecord spaceData, string nameParameter, ViewStyle folderParams)
        {

            NodeBase spaceResult = new NodeBase() { LeftMode = spaceData.AreaMode, NodeId = spaceData.MechanicalSpace.Id, NodeTitle = spaceData.MechanicalSpace.Number, NodePath = DocumentHelpers.GetSpatialLabel(spaceData.MechanicalSpace), BackColor = GetStatusColor(spaceData.AreaMode, folderParams), NodeNotes = StringTable.ub() };
            return spaceResult;
        }
        static void StoreBoundaryPoints(this Document doc, List<RoomRecord> spaceData, List<Space> spaces)
        {
            Schema schema = DocumentHelpers.GetOrCreateSchema(doc);
            Field fieldIfExists = schema.GetField(StringTable.TY());

            // Boundaries are taken at the finish face of the bounding elements.
            SpatialElementBoundaryOptions sebo = new SpatialElementBoundaryOptions { SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish };
            List<Space> spacesToRecreate = spaces;
            // With no list passed in, the records' spaces are used instead, leaving out any
            // already deleted.
            if (spaces == null) spacesToRecreate = spaceData.Select(ldx => ldx.MechanicalSpace).Where(x => x.IsValidObject).ToList();

            string name = StringTable.uC();
            ProgressTracker pb = RevitApplication.Current.TransactionGuard;
            // The progress total counts every space, including those skipped below.
            pb.Start(name, spacesToRecreate.Count, StringTable.Tu());
            using (Transaction t = new Transaction(doc, StringTable.uc()))
            {
                t.Start();



                foreach (Space s in spacesToRecreate)
                {
                    // On cancel the method returns inside the using block without Commit;
                    // disposing a started Revit transaction rolls it back, so no entity written in
                    // this call is kept.
                    if (pb.Update(null) == global::Models2.NameKind.Kind4)
                    {
                        pb.Reset();
                        return;
                    }
                    if (!s.IsValidObject)
                        continue;
                    // Zero-area spaces get no new entity, so any entity they already hold is left
                    // as it is.
                    if (s.Area == 0) continue;
                    IList<XYZ> xyzlist = DocumentHelpers.GetBoundaryPoints(s, sebo);
                    Entity spacesData = new Entity(schema);
                    // Points are stored in feet, Revit's internal length unit, so no conversion is
                    // needed.
                    spacesData.Set(fieldIfExists, xyzlist, UnitTypeId.Feet);
                    s.SetEntity(spacesData);
                }

                t.Commit();
            }
            pb.Reset();
        }
        static void CreateSpaceViews(this Document doc, List<RoomRecord> spaceData, ViewStyle folderParams)
        {
            ElementId viewId = doc.GetDefaultElementTypeId(ElementTypeGroup.ViewTypeFloorPlan);
            if (viewId == null)
            {
                Logger.RecordError(StringTable.uD());
                return;
            }

            // Unless ShowHidden is set, DeleteUnusedMarkedViews runs before any new plan is made.
            if (!folderParams.ShowHidden) DeleteUnusedMarkedViews(doc);

            // The active view's level (null when it has none) and its VIEW_PHASE value;
            // mostRecentViewTemplateId therefore holds a phase id, and a plan matching both
            // becomes LastCreatedView.
            ElementId mostRecentLevelId = doc.ActiveView.GenLevel?.Id;
            ElementId mostRecentViewTemplateId = doc.ActiveView.get_Parameter(BuiltInParameter.VIEW_PHASE).AsElementId();

            Dictionary<Palette, OverrideGraphicSettings> colors = BuildOverrideSettings(doc, folderParams);
            // Only records that are not flagged as already placed (IsEnabled) decide which level
            // and phase plans are created. Colour overrides below still go on every record.
            List<RoomRecord> createdSpacesOnly = spaceData.Where(ldx => !ldx.IsEnabled).ToList();


            Schema schema = DocumentHelpers.GetOrCreateSchema(doc);
            // Plans are made per level and phase pair that has at least one record: records on
            // L1/P1 and L2/P2 give four pairs but only two plans.
            List<ElementId> allLevels = createdSpacesOnly.Select(x => x.BaseLevel.Id).Distinct().ToList();
            List<ElementId> allTemplates = createdSpacesOnly.Select(x => x.CreationPhase.Id).Distinct().ToList();
            Field fieldForCreatedView = schema.GetField(StringTable.ud());

            List<View> views = new List<View>();
            using (Transaction t = new Transaction(doc, StringTable.uE()))
            {
                t.Start();
                foreach (ElementId lvlId in allLevels)
                {
                    foreach (ElementId tempId in allTemplates)
                    {
                        int levelspacescount = createdSpacesOnly.Where(ldx => (ldx.BaseLevel.Id == lvlId && ldx.CreationPhase.Id == tempId)).Count();
                        if (levelspacescount == 0) continue;

                        ViewPlan newPlan = ViewPlan.Create(doc, viewId, lvlId);
                        string levelName = doc.GetElement(lvlId).Name;
                        string templateName = doc.GetElement(tempId).Name;
                        newPlan.Name = StringTable.ue() + levelName + StringTable.uF() + templateName + StringTable.uF() + DateTime.Now.ToString(StringTable.uf());
                        // The view template is cleared so the visibility settings below apply to
                        // the plan directly.
                        if (newPlan.ViewTemplateId != null) newPlan.ViewTemplateId = ElementId.InvalidElementId;

                        newPlan.ArePointCloudsHidden = true;
                        newPlan.AreImportCategoriesHidden = true;
                        newPlan.AreAnnotationCategoriesHidden = false;
                        newPlan.AreCoordinationModelHandlesHidden = true;
                        newPlan.AreAnalyticalModelCategoriesHidden = true;
                        newPlan.get_Parameter(BuiltInParameter.VIEW_PHASE).Set(tempId);

                        // hide
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Mass), true);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Areas), true);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Planting), true);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Entourage), true);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Topography), true);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_Cornices), true);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_DetailComponents), true);

                        // show
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaces), false);
                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaceInteriorFill), false);


                        // This loop hides every annotation category that can be hidden, space tags
                        // included, which is why tags are shown again after it.
                        foreach (Category category in doc.Settings.Categories)
                        {
                            if (category.CategoryType != CategoryType.Annotation) continue;
                            if (!newPlan.CanCategoryBeHidden(category.Id)) continue;
                            newPlan.SetCategoryHidden(category.Id, true);
                        }

                        newPlan.SetCategoryHidden(new ElementId(BuiltInCategory.OST_MEPSpaceTags), false);
                        Category vlocl = Category.GetCategory(doc, BuiltInCategory.OST_Floors);


                        // Floors are drawn opaque and without surface patterns.
                        var categoryOverrides = newPlan.GetCategoryOverrides(vlocl.Id);
                        categoryOverrides.SetSurfaceTransparency(0);
                        categoryOverrides.SetSurfaceBackgroundPatternVisible(false);
                        categoryOverrides.SetSurfaceForegroundPatternVisible(false);
                        newPlan.SetCategoryOverrides(vlocl.Id, categoryOverrides);

                        // Overrides are applied for every record, including those excluded from
                        // plan creation; deleted spaces and modes with no colour entry are
                        // skipped.
                        foreach (RoomRecord ld in spaceData)
                        {
                            if (!ld.MechanicalSpace.IsValidObject) continue;
                            if (!colors.ContainsKey(ld.AreaMode)) continue;
                            newPlan.SetElementOverrides(ld.MechanicalSpace.Id, colors[ld.AreaMode]);
                        }

                        views.Add(newPlan);

                        // The plan is marked through the schema's created-view field with the
                        // value true.
                        Entity spacesConfirmedView = new Entity(schema);
                        spacesConfirmedView.Set(fieldForCreatedView, true);
                        newPlan.SetEntity(spacesConfirmedView);

                        if (lvlId == mostRecentLevelId && tempId == mostRecentViewTemplateId)
                        {
                            LastCreatedView = newPlan;
                        }
                    }
                }
                // If no plan matches the active view's level and phase, the last plan created is
                // used.
                if (LastCreatedView == null) LastCreatedView = views.LastOrDefault();
                t.Commit();
            }
            // Activation is left to the Idling handler, which runs after the current command
            // returns and no transaction is open.
            if (LastCreatedView != null) RevitApplication.Current.UiApplication.Idling += OnIdlingActivateView;
        }
    }


}
