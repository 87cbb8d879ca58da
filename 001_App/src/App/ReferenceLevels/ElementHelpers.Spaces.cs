/*
 * Moves model elements onto the reference level that best matches their height, and holds entry
 * points for the space placement tools. UpdateReferenceLevels sorts the levels, picks a target
 * level for each element by position, records solid volumes, then checks and reassigns each
 * element inside one transaction. Each reassignment runs in its own sub-transaction, which is
 * rolled back when the element's location point would move. After commit, volumes are measured
 * again and any visible change becomes a caution on that element's result row. The rows are then
 * shown in a selection window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Annotations5;
using App.Options;
using Catalog;
using Diagnostics;
using ElementSchema;
using Geometry5;
using Model.Options;
using Model.Rows;
using Models2;
using PaneViewModels;
using Resources;
using RevitExtensions;
using RevitHelpers;
using WpfDialog;
using ElementSelection;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        [LabelAttribute2("UpdateReferenceLevel.png")]
        [DisciplineAttribute(new Layer[] { Layer.ModelView })]
        [MarkerAttribute]
        [LabelAttribute("Reference Level", "")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
        public static void UpdateReferenceLevels(Document doc, List<Element> allElements, List<Level> levels, ShowMode levelOption, SortOrder elevationOption)
        {
            // Both guards show a notice and return before any transaction opens, so an empty input
            // never changes the document.
            if (levels.Count == 0)
            {
                Logger.Notify(StringTable.NoLevelsWarning());
                return;
            }
            if (allElements.Count == 0)
            {
                Logger.Notify(StringTable.NoElementsWarning());
                return;
            }

            List<Level> sortedLevels;

            // GetLevelByPosition scans this list by index and assumes it is ordered from lowest to
            // highest ProjectElevation.
            sortedLevels = levels.OrderBy(level => level.ProjectElevation).ToList();

            List<ViewReference> hostLevels = new List<ViewReference>();

            // Elements for which no level can be chosen (no location point, or a mode that
            // GetLevelByPosition does not handle) are dropped here and get no result row.
            allElements = allElements.Where(element => element.GetLevelByPosition(sortedLevels, levelOption, elevationOption) != null).ToList();

            // The level is worked out a second time for grouping. This cannot return null, because
            // the filter above already removed those elements, so every key is a valid level id.
            Dictionary<ElementId, List<Element>> idDict = allElements.GroupBy(element => element.GetLevelByPosition(sortedLevels, levelOption, elevationOption).Id).ToDictionary(g => g.Key, g => g.ToList());

            // Volumes are recorded before any change, so that ApplyVolumeWarnings can compare them
            // after commit. Every element that gets a result row has an entry here, so the later
            // lookup by id always finds a key.
            Dictionary<ElementId, double> volumes = allElements.GetSolidVolumes();

            using (var tr = new Transaction(doc, StringTable.ReferenceLevelTransaction()))
            {
                tr.Start();

                ProgressTracker progress = RevitApplication.Current.TransactionGuard;
                progress.Start(StringTable.ReferenceLevelTitle(), allElements.Count(), StringTable.ElementsProgressLabel());

                foreach (var kvp in idDict)
                {
                    var level = doc.GetElement(kvp.Key) as Level;
                    // The variable is reused to hold only the elements grouped under this level;
                    // the full filtered list is no longer needed at this point.
                    allElements = kvp.Value;

                    foreach (var element in allElements)
                    {
                        // When the progress guard reports Kind4, the whole transaction is rolled
                        // back and the method returns, so no level changes are kept and no window
                        // is shown.
                        if (RevitApplication.Current.TransactionGuard.Update(null) == NameKind.Kind4)
                        {
                            progress.Reset();
                            tr.RollBack();
                            return;
                        }

                        ViewReference hostLevel = element.ValidateElementLevel(level);
                        hostLevels.Add(hostLevel);
                    }
                }

                progress.Reset();

                tr.Commit();
            }

            // This runs after commit so that the geometry it measures reflects the committed level
            // changes.
            doc.ApplyVolumeWarnings(hostLevels, volumes);
            EntryGroup<ViewReference> group = new EntryGroup<ViewReference>()
            {
                Prefix = StringTable.ReferenceLevelTitle(),
                Entries = hostLevels
            };
            SelectionWindow window = new SelectionWindow(group, new List<string>() { StringTable.ResultColumnHeader() }, new List<string>() { StringTable.ResultColumnGroup() }, false, VirtualizationMode.Recycling, null, false);

            window.Show();
        }

        /// <summary>
        /// The checks run in a fixed order and the first match decides the result row. Only an
        /// element that passes every check reaches TryAssignLevel. The earlier checks also ensure
        /// that it has a location point, at least one level, and a primary or secondary level
        /// parameter.
        /// </summary>
        private static ViewReference ValidateElementLevel(this Element element, Level level)
        {
            XYZ centre = element.GetElementLocationPoint();
            if (centre == null)
            {
                return element.CreateResult(Facet.Error, StringTable.NoLocationError());
            }

            if (element.GroupId != ElementId.InvalidElementId)
            {
                return element.CreateResult(Facet.Error, StringTable.InGroupError());
            }

            if (!element.GetElementLevels().Any())
            {
                return element.CreateResult(Facet.Error, StringTable.NoLevelError());
            }

            // GetElementLevels is known to be non-empty here, so FirstOrDefault returns a level.
            // An element whose every level is already the target is reported as a notice, not an
            // error.
            if (element.GetElementLevels().All(l => l.Id.Equals(level.Id)))
            {
                return element.CreateResult(Facet.Notice, StringTable.AlreadyOnLevelPrefix() + element.GetElementLevels().FirstOrDefault().Name + StringTable.AlreadyOnLevelSuffix());
            }

            if (element.IsHostedOnLevel())
            {
                return element.CreateResult(Facet.Error, StringTable.HostedOnLevelError());
            }

            if (element is Wall wall && wall.SketchId != ElementId.InvalidElementId)
            {
                return element.CreateResult(Facet.Error, StringTable.SketchWallError());
            }

            if (element.GetPrimaryLevelParameter() == null && element.GetSecondaryLevelParameter() == null)
            {
                return element.CreateResult(Facet.Error, StringTable.NoLevelParameterError());
            }

            if (element.TryAssignLevel(level))
            {
                return element.CreateResult(Facet.Notice, StringTable.MovedToLevelPrefix() + level.Name + StringTable.Text166());
            }

            return element.CreateResult(Facet.Error, StringTable.CannotMoveError());
        }

        /// <summary>
        /// Chooses a single representative point. For a curve-based element, Ascending takes the
        /// lower endpoint, Unsorted the higher one, and any other option (including the default
        /// Descending) takes the midpoint. For endpoints at Z 3 and 9, these give 3, 9 and the
        /// point at normalised parameter 0.5. Other elements use the centre of their bounding box.
        /// Null is returned when there is no box.
        /// </summary>
        private static XYZ GetElementLocationPoint(this Element element, SortOrder option = SortOrder.Descending)
        {
            XYZ centre = null;

            Curve curve = (element.Location as LocationCurve)?.Curve;

            if (curve != null)
            {
                XYZ ep1 = curve.Evaluate(0, true);
                XYZ ep2 = curve.Evaluate(1, true);
                if (option == SortOrder.Ascending)
                {
                    centre = (ep1.Z > ep2.Z) ? ep2 : ep1;
                }
                else if (option == SortOrder.Unsorted)
                {
                    centre = (ep1.Z > ep2.Z) ? ep1 : ep2;
                }
                else
                {
                    centre = curve.Evaluate(0.5, true);
                }
            }
            else
            {
                // The combined box from ElementExtensions is preferred, with the element's own box
                // used when it returns null.
                BoundingBoxXYZ box = ElementExtensions.GetCombinedBoundingBox(element, (Transform)null) ?? element.get_BoundingBox(null);
                if (box != null)
                {
                    centre = (box.Max + box.Min) / 2;
                }
            }

            return centre;
        }

        /// <summary>
        /// Each of these getters walks its parameter list in order and returns the first parameter
        /// the element actually has, or null if it has none.
        /// </summary>
        private static Parameter GetPrimaryLevelParameter(this Element element)
        {
            return PrimaryLevelParameters.Select(bip => element.get_Parameter(bip)).Where(p => p != null).FirstOrDefault();
        }

        private static Parameter GetGroupLevelParameter(this Element element)
        {
            return GroupLevelParameters.Select(bip => element.get_Parameter(bip)).Where(p => p != null).FirstOrDefault();
        }

        private static Parameter GetSecondaryLevelParameter(this Element element)
        {
            return SecondaryLevelParameters.Select(bip => element.get_Parameter(bip)).Where(p => p != null).FirstOrDefault();
        }

        private static Parameter GetTopLevelParameter(this Element element)
        {
            return TopLevelParameters.Select(bip => element.get_Parameter(bip)).Where(p => p != null).FirstOrDefault();
        }

        private static Parameter GetBaseLevelParameter(this Element element)
        {
            return BaseLevelParameters.Select(bip => element.get_Parameter(bip)).Where(p => p != null).FirstOrDefault();
        }

        private static Parameter GetOffsetParameter(this Element element)
        {
            return OffsetParameters.Select(bip => element.get_Parameter(bip)).Where(p => p != null).FirstOrDefault();
        }

        /// <summary>
        /// Returns up to two levels: the primary level first, then the level referenced by the
        /// first parameter found in BaseLevelParameters. A count of two selects the two-parameter
        /// path in TryAssignLevel.
        /// </summary>
        private static List<Level> GetElementLevels(this Element element)
        {
            List<Level> levels = new List<Level>();

            Level basicLevel = element.GetPrimaryLevel();
            if (basicLevel != null)
            {
                levels.Add(basicLevel);
            }

            Document doc = element.Document;
            Parameter topLevelParameter = element.GetBaseLevelParameter();
            if (topLevelParameter == null)
            {
                return levels;
            }
            Level topLevel = doc.GetElement(topLevelParameter.AsElementId()) as Level;
            if (topLevel != null)
            {
                levels.Add(topLevel);
            }

            return levels;
        }

        /// <summary>
        /// The lookup order matters. An assigned LevelId wins, then the primary or secondary level
        /// parameter, and finally the host level of a family instance that is hosted on a level.
        /// </summary>
        private static Level GetPrimaryLevel(this Element element)
        {
            Level basicLevel = null;
            Document doc = element.Document;

            Parameter levelParam = element.GetPrimaryLevelParameter() ?? element.GetSecondaryLevelParameter();
            ElementId levelId = element.LevelId;

            if (levelId != ElementId.InvalidElementId)
            {
                basicLevel = doc.GetElement(levelId) as Level;
            }
            else if (levelParam != null)
            {
                basicLevel = doc.GetElement(levelParam.AsElementId()) as Level;
            }
            else if (element.IsHostedOnLevel())
            {
                basicLevel = (element as FamilyInstance).Host as Level;
            }

            return basicLevel;
        }

        /// <summary>
        /// True only for a work-plane-based family instance whose primary level parameter exists
        /// but is read-only and whose host is a Level. Such an element takes its level from its
        /// host.
        /// </summary>
        private static bool IsHostedOnLevel(this Element element)
        {
            FamilyInstance familyInstance = element as FamilyInstance;
            if (familyInstance == null || familyInstance.Symbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased || element.GetPrimaryLevelParameter() == null)
            {
                return false;
            }

            return element.GetPrimaryLevelParameter().IsReadOnly && (familyInstance.Host is Level);
        }

        /// <summary>
        /// Expects levels sorted ascending. A single level is returned even when the element has no
        /// location point. Example with levels at 0, 10 and 20 and a point at Z 12: Hidden gives
        /// 10, Visible gives 20, and Collapsed gives 10, because 2 is less than 8. Other modes
        /// return null.
        /// </summary>
        private static Level GetLevelByPosition(this Element element, List<Level> levels, ShowMode levelOption, SortOrder elevationOption)
        {
            if (levels.Count == 1)
            {
                return levels[0];
            }

            Level result = null;
            XYZ point = element.GetElementLocationPoint(elevationOption);
            if (point == null)
            {
                return result;
            }

            if (levelOption == ShowMode.Hidden)
            {
                // Below every level, Hidden falls back to the lowest level. Otherwise it walks
                // down from the top and takes the first level at or below the point, allowing 1e-6
                // of slack.
                result = levels.FirstOrDefault();
                for (int i = levels.Count - 1; i >= 0; i--)
                {
                    Level level = levels[i];
                    if (point.Z + 1e-6 >= level.ProjectElevation)
                    {
                        result = level;
                        break;
                    }
                }
            }
            else if (levelOption == ShowMode.Visible)
            {
                // Above every level, Visible falls back to the highest level. Otherwise it takes
                // the first level at or above the point, walking up from the bottom.
                result = levels.LastOrDefault();
                foreach (Level level in levels)
                {
                    if (point.Z - 1e-6 <= level.ProjectElevation)
                    {
                        result = level;
                        break;
                    }
                }
            }
            else if (levelOption == ShowMode.Collapsed)
            {
                result = levels.OrderBy(level => Math.Abs(level.ProjectElevation - point.Z)).FirstOrDefault();
            }

            return result;
        }

        /// <summary>
        /// The location point is captured before any change, so each attempt can be checked against
        /// it after regeneration. All edits stay inside a sub-transaction, so a failed attempt
        /// leaves the element as it was and the method returns false.
        /// </summary>
        private static bool TryAssignLevel(this Element element, Level levelToCheck)
        {
            Document doc = element.Document;

            XYZ centre = element.GetElementLocationPoint();

            List<Level> levels = element.GetElementLevels();

            using (SubTransaction t = new SubTransaction(doc))
            {
                t.Start();

                if (levels.Count == 2)
                {
                    Parameter baseLevelParameter = element.GetSecondaryLevelParameter();
                    Parameter baseOffsetParameter = element.GetTopLevelParameter();
                    Parameter topLevelParameter = element.GetBaseLevelParameter();
                    Parameter topOffsetParameter = element.GetOffsetParameter();

                    // When ExcludedId is set, a level parameter whose current level is not
                    // ExcludedId is cleared, so that parameter is left unchanged.
                    // SetLevelParameters and the null-conditional Set calls both skip a null
                    // parameter.
                    if (ExcludedId != null && !levels[0].Id.Equals(ExcludedId))
                    {
                        baseLevelParameter = null;
                    }

                    if (ExcludedId != null && !levels[1].Id.Equals(ExcludedId))
                    {
                        topLevelParameter = null;
                    }

                    // Walls always get offset compensation and are committed without a location
                    // check.
                    if (element is Wall)
                    {
                        SetLevelParameters(baseLevelParameter, baseOffsetParameter, levelToCheck);
                        SetLevelParameters(topLevelParameter, topOffsetParameter, levelToCheck);

                        t.Commit();
                        return true;
                    }

                    // For other two-level elements, the level id is set first without touching
                    // offsets. Only if that moves the element is the attempt undone and retried
                    // with offset compensation.
                    baseLevelParameter?.Set(levelToCheck.Id);

                    topLevelParameter?.Set(levelToCheck.Id);

                    if (!element.IsLocationUnchanged(centre))
                    {
                        t.RollBack();
                        t.Start();
                        SetLevelParameters(baseLevelParameter, baseOffsetParameter, levelToCheck);
                        SetLevelParameters(topLevelParameter, topOffsetParameter, levelToCheck);
                    }
                }
                else
                {
                    Parameter levelParameter = element.GetPrimaryLevelParameter() ?? element.GetSecondaryLevelParameter();
                    Parameter topOffsetParameter = element.GetGroupLevelParameter();

                    // Groups always take the compensating path and are committed without a
                    // location check.
                    if (element is Group)
                    {
                        SetLevelParameters(levelParameter, topOffsetParameter, levelToCheck);
                        t.Commit();
                        return true;
                    }

                    // ValidateElementLevel has already ensured that a primary or secondary level
                    // parameter exists, so levelParameter is not null here.
                    levelParameter.Set(levelToCheck.Id);

                    if (!element.IsLocationUnchanged(centre))
                    {
                        t.RollBack();
                        t.Start();

                        SetLevelParameters(levelParameter, topOffsetParameter, levelToCheck);
                    }
                }

                // This final check covers the compensated retry: the change is kept only if the
                // element's point still matches the original one.
                if (element.IsLocationUnchanged(centre))
                {
                    t.Commit();
                    return true;
                }

                t.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Regenerate is needed so that the location reflects the parameter changes just made. The
        /// point is compared with the default midpoint option, in internal units, with a 1e-6
        /// tolerance. A missing new point counts as moved.
        /// </summary>
        private static bool IsLocationUnchanged(this Element element, XYZ centre)
        {
            element.Document.Regenerate();

            XYZ centre2 = element.GetElementLocationPoint();

            return centre2 != null && centre2.DistanceTo(centre) < 1e-6;
        }

        private static void SetLevelParameters(Parameter param1, Parameter param2, Level level)
        {
            if (param1 == null)
            {
                return;
            }

            var doc = level.Document;
            // The old level is read before param1 is overwritten, because its elevation is needed
            // for the offset.
            var oldLevel = doc.GetElement(param1.AsElementId()) as Level;

            param1.Set(level.Id);

            if (param2 == null)
            {
                return;
            }

            // The offset keeps the absolute height unchanged. For example, an old level at
            // elevation 10, a new level at 0 and an offset of 2 give a new offset of 12.
            double offset = oldLevel.Elevation - level.Elevation + param2.AsDouble();
            param2.Set(offset);
        }

        /// <summary>
        /// Builds one result row that identifies the element by id, category name and element name,
        /// with a severity and a message. A null element yields null fields instead of throwing.
        /// </summary>
        private static ViewReference CreateResult(this Element element, Facet kind, string info)
        {
            ViewReference hostLevel = new ViewReference()
            {
                ViewId = element?.Id,
                ViewTitle = element?.Category?.Name,
                ViewPath = (element != null) ? element.Name : null,
                ViewKind = kind,
                ViewNotes = info
            };
            return hostLevel;
        }

        /// <summary>
        /// Sums the volume of every solid the element yields under default geometry options. Each
        /// element id must appear only once, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private static Dictionary<ElementId, double> GetSolidVolumes(this List<Element> allElements)
        {
            var volumes = new Dictionary<ElementId, double>();
            foreach (var element in allElements)
            {
                volumes.Add(element.Id, ElementExtensions.GetSolids(element, new Autodesk.Revit.DB.Options(), null).Sum(s => s.Volume));
            }

            return volumes;
        }

        private static void ApplyVolumeWarnings(this Document doc, List<ViewReference> hostLevels, Dictionary<ElementId, double> originalVolumes)
        {
            // The volume difference is measured in internal units, converted to the document's
            // display units, and rounded to the document's volume accuracy before it is compared.
            ForgeTypeId spec = ElementExtensions.GetDocumentUnitTypeId(SpecTypeId.Volume, doc);
            double tolerance = RevitExtensions2.GetAccuracy(SpecTypeId.Volume, doc);
            string unitSymbol = ElementExtensions.GetDisplayLabel(spec, true);

            foreach (var item in hostLevels)
            {
                var originalVolume = originalVolumes[item.ViewId];

                var element = doc.GetElement(item.ViewId);

                var currentVolume = ElementExtensions.GetSolids(element, new Autodesk.Revit.DB.Options(), null).Sum(s => s.Volume);

                double difference = Math.Abs(currentVolume - originalVolume);
                difference = UnitUtils.ConvertFromInternalUnits(difference, spec);
                difference = Cloner.RoundTo(difference, tolerance);
                // The comparison is strict, so a rounded difference exactly equal to the tolerance
                // gives no warning. When it fires, the row becomes a caution and the formatted
                // change is appended to its existing message.
                if (difference > tolerance)
                {
                    item.ViewKind = Facet.Caution;
                    item.ViewNotes += string.Format(StringTable.VolumeChangedFormat(), difference, unitSymbol);
                }
            }
        }

        /// <summary>
        /// Finds an already loaded assembly whose name is built from the plugin base name and the
        /// running Revit major version. It then looks up a type by its simple name, constructs it
        /// with the row set as the only argument, and shows it as a MainViewModel in a dialog.
        /// </summary>
        public static void LaunchPlugin(this string typeName, IRowSet rows)
        {
            string baseName = StringTable.PluginAssemblyName();
            string assemblyName = string.Format(StringTable.PluginAssemblyFormat(), baseName, RibbonHelpers.GetRevitMajorVersion(RevitApplication.Current.ControlledApplication));
            Assembly assembly = Cloner.GetLoadedAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
            MainViewModel viewModel = Activator.CreateInstance(type, new object[] { rows }) as MainViewModel;
            RevitUiExtensions.ShowDialogWindow(StringTable.PluginViewAssembly(), StringTable.PluginViewType(), new object[] { viewModel });
        }

        [NameAttribute("Space Placement")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool")]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan, Layer.Section, Layer.ThreeD })]
        [LabelAttribute("Space Placement", "")]
        [LabelAttribute2("SpacePlacement_Settings.png")]
        [MarkerAttribute]
        public static void PlaceSpaces(Document doc)
        {
            // Opens the space placement dialog, passing the document and the resolved view style
            // as constructor arguments.
            RevitUiExtensions.ShowDialogWindow(StringTable.PluginAssemblyName(), StringTable.SpacePlacementViewType(), new object[] { doc, DocumentHelpers.ResolveViewStyle() });
        }

        [NameAttribute("Space Placement")]
        [HelpUrlAttribute("SpacePlacementToolTip1.png")]
        [MarkerAttribute]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan, Layer.Section, Layer.ThreeD })]
        [LabelAttribute("Space Placement", "")]
        [LabelAttribute2("SpacePlacement_CheckAll.png")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool")]
        public static void CheckAllSpaces(Document doc, List<RevitLinkInstance> rooms)
        {
            // Delegates to the overload that takes the spaces before the links, passing null for
            // the spaces.
            CheckSelectedSpaces(doc, (List<Space>)null, rooms);
        }

        [MarkerAttribute]
        [LabelAttribute("Space Placement", "")]
        [HelpUrlAttribute("SpacePlacementToolTip1.png")]
        [ElementGroupAttribute("spaces", new BuiltInCategory[] { BuiltInCategory.OST_MEPSpaces })]
        [NameAttribute("Space Placement")]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan, Layer.Section, Layer.ThreeD })]
        [LabelAttribute2("SpacePlacement_CheckSelected.png")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#space-placement-tool")]
        public static void CheckSelectedSpaces(Document doc, List<RevitLinkInstance> rooms, List<Space> spaces)
        {
            // An empty selection only logs a warning. Otherwise the call is forwarded to the
            // overload that takes spaces first.
            if (spaces.Count == 0)
            {
                Logger.Warn(StringTable.NoSpacesSelected());
                return;
            }

            CheckSelectedSpaces(doc, spaces, rooms);
        }
    }
}
