/*
 * Turns MEP spaces into room records and then compares each space's values with the values of its
 * room element. CollectSpaceData takes the given spaces, or every space in the document. It drops
 * spaces that are small or have no location, joins the selected parameter values into composite
 * number and name text, reads the stored boundary points, and returns the records sorted by the
 * value DelegateCache.Instance.GetIdValue gives, highest first. FillParameterRows adds one styled
 * row per usable display band, holding the element value, the space value, their difference and a
 * tint chosen from the tolerance. ReadParameterValue is the shared reader that turns a parameter
 * into a text and number pair. Helpers for linked instances check load status, ask before setting
 * a link type flag, and list linked rooms whose status is Redundant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using ViewTextHelpers;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CollectionModels;
using Core;
using CurveGeometry;
using Documents2;
using Geometry;
using Modes;
using RevitExtensions;
using RevitToolsCore;
using RoomData;
using ScheduleModels;
using UiResources;
using MediaColor = System.Windows.Media.Color;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        /// <summary>
        /// Builds the compared value rows of a room record from the display settings
        /// </summary>
        /// <param name="roomRecord">The room record that receives the rows</param>
        /// <param name="settings">The display settings holding the bands to compare</param>
        private static void FillParameterRows(
            this RoomRecord roomRecord,
            RoomDisplaySettings settings
        )
        {
            // settings.Tolerance is divided by 100, so a setting of 15 becomes the rate 0.15 that
            // diffRate is compared against further down.
            double tolerance = settings.Tolerance / 100d;
            // Rows are gathered here and appended to roomRecord.Styles in one call at the end, so
            // any rows already on the record are kept.
            List<ElementStyle> styles = new List<ElementStyle>();

            foreach (OverrideOptions option in settings.Bands)
            {
                // A band with Pattern Value2, or without both a Foreground and a Background
                // definition, produces no row.
                if (option.Pattern == CursorShape.Value2 || option.Foreground == null || option.Background == null)
                {
                    continue;
                }

                string roomValue = StringTable.GetEmptyText();
                // -1 marks "no number" for roomNumber, elementNumber and difference, and later
                // checks test for exactly -1.
                double roomNumber = -1d;
                Parameter spaceParameter = null;

                // The space side is read only when BottomLimit is not Density.Value1; otherwise
                // roomValue stays the empty text and spaceParameter stays null.
                if (roomRecord.BottomLimit != Density.Value1)
                {
                    // Takes the first space parameter whose definition name matches the Background
                    // name, skipping ElementId parameters.
                    foreach (Parameter parameter in roomRecord.MechanicalSpace.Parameters)
                    {
                        if (parameter.StorageType != StorageType.ElementId && parameter.Definition.Name == option.Background.Name)
                        {
                            spaceParameter = parameter;
                            break;
                        }
                    }
                    // If the space has no such parameter, the whole band is skipped and gets no
                    // row.
                    if (spaceParameter == null)
                    {
                        continue;
                    }

                    // For area parameters the value is the area of the boundary stored on the
                    // space, closed into a loop with a 1e-06 tolerance, not the parameter value.
                    // With no stored boundary, roomValue stays the empty text and roomNumber stays
                    // -1.
                    if (ElementExtensions.IsAreaParameter(spaceParameter))
                    {
                        List<XYZ> roomBoundaries = ReadBoundaryPoints(roomRecord.MechanicalSpace);
                        if (roomBoundaries != null)
                        {
                            Polyline shape = App.Geometry.GeometryExtensions2.CloseLoop(new Polyline
                            {
                                Corners = roomBoundaries.Select(ElementConverters.XyzToPointData).ToList()
                            }, 1e-06);
                            roomNumber = App.Geometry.GeometryExtensions3.Area((Contour)shape, 1e-06);
                            roomValue = Math.Round(roomNumber, 2).ToString();
                        }
                    }
                    else
                    {
                        // Called with nulls, the reader converts with the parameter's own unit and
                        // formats numbers with two decimals.
                        Pair<string, double> roomValues = ReadParameterValue(spaceParameter, null, null);
                        if (roomValues != null)
                        {
                            roomValue = roomValues.DDD;
                            roomNumber = roomValues.DDd;
                        }
                    }
                }

                string elementValue = StringTable.GetEmptyText();
                double elementNumber = -1d;

                // The Foreground name is compared with strings looked up by key, and a missing
                // string falls back to the empty text. The first match of bottom limit, top limit
                // or element id decides the value.
                if (option.Foreground.Name == (VisualTreeHelper2.FindString(StringTable.BottomLimitKey()) ?? StringTable.GetEmptyText()))
                {
                    elementValue = roomRecord.BottomLimit.ToString();
                }
                else if (option.Foreground.Name == (VisualTreeHelper2.FindString(StringTable.TopLimitKey()) ?? StringTable.GetEmptyText()))
                {
                    elementValue = roomRecord.TopLimit.ToString();
                }
                else if (option.Foreground.Name == (VisualTreeHelper2.FindString(StringTable.ElementIdKey()) ?? StringTable.GetEmptyText()))
                {
                    elementValue = StringTable.GetEmptyText();
                    // The id pair is shown only when a room element exists and the Background type
                    // name equals the String storage type name; otherwise the value stays the
                    // empty text.
                    if (roomRecord.RoomElement != null && option.Background.TypeName == StorageType.String.ToString())
                    {
                        elementValue = ElementExtensions.FormatIdPair(roomRecord);
                    }
                }
                else
                {
                    // With no room element, elementParameter is null and the element value stays
                    // the empty text with number -1.
                    Parameter elementParameter = roomRecord.RoomElement?.LookupParameter(option.Foreground.Name);
                    if (elementParameter != null && ElementExtensions.IsAreaParameter(elementParameter))
                    {
                        // For an area parameter the element value is set here only when the
                        // space's area status is not Placed: it becomes 0 with the zero area text.
                        // When the status is Placed, neither element value is changed.
                        if (ElementExtensions2.GetAreaStatus(roomRecord.MechanicalSpace) != AreaStatus.Placed)
                        {
                            elementNumber = 0d;
                            elementValue = StringTable.ZeroAreaText();
                        }
                    }
                    else
                    {
                        // spaceParameter is passed as the unit source, so the element value is
                        // converted into the space parameter's unit before the two are compared;
                        // ids resolve against the room element's document.
                        Pair<string, double> elementValues = elementParameter != null
                            ? ReadParameterValue(elementParameter, spaceParameter, roomRecord.RoomElement.Document)
                            : null;
                        if (elementValues != null)
                        {
                            elementValue = elementValues.DDD;
                            elementNumber = elementValues.DDd;
                        }
                    }
                }

                // A null element value, from a string parameter without text or an id that
                // resolves to no element, drops the band.
                if (elementValue is null)
                {
                    continue;
                }

                // Prefix carries the element value, Label the space value and Suffix the rounded
                // difference.
                ElementStyle style = new ElementStyle
                {
                    Prefix = elementValue,
                    TargetId = roomRecord.MechanicalSpace?.Id,
                    Source = spaceParameter,
                    IsVisible = option.Highlighted,
                    Title = option.Background.Name
                };

                double difference = -1d;
                if (roomRecord.BottomLimit != Density.Value1)
                {
                    // roomValue is null only when the reader returned no text, so the label falls
                    // back to the rounded number.
                    if (roomValue != null)
                    {
                        style.Label = roomValue;
                    }
                    else
                    {
                        style.Label = Math.Round(roomNumber, 2).ToString();
                    }

                    //calculate difference
                    if (spaceParameter.StorageType == StorageType.Double)
                    {
                        // A difference exists only when both sides produced a number. For example,
                        // an element value of 12.5 against a space value of 10 gives 2.5, shown as
                        // the Suffix "2.5".
                        if (roomNumber != -1d && elementNumber != -1d)
                        {
                            difference = Math.Abs(elementNumber - roomNumber);
                            style.Suffix = Math.Round(difference, 2).ToString();
                        }
                    }
                }

                //background color value
                MediaColor colorRGB = MediaColor.FromRgb(255, 255, 255);
                // White means no difference could be computed; light grey means the values were
                // compared.
                if (difference != -1d)
                {
                    colorRGB = MediaColor.FromRgb(220, 220, 220);
                }

                // The rate check runs only for area parameters with a nonzero space number, which
                // also keeps the division below from dividing by zero. A difference within the
                // tolerance keeps the grey tint.
                if (roomNumber != -1d && roomNumber != 0d && difference != -1d && ElementExtensions.IsAreaParameter(spaceParameter))
                {
                    // The rate is compared unrounded, so with a tolerance of 0.15 a 12% difference
                    // passes while 16% turns orange.
                    double diffRate = Math.Abs(difference / roomNumber);
                    if (diffRate > tolerance)
                    {
                        colorRGB = MediaColor.FromRgb(255, 200, 150);
                    }
                    else if (diffRate == 0d)
                    {
                        colorRGB = MediaColor.FromRgb(220, 220, 220);
                    }
                }

                style.Tint = colorRGB;

                styles.Add(style);
            }
            roomRecord.Styles.AddRange(styles);
        }
        /// <summary>
        /// Checks if the given RevitLinkInstance is loaded
        /// </summary>
        /// <param name="m_link">Current RevitLinkInstance</param>
        /// <returns>RevitLinkInstance loaded or not</returns>
        private static bool IsLinkLoaded(this RevitLinkInstance m_link)
        {
            // The link type is looked up through the instance's own document; any status other
            // than Loaded counts as not loaded.
            RevitLinkType type = m_link.Document.GetElement(m_link.GetTypeId()) as RevitLinkType;
            if (type.GetLinkedFileStatus() != LinkedFileStatus.Loaded) return false;
            else return true;
        }
        /// <summary>
        /// If the flag parameter of the link type is 0, asks the user and sets it to 1 inside a transaction
        /// </summary>
        /// <param name="m_link">Revit link instance for which to evaluate</param>
        private static void PromptAndSetLinkFlag(this RevitLinkInstance m_link)
        {
            // The transaction below is opened on the document that holds the link instance.
            var doc = m_link.Document;
            TaskDialogCommonButtons buttons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;

            var m_link_type = doc.GetElement(m_link.GetTypeId()) as RevitLinkType;
            //check if the link type has the flag parameter as 0
            var linkFlagParam = m_link_type!.get_Parameter(BuiltInParameter.WALL_ATTR_ROOM_BOUNDING);

            // The prompt appears only when the type's WALL_ATTR_ROOM_BOUNDING value is 0, and the
            // value is set to 1 only when the user answers Yes; other values leave the link
            // untouched.
            if (linkFlagParam.AsInteger() == 0)
            {
                //ask the user if they want to set the value as 1
                string dialogText = string.Concat(StringTable.LinkPromptStart(), m_link.Name, StringTable.LinkPromptEnd());

                TaskDialogResult tResult = TaskDialog.Show(StringTable.LinkPromptTitle(), dialogText, buttons);
                if (tResult == TaskDialogResult.Yes)
                {
                    // Revit rejects parameter changes outside an open transaction, so Set runs
                    // between Start and Commit.
                    using (Transaction t = new Transaction(doc, StringTable.LinkTransactionName()))
                    {
                        t.Start();
                        linkFlagParam.Set(1);
                        t.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Reads the MEP spaces from the document and translates them into a list of room records
        /// </summary>
        /// <param name="doc">The doc object (main revit file)</param>
        /// <param name="spaces">The spaces to read, or null to collect all spaces of the document</param>
        /// <param name="settings">The display settings holding the parameters to read</param>
        /// <returns>A list of room records</returns>
        private static List<RoomRecord> CollectSpaceData(this Document doc, List<Space>? spaces, RoomDisplaySettings settings)
        {
            // A null list means every OST_MEPSpaces element of the document is read; an empty list
            // gives an empty result.
            var m_revitSpaceList = spaces;
            if (m_revitSpaceList is null)
            {
                m_revitSpaceList = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces).Cast<Space>().ToList();
            }

            OverrideOptions? uniqueIdParameter = FindDefaultParameter(settings);

            List<OverrideOptions> filteredParameters = GetFilteredParameters(settings);

            // Pre-select parameter keys to reduce overhead inside the loop
            string[] roomParamKeys = filteredParameters.Select(DelegateCache.Instance.GetLabelName).ToArray();

            string[] parameterPropertiesParameterNames = settings.Bands
                .Where(DelegateCache.Instance.IsSelectedNotFc)
                .Select(DelegateCache.Instance.GetDisplayName)
                .ToArray();

            // Finish boundaries are used for the boundary points read later when computing
            // IsLinked.
            var options = new SpatialElementBoundaryOptions
            {
                SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish
            };

            List<RoomRecord> m_treeList = new List<RoomRecord>();
            foreach (var re in m_revitSpaceList)
            {
                SpaceItem spaceItem = new SpaceItem();
                spaceItem.space = re;
                BoundaryHolder boundaryHolder = new BoundaryHolder();

                // Filter out spaces that are smaller than the scale limit
                var spaceAreaInMetersSquared = ElementBuilders.FromInternalUnits(re.Area, SpecTypeId.Area);
                // The space area is converted from internal units before it is compared with
                // settings.Scale. Zero area is exempt, so with Scale 2 a space of 1.5 is dropped
                // while a space of 0 is kept.
                if (spaceAreaInMetersSquared != 0 && spaceAreaInMetersSquared < settings.Scale)
                {
                    continue;
                }
                Location location = re.Location;
                // Spaces without a location are skipped, because Origin below reads the point of a
                // LocationPoint.
                if (location is null)
                {
                    continue;
                }
                // The phase comes from the ROOM_PHASE id; the result is null when that id is not a
                // Phase element.
                var uniqueRoomPhaseId = re.get_Parameter(BuiltInParameter.ROOM_PHASE).AsElementId();
                var uniqueRoomPhase = doc.GetElement(uniqueRoomPhaseId) as Phase;

                // Get space parameter values
                var compositeNumbers = roomParamKeys.Select(spaceItem.ResolveSpaceName);
                // Number is the filtered label values joined with the Text240 separator, and Name
                // is the selected display values joined the same way.
                var compositeNumbervalue = string.Join(StringTable.Text240(), compositeNumbers.ToArray());

                var compositeNames = parameterPropertiesParameterNames.Select(spaceItem.ResolveSpaceNumber).ToArray();
                var compositeNamevalue = string.Join(StringTable.Text240(), compositeNames);

                string? uniqueIDparameterValue = null;
                // Description stays null unless the default parameter exists on the space, has a
                // value and its text is not blank.
                if (uniqueIdParameter is not null)
                {
                    var uniqueIdParam = re.LookupParameter(uniqueIdParameter.Background.Name);
                    if (uniqueIdParam is not null && uniqueIdParam.HasValue)
                    {
                        var paramString = uniqueIdParam.AsString();
                        if (!string.IsNullOrWhiteSpace(paramString))
                            uniqueIDparameterValue = paramString;
                    }
                }

                var revitRoom = new RoomRecord
                {
                    MechanicalSpace = re,
                    Number = compositeNumbervalue,
                    Phase = uniqueRoomPhase,
                    Name = compositeNamevalue,
                    Level = doc.GetElement(re.LevelId) as Level,
                    Origin = (location as LocationPoint)!.Point,
                    Description = uniqueIDparameterValue
                };
                // Only spaces whose status is NotEnclosed get an Extent, taken from their bounding
                // box and converted to millimetres.
                if (ElementExtensions2.GetAreaStatus(re) == AreaStatus.NotEnclosed)
                {
                    BoundingBoxXYZ rm_boundingBox = re.get_BoundingBox(null);
                    if (rm_boundingBox is not null)
                    {
                        revitRoom.Extent = ElementBuilders.ToMillimeters(rm_boundingBox);
                    }
                }

                // IsLinked is set only when stored boundary points exist: it becomes true when any
                // finish boundary point fails IsOutsideExisting against them; otherwise it keeps
                // its default.
                boundaryHolder.Points = ReadBoundaryPoints(re);
                if (boundaryHolder.Points is not null)
                {
                    var boundaryLocations = App.ReferenceLevels.DocumentHelpers.GetBoundaryPoints(re, options).ToList();

                    revitRoom.IsLinked = boundaryLocations.Where(boundaryHolder.IsOutsideExisting).Any();
                }
                m_treeList.Add(revitRoom);
            }

            // Sort by id value descending
            m_treeList = m_treeList.OrderByDescending(DelegateCache.Instance.GetIdValue).ToList();
            return m_treeList;
        }

        /// <summary>
        /// Reads the boundary points stored on the space in the extensible storage schema, from the
        /// field named by BoundaryFieldName and in feet. It returns a new list, or null when the
        /// space has no valid entity for that schema.
        /// </summary>
        private static List<XYZ>? ReadBoundaryPoints(this Space rm)
        {
            Schema? Linearized_Room_Boundary_schema = ElementExtensions.GetOrCreateSchema(rm.Document);
            Field? xyzfield = Linearized_Room_Boundary_schema.GetField(StringTable.BoundaryFieldName());
            Entity? RoomEntity = rm.GetEntity(Linearized_Room_Boundary_schema);
            if (RoomEntity.IsValid())
            {
                return RoomEntity.Get<IList<XYZ>>(xyzfield, UnitTypeId.Feet)!.ToList();
            }
            return null;
        }
        /// <summary>
        /// Returns the value of the named parameter on the spatial element as text
        /// </summary>
        /// <param name="spatialEl">Spatial element object</param>
        /// <param name="parameterPropname">Parameter name, or the name or number key</param>
        /// <returns>the text value found on the spatial element</returns>
        private static string GetParameterText(this SpatialElement spatialEl, string parameterPropname)
        {
            string parameterVal;
            // The name key reads ROOM_NAME and the number key reads ROOM_NUMBER; any other name is
            // looked up and read as text, which is null when the lookup finds no parameter.
            if (parameterPropname == StringTable.Text119()) parameterVal = spatialEl.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
            else if (parameterPropname == StringTable.NumberParameterKey()) parameterVal = spatialEl.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString();
            else parameterVal = ReadParameterValue(spatialEl.LookupParameter(parameterPropname), null, spatialEl.Document).DDD;
            return parameterVal;
        }

        /// <summary>
        /// Reads the text and number value of a parameter
        /// </summary>
        /// <param name="parameter">The parameter to read</param>
        /// <param name="unitParameter">The parameter whose unit is used for conversion, the read parameter when null</param>
        /// <param name="doc">The document used to resolve element ids, the active document when null</param>
        /// <returns>The text and number value</returns>
        private static Pair<string, double> ReadParameterValue(this Parameter parameter, Parameter unitParameter = null, Document doc = null)
        {
            string textValue = null;
            // A null text and a NaN number mean "no value"; a null parameter returns both unset.
            double numberValue = double.NaN;
            if (parameter == null)
            {
                return new Pair<string, double> { DDD = textValue, DDd = numberValue };
            }

            // Without a unit parameter the parameter converts with its own unit.
            if (unitParameter == null) unitParameter = parameter;
            switch (parameter.StorageType)
            {
                case StorageType.Integer:
                    numberValue = parameter.AsInteger();
                    break;
                case StorageType.Double:
                    // A measurable double is converted into the unit parameter's unit when that
                    // parameter is also measurable; otherwise only the display string is kept. A
                    // double that is not measurable is taken raw.
                    if (ElementExtensions.IsMeasurableParameter(parameter))
                    {
                        if (ElementExtensions.IsMeasurableParameter(unitParameter))
                        {
                            numberValue = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), unitParameter.GetUnitTypeId());
                        }
                        else textValue = parameter.AsValueString();
                    }
                    else numberValue = parameter.AsDouble();
                    break;
                case StorageType.String:
                    textValue = parameter.AsString();
                    break;
                case StorageType.ElementId:
                    // Element ids resolve against the given document or, when it is null, the
                    // active UI document; only the element's name is returned, with no number.
                    Document document = doc ?? KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.Document;
                    Element element = document.GetElement(parameter.AsElementId());
                    textValue = element != null ? element.Name : null;
                    break;
            }
            // Whichever half is missing is derived from the other. A number of 3.14159 gives the
            // text "3.14"; a text of "Office" fails double.TryParse, which sets the number to 0
            // and not NaN.
            if (textValue == null && !double.IsNaN(numberValue)) textValue = Math.Round(numberValue, 2).ToString();
            if (textValue != null && double.IsNaN(numberValue)) double.TryParse(textValue, out numberValue);
            return new Pair<string, double> { DDD = textValue, DDd = numberValue };
        }

        /// <summary>
        /// Walks every room of every link. Placed rooms and every status other than Redundant are
        /// skipped. Each Redundant room becomes a container with Density.Value7, a background from
        /// GetStatusColor and a footer made of the status name and the room's document title.
        /// settings is used only for the color.
        /// </summary>
        private static List<RoomContainer> BuildRoomWarnings(Dictionary<RevitLinkInstance, List<RoomInfo>> linkedRoomInfo, RoomDisplaySettings settings)
        {
            List<RoomContainer> roomWarnings = new List<RoomContainer>();
            foreach (KeyValuePair<RevitLinkInstance, List<RoomInfo>> kvp in linkedRoomInfo)
            {
                foreach (RoomInfo info in kvp.Value)
                {
                    Room room = info.Room;
                    AreaStatus status = ElementExtensions2.GetAreaStatus(room);
                    switch (status)
                    {
                        case AreaStatus.Placed:
                            continue;
                        case AreaStatus.Redundant:
                            roomWarnings.Add(new RoomContainer
                            {
                                HeaderId = room.Id,
                                Alignment = Density.Value7,
                                Background = GetStatusColor(Density.Value7, settings),
                                FooterLine = $"{StringTable.UnsupportedRoomPrefix()}{status}{StringTable.UnsupportedRoomMiddle()}{room.Document.Title}"
                            });
                            continue;
                        default:
                            continue;
                    }
                }
            }
            return roomWarnings;
        }
    }
}
