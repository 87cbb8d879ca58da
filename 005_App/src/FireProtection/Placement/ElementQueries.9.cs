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
using PageEditor.ViewModels;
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


        /// <summary>
        /// Tries to set the level parameters of this element such that it is located on the input
        /// level. Returns true if successful, and false otherwise. The changes are made within a
        /// subtransaction, which is rolled back if the element does not keep its location.
        /// </summary>
        private static Boolean TryAssignLevel(this Element w, Level x)
        {
            Document dc = w.Document;
            XYZ uv = GetCurveMidPoint(w, Alignment.Value1);
            List<Level> levs = GetElementLevels(w);

            Boolean dualPara = ElementExtensions2.FindHostLevelParameter(w) != null && ElementExtensions2.FindFamilyLevelParameter(w) != null;

            using (SubTransaction st = new SubTransaction(dc))
            {
                st.Start();
                if (dualPara)
                {
                    Parameter nLPi1 = ElementExtensions2.FindHostLevelParameter(w);
                    Parameter nPPi2 = FindSecondaryParameter(w);
                    Parameter oLPi1 = ElementExtensions2.FindFamilyLevelParameter(w);
                    Parameter oPPi2 = FindTertiaryParameter(w);
                    Level bot = levs.ElementAtOrDefault(0);
                    Level top = levs.ElementAtOrDefault(1);

                    // When the element already has a bottom level that is not the empty id, its
                    // host level parameter is dropped so only the other parameter gets rewritten
                    // below.
                    if (NoElementId != null && bot != null && !bot.Id.Equals(NoElementId))
                    {
                        nLPi1 = null;
                    }
                    // The same rule applies to the top level: a top level already set to a real id
                    // leaves the family level parameter untouched.
                    if (NoElementId != null && top != null && !top.Id.Equals(NoElementId))
                    {
                        oLPi1 = null;
                    }

                    // Walls are committed straight away, without the location check. The top
                    // parameter pair is only rewritten when the wall has a second associated
                    // level.
                    if (w is Wall)
                    {
                        SetLevelParameters(nLPi1, nPPi2, x);
                        if (top != null) SetLevelParameters(oLPi1, oPPi2, x);
                        st.Commit();
                        return true;
                    }

                    // First try: set only the level ids. If the element moves as a result, roll
                    // back and retry with SetLevelParameters, which also offsets the elevation
                    // parameter to keep the element in place.
                    nLPi1?.Set(x.Id);
                    oLPi1?.Set(x.Id);

                    if (!IsAtLocation(w, uv))
                    {
                        st.RollBack();
                        // A subtransaction can be restarted after a rollback, so the retry runs in
                        // the same using block, starting from the state before the first attempt.
                        st.Start();
                        SetLevelParameters(nLPi1, nPPi2, x);
                        SetLevelParameters(oLPi1, oPPi2, x);
                    }
                }
                else
                {
                    Parameter nLP = ElementExtensions2.FindLevelParameter(w) ?? ElementExtensions2.FindHostLevelParameter(w);
                    Parameter nPP = FindPrimaryParameter(w);
                    // Groups are committed straight away, like walls, using the offset-preserving
                    // setter without any location check.
                    if (w is Group)
                    {
                        SetLevelParameters(nLP, nPP, x);
                        st.Commit();
                        return true;
                    }

                    nLP?.Set(x.Id);
                    if (!IsAtLocation(w, uv))
                    {
                        st.RollBack();
                        st.Start();
                        SetLevelParameters(nLP, nPP, x);
                    }
                }

                // The final check covers both branches. If even the offset-preserving attempt
                // moved the element, everything is rolled back and the method returns false.
                if (IsAtLocation(w, uv))
                {
                    st.Commit();
                    return true;
                }

                st.RollBack();
            }
            return false;
        }


        //------------      

        private static Boolean IsAtLocation(this Element w, XYZ x)
        {
            // Regenerate first so the reference point reflects the level edits made in the open
            // subtransaction, not the geometry from before them.
            w.Document.Regenerate();
            XYZ py = GetCurveMidPoint(w, Alignment.Value1);
            // Two points count as the same location only when they are closer than 0.000001 in
            // internal units. Any leftover drift after regeneration therefore makes the level
            // change count as failed.
            return py != null && py.DistanceTo(x) < 0.000001;
        }


        private static void SetLevelParameters(Parameter nLP, Parameter nPP, Level level)
        {
            if (nLP == null) return;

            Document dc = level.Document;
            // Read the old level before Set overwrites the parameter. The offset arithmetic below
            // depends on its elevation.
            Level fl = dc.GetElement(nLP.AsElementId()) as Level;

            nLP.Set(level.Id);
            if (nPP == null) return;

            // The offset is raised by the elevation drop between the old and new level, so the
            // absolute height stays fixed. For example, moving from a level at 10 to one at 0
            // turns an offset of 2 into 12.
            double sh = fl.Elevation - level.Elevation + nPP.AsDouble();
            nPP.Set(sh);
        }


        //------------      

        private static SheetRecord CreateElementRecord(this Element w, ScheduleGroup x, String y)
        {
            SheetRecord z = new SheetRecord();
            z.SheetId = w?.Id;
            z.Code = w?.Category?.Name;
            z.Revision = w?.Name;
            z.Status = x;
            z.Remark = y;
            return z;
        }


        /// <summary>
        /// Returns a dictionary mapping the ElementIds of the input elements to the total volume
        /// of their solids.
        /// </summary>
        private static Dictionary<ElementId, Double> GetVolumesById(this List<Element> r)
        {
            Dictionary<ElementId, Double> a = new Dictionary<ElementId, Double>();
            foreach (Element e in r) a.Add(e.Id,
                ElementExtensions2.GeometricalSolids(e, new Autodesk.Revit.DB.Options(), null).Sum(q => q.Volume));
            return a;
        }

        /// <summary>
        /// Compares the current volume of each record's element with its volume in the input map,
        /// and marks the record with a volume issue when the difference exceeds the display tolerance.
        /// </summary>
        private static void ValidateVolumes(this Document d, List<SheetRecord> s, Dictionary<ElementId, Double> m)
        {
            ForgeTypeId ut = ElementExtensions2.GetUnitTypeForSpec(SpecTypeId.Volume, d);
            Double pr = UnitHelper.GetDisplayTolerance(SpecTypeId.Volume, d);

            String pLabel = ElementExtensions2.GetUnitLabel(ut, true);
            foreach (SheetRecord sr in s)
            {
                // Every record's SheetId must be a key in the map, or the indexer throws. The map
                // has to be built from the same elements before any changes are made.
                Double bV = m[sr.SheetId];

                Element e = d.GetElement(sr.SheetId);
                Double rV = ElementExtensions2.GeometricalSolids(e, new Autodesk.Revit.DB.Options(), null).Sum(q => q.Volume);

                Double dv = Math.Abs(rV - bV);

                // The difference is converted to display units and rounded to the display
                // tolerance before comparing. Drift smaller than what the user can see is never
                // reported.
                dv = ObjectCloner.RoundToPrecision(UnitUtils.ConvertFromInternalUnits(dv, ut), pr);

                if (dv > pr)
                {
                    sr.Status = ScheduleGroup.Value4;
                    sr.Remark = sr.Remark +
                        $"{Environment.NewLine}Δ = {dv}{Environment.NewLine}∂ ≤ {pLabel}";
                }
            }
        }


        /// <summary>
        /// Creates the view model named by this string from the loaded plug-in assembly and shows it
        /// in a window.
        /// </summary>
        public static void RunPlugin(this String w, CommandArgs x)
        {
            String ns = "DeepObserve";
            // The assembly is picked by a name fragment that includes the Revit version, so only
            // the plug-in build for the running version matches.
            String fv = $"{ns}{StringTable.Text3()}{CommandCatalog.GetConstant(KnownValues.ConstantGroup.RevitVersion)}";
            Assembly a = ObjectCloner.GetLoadedAssemblies().FirstOrDefault(q => q.FullName.Contains(fv));
            Type ty = a.GetTypes().FirstOrDefault(q => q.Name == w);

            // The found type needs a constructor that takes a single CommandArgs, and it must
            // derive from PageEditorViewModel, or h ends up null.
            PageEditorViewModel h = Activator.CreateInstance(ty, new object[] { x }) as PageEditorViewModel;
            DialogService.ShowWindow(StringTable.SpaceCheckModule(), StringTable.SpaceCheckWindow(), new object[] { h });
        }


        //------------      

        [Marker,
          Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool"),
          DisciplineList(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value5, ScheduleSort.Value6 }),
          Pair("Space Placement", ""),
          CommandName("Space Placement"),
          DescriptionAttribute2("SpacePlacement_Settings.png")]
        public static void PlaceSpaces(Document d)
        {
            DialogService.ShowWindow("DeepObserve", StringTable.SettingsWindow(), new object[] { d, ElementExtensions.GetMrList() });
        }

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
        public static void PlaceSpacesInLinks(Document d, List<RevitLinkInstance> r, List<Space> s)
        {
            // An empty selection only logs a warning. The private overload is never reached with
            // an empty space list, though the check-all path passes null instead.
            if (s.Count == 0) Logger.Warn("Nothing is selected.");
            else PlaceSpacesInLinks(d, s, r);
        }

        private static void PlaceSpacesInLinks(Document d, List<Space> s,
                                               List<RevitLinkInstance> r)
        {
            RoomDisplaySettings kp = LoadPlacementData(d);
            if (ShouldAbortPlacement(d, kp)) return;

            // Volume computation is switched on for the run if it was off. Every exit below
            // switches it back off, so the document's setting ends up as it started.
            Boolean autoVolume = !AreaVolumeSettings.GetAreaVolumeSettings(d).ComputeVolumes;
            if (autoVolume) d.SetComputeVolumes(true);

            Dictionary<RevitLinkInstance, List<RoomInfo>> dll = CollectRoomsPerLink(r, kp, out Int32 n);
            if (n == 0)
            {
                Logger.Info("No new spaces to create from the selected room links.");
                if (autoVolume) d.SetComputeVolumes(false);
                return;
            }

            List<RoomRecord> RL = ComputePlacements(d, kp, s, r, dll);
            if (RL == null)
            {
                if (autoVolume) d.SetComputeVolumes(false);
                return;
            }
            // The same record list is passed as both the new and the existing records.
            ApplyPlacement(d, kp, RL, s, RL);

            if (autoVolume) d.SetComputeVolumes(false);
        }

        //------------      


        private static void SetComputeVolumes(this Document dc, Boolean zu)
        {
            using Transaction jY = new Transaction(dc, $"Update: Compute Volumes while doing {zu}");
            jY.Start();
            AreaVolumeSettings.GetAreaVolumeSettings(dc).ComputeVolumes = zu;
            jY.Commit();
        }

        //------------      
        public static void ApplyPlacement(Document dc,
                                          RoomDisplaySettings kp,
                                          List<RoomRecord> nsIs, List<Space> els, List<RoomRecord> esIs)
        {
            // All transactions are collected in a group and then assimilated, so the whole
            // placement shows up as a single undo step.
            using (TransactionGroup tg = new TransactionGroup(dc, "Create Space Placement"))
            {
                tg.Start();

                // Reports must be built first: it creates and moves the spaces that the later
                // checks and parameter writes work on.
                List<TableDefinition> nSt = dc.BuildReports(nsIs, kp);

                CheckAgainstExistingSpaces(dc, nsIs, els);
                WriteParameterValues(dc, kp, esIs, nsIs);
                GatherOverlappingSpaceIssues(dc, nsIs);

                if (nSt.Count > 0)
                {
                    if (kp.ShowNumbers) SetSelectedPointsAsNewSpaceParameters(dc, nsIs, kp);
                    nSt.ShowReport();
                }
                else TaskDialog.Show("Oops!", "No errors encountered.");
                tg.Assimilate();
            }
        }

        private static void ShowReport(this List<TableDefinition> r)
        {
            List<String> ccHs = new List<string>() { "Element ID" };
            List<String> ccTs = new List<string>() { StringTable.MessageColumn() };

            ItemGroup<TableDefinition> wt = new ItemGroup<TableDefinition>()
            {
                GroupName = "Validation Errors",
                Entries = r,
            };

            DialogService.ShowTable("DeepObserve", "ValidationErrorsEdit",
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

            String pp = kp.Bands.FirstOrDefault(q => "COMMENTS" == q.Name)?.Background.ParameterName;
            // Group ids that exist before placement are recorded so RelocateSpace can tell which
            // group it created itself.
            List<ElementId> gIdsUsed = new FilteredElementCollector(d)
                                      .OfClass(typeof(Group)).Select(x => x.Id).ToList();

            Density[] osi4 = new Density[] { Density.Value5, Density.Value1, Density.Value12 };
            using (Transaction jy = new Transaction(d, "Update: Set Parameter Values Before Group Placements"))
            {
                jy.Start();
                foreach (RoomRecord ws in nsIs)
                {
                    // A record with no room element becomes Value4 (new-level instance) unless its
                    // kind is Value5, Value1 or Value12.
                    if (ws.RoomElement == null && !osi4.Contains(ws.BottomLimit)) ws.BottomLimit = Density.Value4;
                    switch (ws.BottomLimit)
                    {
                        case Density.Value1: us.Add(d.CreateSpace(ws, pp, kp)); break;
                        case Density.Value0: case Density.Value2: case Density.Value6:
                            us.Add(ws.BuildSpaceReport(pp, kp)); break;
                        case Density.Value3: case Density.Value10:
                            if (kp.ShowBorders) us.Add(d.RelocateSpace(ws, pp, kp, ref gIdsUsed));
                            else us.Add(ws.BuildSpaceReport(pp, kp));
                            break;
                        case Density.Value4:
                            us.Add(CreateNewLevelInstance(d, ws, pp, kp)); break;
                        case Density.Value12:
                            us.Add(CreateCurveInstance(d, ws, pp, kp)); break;
                    }
                }
                jy.Commit();
            }

            // Rows whose old and new text are equal are dropped, leaving only parameters that
            // actually changed.
            foreach (TableDefinition ao in us) ao.Rows = ao.Rows.Where(q => q.HeaderText != q.FormatText).ToList();

            return us;
        }

        private static TableDefinition CreateSpace(this Document dc,
                                                   RoomRecord w, String x,
                                                   RoomDisplaySettings kp)
        {
            UV pt = new UV(w.Location.X, w.Location.Y);
            w.MechanicalSpace = dc.Create.NewSpace(w.Level, w.Phase, pt);
            foreach (ElementStyle s in w.Styles)
            {
                s.TargetId = w.MechanicalSpace.Id;
                // Parameters are resolved once against the new space, so the report reads values
                // from the space rather than looking them up by name again.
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

            foreach (ElementStyle v in r.GetParameterSpecs())
            {
                String mzzz = v.Title;
                Parameter qk = v.Source ?? r.MechanicalSpace.LookupParameter(mzzz);
                if (qk == null)
                {
                    Logger.Warn($"Could not find parameter given by: {mzzz}.");
                    continue;
                }

                String rzzz = v.Prefix;
                // The band named COMMENTS in the settings supplies the report caption from the
                // matching parameter's value.
                if (s != null && qk.Definition.Name == s) u.Caption = rzzz;
                if (!qk.IsReadOnly && v.IsVisible)
                {
                    // A row is added only when the value was actually written. Read-only and
                    // hidden parameters never show up in the report.
                    if (ParameterSetString(qk, rzzz)) u.Rows.Add(v.ToParameterChange(r.MechanicalSpace));
                }
            }

            u.Header = r.MechanicalSpace.Number;
            u.Subheader = ElementExtensions.GetSpatialText(r.MechanicalSpace);
            return u;
        }

        private static ElementStyle[] GetParameterSpecs(this RoomRecord r)
        {
            // Visible specs with a value are de-duplicated by that value, keeping the first for
            // each. Hidden or empty specs are all kept, and these come first.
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
            if (ur.Kind == CursorShape.Value2)
            {
                // For Value2 kinds, a missing or "Not Found" value is shown as "Not Assigned" on
                // both sides, so such pairs compare equal and get filtered out.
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
            TableDefinition u = r.BuildSpaceReport(s, kp);
            Space sp = dc.GetElement(r.MechanicalSpace.Id) as Space;

            if (sp.Level.Id != r.Level.Id)
            {
                Group q = null;
                using (SubTransaction st = new SubTransaction(dc))
                {
                    st.Start();
                    // Space levels cannot be set directly, so the space is wrapped in a group
                    // whose GROUP_LEVEL is changed. Ungrouping then leaves the space on the new
                    // level.
                    q = dc.Create.NewGroup(new List<ElementId>() { sp.Id });
                    q.get_Parameter(BuiltInParameter.GROUP_LEVEL).Set(r.Level.Id);
                    dc.Regenerate();
                    st.Commit();
                }

                List<Element> groups = new FilteredElementCollector(dc).OfClass(typeof(Group)).ToList();
                List<ElementId> usedIds = new List<ElementId>(ideu);
                // The new group is taken to be the first group not in the list of ids already
                // known. That id is then added so later records skip it.
                List<Element> ges = groups.Where(g => usedIds != null && !usedIds.Contains(g.Id)).ToList();
                Element gn = ges.FirstOrDefault();
                // If no unknown group is found, the report gets a note and the horizontal move is
                // skipped.
                if (gn == null)
                {
                    u.FooterLine = StringTable.NoGroupFoundNote();
                    return u;
                }

                ideu.Add(gn.Id);
                ElementId mid = (gn as Group).UngroupMembers().First();
                sp = dc.GetElement(mid) as Space;
                r.MechanicalSpace = sp;
                u.HeaderId = sp.Id;
                // Ungrouping gives back a new space element, so the record, report id and origin
                // are all re-pointed to it.
                r.Origin = (sp.Location as LocationPoint).Point;
            }

            Boolean pinned = sp.Pinned;
            // Pinned elements cannot be moved, so the pin is lifted only for the move and then
            // restored.
            if (pinned) sp.Pinned = false;
            XYZ mv = r.Location - r.Origin;
            // Z is zeroed because the height comes from the level. Only the plan offset is
            // applied.
            mv = new XYZ(mv.X, mv.Y, 0d);
            ElementTransformUtils.MoveElement(dc, sp.Id, mv);
            if (pinned) sp.Pinned = true;
            return u;
        }
    }

}
