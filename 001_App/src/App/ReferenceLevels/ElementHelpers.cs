/*
 * Compares MEP spaces in the host model with rooms from selected linked models and shows the
 * outcome in a results window. The two entry points check their input and pass to PlaceSpacesCore.
 * That method loads the view-style rules, turns on volume computation if it is off, collects link
 * rooms, and calls ComputeSpacePlacement, which checks the view and links, matches rooms to spaces
 * under a cancelable progress bar, and can resolve reference levels inside a rolled-back
 * transaction. FillRowValues then gives each record one comparison entry per rule. BuildSpaceRows
 * turns the records into coloured rows, and ShowResults opens the window.
 */
using Autodesk.Revit.UI;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Linq;
using Autodesk.Revit.DB.Mechanical;
using System;
using Autodesk.Revit.DB.Architecture;
using Annotations5;
using App.Contracts3;
using App.Features;
using App.Geometry;
using App.Options;
using Catalog;
using Diagnostics;
using ElementSchema;
using ElementSelection;
using Geometry;
using Geometry5;
using Model.Options;
using Models2;
using Models3;
using Resources;
using RevitExtensions;
using RoomExport;
using Shared.Codes;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
	{
		#region Space Placement
		static ForgeTypeId CallSiteContext;
		static List<FamilyReference> placementResults;
		static Dictionary<ElementId, BoundingBoxXYZ> boundingBoxCache;
		static List<FamilyInstance> createdInstances;
		static List<Element> elements;
		static List<MEPCurve> createdCurves;
		static List<string> messages;
		static ElementId ExcludedId;
		static BuiltInParameter[] PrimaryLevelParameters;
		static BuiltInParameter[] GroupLevelParameters;
		static BuiltInParameter[] SecondaryLevelParameters;
		static BuiltInParameter[] BaseLevelParameters;
		static BuiltInParameter[] TopLevelParameters;
		static BuiltInParameter[] OffsetParameters;
		static View LastCreatedView;
		#endregion

		#region Run Space Placement Tool
		[LabelAttribute2("SpacePlacement_CompareAll.png"),
		LabelAttribute("Space Placement", ""),
		GroupAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool"),
		Discipline(new Layer[] { Layer.FloorPlan, Layer.Section, Layer.ThreeD }),
		HelpUrl("SpacePlacementToolTip2.png"),
		Marker,
		Name("Space Placement")]
		public static void PlaceSpaces(Document doc, List<RevitLinkInstance> _selectedProjectLinks)
		{
			// Passing null for the spaces means the whole model; in ComputeSpacePlacement a null
			// list also lets unmatched link rooms become new Green records.
			PlaceSpacesCore(doc, null, _selectedProjectLinks);
		}
		[LabelAttribute("Space Placement", ""),
		Marker,
		ElementGroup("spaces", new BuiltInCategory[] { BuiltInCategory.OST_MEPSpaces }),
		Discipline(new Layer[] { Layer.FloorPlan, Layer.Section, Layer.ThreeD }),
		LabelAttribute2("SpacePlacement_CompareSelected.png"),
		GroupAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool"),
		HelpUrl("SpacePlacementToolTip2.png"),
		Name("Space Placement")]
		public static void PlaceSelectedSpaces(Document doc, List<RevitLinkInstance> _selectedProjectLinks, List<Space> spaces){
			// An empty selection stops here, before any settings are loaded or the volume setting
			// is touched.
			if (spaces.Count == 0){
				Logger.ShowMessageBox(StringTable.TI());
				return;
			}
			PlaceSpacesCore(doc, spaces, _selectedProjectLinks);
		}
		static void PlaceSpacesCore(Document doc, List<Space> optionalSpaces, List<RevitLinkInstance> _selectedProjectLinks)
		{
			// Without links nothing is read or changed; a message is shown and the run ends.
			if (!_selectedProjectLinks.Any())
			{
				Logger.ShowMessageBox(StringTable.Ti());
				return;
			}
			ViewStyle settings = doc.LoadSettings();
			// Both checks show their own dialog before they stop the run, so nothing more is
			// reported here.
			if (settings == null || settings.HasInvalidParameters()) return;
			// resetBack records that volume computation was off, so each return after the switch
			// turns it off again.
			bool resetBack = !AreaVolumeSettings.GetAreaVolumeSettings(doc).ComputeVolumes;
			if (resetBack) SetComputeVolumes(doc, true);
			var linkRooms = CollectRoomsFromLinks(_selectedProjectLinks, settings, out int roomsSelected);
			if (roomsSelected == 0)
			{
				if (resetBack) SetComputeVolumes(doc, false);
				Logger.ShowMessageBox(StringTable.TJ());
				return;
			}
			var roomsToPlace = ComputeSpacePlacement(doc, settings, optionalSpaces, _selectedProjectLinks, linkRooms);
			// The setting is restored before the null check, so a run that was canceled or refused
			// in ComputeSpacePlacement also restores it.
			if (resetBack) SetComputeVolumes(doc, false);
			if (roomsToPlace == null) return;
			// Rows built from the records and validation rows built from the link rooms are merged
			// so they appear in one window.
			var sOnLevel = roomsToPlace.BuildSpaceRows(settings);
			var lRooms = BuildValidationIssues(linkRooms, settings);
			sOnLevel.AddRange(lRooms);
			sOnLevel.ShowResults();
		}
		static ViewStyle LoadSettings(this Document doc)
		{
			ViewStyle settings = DocumentHelpers.ResolveViewStyle();
			// Settings without rules can't drive any comparison, so the user is told and null
			// makes the caller stop.
			if (settings.Rules == null)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.Tj(), StringTable.TK());
				return null;
			}
			return settings;
		}
		static bool HasInvalidParameters(this ViewStyle settings)
        {
			// A tag parameter is needed only when some rule uses Alignment.Right mode; some rule
			// must then target the title-cased name, and its DbO must be the text "Integer". A
			// true result means the settings are unusable.
			if (settings.Rules.Any(rule => rule.Mode == Alignment.Right))
			{
				string name = WpfHelpers.ToTitleWords(StringTable.Tk());

				SegmentRule parameter = settings.Rules.FirstOrDefault(rule => rule.SecondaryTarget?.DbN == name);
				if (parameter == null)
				{
					Autodesk.Revit.UI.TaskDialog.Show(StringTable.TL(), StringTable.Tl() + name + StringTable.TM());
					return true;
				}
				if (parameter.SecondaryTarget.DbO != StorageType.Integer.ToString())
				{
					Autodesk.Revit.UI.TaskDialog.Show(StringTable.TL(), StringTable.Tm() + name + StringTable.TN());
					return true;
				}
			}
			return false;
		}
		static bool ValidateInputs(Document doc, List<RevitLinkInstance> _selectedProjectLinks)
        {
			//Validation on key parameters
			if (!(doc.ActiveView is ViewPlan))
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.Tn(), StringTable.TO());
				return false;
			}
			if (_selectedProjectLinks.Count == 0)
			{
				Autodesk.Revit.UI.TaskDialog.Show(StringTable.To(), StringTable.TP());
				return false;
			}
			return true;
		}
		static bool ConfirmExistingSpaces(this Document doc)
		{
			// A Yes answer opens a list window that doesn't block Revit, and true stops the
			// placement run; No, or having no listed spaces, lets it go on.
			var bad = doc.CollectSpaceRecords();
			if (bad.Any())
			{
				TaskDialogCommonButtons buttons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
				string message = StringTable.Tp();
				if (Autodesk.Revit.UI.TaskDialog.Show(StringTable.Text064(), message, buttons) == TaskDialogResult.Yes)
				{
					EntryGroup<ScheduleReference> group = new EntryGroup<ScheduleReference> { Entries = bad, Prefix = StringTable.TQ() };
					SelectionWindow sw = new SelectionWindow(group, new List<string> { StringTable.Tq() },
						new List<string> { StringTable.Text117() }, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
					DialogRegistry.SetRevitOwner(sw);
					sw.Show();
					return true;
				}
			}
			return false;
		}
		static List<ScheduleReference> CollectSpaceRecords(this Document doc)
		{
			List<ScheduleReference> containedRooms = new List<ScheduleReference>();
			var allSpaces = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces);
			foreach (Space space in allSpaces)
			{
				CodeA status = ElementExtensions.GetSpatialStatus(space);
				// Spaces with the default status or Code1 are left out, so only the other statuses
				// are listed.
				if (status == default(CodeA) || status == CodeA.Code1) continue;
				containedRooms.Add(new ScheduleReference()
				{
					ScheduleMode = status,
					ScheduleId = space.Id,
					ScheduleNotes = space.Number,
					ScheduleTitle = doc.GetElement(space.LevelId).Name,
					SchedulePath = space.get_Parameter(BuiltInParameter.ROOM_COMMENTS).AsString()
				});
			}
			return containedRooms;
		}
		static List<RoomContainer> BuildSpaceRows(this List<RoomRecord> roomsToPlace, ViewStyle settings)
		{
			List<RoomContainer> rows = new List<RoomContainer>();
			// The first Right-mode rule supplies the tag name; every other rule with a secondary
			// target supplies a name for the child filter.
			string tagParameterName = settings.Rules.FirstOrDefault(rule => rule.Mode == Alignment.Right)?.SecondaryTarget?.DbN;
			string[] parameterNames = settings.Rules.Where(rule => rule.Mode != Alignment.Right && rule.SecondaryTarget != null).Select(rule => rule.SecondaryTarget.DbN).ToArray();
			foreach (var eachRoom in roomsToPlace)
			{
				SpaceHvacMapper mapper = new SpaceHvacMapper { Space = eachRoom };
				// A new filter is made per room because its name list differs: Black rooms get one
				// extra name.
				UniqueNameFilter nameFilter = new UniqueNameFilter();
				RoomContainer row = new RoomContainer
				{
					Record = eachRoom,
					NodeId = eachRoom.MechanicalSpace?.Id,
					LeftMode = eachRoom.AreaMode,
					NodeTitle = eachRoom.MechanicalSpace?.Number,
					RightMode = eachRoom.UsageMode,
					NodePath = eachRoom.MechanicalSpace == null ? null : DocumentHelpers.GetSpatialLabel(eachRoom.MechanicalSpace),
					BackColor = GetStatusColor(eachRoom.AreaMode, settings),
					ForeColor = GetStatusColor(eachRoom.UsageMode, settings),
					Children = eachRoom.Parameters.Select(mapper.MapVentilation).ToList()
				};
				if (tagParameterName != null)
				{
					// The row's Tag is the Prefix of the first entry whose Label equals the tag
					// parameter name; without such an entry the Tag stays unset.
					foreach (ParameterEntry entry in eachRoom.Parameters)
					{
						if (entry.Label == tagParameterName)
						{
							row.Tag = entry.Prefix;
							break;
						}
					}
				}
				//Build Parameter Names Array
				nameFilter.Names = new List<string>(parameterNames);
				if (eachRoom.AreaMode == Palette.Black) nameFilter.Names.Add(StringTable.TR());
				// Children are kept only where the filter built from this room's name list accepts
				// them.
				row.Children = row.Children.Where(nameFilter.HasUniqueName).ToList();
				rows.Add(row);
			}
			return rows;
		}
		static void ShowResults(this List<RoomContainer> rows)
		{
			List<string> array = new List<string> { StringTable.Tq() };
			List<string> array2 = new List<string> { StringTable.Tr() };
			EntryGroup<RoomContainer> group = new EntryGroup<RoomContainer>
			{
				Prefix = StringTable.TS(),
				Entries = rows
			};
			RevitUiExtensions.CreateWindow(StringTable.Ts(), StringTable.TT(), new object[] { group, array2, array, false, System.Windows.Controls.VirtualizationMode.Standard, DocumentHelpers.LoadResourceStyle(), true });
		}
		static List<RoomRecord> ComputeSpacePlacement(Document doc, ViewStyle settings, List<Space> optionalSpaces, List<RevitLinkInstance> _selectedProjectLinks, Dictionary<RevitLinkInstance, List<RoomInfo>> linkRooms)
		{
			// Checks run in order: view and links, then existing spaces, then each link's load
			// state; any failure returns null before work starts.
			if (!ValidateInputs(doc, _selectedProjectLinks))
				return null;
			if (doc.ConfirmExistingSpaces())
				return null;
			foreach (var eachLink in _selectedProjectLinks)
			{
				// One unloaded link stops the whole run, even if links checked earlier passed and
				// may already have had room bounding turned on.
				if (!eachLink.IsLinkLoaded())
				{
					Autodesk.Revit.UI.TaskDialog.Show(StringTable.To(), StringTable.Tt());
					return null;
				}
				eachLink.EnsureLinkEnabled();
			}
			//Get the rooms
			var total = MatchRoomsToSpaces(doc, optionalSpaces, settings);
			List<RoomInfo> matchedRooms = new List<RoomInfo>();

			var ProgBar = RevitApplication.Current.TransactionGuard;
			// The bar is sized to the record count; when Update returns Kind4, the bar is reset
			// and null drops all matches made so far.
			ProgBar.Start(StringTable.TU(), total.Count, StringTable.Tu());

			foreach (var record in total)
			{
				if (ProgBar.Update(null) == NameKind.Kind4)
				{
					ProgBar.Reset();
					return null;
				}
				ResolveSpaceMatch(record, linkRooms, out List<RoomInfo> matches);
				matchedRooms.AddRange(matches);
			}

			if (optionalSpaces == null)
			{
				// Duplicates are collapsed by Room, keeping the last match: if room R was matched
				// for two records, only the second RoomInfo stays.
				matchedRooms = matchedRooms
					.GroupBy(x => x.Room)
					.Select(y => y.Last())
					.ToList();

				// CreateRoomSpaces adds Green records only for link rooms not yet tied to a record
				// or a match.
				var createdRecords = CreateRoomSpaces(total, linkRooms, matchedRooms);
				total.AddRange(createdRecords);
			}

			if (settings.Rules.Any(rule => rule.Mode == Alignment.Right))
			{
				// Only records with a creation phase take part, and the first record's phase
				// selects the reference view.
				RoomRecord[] array = total.Where(x => x.CreationPhase != null).ToArray();
				if (array.Any())
				{
					// The transaction is always rolled back, so the temporary 3D view and any
					// model change are undone; only the values held on the records remain.
					using (Transaction transaction = new Transaction(doc, StringTable.TV()))
					{
						transaction.Start();
						ElementId pId = array.First().CreationPhase.Id;
						View3D view = CreateReferenceView(doc, pId);
						if (view == null)
						{
							transaction.RollBack();
							ProgBar.Reset();
							return null;
						}
						var intersector = CreateFloorCeilingIntersector(view);
						foreach (var item in array)
						{
							UpdateReferenceLevels(item, settings, _selectedProjectLinks, intersector);
							// A record that isn't Green and has any entry with IsVisible set is
							// marked Blue.
							if (item.AreaMode != Palette.Green
								&& item.Parameters.Any(entry => entry.IsVisible))
							{
								item.AreaMode = Palette.Blue;
							}
						}
						transaction.RollBack();
					}
				}
			}

			ProgBar.Reset();
			// Values are filled after the bar is reset, for every record, including the newly
			// created ones.
			total.ForEach(record => record.FillRowValues(settings));
			return total;
		}
		static List<RoomRecord> CreateRoomSpaces(List<RoomRecord> records, Dictionary<RevitLinkInstance, List<RoomInfo>> linkRooms, List<RoomInfo> matchedRooms)
		{
			List<RoomRecord> createdRecords = new List<RoomRecord>();
			// Rooms already tied to a record are skipped when new records are made.
			Room[] roomsFinished = records.Select(x => x.SourceRoom).Where(y => y != null).ToArray();
			Document doc = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
			// New records take the last phase in the document's phase list.
			Phase phase = doc.Phases[doc.Phases.Size - 1];
			foreach (var eachItem in linkRooms)
			{
				foreach (var roomInfo in eachItem.Value)
				{
					if (roomsFinished.Contains(roomInfo.Room)) continue;
					if (matchedRooms.Contains(roomInfo)) continue;
					// Each new record is Green, has no space, and uses the room's first point as
					// its origin.
					createdRecords.Add(new RoomRecord
					{
						SourceRoom = roomInfo.Room,
						CreationPhase = phase,
						AreaMode = Palette.Green,
						Origin = roomInfo.Points.First(),
						BaseLevel = roomInfo.LevelRef
					});
				}
			}
			return createdRecords;
		}
		static void FillRowValues(this RoomRecord record, ViewStyle settings)
		{
			// MaxOffset is a percentage; 5 becomes 0.05 for the area-ratio test.
			double maxOffset = settings.MaxOffset / 100d;
			List<ParameterEntry> linkRoomOrSpaceComparisons = new List<ParameterEntry>();

			foreach (SegmentRule rule in settings.Rules)
			{
				// Right-mode rules and rules lacking either target give no entry.
				if (rule.Mode == Alignment.Right || rule.PrimaryTarget == null || rule.SecondaryTarget == null) continue;

				string fileContent = StringTable.Text010();
				// -1 stands for "no numeric value" in the checks below.
				double numericResult = -1;
				Parameter spaceParameter = null;

				// Green records have no space, so the space side is skipped and spaceParameter
				// stays null.
				if (record.AreaMode != Palette.Green)
				{
					foreach (Parameter parameter in record.MechanicalSpace.Parameters)
					{
						// The first non-ElementId parameter whose definition name equals the
						// rule's target is used.
						if (parameter.StorageType != StorageType.ElementId && parameter.Definition.Name == rule.SecondaryTarget.DbN)
						{
							spaceParameter = parameter;
							break;
						}
					}

					// Without a matching space parameter the rule gives no entry for this record.
					if (spaceParameter == null)
						continue;

					// Area values are recomputed from the closed boundary polygon rather than
					// read; an area of 12.3456 shows as "12.35".
					if (DocumentHelpers.IsAreaParameter(spaceParameter))
					{
						List<XYZ> points = GetBoundaryPoints(record.MechanicalSpace);
						if (points != null)
						{
							Polyline outline = GeometryExtensions2.CloseLoop(new Polyline
							{
								Corners = points.Select(point => new Vector3D { X = point.X, Y = point.Y, Z = point.Z }).ToList()
							}, 1e-06);
							numericResult = GeometryExtensions3.Area((Contour)outline, 1e-06);
							fileContent = Math.Round(numericResult, 2).ToString();
						}
					}
					else
					{
						PairHolder<string, double> parameterValue = GetParameterValue(spaceParameter, null, null);
						if (parameterValue != null)
						{
							fileContent = parameterValue.First;
							numericResult = parameterValue.Second;
						}
					}
				}

				string roomValue = StringTable.Text010();
				double roomNumericValue = -1;
				if (rule.PrimaryTarget.DbN == StringTable.Text242() + WpfHelpers.ToTitleWords(StringTable.Tq()) + StringTable.Text243())
				{
					roomValue = record.AreaMode.ToString();
				}
				if (rule.PrimaryTarget.DbN == StringTable.Text242() + WpfHelpers.ToTitleWords(StringTable.Tv()) + StringTable.Text243())
				{
					roomValue = record.UsageMode.ToString();
				}
				else
				{
					// For any target other than the usage-status name, the value is read from the
					// link room's parameter with that name, converted with the space parameter and
					// the room's own document.
					Parameter roomParameter = record.SourceRoom?.LookupParameter(rule.PrimaryTarget.DbN);
					PairHolder<string, double> roomParameterValue = roomParameter != null ? GetParameterValue(roomParameter, spaceParameter, record.SourceRoom.Document) : null;
					if (roomParameterValue != null)
					{
						roomValue = roomParameterValue.First;
						roomNumericValue = roomParameterValue.Second;
					}
				}

				// A null room value gives no entry for this rule.
				if (roomValue == null)
					continue;

				ParameterEntry entry = new ParameterEntry
				{
					Prefix = roomValue,
					ElementRef = record.MechanicalSpace?.Id,
					BoundParameter = spaceParameter,
					IsVisible = rule.IsHidden,
					Label = rule.SecondaryTarget.DbN
				};

				// A difference exists only for Double space parameters where both sides have
				// numbers: a room value of 102.5 against a space value of 100 gives a Suffix of
				// "2.5".
				double differenceBetweenValues = -1;
				if (record.AreaMode != Palette.Green)
				{
					if (fileContent != null) entry.Unit = fileContent;
					else entry.Unit = Math.Round(numericResult, 2).ToString();
					if (spaceParameter.StorageType == StorageType.Double)
					{
						if (numericResult != -1 && roomNumericValue != -1)
						{
							differenceBetweenValues = Math.Abs(roomNumericValue - numericResult);
							entry.Suffix = Math.Round(differenceBetweenValues, 2).ToString();
						}
					}
				}
				//Precolour
				System.Windows.Media.Color outColour = System.Windows.Media.Color.FromRgb(255, 255, 255);
				// White means no comparison; light grey means compared, or an area ratio of
				// exactly 0.
				if (differenceBetweenValues != -1) outColour = System.Windows.Media.Color.FromRgb(220, 220, 220);
				if (numericResult != -1 && numericResult != 0 && differenceBetweenValues != -1 && DocumentHelpers.IsAreaParameter(spaceParameter))
				{
					// The ratio is tested unrounded against the limit, so a difference of 4 on a
					// space of 100 gives 0.04 and is checked against the limit as it is.
					double areaRatio = Math.Abs(differenceBetweenValues / numericResult);
					// With a limit of 5 percent, a difference of 6 on a space of 100 gives a ratio
					// of 0.06, so the entry turns orange.
					if (areaRatio > maxOffset) outColour = System.Windows.Media.Color.FromRgb(255, 200, 150);
					else if (areaRatio == 0) outColour = System.Windows.Media.Color.FromRgb(220, 220, 220);
				}
				entry.Tint = outColour;
				linkRoomOrSpaceComparisons.Add(entry);
			}
			//Build Final Parameter Lineup for entire Room
			record.Parameters.AddRange(linkRoomOrSpaceComparisons);
		}
		static bool IsLinkLoaded(this RevitLinkInstance _selectedProjectLink)
        {
			// A link counts as loaded only when its type reports LinkedFileStatus.Loaded.
			RevitLinkType revitLinkType = _selectedProjectLink.Document.GetElement(_selectedProjectLink.GetTypeId()) as RevitLinkType;
			if (revitLinkType.GetLinkedFileStatus() != LinkedFileStatus.Loaded)
			{
				return false;
			}
			return true;
		}
		static void EnsureLinkEnabled(this RevitLinkInstance _selectedProjectLink)
        {
			Document document = _selectedProjectLink.Document;
			TaskDialogCommonButtons butOut = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
			RevitLinkType revitLinkType = document.GetElement(_selectedProjectLink.GetTypeId()) as RevitLinkType;
			// A value of 0 on the link type's room-bounding parameter means that setting is off;
			// after a Yes it is set to 1 and committed, so this change stays in the model.
			Parameter parameter = revitLinkType.get_Parameter(BuiltInParameter.WALL_ATTR_ROOM_BOUNDING);
			if (parameter.AsInteger() == 0)
			{
				string message = string.Concat(StringTable.TW(), _selectedProjectLink.Name, StringTable.Tw());
				if (Autodesk.Revit.UI.TaskDialog.Show(StringTable.TX(), message, butOut) == TaskDialogResult.Yes)
				{
					using (Transaction transaction = new Transaction(document, StringTable.Tx()))
					{
						transaction.Start();
						parameter.Set(1);
						transaction.Commit();
					}
				}
			}
		}
		#endregion
	}
}
