// The lambda cache's selectors and the small closure classes of the space comparison and placement
// (ElementQueries.cs, .2, .3). The band tests follow part 001's twin
// (App/ReferenceLevels/ElementHelpers.Lambdas.cs, DelegateCache, same lambdas in the same order). Its
// rule SegmentRule is 005's band OverrideOptions field for field (Mode = Pattern, PrimaryTarget =
// Foreground, SecondaryTarget = Background, IsEnabled = ShowHatch, IsVisible = ShowFill, IsLocked =
// Dimmed, IsHidden = Highlighted; the default Alignment.Center = CursorShape.Value1, so
// Alignment.Right = CursorShape.Value2), and its record colours are 005's statuses (Green =
// Density.Value1, as GetStatusColor pairs them). IsFirstKind takes the records whose id pair is
// written as the ones matched unchanged (Density.Value0, the first status).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using CollectionModels;
using Geometry;
using Modes;
using RevitExtensions;
using RoomData;
using ScheduleModels;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            internal bool HasStatusFc(OverrideOptions band) => band.Pattern == CursorShape.Value2;
            internal bool IsActive(OverrideOptions band) => band.ShowHatch;
            internal bool IsSelected(OverrideOptions band) => band.ShowFill;
            internal string GetTypeLabel(OverrideOptions band) => band.Background.ParameterName;
            internal bool IsFirstKind(RoomRecord record) => record.BottomLimit == Density.Value0;
            internal Room GetRoom(RoomInfo info) => info.Room;
            internal RoomInfo FirstOfGroup(IGrouping<Room, RoomInfo> group) => group.First();
            internal bool IsDefaultStatus(OverrideOptions band) => band.Pattern == CursorShape.Value2;
            internal bool HasRoomOrKindG(RoomRecord record) => record.RoomElement != null || record.BottomLimit == Density.Value1;
            internal Room GetRoomRef(RoomRecord record) => record.RoomElement;
            internal bool IsRoomPresent(Room room) => room != null;
            internal string GetLabelName(OverrideOptions band) => band.Background.Name;
            internal bool IsSelectedNotFc(OverrideOptions band) => band.ShowFill && !(band.Pattern == CursorShape.Value2);
            internal string GetDisplayName(OverrideOptions band) => band.Background.Name;
            internal long GetIdValue(RoomRecord record) => ElementExtensions2.ToLongId(record.Phase.Id);
            internal bool IsTypeMatch(OverrideOptions band) => band.Dimmed;
            internal string GetSecondaryName(OverrideOptions band) => band.Background.Name;
            internal bool IsCheckedNotFc(OverrideOptions band) => band.ShowFill && !(band.Pattern == CursorShape.Value2);
            internal string GetSecondaryLabel(OverrideOptions band) => band.Foreground.Name;
        }

        /// <summary>The band of the space-side parameter with the expected name.</summary>
        private sealed class NameEqualityCheck
        {
            public string expectedName;
            public bool HasExpectedName(OverrideOptions band) => band.Background?.Name == expectedName;
        }

        private sealed class NamedHostMatcher
        {
            public string hostName;
            public bool HasHostName(OverrideOptions band) => band.Background?.Name == hostName;
        }

        /// <summary>The bands whose space-side parameter name starts with the prefix (the id-pair parameter).</summary>
        private sealed class PrefixedNameMatcher
        {
            public string namePrefix;
            public bool HasPrefixedName(OverrideOptions band) => band.Background?.Name != null && band.Background.Name.StartsWith(namePrefix);
        }

        /// <summary>Turns a record's value rows into result rows of its space.</summary>
        private sealed class RoomRecordContext
        {
            public RoomRecord record;
            public ParameterRow CreateRow(ElementStyle style) => style.ToParameterChange(record.MechanicalSpace);
        }

        /// <summary>Keeps the rows of the listed parameter names.</summary>
        private sealed class ValidHostCheck
        {
            public List<string> allowedNames;
            public bool IsValidHost(ParameterRow row) => allowedNames.Contains(row.UnitText);
        }

        /// <summary>Fills each record's compared value rows from the settings.</summary>
        private sealed class ViewElementAdder
        {
            public RoomDisplaySettings targetCollection;
            public void AddToCollection(RoomRecord record) => record.FillParameterRows(targetCollection);
        }

        /// <summary>Another record matched to the same room of the same link.</summary>
        private sealed class DuplicatePairMatcher
        {
            public RoomRecord referenceItem;
            public RoomInfo referencePair;
            public bool IsOtherMatchingPair((RoomRecord, RoomInfo) pair) => pair.Item1 != referenceItem && pair.Item2.Room.Id == referencePair.Room.Id && pair.Item2.LinkedInstance.Id == referencePair.LinkedInstance.Id;
        }

        /// <summary>The same room of the same link as the one named by the stored ids.</summary>
        private sealed class CandidateMatch
        {
            public RoomInfo referencePair;
            public bool MatchesElementPair(RoomInfo info) => info.Room.Id == referencePair.Room.Id && info.LinkedInstance.Id == referencePair.LinkedInstance.Id;
        }

        /// <summary>Text values of a space's parameters (name, number or any parameter).</summary>
        private sealed class SpaceItem
        {
            public Space space;
            public string ResolveSpaceName(string parameterName) => space.GetParameterText(parameterName);
            public string ResolveSpaceNumber(string parameterName) => space.GetParameterText(parameterName);
        }

        /// <summary>Text values of a linked room's parameters.</summary>
        private sealed class RoomEntry
        {
            public Room room;
            public string ResolveRoomName(string parameterName) => room.GetParameterText(parameterName);
            public string ResolveRoomNumber(string parameterName) => room.GetParameterText(parameterName);
        }

        /// <summary>The stored outline of a space: a current boundary point not in it means the boundary changed.</summary>
        private sealed class BoundaryHolder
        {
            public List<XYZ> Points;
            public bool IsOutsideExisting(XYZ point) => !Points.Contains(point);
        }

        private sealed class LinkRoomContext
        {
            public Transform transform;
        }

        /// <summary>Phase-map entries whose link phase is this phase.</summary>
        private sealed class PhaseItem
        {
            public Phase phaseElement;
            public bool HasPhaseValue(KeyValuePair<ElementId, ElementId> entry) => entry.Value == phaseElement.Id;
        }

        private sealed class PhaseMatcher
        {
            public Phase phase;
            public bool IsInPhase(KeyValuePair<ElementId, ElementId> entry) => entry.Value == phase.Id;
        }
    }
}
