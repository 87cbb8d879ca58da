/*
 * Matches MEP spaces in the host document against rooms in linked documents and assigns each space
 * a Palette state and a color. MatchRoomsToSpaces turns spaces into RoomRecord objects, and
 * CollectRoomsFromLinks turns each loaded link's rooms into RoomInfo lists keyed by link instance.
 * ResolveSpaceMatch then classifies each record, first by geometric containment
 * (FindContainingRooms) and then by the joined rule strings (FindRoomByNumber). The same ViewStyle
 * rules select the parameters joined on both sides, and GetParameterText with GetParameterValue
 * reads every parameter as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;

using App.Options;
using RoomExport;
using Models3;
using Diagnostics;
using App.Features;
using App.Contracts3;
using Shared.Codes;
using ElementSchema;
using RevitExtensions;
using Geometry5;
using Resources;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        /// <summary>
        /// Builds one RoomRecord per host space that passes the area and location checks. Each
        /// record's Number and Name are joined from the parameters named by the SpaceName and
        /// SpaceNumber rules. The list is returned sorted by integer element id, highest first.
        /// </summary>
        private static List<RoomRecord> MatchRoomsToSpaces(this Document doc, List<Space> spaces, ViewStyle settings)
        {
            // When spaces is null, every space in the document's MEP Spaces category is examined.
            var target_s = spaces ?? new FilteredElementCollector(doc)
                .OfCategory(BuiltInCategory.OST_MEPSpaces)
                .Cast<Space>().ToList();

            // The rule order is kept, so the joined strings list parameter values in the order the
            // rules appear in settings.Rules.
            var spaceNameParamNames = settings.Rules
                .Where(x => x.Kind == SpaceMatchValueType.SpaceName)
                .Select(x => x.ParameterName)
                .ToArray();
            
            var spaceNumParamNames = settings.Rules
                .Where(x => x.Kind == SpaceMatchValueType.SpaceNumber)
                .Select(x => x.ParameterName)
                .ToArray();

            // Finish boundaries are the ones compared against the stored points in extensible
            // storage below.
            var spaceBoundaryOptions = new SpatialElementBoundaryOptions
            {
                SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish
            };

            var res = new List<RoomRecord>();
            foreach (var space in target_s)
            {
                var area = ElementConverters.ConvertToInternal(space.Area, SpecTypeId.Area);

                // Zero area is kept on purpose. With Scale 2, a space of area 1.5 is skipped while
                // a space of area 0 passes.
                if (area != 0 && area < settings.Scale)
                    continue;

                var location = space.Location;
                if (location == null) continue;

                // The phase is matched later in FindContainingRooms against each
                // RoomInfo.ElementIds list, so only rooms whose phase maps to this phase can
                // contain the space.
                var phase = doc.GetElement(space.get_Parameter(BuiltInParameter.ROOM_PHASE).AsElementId()) as Phase;

                var ruleMatchSpaceNameStrings = spaceNameParamNames.Select(x => space.GetParameterText(x));
                // A missing parameter yields a null text, which string.Join writes as empty, so
                // two rules with one missing value still give a separator.
                var spaceNameString = string.Join(StringTable.Text238(), ruleMatchSpaceNameStrings.ToArray());

                var ruleMatchSpaceNumStrings = spaceNumParamNames.Select(x => space.GetParameterText(x)).ToArray();
                var spaceNumString = string.Join(StringTable.Text238(), ruleMatchSpaceNumStrings);

                var obj_sp = new RoomRecord
                {
                    MechanicalSpace = space,
                    Number = spaceNameString,
                    CreationPhase = phase,
                    Name = spaceNumString,
                    BaseLevel = doc.GetElement(space.LevelId) as Level,
                    Extent = (location as LocationPoint).Point
                };

                // When the space has no stored entity, IsEnabled is left at its initial value and
                // no boundary comparison runs.
                var filterGeom = space.GetBoundaryPoints();
                if (filterGeom != null)
                {
                    var spaceProfilePoints = DocumentHelpers.GetBoundaryPoints(space, spaceBoundaryOptions).ToList();
                    // Enabled when at least one Finish boundary point equals a stored point;
                    // points are compared by value with IsAlmostEqualTo.
                    obj_sp.IsEnabled = spaceProfilePoints.Any(p => filterGeom.Any(f => f.IsAlmostEqualTo(p)));
                }

                res.Add(obj_sp);
            }

            // Sorting happens after filtering, so skipped spaces never affect the order.
            res = res.OrderByDescending(x => ElementExtensions.GetIntegerId(x.MechanicalSpace.Id)).ToList();
            return res;
        }

        /// <summary>
        /// Reads the XYZ list kept in this space's extensible-storage entity, in feet. It returns
        /// null when the space has no valid entity for the schema.
        /// </summary>
        private static List<XYZ> GetBoundaryPoints(this Space space)
        {
            var schema = DocumentHelpers.GetOrCreateSchema(space.Document);

            var field = schema.GetField(StringTable.CachedString2024());

            // The field is read in UnitTypeId.Feet, so the points are in the same units as the
            // Revit boundary points they are compared with.
            if (space.GetEntity(schema) is Entity entity && entity.IsValid())
                return entity.Get<IList<XYZ>>(field, UnitTypeId.Feet).ToList();

            else return null;
        }
        
        // wrapper for Space/Room.LookupParameter
        private static string GetParameterText(this SpatialElement room, string param_Str)
        {
            string res;
            // Two special names map straight to the built-in room number and name parameters. Any
            // other name goes through LookupParameter, and a null lookup result passes through
            // GetParameterValue as a null text.
            if (param_Str == StringTable.Text117())
                res = room.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString();
            else if (param_Str == StringTable.CachedString2025())
                res = room.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
            else
                res = room.LookupParameter(param_Str).GetParameterValue(doc: room.Document).First;

            return res;
        }

        /// <summary>
        /// Reads a parameter as a text and number pair: First is the text and Second is the number.
        /// Whichever side the storage type does not fill is derived from the other side. unitparam
        /// supplies the display unit and defaults to param itself.
        /// </summary>
        private static PairHolder<string, double> GetParameterValue(this Parameter param, Parameter unitparam = null, Document doc = null)
        {
            // Text
            string valStr = null;
            // Number
            double valNum = double.NaN;

            // Being an extension method, it is reached even for a null parameter and returns
            // (null, NaN).
            if (param == null)
                return new PairHolder<string, double> { First = valStr, Second = valNum };

            if (unitparam == null) unitparam = param;

            // Storage types not listed leave both values unset, and the pair stays (null, NaN).
            switch (param.StorageType)
            {
                case StorageType.Integer:
                    valNum = (double)param.AsInteger();
                    break;
                case StorageType.Double:
                    // A measurable double is converted to unitparam's display unit. For example,
                    // an internal value of 1 foot with a millimeter unit gives 304.8. If unitparam
                    // is not measurable, the formatted value string is used instead, and a
                    // non-measurable double is returned raw.
                    if (DocumentHelpers.IsMeasurableParameter(param))
                    {
                        if (DocumentHelpers.IsMeasurableParameter(unitparam))
                        {
                            valNum = UnitUtils.ConvertFromInternalUnits(param.AsDouble(), unitparam.GetUnitTypeId());
                        }
                        else
                            valStr = param.AsValueString();
                    }
                    else
                        valNum = param.AsDouble();
                    break;
                case StorageType.String:
                    valStr = param.AsString();
                    break;
                case StorageType.ElementId:
                    // With no document given, ElementId values are resolved against the active UI
                    // document, so an id from another document may resolve to an unrelated element
                    // or to none.
                    var targetDoc = doc ?? RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
                    valStr = targetDoc.GetElement(param.AsElementId())?.Name;
                    break;
            }

            // Numbers get a text form rounded to two places under the current culture. For
            // example, an integer 3 becomes "3", and 304.8 stays "304.8".
            if (valStr == null && !double.IsNaN(valNum))
                valStr = Math.Round(valNum, 2).ToString();
            // double.TryParse sets the number to 0 when it fails, so a text such as "Office" comes
            // back as ("Office", 0), not NaN.
            if (valStr != null && double.IsNaN(valNum))
                double.TryParse(valStr, out valNum);

            return new PairHolder<string, double> { First = valStr, Second = valNum };
        }

        /// <summary>
        /// Turns rooms whose spatial status is CodeA.Code3 into White-state RoomContainer entries.
        /// Those entries are colored with SelectionColor and carry a note built from the status and
        /// the room document's title. Every other status produces nothing.
        /// </summary>
        private static List<RoomContainer> BuildValidationIssues(
            Dictionary<RevitLinkInstance, List<RoomInfo>> linkRoomInfsDic,
            ViewStyle settings)
        {
            var res = new List<RoomContainer>();

            foreach (var linkRoom_kvp in linkRoomInfsDic)
            {
                foreach (var linkRoom in linkRoom_kvp.Value)
                {
                    var currentRoom = linkRoom.Room;
                    var state = ElementExtensions.GetSpatialStatus(currentRoom);

                    switch (state)
                    {
                        // The continue here moves to the next room of the inner loop, not out of
                        // the switch only.
                        case CodeA.Code1:
                            continue;

                        case CodeA.Code3:
                            var _obj = new RoomContainer
                            {
                                NodeId = currentRoom.Id,
                                LeftMode = Palette.White,
                                BackColor = Palette.White.GetStatusColor(settings),
                                NodeNotes = string.Format(StringTable.CachedString2026(), state, currentRoom.Document.Title)
                            };
                            res.Add(_obj);                            
                            break;
                    }
                }

            }

            return res;
        }

        /// <summary>
        /// Gathers RoomInfo entries for the rooms of every loaded link, in host coordinates and
        /// with host levels and phases. It also reports through the out parameter how many link
        /// levels were mapped to host levels. A link instance may appear only once in linkList,
        /// because Dictionary.Add throws on a repeated key.
        /// </summary>
        private static Dictionary<RevitLinkInstance, List<RoomInfo>> CollectRoomsFromLinks(this List<RevitLinkInstance> linkList, ViewStyle settings, out int currentTarget_LP_count)
        {
            // The link instances live in the host document, so the first instance's Document is
            // the host used for level and phase mapping.
            var ogDoc = linkList.FirstOrDefault().Document;
           
            // The tolerance is passed to the level mapping, which pairs link levels with host
            // levels by elevation after the link transform.
            var linkMatchDistTolerance = ElementConverters.ConvertFromInternal(settings.Tolerance, SpecTypeId.Length);
            var spaceBoundaryParamUserList = settings.Rules.Where(x =>
            x.Kind == SpaceMatchValueType.SpaceBoundary
            || x.Kind == SpaceMatchValueType.RoomBoundary);

            var linkRoomInfDic = new Dictionary<RevitLinkInstance, List<RoomInfo>>();
            currentTarget_LP_count = 0;

            var spaceNameParamNames = settings.Rules
                .Where(x => x.Kind == SpaceMatchValueType.RoomName)
                .Select(x => x.ParameterName)
                .ToArray();

            var spaceNumParamNames = settings.Rules
                .Where(x => x.Kind == SpaceMatchValueType.RoomNumber)
                .Select(x => x.ParameterName)
                .ToArray();

            // pre-collect linkroom infos
            foreach (var linkDoc in linkList)
            {

                var doc = linkDoc.GetLinkDocument();
                if (doc == null) continue;

                var linkTransform = linkDoc.GetTotalTransform();
                // The map is keyed by the integer id of each link level, so the lookup below uses
                // ElementExtensions.GetIntegerId of the room's level.
                var linkLevels = DocumentHelpers.MapLevelsByElevation(doc, ogDoc, linkTransform, linkMatchDistTolerance);

                var linkPhaseMapping = (ogDoc.GetElement(linkDoc.GetTypeId()) as RevitLinkType).GetPhaseMap();

                // The count grows by the mapped levels of every loaded link, not only by those of
                // rooms that are kept.
                currentTarget_LP_count += linkLevels.Count;

                var linkRooms = new FilteredElementCollector(doc)
                    .OfCategory(BuiltInCategory.OST_Rooms);

                // Rooms in non-primary design options are filtered out only when a filter is
                // returned.
                var roomFilter = DocumentHelpers.GetNonPrimaryDesignOptionFilter(doc);
                if (roomFilter != null)
                    linkRooms.WherePasses(roomFilter);

                var resultRoomInfs = new List<RoomInfo>();

                foreach (var linkRoom in linkRooms)
                {
                    var _r = (Room)linkRoom;

                    var area = ElementConverters.ConvertToInternal(_r.Area, SpecTypeId.Area);
                    // The area rule here matches the one used for host spaces, so rooms of zero
                    // area are kept.
                    if (area != 0 && area < settings.Scale)
                        continue;

                    var linkRoomLevelId = linkRoom.LevelId;
                    if (linkRoomLevelId == ElementId.InvalidElementId)
                        continue;

                    var linkRoomLevel = doc.GetElement(linkRoomLevelId) as Level;
                    var newRoomLevelId = ElementExtensions.GetIntegerId(linkRoomLevel.Id);

                    // A room on a level with no host counterpart is logged and skipped.
                    if (!linkLevels.TryGetValue(newRoomLevelId, out var linkRoomOGDocLevel))
                    {
                        Logger.Log(string.Format(StringTable.CachedString2027(), linkRoom.Id, linkRoomLevel.Name, doc.Title));
                        continue;
                    }

                    // The sample points are already in host coordinates, so FindContainingRooms
                    // can test them directly with Space.IsPointInSpace.
                    var locationPntsinOGDoc = _r.GetRoomSamplePoints(linkTransform);
                    if (locationPntsinOGDoc == null) continue;

                    // Rooms with no mapped phase are logged and dropped, since they could never
                    // pass the phase test in FindContainingRooms.
                    var roomPhaseIds = linkPhaseMapping.GetRoomPhaseIds(_r);

                    if (!roomPhaseIds.Any())
                    {
                        Logger.Log(string.Format(StringTable.CachedString2028(), linkRoom.Id));
                        continue;
                    }

                    // RoomName rules feed RoomNumber and RoomNumber rules feed RoomName, so these
                    // values line up with the SpaceName and SpaceNumber strings of RoomRecord for
                    // the comparisons in ResolveSpaceMatch.
                    var spaceNameParams = spaceNameParamNames.Select(x => _r.GetParameterText(x));
                    var spaceNameStr = string.Join(StringTable.Text238(), spaceNameParams.ToArray());

                    var spaceNumParams = spaceNumParamNames.Select(x => _r.GetParameterText(x)).ToArray();
                    var spaceNumStr = string.Join(StringTable.Text238(), spaceNumParams);

                    resultRoomInfs.Add(new RoomInfo
                    {
                        Room = _r,
                        RoomNumber = spaceNameStr,
                        Points = locationPntsinOGDoc,
                        RoomName = spaceNumStr,
                        ElementIds = roomPhaseIds,
                        LevelRef = linkRoomOGDocLevel
                    });
                }
                // Every loaded link gets an entry, even when all of its rooms were skipped and the
                // list is empty.
                linkRoomInfDic.Add(linkDoc, resultRoomInfs);
            }
            return linkRoomInfDic;
        }

        /// <summary>
        /// Returns points inside the room, transformed into host coordinates, or null when the room
        /// has no location. The first point is always the location point raised one foot. Further
        /// points are solid centroids and midpoints toward bounding-box corners, each kept only if
        /// IsPointInRoom accepts it in link coordinates.
        /// </summary>
        private static List<XYZ> GetRoomSamplePoints(this Room room, Transform transform)
        {
            var roomLocation = room.Location;
            if (roomLocation == null) return null;

            // The one-foot lift (BasisZ in internal feet) moves the point off the floor plane.
            var spaceLocationPoint = ((LocationPoint)roomLocation).Point + XYZ.BasisZ;

            var sPntsInHostDoc = new List<XYZ> { transform.OfPoint(spaceLocationPoint) };

            // Without a bounding box only the raised location point is returned.
            var boundingBox = room.get_BoundingBox(null);
            if (boundingBox == null) return sPntsInHostDoc;  

            var boundingPnt_start = boundingBox.Min;
            var boundingPnt_end = boundingBox.Max;

            var boundingPnts = new List<XYZ>
            {
                boundingPnt_start, boundingPnt_end
            };
            // Together with Min and Max, these two corners at the bottom Z give four corners. For
            // a box from (0,0,0) to (10,6,3) they are (0,6,0) and (10,0,0).
            var boundingPntMid = new XYZ(boundingPnt_start.X, boundingPnt_end.Y, boundingPnt_start.Z);
            var boundingPntMid2 = new XYZ(boundingPnt_end.X, boundingPnt_start.Y, boundingPnt_start.Z);
            boundingPnts.Add(boundingPntMid);
            boundingPnts.Add(boundingPntMid2);

            // Each solid adds up to five points: its center and the four midpoints. With center
            // (5,3,1.5), the midpoint toward Min is (2.5,1.5,0.75).
            var geoms = room.get_Geometry(new Autodesk.Revit.DB.Options());
            foreach (var geom in geoms)
            {
                // The type test is exact, so only objects whose runtime type is Solid itself are
                // sampled.
                if (geom.GetType() != typeof(Solid))
                    continue;

                XYZ center;
                try
                {
                    center = (geom as Solid).ComputeCentroid();
                }
                catch
                {
                    // If the centroid cannot be computed, the box center is used instead, so
                    // sampling still goes on.
                    center = (boundingPnt_start + boundingPnt_end) / 2;
                }
                    

                if (room.IsPointInRoom(center))
                    sPntsInHostDoc.Add(transform.OfPoint(center));

                foreach(var pnt in boundingPnts)
                {
                    var pnt2 = (pnt + center) / 2;
                    if (room.IsPointInRoom(pnt2))
                        sPntsInHostDoc.Add(transform.OfPoint(pnt2));
                }
            }
            return sPntsInHostDoc;
        }

        /// <summary>
        /// Returns the phase-map keys whose value is the room's phase, in reverse order of the
        /// map's keys. If none match, it returns the key mapped to the latest phase before the
        /// room's phase, or an empty list.
        /// </summary>
        private static List<ElementId> GetRoomPhaseIds(this IDictionary<ElementId, ElementId> linkPhaseMapping, Room room)
        {
            var res = new List<ElementId>();
            var ogDocRoomPhase = room.Document.GetElement(room.get_Parameter(BuiltInParameter.ROOM_PHASE_ID).AsElementId()) as Phase;

            foreach (var linkedPhaseId in linkPhaseMapping.Keys)
            {
                if (linkPhaseMapping[linkedPhaseId] == ogDocRoomPhase.Id)
                    res.Add(linkedPhaseId);
            }

            // Walks the room document's phases in order, remembering the last phase that appears
            // as a map value. For phases Existing, Demo and New with only Existing mapped, a room
            // in New gets the key mapped to Existing.
            if (!res.Any())
            {
                Phase alternativePhase = null;
                foreach (Phase p in room.Document.Phases)
                {
                    if (linkPhaseMapping.Any(x => x.Value == p.Id))
                        alternativePhase = p;

                    // Only the room's own phase can trigger this add, so the fallback adds at most
                    // one id.
                    if (alternativePhase != null && p.Id == ogDocRoomPhase.Id)
                    {
                        var earlierPhaseId = linkPhaseMapping.FirstOrDefault(
                            x => x.Value == alternativePhase.Id).Key;
                        if (earlierPhaseId != null)
                            res.Add(earlierPhaseId);
                    }
                }
            }

            res.Reverse();
            return res;
        }

        /// <summary>
        /// Maps a Palette state to a configured color. Green, Blue, Black, Cyan/Purple, Magenta,
        /// White/Orange and Brown have their own settings colors.
        /// </summary>
        private static System.Windows.Media.Color GetStatusColor(this Palette state, ViewStyle settings)
        {
            switch (state)
            {
                case Palette.Green:
                    return settings.PrimaryColor.ToMediaColor();

                case Palette.Blue:
                    return settings.SecondaryColor.ToMediaColor();

                case Palette.Black:
                    return settings.HighlightColor.ToMediaColor();

                case Palette.Cyan:
                case Palette.Purple:
                    return settings.AccentColor.ToMediaColor();

                case Palette.Magenta:
                    return settings.WarningColor.ToMediaColor();

                case Palette.White:
                case Palette.Orange:
                    return settings.SelectionColor.ToMediaColor();

                case Palette.Brown:
                    return settings.BorderColor.ToMediaColor();
            }

            // Every other state, such as Gray, Red or Pink, gets the background color.
            return settings.BackgroundColor.ToMediaColor();
        }

        /// <summary>
        /// assigns OG -> LP information(Space Name & Number)
        /// </summary>
        private static void ResolveSpaceMatch(this RoomRecord ogSp, Dictionary<RevitLinkInstance, List<RoomInfo>> linkRoomInfDic,out List<RoomInfo> result)
        {
            // Gray is never kept, because every branch below assigns a state.
            RoomInfo matchedRoom = null;
            
            Palette state = Palette.Gray;
            result = new List<RoomInfo>();

            // The point returned is the last containment hit. It is only used when exactly one
            // room matched.
            var matches = ogSp.FindContainingRooms(linkRoomInfDic, out var locationPnt);
            if (!matches.Any())
            {
                // With no containing room, the fallback is the first room anywhere whose
                // RoomNumber equals the space's Number. Magenta means no room was found. Cyan or
                // Purple tell whether the Name values agree.
                var anyNameMatch = ogSp.Number.FindRoomByNumber(linkRoomInfDic);
                if (anyNameMatch == null) state = Palette.Magenta;
                else
                {
                    matchedRoom = anyNameMatch;
                    if (anyNameMatch.RoomName == ogSp.Name)
                        state = Palette.Cyan;
                    else
                        state = Palette.Purple;
                }
            }
            else if (matches.Count > 1)
            {
                // Several containing rooms give Pink. The candidates are returned through result,
                // and no room is assigned.
                state = Palette.Pink;
                result.AddRange(matches);
            }
            else
            {
                matchedRoom = matches.First();

                // A single containing room with equal Number and Name gives Black when IsEnabled
                // is set, and Red otherwise. The same room with a different Name gives Blue.
                if (matchedRoom.RoomNumber == ogSp.Number)
                {
                    ogSp.Origin = locationPnt;

                    if (matchedRoom.RoomName != ogSp.Name)
                        state = Palette.Blue;
                    else
                    {

                        if (ogSp.IsEnabled)
                        {
                            state = Palette.Black;
                        }
                        else
                        {
                            state = Palette.Red;
                        }
                    }
                }
                else
                {
                    // The containing room's Number differs, so a room with the same Number is
                    // searched in all links. If none exists, the state is Blue and the containing
                    // room stays assigned.
                    var anyNameMatch = ogSp.Number.FindRoomByNumber(linkRoomInfDic);
                    if (anyNameMatch != null)
                    {
                        matchedRoom = anyNameMatch;

                        ogSp.Origin = matchedRoom.Points.First();

                        if (anyNameMatch.RoomName != ogSp.Name)
                            state = Palette.Purple;
                        else
                            state = Palette.Cyan;
                    }
                    else
                        state = Palette.Blue;
                }
            }
            // Room, level and origin are copied only when a single room was chosen. BaseLevel is
            // then replaced by the host level mapped from that room.
            ogSp.AreaMode = state;

            // An Origin set above is kept; otherwise the first sample point of the room, its
            // raised location point, is used.
            if (matchedRoom != null)
            {
                ogSp.SourceRoom = matchedRoom.Room;
                ogSp.BaseLevel = matchedRoom.LevelRef;

                if (ogSp.Origin == null)
                    ogSp.Origin = matchedRoom.Points.First();
            }
        }

        /// <summary>
        /// Collects every link room, in a phase mapped to the space's phase, that either contains
        /// the space's raised location point or has a sample point inside the space. The HashSet
        /// keeps a room only once.
        /// </summary>
        private static List<RoomInfo> FindContainingRooms(this RoomRecord ogSp,
            Dictionary<RevitLinkInstance, List<RoomInfo>> linkRoomInfDic, out XYZ locationPnt)
        {
            var targetSpace = ogSp.MechanicalSpace;
            locationPnt = null;

            var matchedRooms = new HashSet<RoomInfo>();
            var spaceLevel = ((SpatialElement)targetSpace).Level.Name;

            foreach (var linkRoomInfo in linkRoomInfDic)
            {
                // The inverse transform brings the host point into link coordinates for
                // Room.IsPointInRoom.
                var transform = linkRoomInfo.Key.GetTotalTransform().Inverse;

                foreach (var room in linkRoomInfo.Value)
                {
                    if (!room.ElementIds.Contains(ogSp.CreationPhase.Id))
                        continue;

                    // The same one-foot lift is used here as for the room sample points.
                    var spaceLocation = transform.OfPoint(ogSp.Extent) + XYZ.BasisZ;
                    if (room.Room.IsPointInRoom(spaceLocation))
                    {
                        locationPnt = ogSp.Extent;
                        matchedRooms.Add(room);
                    }
                    else
                    {
                        // The reverse test stops at the first sample point inside the space and
                        // reports that point as the location.
                        foreach(var centPoint in room.Points)
                        {
                            if (targetSpace.IsPointInSpace(centPoint))
                            {
                                locationPnt = centPoint;
                                matchedRooms.Add(room);
                                break;
                            }
                        }
                    }
                }
            }

            return matchedRooms.ToList();
        }

        /// <summary>
        /// Returns the first room, in dictionary and list order, whose RoomNumber equals the given
        /// string by ordinal comparison, or null.
        /// </summary>
        private static RoomInfo FindRoomByNumber(this string name, Dictionary<RevitLinkInstance, List<RoomInfo>> linkRoomInfDic)
        {
            foreach (var doc in linkRoomInfDic)
            {
                foreach (var room in doc.Value)
                {
                    if (room.RoomNumber == name)
                    {
                        return room;
                    }
                }
            }
            return null;
        }

    }
}
