/*
 * Compares the MEP spaces of the host document with rooms in linked models and shows the outcome
 * in a grid window. Both public commands funnel into RunComparison, which checks the links, loads
 * and validates the band settings, asks the user about unplaced spaces and volume computation,
 * turns volume computation on for the run, and collects rooms per link. ComputePlacements then
 * pairs each space record with a linked room, resolves conflicting pairs and, when a band asks for
 * it, probes elevations in a rolled-back transaction. Once volumes are switched on, the original
 * setting is restored on each later return. Rows built from the records, followed by room
 * warnings, are shown in one results window.
 */
using System.Collections.Generic;
using System.Linq;
using App.Options;
using App.Queries;
using ElementSelectionWindow2 = ElementSelection.SelectionWindow;
using App.Scheduling;
using App.Strings;
using ViewTextHelpers;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CollectionModels;
using Documents2;
using Families;
using Modes;
using RevitExtensions;
using RevitToolsCore;
using RoomData;
using ScheduleModels;
using UiHelpers;
using View = Autodesk.Revit.DB.View;
using VirtualizationMode = System.Windows.Controls.VirtualizationMode;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        [PairAttribute("Space Placement", "")]
        [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value5, ScheduleSort.Value6 })]
        [MarkerAttribute]
        [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool")]
        [TokenAttribute("SpacePlacementToolTip2.png")]
        [CommandNameAttribute("Space Placement")]
        [DescriptionAttribute2("SpacePlacement_CompareAll.png")]
        public static void CompareAllSpaces(Document doc, List<RevitLinkInstance> linkInstances)
        {
            // A null space list is what the rest of the pipeline reads as "all spaces":
            // ComputePlacements only adds records for linked rooms that no space refers to when
            // this list is null.
            RunComparison(doc, null, linkInstances);
        }

        [CategoryAttribute("spaces", new BuiltInCategory[] { BuiltInCategory.OST_MEPSpaces })]
        [PairAttribute("Space Placement", "")]
        [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value5, ScheduleSort.Value6 })]
        [MarkerAttribute]
        [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool")]
        [TokenAttribute("SpacePlacementToolTip2.png")]
        [CommandNameAttribute("Space Placement")]
        [DescriptionAttribute2("SpacePlacement_CompareSelected.png")]
        public static void CompareSelectedSpaces(Document doc, List<RevitLinkInstance> linkInstances, List<Space> spaces)
        {
            // An empty selection stops here with a warning, so it is never passed on as null and
            // mistaken for "compare all".
            if (spaces.Count == 0)
            {
                Logger.Warn(StringTable.NoSpacesSelected());
                return;
            }

            RunComparison(doc, spaces, linkInstances);
        }

        /// <summary>
        /// The order matters: settings are validated and the user is asked before the model is
        /// touched, and volume computation is switched on only afterwards. That way an abort at the
        /// confirmation stage leaves nothing to restore.
        /// </summary>
        private static void RunComparison(Document doc, List<Space> spaces, List<RevitLinkInstance> linkInstances)
        {
            if (!linkInstances.Any())
            {
                Logger.Warn(StringTable.NoLinksSelected());
                return;
            }

            var settings = LoadPlacementData(doc);
            if (ShouldAbortPlacement(doc, settings)) return;

            // Remembers whether volumes were off so that each later exit puts the setting back
            // only when this method changed it.
            bool volumesWereOff = !AreaVolumeSettings.GetAreaVolumeSettings(doc).ComputeVolumes;
            if (volumesWereOff) SetComputeVolumes(doc, true);

            // validLinks is counted by the collector, so a non-empty link list can still yield
            // zero usable links; that case is reported and the volume setting is restored.
            var roomsByLink = CollectRoomsPerLink(linkInstances, settings, out int validLinks);
            if (validLinks == 0)
            {
                Logger.Warn(StringTable.NoValidLinks());
                if (volumesWereOff) SetComputeVolumes(doc, false);
                return;
            }

            var records = ComputePlacements(doc, settings, spaces, linkInstances, roomsByLink);
            // Null from ComputePlacements means the view or link checks failed, the user cancelled
            // the progress window, or the probe view could not be made; any dialog was already
            // shown, so only the volume setting is restored here.
            if (records == null)
            {
                if (volumesWereOff) SetComputeVolumes(doc, false);
                return;
            }

            if (volumesWereOff) SetComputeVolumes(doc, false);

            // Room warnings come from roomsByLink rather than the records and are appended after
            // all space rows, so they always appear last in the results.
            var rows = BuildSpaceRows(records, settings);
            var warnings = BuildRoomWarnings(roomsByLink, settings);
            rows.AddRange(warnings);
            ShowResults(rows);
        }

        /// <summary>
        /// Null Bands means there is no source data; the dialog is shown here and the null return
        /// makes ShouldAbortPlacement stop the run.
        /// </summary>
        private static RoomDisplaySettings LoadPlacementData(this Document doc)
        {
            var settings = ElementExtensions.GetMrList();
            if (settings.Bands == null)
            {
                TaskDialog.Show(StringTable.MissingSourceTitle(), StringTable.MissingSourceMessage());
                return null;
            }

            return settings;
        }

        /// <summary>
        /// Returns true when the run must abort. The check runs only if some band passes
        /// HasStatusFc; it then requires a band named after the title-cased id key whose stored
        /// type is Integer. The type is compared by enum name as a string, for example "Integer".
        /// </summary>
        private static bool ValidateSourceData(this RoomDisplaySettings settings)
        {
            if (settings.Bands.Any(DelegateCache.Instance.HasStatusFc))
            {
                var check = new NameEqualityCheck();
                check.expectedName = App.Features.WpfHelpers.ToTitleWords(StringTable.IdParameterKey());
                var option = settings.Bands.FirstOrDefault(check.HasExpectedName);
                if (option == null)
                {
                    TaskDialog.Show(StringTable.InvalidParameterTitle(),
                        StringTable.ParameterNotFoundPrefix() + check.expectedName + StringTable.ParameterNotFoundSuffix());
                    return true;
                }

                if (option.Background.StorageTypeName != StorageType.Integer.ToString())
                {
                    TaskDialog.Show(StringTable.InvalidParameterTitle(),
                        StringTable.InvalidTypePrefix() + check.expectedName + StringTable.MustBeIntegerSuffix());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True means stop. The null and settings checks come first so the two user prompts appear
        /// only for valid data, and the prompts are asked in a fixed order: unplaced spaces first,
        /// then volume computation.
        /// </summary>
        private static bool ShouldAbortPlacement(this Document doc, RoomDisplaySettings settings)
        {
            if (doc == null || settings == null || settings.ValidateSourceData() || settings.ValidateStorageType()) return true;
            if (doc.ConfirmSpaceUpdate()) return true;
            if (doc.ConfirmVolumeCompute()) return true;
            return false;
        }

        /// <summary>
        /// Returns true only when the status band exists and has a Background whose stored type is
        /// not String. A missing band or a missing Background passes the check.
        /// </summary>
        private static bool ValidateStorageType(this RoomDisplaySettings settings)
        {
            var matcher = new NamedHostMatcher();
            matcher.hostName = App.Features.WpfHelpers.ToTitleWords(StringTable.StatusParameterKey());
            var option = settings.Bands.FirstOrDefault(matcher.HasHostName);
            if (option != null && option.Background != null)
            {
                string storageTypeName = option.Background.StorageTypeName;
                if (storageTypeName != StorageType.String.ToString())
                {
                    TaskDialog.Show(StringTable.InvalidParameterTitle(),
                        StringTable.InvalidTypePrefix() + matcher.hostName + StringTable.MustBeTextSuffix());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires the active view to be a plan and at least one link; each failure shows its own
        /// dialog and returns false.
        /// </summary>
        private static bool ValidateActiveView(Document doc, List<RevitLinkInstance> linkInstances)
        {
            if (!(doc.ActiveView is ViewPlan))
            {
                TaskDialog.Show(StringTable.ViewTitle(), StringTable.PlanViewRequired());
                return false;
            }

            if (linkInstances.Count == 0)
            {
                TaskDialog.Show(StringTable.LinkTitle(), StringTable.NoLinkSource());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true, which aborts the run, only when unplaced spaces exist and the user answers
        /// Yes. Those spaces are then listed in a modeless selection window owned by Revit so they
        /// can be dealt with first. Answering No continues the comparison.
        /// </summary>
        private static bool ConfirmSpaceUpdate(this Document doc)
        {
            var records = doc.CollectSpaces();
            if (records.Any())
            {
                var buttons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
                string message = StringTable.UnplacedSpacesQuestion();
                if (TaskDialog.Show(StringTable.Text63(), message, buttons) == TaskDialogResult.Yes)
                {
                    var group = new ItemGroup<PhaseRecord> { Entries = records, GroupName = StringTable.UnplacedSpacesGroup() };
                    var window = new ElementSelectionWindow2(group,
                        new List<string> { StringTable.IdColumn() },
                        new List<string> { StringTable.Text119() },
                        false, VirtualizationMode.Recycling, null, false);
                    Geometry5.DialogRegistry.SetRevitOwner(window);
                    window.Show();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false at once when volumes are already computed. Otherwise Cancel aborts and OK
        /// lets RunComparison switch volume computation on.
        /// </summary>
        private static bool ConfirmVolumeCompute(this Document doc)
        {
            bool volumesOff = !AreaVolumeSettings.GetAreaVolumeSettings(doc).ComputeVolumes;
            if (!volumesOff) return false;

            var buttons = TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel;
            string message = StringTable.ComputeVolumesQuestion();
            // Only Cancel counts as abort; closing the dialog any other way that does not return
            // Cancel lets the run continue.
            return TaskDialog.Show(StringTable.Text63(), message, buttons) == TaskDialogResult.Cancel;
        }

        /// <summary>
        /// Gathers the spaces whose area status is neither Placed nor NotPlaced, with number, level
        /// name and room name for display. Any other status is reported.
        /// </summary>
        private static List<PhaseRecord> CollectSpaces(this Document doc)
        {
            var records = new List<PhaseRecord>();
            foreach (Space space in new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces))
            {
                AreaStatus status = ElementExtensions2.GetAreaStatus(space);
                // Spaces that are properly placed or simply not placed are not problems to report,
                // so they are skipped.
                if (status == AreaStatus.Placed || status == AreaStatus.NotPlaced) continue;

                records.Add(new PhaseRecord
                {
                    Mode = status,
                    PhaseId = space.Id,
                    Comment = space.Number,
                    Identifier = doc.GetElement(space.LevelId).Name,
                    Alias = space.get_Parameter(BuiltInParameter.ROOM_NAME).AsString()
                });
            }

            return records;
        }

        /// <summary>
        /// Builds one display row per record. The caption comes from the first active band's
        /// parameter, and the visible sub-rows are limited to the selected band labels.
        /// </summary>
        private static List<RoomContainer> BuildSpaceRows(this List<RoomRecord> records, RoomDisplaySettings settings)
        {
            var rows = new List<RoomContainer>();
            // Null when no band is active, in which case no caption is looked for in the loop
            // below.
            string captionName = settings.Bands.FirstOrDefault(DelegateCache.Instance.IsActive)?.Background.ParameterName;
            string[] labels = settings.Bands.Where(DelegateCache.Instance.IsSelected).Select(DelegateCache.Instance.GetTypeLabel).ToArray();

            foreach (var record in records)
            {
                var context = new RoomRecordContext();
                context.record = record;
                var hostCheck = new ValidHostCheck();

                var space = record.MechanicalSpace;
                // A record without a mechanical space still gets a row; its header, id and
                // subheader stay null.
                var row = new RoomContainer
                {
                    RoomInfo = record,
                    HeaderId = space?.Id,
                    Alignment = record.BottomLimit,
                    Header = space?.Number,
                    VerticalAlignment = record.TopLimit,
                    Subheader = space == null ? null : ElementExtensions.GetSpatialText(space),
                    Background = GetStatusColor(record.BottomLimit, settings),
                    Foreground = GetStatusColor(record.TopLimit, settings),
                    Rows = record.Styles.Select(context.CreateRow).ToList()
                };

                if (captionName != null)
                {
                    foreach (var style in record.Styles)
                    {
                        // Only the first style whose title matches supplies the caption; later
                        // matches are ignored.
                        if (style.Title == captionName)
                        {
                            row.Caption = style.Prefix;
                            break;
                        }
                    }
                }

                // A fresh copy of the labels is made per record, so adding the extra column for
                // one record does not leak into the next.
                hostCheck.allowedNames = new List<string>(labels);
                // Records with BottomLimit Value6 also keep the extra column; for example, with
                // labels {A, B} such a record keeps sub-rows titled A, B and the extra column,
                // while the others keep only A and B.
                if (record.BottomLimit == Density.Value6) hostCheck.allowedNames.Add(StringTable.ExtraColumn());
                row.Rows = row.Rows.Where(hostCheck.IsValidHost).ToList();
                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Writes an id pair, or a fixed text when no room is linked, into a parameter on each
        /// target space, all in one transaction.
        /// </summary>
        private static void WriteParameterValues(this Document doc, RoomDisplaySettings settings, List<RoomRecord> records, List<RoomRecord> extraRecords)
        {
            var option = FindDefaultParameter(settings);
            if (option == null) return;

            // Union removes duplicates, so a record that is both first-kind and in extraRecords is
            // written once.
            var targets = records.Where(DelegateCache.Instance.IsFirstKind).Union(extraRecords).ToArray();
            using (var transaction = new Transaction(doc, StringTable.WriteTransactionName()))
            {
                transaction.Start();
                foreach (var record in targets)
                {
                    var space = record.MechanicalSpace;
                    // Spaces that are gone or deleted are skipped rather than stopping the whole
                    // transaction.
                    if (space == null || !space.IsValidObject) continue;

                    var parameter = space.LookupParameter(option.Background.ParameterName);
                    if (parameter == null || ((APIObject)parameter).IsReadOnly) continue;

                    string value = StringTable.Text9();
                    if (record.RoomElement != null) value = ElementExtensions.FormatIdPair(record);
                    // The value is set only when it differs, so unchanged spaces are not modified.
                    if (parameter.AsString() != value) parameter.Set(value);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Opens the results window by assembly and type name. The argument array must match that
        /// window's constructor order: group, hidden columns, id columns, then the flag,
        /// virtualization mode, style and final flag.
        /// </summary>
        private static void ShowResults(this List<RoomContainer> rows)
        {
            var idColumns = new List<string> { StringTable.IdColumn() };
            var hiddenColumns = new List<string> { StringTable.HiddenColumn() };
            var group = new ItemGroup<RoomContainer> { GroupName = StringTable.ResultsGroup(), Entries = rows };
            Geometry5.RevitUiExtensions.ShowDialogWindow(StringTable.ResultsWindowAssembly(), StringTable.ResultsWindowType(),
                new object[] { group, hiddenColumns, idColumns, false, VirtualizationMode.Standard, ElementExtensions.LoadStyle(), true });
        }

        private static List<RoomRecord> ComputePlacements(Document doc, RoomDisplaySettings settings, List<Space> spaces,
            List<RevitLinkInstance> linkInstances, Dictionary<RevitLinkInstance, List<RoomInfo>> roomsByLink)
        {
            // The adder carries the settings through the run and, at the end, adds every surviving
            // record to that collection.
            var adder = new ViewElementAdder();
            adder.targetCollection = settings;
            // This check runs before the progress window is opened, so an early null return here
            // needs no progress.Close.
            if (!ValidateActiveView(doc, linkInstances)) return null;

            foreach (var link in linkInstances)
            {
                if (!IsLinkLoaded(link))
                {
                    TaskDialog.Show(StringTable.LinkTitle(), StringTable.LinkNotLoaded());
                    return null;
                }

                // Each link is checked as loaded before any flag is set on it; one unloaded link
                // aborts the whole run.
                PromptAndSetLinkFlag(link);
            }

            var records = CollectSpaceData(doc, spaces, adder.targetCollection);
            var candidateRooms = new List<RoomInfo>();
            var matches = new List<(RoomRecord, RoomInfo)>();
            var conflicts = new List<(RoomRecord, RoomInfo)>();

            var progress = KnownValues.ConstantGroup.Progress;
            progress.Start(StringTable.ProgressTitle(), records.Count, StringTable.ProgressUnit());
            foreach (var record in records)
            {
                // The progress window's cancel result stops the loop; it is closed before
                // returning null so no window is left open.
                if (progress.Step((string)null) == ButtonResult.ReportOutcome)
                {
                    progress.Close();
                    return null;
                }

                ResolveRoomMatch(record, adder.targetCollection, roomsByLink, out var candidates, out var match);
                candidateRooms.AddRange(candidates);
                if (match != null) matches.Add((record, match));

                // Only Value2 records with a match are checked. A conflict needs three things: the
                // number differs from the matched room's name, no room is found by that number,
                // and the room found by the description ids is not the same room in the same link
                // instance.
                if (record.BottomLimit == Density.Value2 && match != null)
                {
                    var byIds = FindCandidateByIds(record.Description, roomsByLink);
                    bool sameRoom = byIds != null && byIds.Room.Id == match.Room.Id && byIds.LinkedInstance.Id == match.LinkedInstance.Id;
                    RoomInfo byName = null;
                    if (!string.IsNullOrWhiteSpace(record.Number)) byName = FindCandidateByName(record.Number, roomsByLink);
                    if (record.Number != match.Name && byName == null && !sameRoom) conflicts.Add((record, match));
                }
            }

            foreach (var conflict in conflicts)
            {
                var matcher = new DuplicatePairMatcher();
                matcher.referenceItem = conflict.Item1;
                matcher.referencePair = conflict.Item2;
                // If the conflicting room is also in another matched pair, this record loses it:
                // room, link, location are cleared, its level is taken from the space, and
                // BottomLimit becomes Value4. Otherwise the record keeps its match and stays
                // Value2.
                bool isDuplicate = matches.Any(matcher.IsOtherMatchingPair);
                if (isDuplicate)
                {
                    var space = matcher.referenceItem.MechanicalSpace;
                    matcher.referenceItem.RoomElement = null;
                    matcher.referenceItem.LinkInstance = null;
                    matcher.referenceItem.Location = null;
                    matcher.referenceItem.Level = space?.Document?.GetElement(space.LevelId) as Level;
                    matcher.referenceItem.BottomLimit = Density.Value4;
                }
                else
                {
                    matcher.referenceItem.BottomLimit = Density.Value2;
                }
            }

            if (spaces == null)
            {
                // Keeps one candidate per room before the lookup, so duplicate candidates from
                // several records count once.
                candidateRooms = candidateRooms.GroupBy(DelegateCache.Instance.GetRoom).Select(DelegateCache.Instance.FirstOfGroup).ToList();
                var unboundedRecords = BuildUnboundedSpaces(records, roomsByLink, candidateRooms);
                records.AddRange(unboundedRecords);
            }

            // The elevation probe runs only if some band asks for it and at least one record
            // passes HasRoomOrKindG.
            if (adder.targetCollection.Bands.Any(DelegateCache.Instance.IsDefaultStatus))
            {
                var pending = records.Where(DelegateCache.Instance.HasRoomOrKindG).ToArray();
                if (pending.Any())
                {
                    using (var transaction = new Transaction(doc, StringTable.ProbeTransactionName()))
                    {
                        transaction.Start();
                        // The phase of the first pending record is used for the probe view of all
                        // of them.
                        ElementId phaseId = pending.First().Phase.Id;
                        // The isolated 3D view exists only inside this transaction; it is rolled
                        // back in both branches, so nothing is kept in the model.
                        View3D view = CreateIsolatedView(doc, phaseId);
                        if (view == null)
                        {
                            transaction.RollBack();
                            // The progress window is closed on this return.
                            progress.Close();
                            return null;
                        }

                        ReferenceIntersector intersector = CreateElevationIntersector(view);
                        foreach (var record in pending) ApplyElevationMetrics(record, adder.targetCollection, linkInstances, intersector);
                        transaction.RollBack();
                    }
                }
            }

            progress.Close();
            // Records are added to the collection only after a full run; each earlier null return
            // skips this step.
            records.ForEach(adder.AddToCollection);
            return records;
        }

        /// <summary>
        /// Creates Value1 records for linked rooms that no existing record refers to and that were
        /// not candidates for any space. These are rooms with no space in the host model.
        /// </summary>
        private static List<RoomRecord> BuildUnboundedSpaces(List<RoomRecord> records,
            Dictionary<RevitLinkInstance, List<RoomInfo>> roomsByLink, List<RoomInfo> candidateRooms)
        {
            var result = new List<RoomRecord>();
            Room[] knownRooms = records.Select(DelegateCache.Instance.GetRoomRef).Where(DelegateCache.Instance.IsRoomPresent).ToArray();
            // The phase comes from the active UI document rather than from a passed document; the
            // last entry in its phase list is used.
            Document activeDoc = KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.Document;
            Phase lastPhase = activeDoc.Phases[activeDoc.Phases.Size - 1];

            foreach (var pair in roomsByLink)
            {
                foreach (var info in pair.Value)
                {
                    // Skips rooms already tied to a record, and those that were candidates for
                    // some space, so each remaining room becomes exactly one new record.
                    if (knownRooms.Contains(info.Room)) continue;
                    if (candidateRooms.Contains(info)) continue;

                    result.Add(new RoomRecord
                    {
                        RoomElement = info.Room,
                        Phase = lastPhase,
                        BottomLimit = Density.Value1,
                        LinkInstance = info.LinkedInstance,
                        Location = info.Points.First(),
                        Level = info.Level
                    });
                }
            }

            return result;
        }
    }
}
