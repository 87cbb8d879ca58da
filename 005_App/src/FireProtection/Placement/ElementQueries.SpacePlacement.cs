/*
 * Runs the space placement commands: one entry point opens a settings window, and the other two
 * run placement from linked room models, for all spaces or only for the selected ones. The private
 * driver loads the settings, turns on volume computation for the run if the document has it off,
 * collects rooms per link, and computes placement records. It then applies the records inside one
 * transaction group. Applying the records creates, updates or moves spaces, writes parameters and
 * shows a report window. Volume computation is switched back off on each early return and at the
 * end, but only when this run switched it on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using RevitToolsCore;
using AssemblyHooks;

using App.Scheduling;
using ScheduleModels;
using Modes;
using App.Owners;

using App.Options;
using ElementFiltering;

using App.Strings;
using App.Queries;
using CollectionModels;
using PageEditorViewModel = PaneViewModels.MainViewModel;
using RevitExtensions;
using RoomData;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using System.Linq.Expressions;

using Autodesk.Revit.UI;

using Autodesk.Revit.ApplicationServices;
using System.Windows.Media.Media3D;

namespace FireProtection.Placement
{
    /// <summary>
    /// Contains "ExtensionMethods" specifically for Revit API objects.
    /// </summary>
    public static partial class ElementQueries
    {
        //== Methods ========================================================================================================




        //------------      

        [Marker,
          Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool"),
          DisciplineList(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value5, ScheduleSort.Value6 }),
          Pair("Space Placement", ""),
          CommandName("Space Placement"),
          DescriptionAttribute2("SpacePlacement_Settings.png")]
        public static void PlaceSpaces(Document d)
        {
            // Opens the settings window, passing the document and the list from GetMrList as
            // constructor arguments.
            Geometry5.RevitUiExtensions.ShowDialogWindow("DeepObserve", StringTable.SettingsWindow(), new object[] { d, ElementExtensions.GetMrList() });
        }

        /// <summary>
        /// The "check all" command passes a null space list to the private overload, while the
        /// selected variant passes the user's selection.
        /// </summary>
        [Marker, DescriptionAttribute2("SpacePlacement_CheckAll.png"),
          Token("SpacePlacementToolTip1.png"),
          CommandName("Space Placement"),
          Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool"),
          Pair("Space Placement", ""),
          DisciplineList(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value5, ScheduleSort.Value6 })]
        public static void PlaceSpacesInLinks(Document d, List<RevitLinkInstance> r) // Check all
        { PlaceSpacesInLinks(d, (List<Space>)null, r); }

        [Marker, DescriptionAttribute2("SpacePlacement_CheckSelected.png"),
          Token("SpacePlacementToolTip1.png"),
          CommandName("Space Placement"),
          Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool"),
          CategoryAttribute("spaces", new BuiltInCategory[] { BuiltInCategory.OST_MEPSpaces }),
          Pair("Space Placement", ""),
          DisciplineList(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value5, ScheduleSort.Value6 })]
        public static void PlaceSpacesInLinks(Document d, List<RevitLinkInstance> r, List<Space> spaces)
        {
            // An empty selection only logs a warning and changes nothing in the document.
            if (spaces.Count == 0) Logger.Warn("Nothing is selected.");
            else PlaceSpacesInLinks(d, spaces, r);
        }

        private static void PlaceSpacesInLinks(Document d, List<Space> s,
                                               List<RevitLinkInstance> r)
        {
            // Settings are loaded and checked before anything is changed, so an abort leaves the
            // document untouched.
            RoomDisplaySettings kp = LoadPlacementData(d);
            if (ShouldAbortPlacement(d, kp)) return;

            // autoVolume is true only when the document does not already compute volumes; only
            // then is the setting turned on here and restored later.
            Boolean autoVolume = !AreaVolumeSettings.GetAreaVolumeSettings(d).ComputeVolumes;
            if (autoVolume) d.SetComputeVolumes(true);

            // n is the count reported by CollectRoomsPerLink; when it is zero, the setting is
            // restored and placement stops before any records are computed.
            Dictionary<RevitLinkInstance, List<RoomInfo>> dll = CollectRoomsPerLink(r, kp, out Int32 n);
            if (n == 0)
            {
                Logger.Info("No new spaces to create from the selected room links.");
                if (autoVolume) d.SetComputeVolumes(false);
                return;
            }

            // A null result ends the run without applying anything, after restoring the volume
            // setting.
            List<RoomRecord> RL = ComputePlacements(d, kp, s, r, dll);
            if (RL == null)
            {
                if (autoVolume) d.SetComputeVolumes(false);
                return;
            }
            // The same record list is passed as both the new-record and the existing-record
            // arguments.
            ApplyPlacement(d, kp, RL, s, RL);

            if (autoVolume) d.SetComputeVolumes(false);
        }

        //------------      


        private static void SetComputeVolumes(this Document dc, Boolean zu)
        {
            using Transaction jY = new Transaction(dc, $"Update: Compute Volumes while doing {zu}");
            // Changing the area and volume settings needs its own open transaction; each call
            // commits on its own, separate from the placement transaction group.
            jY.Start();
            AreaVolumeSettings.GetAreaVolumeSettings(dc).ComputeVolumes = zu;
            jY.Commit();
        }

        //------------      
        public static void ApplyPlacement(Document dc,
                                          RoomDisplaySettings kp,
                                          List<RoomRecord> nsIs, List<Space> els, List<RoomRecord> esIs)
        {
            // All transactions started inside are merged by Assimilate into one undo entry named
            // "Create Space Placement".
            using (TransactionGroup tg = new TransactionGroup(dc, "Create Space Placement"))
            {
                tg.Start();

                // Reports are built first because that step creates or fetches the spaces that the
                // following steps work with.
                List<TableDefinition> nSt = dc.BuildReports(nsIs, kp);

                StoreSpaceBoundaries(dc, nsIs, els);
                WriteParameterValues(dc, kp, esIs, nsIs);
                CopyElementsBetweenViews(dc, nsIs);

                // A report exists only for records whose BottomLimit matched a case in
                // BuildReports, so an empty list means no record produced one.
                if (nSt.Count > 0)
                {
                    if (kp.ShowNumbers) CreateRoomViews(dc, nsIs, kp);
                    nSt.ShowReport();
                }
                else TaskDialog.Show("Oops!", "No errors encountered.");
                tg.Assimilate();
            }
        }

        private static void ShowReport(this List<TableDefinition> r)
        {
            // The column headers and the group named "Validation Errors" are handed with all
            // reports to the ValidationErrorsEdit window.
            List<String> ccHs = new List<string>() { "Element ID" };
            List<String> ccTs = new List<string>() { StringTable.MessageColumn() };

            ItemGroup<TableDefinition> wt = new ItemGroup<TableDefinition>()
            {
                GroupName = "Validation Errors",
                Entries = r,
            };

            Geometry5.RevitUiExtensions.CreateWindow("DeepObserve", "ValidationErrorsEdit",
                                    new Object[] { wt, ccTs, ccHs, false, System.Windows.Controls.VirtualizationMode.Standard, ElementExtensions.LoadStyle() });
        }

        /// <summary>
        /// Creates or updates the spaces for the input records according to their placement kind,
        /// and returns one report per record, holding only the parameters whose values changed.
        /// </summary>
        private static List<TableDefinition> BuildReports(this Document d,
                                                          List<RoomRecord> nsIs,
                                                          RoomDisplaySettings kp)
        {
            List<TableDefinition> us = new List<TableDefinition>();

            // pp is the parameter name of the first band whose background is named COMMENTS; when
            // there is none, pp is null and no report gets a caption.
            String pp = kp.Bands.FirstOrDefault(q => "COMMENTS" == q.Background?.Name)?.Background.ParameterName;
            // This snapshot holds the groups that existed before placement, and it is passed by
            // reference so RelocateSpace can find each group it creates by excluding the ones
            // already known.
            List<ElementId> gIdsUsed = new FilteredElementCollector(d)
                                      .OfClass(typeof(Group)).Select(x => x.Id).ToList();

            // Records without a room element whose BottomLimit is none of these three values are
            // forced to Value4 and go to BuildElementRecord.
            Density[] osi4 = new Density[] { Density.Value5, Density.Value1, Density.Value12 };
            // All space changes for the records go into this single transaction, and the
            // SubTransactions in RelocateSpace nest inside it.
            using (Transaction jy = new Transaction(d, "Update: Set Parameter Values Before Group Placements"))
            {
                jy.Start();
                foreach (RoomRecord ws in nsIs)
                {
                    if (ws.RoomElement == null && !osi4.Contains(ws.BottomLimit)) ws.BottomLimit = Density.Value4;
                    switch (ws.BottomLimit)
                    {
                        case Density.Value1: us.Add(d.CreateSpace(ws, pp, kp)); break;
                        case Density.Value0: case Density.Value2: case Density.Value6:
                            us.Add(ws.BuildSpaceReport(pp, kp)); break;
                        case Density.Value3: case Density.Value10:
                            // With ShowBorders off, Value3 and Value10 spaces only get their
                            // parameters written and are not moved.
                            if (kp.ShowBorders) us.Add(d.RelocateSpace(ws, pp, kp, ref gIdsUsed));
                            else us.Add(ws.BuildSpaceReport(pp, kp));
                            break;
                        case Density.Value4:
                            us.Add(BuildElementRecord(d, ws, pp, kp)); break;
                        case Density.Value12:
                            us.Add(BuildSkippedRecord(d, ws, pp, kp)); break;
                    }
                }
                jy.Commit();
            }

            // Drops rows whose HeaderText (from Prefix) equals FormatText (from Label); for
            // example, a Value2 style with Label "Not Found" and a null Prefix maps both texts to
            // "Not Assigned", so its row is removed.
            foreach (TableDefinition ao in us) ao.Rows = ao.Rows.Where(q => q.HeaderText != q.FormatText).ToList();

            return us;
        }

        private static TableDefinition CreateSpace(this Document dc,
                                                   RoomRecord w, String x,
                                                   RoomDisplaySettings kp)
        {
            // The location is projected onto the plan and its Z is dropped; the space is placed on
            // the record's level and phase.
            UV pt = new UV(w.Location.X, w.Location.Y);
            w.MechanicalSpace = dc.Create.NewSpace(w.Level, w.Phase, pt);
            // Styles are pointed at the new space and its parameters are cached, so
            // BuildSpaceReport uses Source instead of looking each one up again.
            foreach (ElementStyle s in w.Styles)
            {
                s.TargetId = w.MechanicalSpace.Id;
                s.Source = w.MechanicalSpace.LookupParameter(s.Title);
            }

            return w.BuildSpaceReport(x, kp);
        }

        private static TableDefinition BuildSpaceReport(this RoomRecord r,
                                                        String s,
                                                        RoomDisplaySettings kp)
        {
            TableDefinition u = new TableDefinition()
            {
                Alignment = r.BottomLimit,
                HeaderId = r.MechanicalSpace.Id,
                VerticalAlignment = r.TopLimit,
                Background = GetStatusColor(r.BottomLimit, kp),
                Foreground = GetStatusColor(r.TopLimit, kp)
            };

            // The loop goes over the deduplicated specs, so only one style per shared non-blank
            // visible Prefix is written.
            foreach (ElementStyle v in r.GetParameterSpecs())
            {
                String mzzz = v.Title;
                // The cached parameter is used first, with a lookup by title as the fallback; a
                // missing parameter is logged and skipped.
                Parameter qk = v.Source ?? r.MechanicalSpace.LookupParameter(mzzz);
                if (qk == null)
                {
                    Logger.Warn($"Could not find parameter given by: {mzzz}.");
                    continue;
                }

                String rzzz = v.Prefix;
                // The caption takes the value meant for the COMMENTS-band parameter even when that
                // parameter is later skipped as read-only.
                if (s != null && qk.Definition.Name == s) u.Caption = rzzz;
                if (!qk.IsReadOnly && v.IsVisible)
                {
                    // A row is added only when TrySetParameterValue reports success.
                    if (TrySetParameterValue(qk, rzzz)) u.Rows.Add(v.ToParameterChange(r.MechanicalSpace));
                }
            }

            // Header and subheader are read after the writes, so they show the space's values as
            // they stand after this loop.
            u.Header = r.MechanicalSpace.Number;
            u.Subheader = ElementExtensions.GetSpatialText(r.MechanicalSpace);
            return u;
        }

        private static ElementStyle[] GetParameterSpecs(this RoomRecord r)
        {
            // a holds the visible styles with a non-blank Prefix, and b holds every other style; c
            // keeps the first style of a for each Prefix, so visible styles with Prefixes "A", "A"
            // and "B" yield two styles, placed after b.
            ElementStyle[] a = r.Styles.Where(x => x.IsVisible == true && !string.IsNullOrWhiteSpace(x.Prefix)).ToArray();
            ElementStyle[] b = r.Styles.Except(a).ToArray();
            ElementStyle[] c = a.Where(x => !string.IsNullOrWhiteSpace(x.Prefix)).GroupBy(x => x.Prefix)
                .Select(x => x.First()).ToArray();
            return b.Concat(c).ToArray();
        }

        private static ParameterRow ToParameterChange(this ElementStyle ur, Space ka)
        {
            String tt = ur.Label;
            String vs = ur.Prefix;
            // For Value2 styles, null or "Not Found" texts are shown as "Not Assigned".
            if (ur.Kind == CursorShape.Value2)
            {
                if (tt == null || tt == "Not Found") tt = "Not Assigned";
                if (vs == null || vs == "Not Found") vs = "Not Assigned";
            }
            ParameterRow vr = new ParameterRow()
            {
                ParameterId = ur.TargetId,
                UnitText = ur.Title,
                FormatText = tt,
                HeaderText = vs,
                Shade = ur.Tint,
                FooterText = ur.Suffix,
            };

            // With no space, ValueText and ParameterName stay unset.
            if (ka != null)
            {
                vr.ValueText = ka.Name;
                vr.ParameterName = ka.Number;
            }
            return vr;
        }

        /// <summary>
        /// Builds the report for the record's space, moves the space onto the record's level through
        /// a group when its level differs, and then moves it horizontally onto the record's location.
        /// </summary>
        private static TableDefinition RelocateSpace(this Document dc,
                                                     RoomRecord r,
                                                     String s,
                                                     RoomDisplaySettings kp,
                                                     ref List<ElementId> ideu)
        {
            // Parameters are written before any move, and the space is then fetched again from the
            // document.
            TableDefinition u = r.BuildSpaceReport(s, kp);
            Space sp = dc.GetElement(r.MechanicalSpace.Id) as Space;

            // A space can't be given a new level directly, so it is wrapped in a new group, the
            // group's level is set to the target and the document is regenerated, all in a
            // committed subtransaction.
            if (sp.Level.Id != r.Level.Id)
            {
                Group q = null;
                using (SubTransaction st = new SubTransaction(dc))
                {
                    st.Start();
                    q = dc.Create.NewGroup(new List<ElementId>() { sp.Id });
                    q.get_Parameter(BuiltInParameter.GROUP_LEVEL).Set(r.Level.Id);
                    dc.Regenerate();
                    st.Commit();
                }

                // The new group is taken as the first group whose id is not in ideu, which holds
                // the original snapshot plus the groups already used; if none is found, a note is
                // set and the space is left where it is.
                List<Element> groups = new FilteredElementCollector(dc).OfClass(typeof(Group)).ToList();
                List<ElementId> usedIds = new List<ElementId>(ideu);
                List<Element> ges = groups.Where(g => usedIds != null && !usedIds.Contains(g.Id)).ToList();
                Element gn = ges.FirstOrDefault();
                if (gn == null)
                {
                    u.FooterLine = StringTable.NoGroupFoundNote();
                    return u;
                }

                // The group id is recorded so later records skip it, and ungrouping returns the
                // member ids; the first member is taken as the space. Its location becomes the new
                // origin for the horizontal move.
                ideu.Add(gn.Id);
                ElementId mid = (gn as Group).UngroupMembers().First();
                sp = dc.GetElement(mid) as Space;
                r.MechanicalSpace = sp;
                u.HeaderId = sp.Id;
                r.Origin = (sp.Location as LocationPoint).Point;
            }

            // The space is unpinned for the move and pinned again afterwards if it was pinned.
            Boolean pinned = sp.Pinned;
            if (pinned) sp.Pinned = false;
            // Only the plan offset is applied; for example, Location (10, 5, 3) and Origin (4, 5,
            // 0) give a move of (6, 0, 0).
            XYZ mv = r.Location - r.Origin;
            mv = new XYZ(mv.X, mv.Y, 0d);
            ElementTransformUtils.MoveElement(dc, sp.Id, mv);
            if (pinned) sp.Pinned = true;
            return u;
        }
    }

}
