/*
 * Builds a per-link index of Revit rooms and matches each RoomRecord row to one of them, recording
 * the outcome as a Density state. CollectRoomsPerLink runs first and produces the dictionary that
 * every matching method receives. For each loaded link it keeps rooms that have a level and phases
 * mapped into the host, storing host-space sample points, a host-space box and two joined
 * parameter strings (Name and Label). ResolveRoomMatch tries an explicit "linkId-roomId" key in
 * the row's Description, then falls back to geometric containment and lastly to matching Name
 * against the row's Number. GetStatusColor turns the resulting Density into a display color from
 * the settings.
 */
using Autodesk.Revit.DB;
using ElementBinding = ElementModels.ElementBinding;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using ViewTextHelpers;
using AssemblyHooks;
using CollectionModels;
using CurveGeometry;
using ElementModels;
using Geometry;
using Modes;
using Presentation;
using RevitExtensions;
using RoomData;
using Transform = Autodesk.Revit.DB.Transform;
using Color = System.Windows.Media.Color;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        #region methods
        /// <summary>
        /// The out count adds up the number of entries in each link's level map, not the number of
        /// rooms kept. An empty list leaves mainDocument null, skips the loop and returns an empty
        /// dictionary.
        /// </summary>
        private static Dictionary<RevitLinkInstance, List<RoomInfo>> CollectRoomsPerLink(this List<RevitLinkInstance> links, RoomDisplaySettings settings, out int roomsCountNegative)
        {
            Document mainDocument = links.FirstOrDefault()?.Document;
            // settings.LineWeight is converted to feet and passed as the tolerance for matching
            // link levels to host levels by elevation.
            double minimumSize = ElementBuilders.MetroToFoot(settings.LineWeight, SpecTypeId.Length);

            Dictionary<RevitLinkInstance, List<RoomInfo>> linksOutsKit = new Dictionary<RevitLinkInstance, List<RoomInfo>>();

            roomsCountNegative = 0;

            // Names of the bands passing IsTypeMatch; their resolved values are joined into each
            // RoomInfo.Name, which name-based matching compares with row.Number.
            string[] lvFilActual = settings.GetFilteredParameters().Select(DelegateCache.Instance.GetSecondaryName).ToArray();

            // Labels of the bands passing IsCheckedNotFc; their resolved values form
            // RoomInfo.Label, which matching compares with row.Name.
            string[] lvValFilActual = settings.Bands.Where(DelegateCache.Instance.IsCheckedNotFc).Select(DelegateCache.Instance.GetSecondaryLabel).ToArray();


            foreach (RevitLinkInstance link in links)
            {
                LinkRoomContext linkOut = new LinkRoomContext();
                Document linkDocument = link.GetLinkDocument();

                // An unloaded link has no document, so it gets no entry in the result and its
                // rooms are never candidates.
                if (linkDocument == null) continue;

                // Total transform from link coordinates to host coordinates, used for sample
                // points and for the room box below.
                linkOut.transform = link.GetTotalTransform();

                Dictionary<long, Level> lvLevelsActual = ElementExtensions.MapLevelsByElevation(linkDocument, mainDocument, linkOut.transform, minimumSize);

                // Phase map of the link's type, consumed by GetPhaseLinkIds to turn the room's
                // link phase into host phase ids.
                IDictionary<ElementId, ElementId> lvPhaseMap = ((RevitLinkType)mainDocument.GetElement(link.GetTypeId())).GetPhaseMap();

                roomsCountNegative += lvLevelsActual.Count;

                FilteredElementCollector linkRoomCollector = new FilteredElementCollector(linkDocument).OfCategory(BuiltInCategory.OST_Rooms);

                ElementFilter filter = ElementExtensions.GetNonPrimaryDesignOptionFilter(linkDocument);

                // When the link has design options, rooms in non-primary options are left out.
                if (filter != null) linkRoomCollector.WherePasses(filter);


                List<RoomInfo> linkRoomsListActual = new List<RoomInfo>();

                foreach (Element element in linkRoomCollector)
                {
                    RoomEntry entry = new RoomEntry();
                    entry.room = (Room)element;

                    double areaMt2Actual = ElementBuilders.FromInternalUnits(entry.room.Area, SpecTypeId.Area);

                    // Rooms whose nonzero area is below settings.Scale are dropped, while
                    // zero-area rooms are kept. For example, with Scale 2, an area of 1.5 is
                    // skipped and an area of 0 passes.
                    if (areaMt2Actual != 0 && areaMt2Actual < settings.Scale) continue;

                    if (entry.room.LevelId == ElementId.InvalidElementId) continue;


                    Level level = linkDocument.GetElement(entry.room.LevelId) as Level;

                    long lvLevelIntegerActual = ElementExtensions2.ToLongId(level.Id);

                    // The level map is keyed by the link level id as a long. A room on an unmapped
                    // level is logged and skipped.
                    if (!lvLevelsActual.TryGetValue(lvLevelIntegerActual, out Level mainLevel))
                    {
                        Logger.Error($"El Nivel del espacio de Id: {entry.room.Id} está asociado al nivel {level.Name} de {linkDocument.Title} que no tiene su correspondencia de nivel en el proyecto principal. Verifica su correspondencia de niveles en el Administrar Niveles.");
                        continue;
                    }

                    List<XYZ> pointsActual = entry.room.GetRoomSamplePoints(linkOut.transform);

                    // Null means the room has no location, so it has no point to place or test.
                    if (pointsActual == null) continue;

                    List<ElementId> lvRmLvIdsActual = lvPhaseMap.GetPhaseLinkIds(entry.room);
                    // Rooms whose phase maps to no host phase are logged and skipped.
                    // FindCandidatesInRoom relies on ElementIds to filter by the row's phase.
                    if (!lvRmLvIdsActual.Any())
                    {
                        Logger.Error($"La fase del espacio de Id: {entry.room.Id} está asociado a fases que no tienen su correspondencia en el proyecto principal. Verifica su correspondencia de fases en el Asistente de Fases.");
                        continue;
                    }

                    IEnumerable<string> lvStrParametersActual = lvFilActual.Select(entry.ResolveRoomName);
                    // Values are joined in band order with the StringTable.Text240 separator, so
                    // two rooms match only if every value agrees in the same order.
                    string lvStrParametersValActual = string.Join(StringTable.Text240(), lvStrParametersActual.ToArray());

                    string[] lvStrParametersPreValActual = lvValFilActual.Select(entry.ResolveRoomNumber).ToArray();
                    string lvStrParametersPreVal = string.Join(StringTable.Text240(), lvStrParametersPreValActual);


                    BoundingBoxXYZ bb = entry.room.get_BoundingBox(null);
                    BoundingVolume bb2 = null;
                    // The box is rebuilt in host coordinates from all eight transformed corners. A
                    // rotated link can move any corner to the extreme, so transforming only Min
                    // and Max would give a wrong box.
                    if (bb != null)
                    {
                        var bbpoints = ElementExtensions2.Get8Points(bb).Select(X => linkOut.transform.OfPoint(X)).ToArray();

                        var bbminX = bbpoints.Min(X => X.X);
                        var bbminY = bbpoints.Min(X => X.Y);
                        var bbminZ = bbpoints.Min(X => X.Z);
                        var bbmaxX = bbpoints.Max(X => X.X);
                        var bbmaxY = bbpoints.Max(X => X.Y);
                        var bbmaxZ = bbpoints.Max(X => X.Z);
                        BoundingBoxXYZ box = new BoundingBoxXYZ();
                        box.Min = new XYZ(bbminX, bbminY, bbminZ);
                        box.Max = new XYZ(bbmaxX, bbmaxY, bbmaxZ);
                        bb2 = ElementBuilders.ToMillimeters(box);
                    }
                    linkRoomsListActual.Add(new RoomInfo
                    {
                        Room = entry.room,
                        Name = lvStrParametersValActual,
                        LinkedInstance = link,
                        Points = pointsActual,
                        Label = lvStrParametersPreVal,
                        ElementIds = lvRmLvIdsActual,
                        Level = mainLevel,
                        Placement = bb2
                    });

                }

                // Dictionary.Add throws if the same link instance appears twice in the input list.
                linksOutsKit.Add(link, linkRoomsListActual);

            }

            return linksOutsKit;
        }

        /// <summary>
        /// Returns host-space points: first the location point lifted by one foot, then, for each
        /// solid, its centroid and the midpoints between it and four box corners. Inside-room tests
        /// use link coordinates before each point is transformed. Returns null with no location,
        /// and only the lifted location point when there is no box.
        /// </summary>
        private static List<XYZ> GetRoomSamplePoints(this Room lvRoom, Transform linkTransform)
        {
            Autodesk.Revit.DB.Location location = lvRoom.Location;
            if (location == null) return null;

            // The cast requires a point-based location. This first element is what later code
            // takes with Points.First() as the room's fallback position.
            XYZ point = ((LocationPoint)location).Point + XYZ.BasisZ;

            List<XYZ> lvMaxMinLists = new List<XYZ> { linkTransform.OfPoint(point) };

            BoundingBoxXYZ lvRoomBoundingBoxActual = lvRoom.get_BoundingBox(null);

            if (lvRoomBoundingBoxActual == null) return lvMaxMinLists;

            XYZ min = lvRoomBoundingBoxActual.Min;
            XYZ max = lvRoomBoundingBoxActual.Max;

            // min, max and the two remaining plan corners at the bottom elevation.
            List<XYZ> lvDiferentesPuntos =
                new List<XYZ>
                {
                            min,
                            max,
                            new XYZ(min.X, max.Y, min.Z),
                            new XYZ(max.X, min.Y, min.Z)
                };

            GeometryElement geometryElement = lvRoom.get_Geometry(new Autodesk.Revit.DB.Options());
            foreach (GeometryObject geomObj in geometryElement)
            {
                // Only objects whose runtime type is exactly Solid are used.
                if (geomObj.GetType() != typeof(Solid)) continue;

                XYZ lvCentorideActual;

                try
                {
                    lvCentorideActual = ((Solid)geomObj).ComputeCentroid();
                }
                catch
                {
                    // If the centroid cannot be computed, the centre of the room box is used
                    // instead.
                    lvCentorideActual = (min + max) / 2;
                }


                if (lvRoom.IsPointInRoom(lvCentorideActual)) lvMaxMinLists.Add(linkTransform.OfPoint(lvCentorideActual));

                foreach (XYZ item in lvDiferentesPuntos)
                {
                    // Example: corner min (0,0,0) and centroid (10,6,4) give (5,3,2). It is kept
                    // only if inside the room.
                    XYZ promedioBordesBy = (item + lvCentorideActual) / 2;
                    if (lvRoom.IsPointInRoom(promedioBordesBy)) lvMaxMinLists.Add(linkTransform.OfPoint(promedioBordesBy));
                }
            }

            return lvMaxMinLists;
        }

        /// <summary>
        /// Gets a list of ElementsIds in the main document that correspond to the provided Room based on the phase mapping and the room's phase.
        /// </summary>
        /// <param name="lvPhaseMap">Dictionary containing the mapping of element IDs between phases.</param>
        /// <param name="lvRoom">The Room element for which to find corresponding main document ElementIds.</param>
        /// <returns>A list of ElementIds in the main document that correspond to the given Room.</returns>
        private static List<ElementId> GetPhaseLinkIds(this IDictionary<ElementId, ElementId> lvPhaseMap, Room lvRoom)
        {
            List<ElementId> lvIdsFromRV = new List<ElementId>();
            // The room's phase comes from its ROOM_PHASE parameter, read in the link document.
            Phase lvRoomPhase = lvRoom.Document.GetElement(lvRoom.get_Parameter(BuiltInParameter.ROOM_PHASE).AsElementId()) as Phase;

            foreach (ElementId key in lvPhaseMap.Keys)
            {
                // Collects every map key whose mapped value is exactly the room's phase.
                if (lvPhaseMap[key] == lvRoomPhase.Id) lvIdsFromRV.Add(key);
            }

            if (!lvIdsFromRV.Any())
            {
                // Fallback when no key maps directly. Link phases are walked in document order,
                // and the latest phase for which some map entry satisfies HasPhaseValue is
                // remembered. When the walk reaches the room's own phase, the first key accepted
                // by IsInPhase is added.
                PhaseMatcher lvFoundPhase = new PhaseMatcher();
                lvFoundPhase.phase = null;
                foreach (Phase phase in lvRoom.Document.Phases)
                {
                    PhaseItem lvPhaseItem = new PhaseItem();
                    lvPhaseItem.phaseElement = phase;
                    if (lvPhaseMap.Any(lvPhaseItem.HasPhaseValue))
                        lvFoundPhase.phase = lvPhaseItem.phaseElement;
                    if (lvFoundPhase.phase != null && phase.Id == lvRoomPhase.Id)
                    {
                        ElementId item = lvPhaseMap.FirstOrDefault(lvFoundPhase.IsInPhase).Key;
                        // FirstOrDefault on a key/value pair yields a null Key when nothing
                        // matches, so nothing is added.
                        if (item != null) lvIdsFromRV.Add(item);
                    }
                }
            }

            // Only the order changes. FindCandidatesInRoom tests membership with Contains, so
            // order does not matter there.
            lvIdsFromRV.Reverse();

            return lvIdsFromRV;
        }

        private static Color GetStatusColor(this Density value, RoomDisplaySettings settings)
        {
            // Value3/Value10 share TextColor and Value7/Value9 share BackgroundColor. Every value
            // not listed, such as Value0, Value8 and Value12, gets HighlightColor.
            switch (value)
            {
                case Density.Value1:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.FillColor);
                case Density.Value2:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.HatchColor);
                case Density.Value6:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.PatternColor);
                case Density.Value3:
                case Density.Value10:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.TextColor);
                case Density.Value4:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.LineColor);
                case Density.Value7:
                case Density.Value9:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.BackgroundColor);
                case Density.Value11:
                    return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.WarningColor);
            }

            return App.Features.ColorAndParameterExtensions.ToMediaColor(settings.HighlightColor);
        }

        /// <summary>
        /// SourceMassive is filled only by the fallback path, where it carries the candidates when
        /// several rooms contain the row. BottomLimit always receives the final state. Room, link
        /// and level are copied only when a primary match exists.
        /// </summary>
        private static void ResolveRoomMatch(this RoomRecord lvRow, RoomDisplaySettings settings, Dictionary<RevitLinkInstance, List<RoomInfo>> rooms, out List<RoomInfo> SourceMassive, out RoomInfo SourceCorrect)
        {
            RoomInfo lvMainSourceActual = null;
            Density lvFinds = Density.Value8;
            SourceMassive = new List<RoomInfo>();
            SourceCorrect = null;

            ElementBinding binding = lvRow.MatchRoomByKey(settings, rooms);
            lvMainSourceActual = binding.PrimaryLink;
            lvFinds = binding.LinkMode;

            // The key path signals failure only through a null PrimaryLink. Its Value8 state is
            // then replaced by the fallback's state.
            if (lvMainSourceActual == null)
            {
                binding = lvRow.MatchRoomByFallback(rooms);
                lvMainSourceActual = binding.PrimaryLink;
                lvFinds = binding.LinkMode;
                SourceMassive = binding.Links;
            }

            lvRow.BottomLimit = lvFinds;

            SourceCorrect = lvMainSourceActual;

            if (lvMainSourceActual != null)
            {
                lvRow.RoomElement = lvMainSourceActual.Room;
                lvRow.LinkInstance = lvMainSourceActual.LinkedInstance;
                lvRow.Level = lvMainSourceActual.Level;
                // An existing Location is kept. Otherwise the first sample point is used, which is
                // always the transformed location point because rooms without points were
                // excluded.
                if (lvRow.Location == null) lvRow.Location = lvMainSourceActual.Points.First();
            }
        }

        /// <summary>
        /// Runs only if a band matches the yellow-dot prefix and Description is not blank. If the
        /// referenced room also passes MatchesElementPair against a containment candidate, the
        /// containment point becomes the location. Name equal to Number gives Value0, or Value6 for
        /// linked rows, and Value2 if the Label differs. A different Name gives Value2.
        /// </summary>
        private static ElementBinding MatchRoomByKey(this RoomRecord row, RoomDisplaySettings settings, Dictionary<RevitLinkInstance, List<RoomInfo>> rooms)
        {
            OverrideOptions lvYellowDot = settings.FindDefaultParameter();
            if (lvYellowDot != null && !string.IsNullOrWhiteSpace(row.Description))
            {
                CandidateMatch match = new CandidateMatch();
                match.referencePair = row.Description.FindCandidateByIds(rooms);
                if (match.referencePair != null)
                {
                    List<RoomInfo> candidates = row.FindCandidatesInRoom(rooms, out XYZ point);
                    if (candidates.Any(match.MatchesElementPair))
                    {
                        row.Location = point;
                        if (match.referencePair.Name == row.Number)
                        {
                            Density state = match.referencePair.Label != row.Name ? Density.Value2 : row.IsLinked ? Density.Value6 : Density.Value0;
                            return new ElementBinding { PrimaryLink = match.referencePair, LinkMode = state };
                        }
                        return new ElementBinding { PrimaryLink = match.referencePair, LinkMode = Density.Value2 };
                    }
                    // The referenced room exists but was not matched geometrically: Value3 if
                    // labels agree, else Value10, and the location moves to the room's first
                    // sample point.
                    Density lvState = match.referencePair.Label == row.Name ? Density.Value3 : Density.Value10;
                    row.Location = match.referencePair.Points.First();
                    return new ElementBinding { PrimaryLink = match.referencePair, LinkMode = lvState };
                }
            }
            // Value8 together with a null link tells ResolveRoomMatch to try the fallback.
            return new ElementBinding { PrimaryLink = null, LinkMode = Density.Value8 };
        }

        private static ElementBinding MatchRoomByFallback(this RoomRecord row, Dictionary<RevitLinkInstance, List<RoomInfo>> rooms)
        {
            List<RoomInfo> SourceMassive = row.FindCandidatesInRoom(rooms, out XYZ point);

            // No room contains the row, so matching falls back to a Number-to-Name lookup across
            // all links.
            if (!SourceMassive.Any())
            {
                return row.MatchRoomByUniqueName(rooms);
            }
            else if (SourceMassive.Count > 1)
            {
                // Several containing rooms are ambiguous: no primary link, state Value12, and all
                // candidates returned for the caller.
                return new ElementBinding { PrimaryLink = null, LinkMode = Density.Value12, Links = SourceMassive };
            }
            else
            {
                return row.ApplyMatchedRoom(SourceMassive.First(), point, rooms);
            }
        }

        /// <summary>
        /// The single containing room wins outright when its Name equals row.Number, using the same
        /// state rules as the key path. Otherwise a room elsewhere whose Name equals the Number is
        /// preferred (Value3/Value10). Failing that, the containing room is kept with Value2.
        /// </summary>
        private static ElementBinding ApplyMatchedRoom(this RoomRecord row, RoomInfo source, XYZ point, Dictionary<RevitLinkInstance, List<RoomInfo>> rooms)
        {
            RoomInfo lvSource = source;
            if (lvSource.Name == row.Number)
            {
                row.Location = point;
                Density state = lvSource.Label != row.Name ? Density.Value2 : row.IsLinked ? Density.Value6 : Density.Value0;
                return new ElementBinding { PrimaryLink = lvSource, LinkMode = state, Links = new List<RoomInfo>() };
            }
            else
            {
                // This search cannot return the containing room itself, because its Name already
                // differs from Number.
                RoomInfo lvCompRoom = row.Number.FindCandidateByName(rooms);
                if (lvCompRoom != null)
                {
                    lvSource = lvCompRoom;
                    row.Location = lvSource.Points.First();
                    Density lvResult = lvCompRoom.Label != row.Name ? Density.Value10 : Density.Value3;
                    return new ElementBinding { PrimaryLink = lvSource, LinkMode = lvResult, Links = new List<RoomInfo>() };
                }
                else
                {
                    return new ElementBinding { PrimaryLink = lvSource, LinkMode = Density.Value2, Links = new List<RoomInfo>() };
                }
            }
        }

        /// <summary>
        /// Value4 marks no match. This path never sets Location, so ResolveRoomMatch fills it from
        /// the room's first sample point when it is still null.
        /// </summary>
        private static ElementBinding MatchRoomByUniqueName(this RoomRecord row, Dictionary<RevitLinkInstance, List<RoomInfo>> rooms)
        {
            if (string.IsNullOrWhiteSpace(row.Number))
            {
                return new ElementBinding { PrimaryLink = null, LinkMode = Density.Value4, Links = new List<RoomInfo>() };
            }
            else
            {
                RoomInfo lvCompRoom = row.Number.FindCandidateByName(rooms);
                if (lvCompRoom == null)
                {
                    return new ElementBinding { PrimaryLink = null, LinkMode = Density.Value4, Links = new List<RoomInfo>() };
                }
                else
                {
                    Density lvResult = lvCompRoom.Label == row.Name ? Density.Value3 : Density.Value10;
                    return new ElementBinding { PrimaryLink = lvCompRoom, LinkMode = lvResult, Links = new List<RoomInfo>() };
                }
            }
        }

        /// <summary>
        /// Checks every room in every link. Rooms not in the row's phase are skipped, and so are
        /// rooms whose box does not intersect the row's Extent within 1e-06 when both boxes exist.
        /// A room counts if the row's Origin lies in it, or else if any of its sample points lies
        /// in the row's Space. point holds the last hit, so with several candidates it belongs to
        /// the last room found; it stays null with none.
        /// </summary>
        private static List<RoomInfo> FindCandidatesInRoom(this RoomRecord row, Dictionary<RevitLinkInstance, List<RoomInfo>> rooms, out XYZ point)
        {
            Space space = row.MechanicalSpace;
            point = null;
            HashSet<RoomInfo> sources = new HashSet<RoomInfo>();

            foreach (KeyValuePair<RevitLinkInstance, List<RoomInfo>> item in rooms)
            {
                // Inverse of the link transform, so the host-space Origin can be tested in the
                // room's own document coordinates.
                Transform inverse = item.Key.GetTotalTransform().Inverse;
                foreach (RoomInfo room in item.Value)
                {
                    if (!room.ElementIds.Contains(row.Phase.Id)) continue;

                    if (row.Extent != null && room.Placement != null)
                    {
                        if (!GeometryExtensions.Intersects(row.Extent, room.Placement, 1e-06)) continue;
                    }

                    // Lifted one foot, the same offset GetRoomSamplePoints adds to location
                    // points.
                    XYZ localPoint = inverse.OfPoint(row.Origin) + XYZ.BasisZ;
                    if (room.Room.IsPointInRoom(localPoint))
                    {
                        point = row.Origin;
                        sources.Add(room);
                    }
                    else
                    {
                        foreach (XYZ roomPoint in room.Points)
                        {
                            // Sample points are already in host coordinates, so they are tested
                            // against the host Space directly. The first hit is enough for a room.
                            if (space.IsPointInSpace(roomPoint))
                            {
                                point = roomPoint;
                                sources.Add(room);
                                break;
                            }
                        }
                    }
                }
            }

            return sources.ToList();
        }

        /// <summary>
        /// Returns the first room, in dictionary and list order, whose joined Name equals the
        /// string exactly (case-sensitive), or null.
        /// </summary>
        private static RoomInfo FindCandidateByName(this string nomb, Dictionary<RevitLinkInstance, List<RoomInfo>> self)
        {
            foreach (KeyValuePair<RevitLinkInstance, List<RoomInfo>> item in self)
            {
                foreach (RoomInfo room in item.Value)
                {
                    if (room.Name == nomb)
                    {
                        return room;
                    }
                }
            }
            return null;
        }

        private static RoomInfo FindCandidateByIds(this string nomb, Dictionary<RevitLinkInstance, List<RoomInfo>> self)
        {
            if (string.IsNullOrWhiteSpace(nomb)) return null;

            // Expects exactly "A-B" with two integers: A is a link instance id, B a room id inside
            // that link. For example "12345-678" looks up room 678 in link 12345. Extra dashes,
            // such as a negative number, or non-numeric parts give null.
            string[] valores = nomb.Split('-');
            int A;
            int B;
            if (valores.Length == 2 && int.TryParse(valores[0], out A) && int.TryParse(valores[1], out B))
            {
                ElementId tipo3 = new ElementId((long)A);
                ElementId tipo4 = new ElementId((long)B);

                foreach (KeyValuePair<RevitLinkInstance, List<RoomInfo>> item in self)
                {
                    if (item.Key.Id == tipo3)
                    {
                        foreach (RoomInfo room in item.Value)
                        {
                            if (room.Room.Id == tipo4)
                                return room;
                        }
                    }
                }
            }

            return null;
        }

        private static OverrideOptions FindDefaultParameter(this RoomDisplaySettings self)
        {
            PrefixedNameMatcher matcher = new PrefixedNameMatcher();
            matcher.namePrefix = VisualTreeHelper2.AvoidNullOrEmptyValue(StringTable.ParameterFilterYellowDot());
            // First band accepted by HasPrefixedName with the string-table prefix, or null. Null
            // disables the key path in MatchRoomByKey.
            return self.Bands.FirstOrDefault(matcher.HasPrefixedName);
        }

        private static List<OverrideOptions> GetFilteredParameters(this RoomDisplaySettings self)
        {
            // The bands selected here supply the parameter names used to build RoomInfo.Name in
            // CollectRoomsPerLink.
            var limpiarPiso = self.Bands.Where(DelegateCache.Instance.IsTypeMatch).ToList();
            return limpiarPiso;
        }

        #endregion
    }
}
