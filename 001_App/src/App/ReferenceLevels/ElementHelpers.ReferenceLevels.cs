/*
 * Compares each mechanical space's stored reference heights with heights measured by casting a ray
 * straight up through linked floors, ceilings and roofs, and writes Revit elevations relative to a
 * level into element parameters. For the comparison, the ray's hits are reduced to the nearest
 * floor or roof and the ceilings below it. Those hits become a Dimensions set, which is compared
 * field by field with one read from the space's parameters. The comparison adds ParameterEntry
 * rows to the RoomRecord, and SetComparisonStatus then reads those rows to choose a colour status.
 * The public SetElevationFromLevel path stands apart: it measures each element's location height
 * above a level and stores it as a number or as formatted text.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Annotations5;
using App.Contracts3;
using App.Options;
using Catalog;
using Diagnostics;
using ElementSchema;
using Model.Options;
using Models3;
using Resources;
using RevitExtensions;
using RoomExport;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        /// <summary>
        /// Builds an intersector that only reports floors, ceilings and roofs, including those
        /// inside Revit links, as seen from the given 3D view; FindReferenceCandidates relies on
        /// link hits because it resolves every kept hit through a link document.
        /// </summary>
        private static ReferenceIntersector CreateFloorCeilingIntersector(this View3D view)
        {
            List<ElementFilter> filters = new List<ElementFilter>();
            filters.Add(new ElementClassFilter(typeof(Floor)));
            filters.Add(new ElementClassFilter(typeof(Ceiling)));
            filters.Add(new ElementClassFilter(typeof(RoofBase)));

            LogicalOrFilter filter = new LogicalOrFilter(filters);
            ReferenceIntersector referenceIntersector = new ReferenceIntersector(filter, FindReferenceTarget.Element, view);
            referenceIntersector.FindReferencesInRevitLinks = true;

            return referenceIntersector;
        }
        /// <summary>
        /// Runs one record's comparison. The comparison must come before SetComparisonStatus,
        /// because the status is derived partly from the Suffix values of the entries it adds to
        /// record.Parameters.
        /// </summary>
        private static void UpdateReferenceLevels(this RoomRecord record, ViewStyle viewStyle, List<RevitLinkInstance> links, ReferenceIntersector f)
        {
            var spaceAttributes = ReadSpaceParameters(record.MechanicalSpace, viewStyle);
            var spaceIntersectionAttributes = BuildReferenceMeasurements(record, f, links);

            record.WriteParameterComparison(spaceAttributes, spaceIntersectionAttributes, viewStyle);
            record.SetComparisonStatus(spaceAttributes, spaceIntersectionAttributes);
        }
        /// <summary>
        /// Returns the distinct ceilings hit below the nearest floor or roof, sorted by distance,
        /// together with that nearest floor or roof hit, which is null if there was none.
        /// </summary>
        private static PairHolder<List<ElementDistance>, ElementDistance> FindReferenceCandidates(RoomRecord r, ReferenceIntersector f, List<RevitLinkInstance> links)
        {
            List<ElementDistance> horizontalIntersects = new List<ElementDistance>();
            List<ElementDistance> ceilingIntersects = new List<ElementDistance>();
            // Maps each link instance id to its linked document, so that hits whose ElementId is
            // not one of the given links are ignored; ToDictionary throws if the list holds the
            // same instance twice.
            Dictionary<ElementId, Document> intersectHost = links.ToDictionary(i => i.Id, i => i.GetLinkDocument());
            XYZ sourcePoint;
            double levelElevation = 0.0;
            // Green records start from their stored origin. Other records start from the space's
            // location point, placed at level elevation plus base offset plus 1.0 in internal
            // units.
            if (r.AreaMode == Palette.Green)
            {
                sourcePoint = r.Origin;
            }
            else
            {
                Space s = r.MechanicalSpace;
                XYZ pt = (s.Location as LocationPoint).Point;
                levelElevation = s.Level.ProjectElevation + s.BaseOffset + 1.0;
                sourcePoint = new XYZ(pt.X, pt.Y, levelElevation);
            }

            // The ray points up along +Z, so only elements above the start point can be found.
            IList<ReferenceWithContext> references = f.Find(sourcePoint, XYZ.BasisZ);
            // IMPORTANT: the returned ReferenceWithContexts - is NOT sorted by proximity!
            foreach (var reference in references)
            {
                Reference reference1 = reference.GetReference();
                if (intersectHost.TryGetValue(reference1.ElementId, out Document revitDoc))
                {
                    Element element = revitDoc.GetElement(reference1.LinkedElementId);
                    // The added 1.0 undoes the 1.0 foot lift of the start point, so distances are
                    // measured from the space's base; a Green record's origin is a room sample
                    // point, which carries the same lift.
                    ElementDistance property = new ElementDistance() { Element = element, Distance = reference.Proximity + 1.0 };
                    // Ceilings are told apart by comparing the category's integer id with
                    // OST_Ceilings; every other hit, such as a floor or roof, goes into the
                    // horizontal list.
                    if (ElementExtensions.GetIntegerId(element.Category.Id) == (long)BuiltInCategory.OST_Ceilings)
                        ceilingIntersects.Add(property);
                    else
                        horizontalIntersects.Add(property);
                }
            }
            // One element can be hit several times, for example on its bottom and top faces, so
            // hits are grouped per element and the farthest hit of each is kept. Example: floor A
            // hit at 3.0 and 3.2 and roof B hit at 5.0 give A=3.2 and B=5.0, and the minimum
            // positive distance is 3.2.
            List<List<ElementDistance>> roomIntersecitons = horizontalIntersects.GroupBy(d => d.Element.Id).Select(i => i.ToList()).ToList();
            List<ElementDistance> intersectProperty = roomIntersecitons.Select(i => i.OrderByDescending(d => d.Distance).First()).ToList();
            var minValue = intersectProperty.Where(d => d.Distance > 0).OrderBy(d => d.Distance).FirstOrDefault();

            // Ceilings farther away than the nearest floor or roof belong above it and are
            // dropped; with no floor or roof hit, all ceilings are kept.
            if (minValue != null)
                ceilingIntersects = ceilingIntersects.Where(d => d.Distance <= minValue.Distance).ToList();
            // The nearest hit per ceiling is kept, in distance order, so the first entry is the
            // lowest ceiling.
            ceilingIntersects = ceilingIntersects.OrderBy(d => d.Distance).GroupBy(d => d.Element.Id).Select(g => g.First()).ToList();
            return new PairHolder<List<ElementDistance>, ElementDistance>() { First = ceilingIntersects, Second = minValue };
        }
        /// <summary>
        /// Creates an isometric view whose phase is phaseId and which hides temporary and
        /// demolished elements, so the intersector only sees new and existing geometry. Creating
        /// elements needs a transaction that is already open. The method returns null when either
        /// phase parameter is read-only.
        /// </summary>
        private static View3D CreateReferenceView(this Document doc, ElementId phaseId)
        {
            View3D view = null;
            ElementId viewFamilyTypeId = DocumentHelpers.FindViewFamilyTypeId(doc);
            view = View3D.CreateIsometric(doc, viewFamilyTypeId);

            Parameter phaseParameter = view.get_Parameter(BuiltInParameter.VIEW_PHASE);
            if (phaseParameter.IsReadOnly)
            {
                Logger.AddRecord(StringTable.ViewPhaseReadOnlyMessage());
                return null;
            }

            Parameter phaseFilterParameter = view.get_Parameter(BuiltInParameter.VIEW_PHASE_FILTER);
            if (phaseFilterParameter.IsReadOnly)
            {
                Logger.AddRecord(StringTable.PhaseFilterReadOnlyMessage());
                return null;
            }

            phaseParameter.Set(phaseId);

            // The filter is named from the current tick count so that repeated runs produce
            // different names.
            PhaseFilter phaseFilter = PhaseFilter.Create(doc, DateTime.Now.Ticks.ToString());
            phaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.New, PhaseStatusPresentation.ShowByCategory);
            phaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.Existing, PhaseStatusPresentation.ShowByCategory);
            phaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.Temporary, PhaseStatusPresentation.DontShow);
            phaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.Demolished, PhaseStatusPresentation.DontShow);

            phaseFilterParameter.Set(phaseFilter.Id);

            return view;
        }
        /// <summary>
        /// Removes the phase filter assigned to the view and then the view, inside a transaction
        /// this method starts itself, so it must be called while no other transaction is open on
        /// the document.
        /// </summary>
        private static void DeleteReferenceView(this View3D view)
        {
            Document doc = view.Document;
            ElementId phaseFilterId = view.get_Parameter(BuiltInParameter.VIEW_PHASE_FILTER).AsElementId();

            using (Transaction transaction = new Transaction(doc, StringTable.DeleteReferenceViewTransactionName()))
            {
                transaction.Start();
                doc.Delete(phaseFilterId);
                doc.Delete(view.Id);
                transaction.Commit();
            }
        }
        /// <summary>
        /// Reads the space's own values for every Right-mode rule, looking each one up by the
        /// rule's secondary name and filing it by its normalised primary name. Returns null for a
        /// null space, and returns null when the hash is unchanged after the loop, which is taken
        /// to mean nothing was read.
        /// </summary>
        private static Dimensions ReadSpaceParameters(Space space, ViewStyle viewStyle)
        {
            if (space == null)
                return null;

            Dimensions dimensions = new Dimensions();
            int initialHash = dimensions.GetHashCode();

            foreach (SegmentRule rule in viewStyle.Rules)
            {
                if (rule.Mode != Alignment.Right)
                    continue;

                Parameter parameter = space.LookupParameter(rule.SecondaryTarget.DbName);
                if (parameter == null)
                    continue;

                // Rank is read as an integer whatever the storage type. Scale, Offset and Weight
                // are only taken from parameters stored as doubles. Keys matching none of these
                // are ignored.
                string key = rule.PrimaryTarget.DbName.Replace(StringTable.Text001(), StringTable.Text010());
                if (key == StringTable.RankKey())
                {
                    dimensions.Rank = parameter.AsInteger();
                }
                else if (parameter.StorageType == StorageType.Double)
                {
                    double value = ElementConverters.ConvertToInternal(parameter.AsDouble(), SpecTypeId.Length);
                    if (key == StringTable.ScaleKey())
                        dimensions.Scale = value;
                    else if (key == StringTable.OffsetKey())
                        dimensions.Offset = value;
                    else if (key == StringTable.WeightKey())
                        dimensions.Weight = value;
                }
            }

            if (dimensions.GetHashCode() == initialHash)
                return null;

            return dimensions;
        }
        /// <summary>
        /// Derives measured values from the ray hits. Rank is the number of distinct ceilings,
        /// Scale is the distance to the nearest floor or roof, Offset is the distance to the lowest
        /// ceiling, and Weight is the gap between them less the ceiling thickness. Example: Scale
        /// 3.0, Offset 2.7 and thickness 0.05 give Weight 0.25.
        /// </summary>
        private static Dimensions BuildReferenceMeasurements(RoomRecord r, ReferenceIntersector f, List<RevitLinkInstance> links)
        {
            var result = FindReferenceCandidates(r, f, links);

            ElementDistance firstCeiling = result.First.FirstOrDefault();
            ElementDistance closestProperty = result.Second;

            Dimensions dimensionAttributes = new Dimensions()
            {
                Rank = result.First.Count
            };

            if (closestProperty != null)
            {
                dimensionAttributes.Scale = ElementConverters.ConvertToInternal(closestProperty.Distance, SpecTypeId.Length);
            }

            if (firstCeiling != null)
            {
                Ceiling ceiling = firstCeiling.Element as Ceiling;
                CeilingType type = ceiling.Document.GetElement(ceiling.GetTypeId()) as CeilingType;
                // Without a ceiling type, the method logs the problem and returns early, so Offset
                // and Weight keep their defaults while Rank and Scale are already set.
                if (type == null)
                {
                    Logger.AddRecord(string.Format(StringTable.InvalidCeilingTypeMessage(), ceiling.Id, firstCeiling.Element.Document.Title));
                    return dimensionAttributes;
                }

                double ceilingThickness = 0.0;
                // A missing thickness parameter leaves the thickness at 0, so Weight becomes the
                // plain Scale minus Offset gap.
                Parameter thicknessParameter = type.get_Parameter(BuiltInParameter.CEILING_THICKNESS);
                if (thicknessParameter != null)
                    ceilingThickness = ElementConverters.ConvertToInternal(thicknessParameter.AsDouble(), SpecTypeId.Length);
                dimensionAttributes.Offset = ElementConverters.ConvertToInternal(firstCeiling.Distance, SpecTypeId.Length);

                // Weight is only computed when a floor or roof was hit; otherwise Scale stays 0
                // and Weight keeps its default.
                if (dimensionAttributes.Scale != 0)
                    dimensionAttributes.Weight = Math.Abs(dimensionAttributes.Scale - dimensionAttributes.Offset - ceilingThickness);
            }

            return dimensionAttributes;
        }
        /// <summary>
        /// Adds one ParameterEntry per Dimensions property that has a matching Right-mode rule.
        /// Prefix holds the measured text, Unit holds the space's text and Suffix holds their
        /// rounded absolute difference. A rule matches when its lowercased primary name contains
        /// the lowercased property name, and the first such rule wins.
        /// </summary>
        private static void WriteParameterComparison(this RoomRecord record, Dimensions spaceDimensions, Dimensions intersectionDimensions, ViewStyle viewStyle)
        {
            string[] propertyArray = typeof(Dimensions).GetProperties().Select(p => p.Name).ToArray();
            string[] ruleNames = propertyArray.Select(n => n.ToLowerInvariant()).ToArray();

            for (int i = 0; i < propertyArray.Length; i++)
            {
                SegmentRule rule = viewStyle.Rules
                    .Where(g => g.Mode == Alignment.Right)
                    .FirstOrDefault(g => g.PrimaryTarget.DbName.ToLowerInvariant().Contains(ruleNames[i]));
                if (rule == null)
                    continue;

                Parameter boundParameter = null;
                // Green records get no bound parameter. For other records, the entry binds to the
                // first non-ElementId space parameter whose name equals the rule's secondary name.
                if (record.AreaMode != Palette.Green)
                {
                    foreach (Parameter parameter in record.MechanicalSpace.Parameters)
                    {
                        if (parameter.StorageType != StorageType.ElementId && parameter.Definition.Name == rule.SecondaryTarget.DbName)
                        {
                            boundParameter = parameter;
                            break;
                        }
                    }
                }

                PropertyInfo property = typeof(Dimensions).GetProperty(propertyArray[i]);
                // Values pass through ToString and double.Parse, both using the current culture,
                // so the text form must round-trip in that culture.
                string intersectionText = property.GetValue(intersectionDimensions).ToString();
                string differenceText = null;
                string spaceText = null;
                if (spaceDimensions != null)
                    spaceText = property.GetValue(spaceDimensions).ToString();

                if (property.PropertyType == typeof(double))
                {
                    double intersectionValue = double.Parse(intersectionText);
                    // A double row is skipped when the space has no values and the measured value
                    // is 0. Non-double properties such as Rank keep their raw text and never get a
                    // difference.
                    if (spaceText == null && intersectionValue == 0)
                        continue;

                    // With no space values, spaceValue stays 0 and is still treated as present, so
                    // the difference equals the converted measured value. A value of -1 marks a
                    // missing value, which is neither converted nor compared.
                    double spaceValue = 0;
                    if (spaceText != null)
                        spaceValue = double.Parse(spaceText);

                    bool hasIntersectionValue = intersectionValue != -1;
                    bool hasSpaceValue = spaceValue != -1;

                    if (hasIntersectionValue)
                    {
                        intersectionValue = UnitUtils.Convert(intersectionValue, UnitTypeId.Meters, CallSiteContext);
                        intersectionText = Math.Round(intersectionValue, 3).ToString();
                    }

                    if (hasSpaceValue)
                    {
                        spaceValue = UnitUtils.Convert(spaceValue, UnitTypeId.Meters, CallSiteContext);
                        spaceText = Math.Round(spaceValue, 3).ToString();
                    }

                    if (hasSpaceValue && hasIntersectionValue)
                    {
                        if (spaceValue == -1)
                            spaceValue = 0;
                        // Example: measured 2.7504 and stored 2.75 after conversion give a
                        // difference of 0.0004, which rounds to "0" at three places; "0" does not
                        // count as a mismatch in SetComparisonStatus.
                        differenceText = Math.Round(Math.Abs(intersectionValue - spaceValue), 3).ToString();
                    }
                }

                ParameterEntry entry = new ParameterEntry()
                {
                    Prefix = intersectionText,
                    Unit = spaceText,
                    ElementRef = record.MechanicalSpace?.Id,
                    BoundParameter = boundParameter,
                    Suffix = differenceText,
                    Kind = Alignment.Right,
                    IsVisible = rule.IsHidden,
                    Label = rule.SecondaryTarget.DbName
                };
                record.Parameters.Add(entry);
            }
        }
        /// <summary>
        /// Chooses the record's status from whether each side found any ceilings (Rank &gt; 0).
        /// Space-only gives Magenta, measured-only gives Green, neither gives Brown. When both
        /// found ceilings, the result is Blue if any entry's difference text is not "0", and Red
        /// otherwise.
        /// </summary>
        private static void SetComparisonStatus(this RoomRecord r, Dimensions spaceAttributes, Dimensions spaceIntersectionAttributes)
        {
            bool elementResult = spaceIntersectionAttributes != null && spaceIntersectionAttributes.Rank > 0;
            bool spaceResult = spaceAttributes != null && spaceAttributes.Rank > 0;

            Palette status = Palette.Gray;

            if (spaceResult && !elementResult)
                status = Palette.Magenta;
            else if (!spaceResult && elementResult)
                status = Palette.Green;
            else if (!spaceResult && !elementResult)
                status = Palette.Brown;
            else if (r.Parameters.Any(p => p.Suffix != null && p.Suffix != "0"))
                status = Palette.Blue;
            else
                status = Palette.Red;

            r.UsageMode = status;
        }
        /// <summary>
        /// Writes each element's height above the given level into the parameter named parToRead
        /// and returns one report per element, in input order. A null level is logged and yields
        /// null instead of a group. Setting parameters needs a transaction that the caller has
        /// already opened.
        /// </summary>
        [GroupAttribute("https://intranet.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
        [LabelAttribute("Reference Level", "")]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan, Layer.ThreeD, Layer.Section })]
        [LabelAttribute2("ElevationFromLevelByElement.png")]
        public static EntryGroup<ViewReference> SetElevationFromLevel(
            this IList<Element> elements, Level level, string parToRead, bool includeSlopedRefHost = true)
        {
            if (level == null)
            {
                Logger.AddRecord(StringTable.MissingLevelMessage());
                return null;
            }

            List<ViewReference> doneElems = new List<ViewReference>();

            foreach (Element elem in elements)
            {
                doneElems.Add(elem.SetElementElevationFromLevel(level, parToRead, includeSlopedRefHost));
            }

            return new EntryGroup<ViewReference>() { Prefix = StringTable.ReferenceLevelResultPrefix(), Entries = doneElems };
         }
        /// <summary>
        /// Checks, in order, that the parameter exists, that it stores a double or a string, that
        /// the element is not view-specific, that its category is supported, and that it is not a
        /// skipped sloped curve. The first check that fails sets the note and returns with nothing
        /// written.
        /// </summary>
        private static ViewReference SetElementElevationFromLevel(
            this Element r, Level l, string parToRead, bool includeSlopedRefHost = true)
        {
            // Display units come from the level's document, not the element's.
            Document doc = l.Document;
            ViewReference elemReport = new ViewReference() { ViewId = r.Id, ViewPath = r.Name, ViewNotes = StringTable.Text010() };
            Parameter parameter = r.LookupParameter(parToRead);

            if (parameter == null)
            {
                elemReport.ViewNotes = StringTable.MissingParameterPrefix() + parToRead + StringTable.MissingParameterSuffix();

                return elemReport;
            }

            if (parameter.StorageType != StorageType.Double && parameter.StorageType != StorageType.String)
            {
                elemReport.ViewNotes = StringTable.ParameterMessagePrefix() + parToRead + StringTable.WrongStorageTypeSuffix();

                return elemReport;
            }

            if (r.ViewSpecific)
            {
                elemReport.ViewNotes = StringTable.ViewSpecificElementMessage();

                return elemReport;
            }    

            if (!DocumentHelpers.HasSupportedCategory(r))
            {
                elemReport.ViewNotes = StringTable.UnsupportedCategoryMessage();

                return elemReport;
            }

            LocationCurve locCurve = r.Location as LocationCurve;

            bool sloped = false;

            const double internalConversionTolerance = 3.2808398950131235E-06;

            if (locCurve != null)
            {
                double zStart = locCurve.Curve.GetEndPoint(0).Z;
                double zEnd = locCurve.Curve.GetEndPoint(1).Z;

                // A curve counts as sloped when its end heights differ by more than the tolerance.
                // When includeSlopedRefHost is true, sloped elements are reported and left
                // unchanged; when false, they are written and the note records the slope.
                if (Math.Abs(zStart - zEnd) > internalConversionTolerance)
                {
                    sloped = true;
                }

                if (sloped && includeSlopedRefHost)
                {
                    elemReport.ViewNotes = StringTable.SlopedElementMessage();

                    return elemReport;
                }
            }

            double hostToRef = r.GetElevationAboveLevel(l);

            if (!double.IsNaN(hostToRef))
            {
                if (parameter.StorageType == StorageType.Double)
                {
                    // Double parameters receive the raw internal-unit value with no conversion.
                    if (parameter.Set(hostToRef))
                    {
                        elemReport.ViewNotes = StringTable.ParameterMessagePrefix() + parToRead + StringTable.ValueWrittenSuffix();
                    }
                    else
                    {
                        elemReport.ViewNotes = StringTable.ParameterMessagePrefix() + parToRead + StringTable.ValueNotWrittenSuffix();
                    }
                }
                else if (parameter.StorageType == StorageType.String)
                {
                    FormatOptions formatOptions = doc.GetUnits().GetFormatOptions(SpecTypeId.Length);
                    ForgeTypeId units = formatOptions.GetUnitTypeId();

                    // The number of decimals comes from the text of the document's length
                    // accuracy. When the branch is taken, an accuracy text such as 0.001 (length
                    // 5) gives 5 - 2 = 3 zeros in the format; otherwise the integer format is used
                    // with 0 decimals.
                    string fractionLength = formatOptions.Accuracy.ToString();

                    int decimalNumb = 0;

                    string decimals = StringTable.IntegerNumberFormat();

                    if (fractionLength.Contains(StringTable.Text166()))
                    {
                        decimalNumb = fractionLength.Length - 2;

                        decimals = StringTable.DecimalNumberFormatPrefix() + new string('0', decimalNumb);
                    }

                    // The value is converted to the document's length display unit and rounded
                    // before formatting, so the stored text matches the project's displayed
                    // precision.
                    double hostToRefConvert = UnitUtils.ConvertFromInternalUnits(hostToRef, units);

                    hostToRefConvert = Math.Round(hostToRefConvert, decimalNumb);

                    string outValue = hostToRefConvert.ToString(decimals);

                    if (parameter.Set(outValue))
                    {
                        elemReport.ViewNotes = StringTable.ParameterMessagePrefix() + parToRead + StringTable.ValueWrittenSuffix();
                    }
                    else
                    {
                        elemReport.ViewNotes = StringTable.ParameterMessagePrefix() + parToRead + StringTable.ValueNotWrittenSuffix();
                    }
                }
                
                if (sloped)
                {
                    elemReport.ViewNotes += StringTable.SlopedElementNote();
                }
            }
            else
            {
                // A NaN height means the element has neither a curve nor a point location.
                elemReport.ViewNotes = StringTable.ElevationNotFoundMessage();
            }

            return elemReport;
        }
        /// <summary>
        /// Measures height above the level from a curve's midpoint (normalised parameter 0.5) or
        /// from a location point. Example: a midpoint Z of 12.5 with a level ProjectElevation of
        /// 10.0 gives 2.5. Any other location kind returns NaN.
        /// </summary>
        private static double GetElevationAboveLevel(this Element r, Level l)
        {
            Location location = r.Location;
            LocationCurve loc = location as LocationCurve;
            LocationPoint locPoint = location as LocationPoint;

            double hostToRef = double.NaN;

            if (loc != null)
            {
                double middle = loc.Curve.Evaluate(0.5, true).Z;

                hostToRef = middle - l.ProjectElevation;
            }
            else if (locPoint != null)
            {
                double pointZ = locPoint.Point.Z;

                hostToRef = pointZ - l.ProjectElevation;
            }

            return hostToRef;
        }
    }
}
