/*
 * Extension methods that load or build Revit families and reuse their types, resolve host
 * elements, compare parameter values, split a rule tree by element, and log diagnostics through
 * Logger using text from StringTable. GetOrCreateFamilySymbol is the main path. It reuses a family
 * already loaded under the built name, or loads a template family file from LibraryPath, or builds
 * an extrusion family in a template document, saves it under TempPath, loads it and deletes the
 * file. ApplyFamilyParameters then uses dynamic dispatch to pick the ApplyParameters overload for
 * the family data's runtime type. The static PrefixByType table decides whether a data kind has a
 * template and which name it uses, and BuildFamilyName and LoadTemplateFamily both depend on it.
 * BuildDependencyMap, AddBranch, IsValidTree, RemoveNode and AddOrMerge turn one rule tree into
 * rules keyed by the element id each branch refers to.
 */
using Resources;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Bindings;
using App.Contracts3;
using Configuration;
using Context;
using Core;
using Families;
using Filtering;
using Geometry;
using Geometry.Extensions;
using HostRules;
using Layout;
using Loading;
using Materials;
using Measurement;
using Measurements;
using Models;
using Operators;
using Records2;
using Reports;
using Rules;
using RuleTree;
using Scheduling;
using Specs;
using Support;
using Tagging;
using ValueComparison;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Tolerances;
using xa8e7d3177ba649f6;
using xdd93ef9b37ce4bb4;
using ElementFilterItem = ModelBases.ElementFilterItem;
using ModelBase = ModelBases.ModelBase;
using IBindable = ModelBases.IBindable;
using LoadMode = Model.LoadMode;
using Logger = Diagnostics.Logger;

namespace RevitExtensions
{
    public static partial class FamilyLoaderExtensions
    {
        /// <summary>
        /// Built-in parameter ids that the ApplyParameters overloads and ApplyVisibilityFilter
        /// write through ElementWriter.SetParameter. Each is an integer cast to BuiltInParameter,
        /// and each family kind below writes only the subset it carries.
        /// </summary>
        private const BuiltInParameter FilterModeParameter = (BuiltInParameter)(-1001550);
        private const BuiltInParameter WidthParameter = (BuiltInParameter)(-1005503);
        private const BuiltInParameter HeightParameter = (BuiltInParameter)(-1005502);
        private const BuiltInParameter LengthParameter = (BuiltInParameter)(-1005504);
        private const BuiltInParameter DepthParameter = (BuiltInParameter)(-1005505);
        private const BuiltInParameter OffsetXParameter = (BuiltInParameter)(-1005508);
        private const BuiltInParameter OffsetYParameter = (BuiltInParameter)(-1005509);
        private const BuiltInParameter CountParameter = (BuiltInParameter)(-1005524);
        private const BuiltInParameter ThicknessParameter = (BuiltInParameter)(-1005525);
        private const BuiltInParameter SpacingParameter = (BuiltInParameter)(-1005527);
        private const BuiltInParameter PatternParameter = (BuiltInParameter)(-1005528);
        private const BuiltInParameter ProfileParameter = (BuiltInParameter)(-1005529);
        private const BuiltInParameter StyleParameter = (BuiltInParameter)(-1005530);
        private const BuiltInParameter ColumnsParameter = (BuiltInParameter)(-1005531);
        private const BuiltInParameter RowsParameter = (BuiltInParameter)(-1005532);
        private const BuiltInParameter ColumnSpacingParameter = (BuiltInParameter)(-1005533);
        private const BuiltInParameter RowSpacingParameter = (BuiltInParameter)(-1005534);
        private const BuiltInParameter GlazingParameter = (BuiltInParameter)(-1005536);
        private const BuiltInParameter GapParameter = (BuiltInParameter)(-1005563);
        private const BuiltInParameter SpacingAltParameter = (BuiltInParameter)(-1005565);

        /// <summary>
        /// Only a FamilySymbol has an active state, so any other ElementType is left untouched.
        /// Revit requires a symbol to be active before instances of it are placed or regenerated.
        /// </summary>
        public static void ActivateIfInactive(this ElementType type)
        {
            if (type is FamilySymbol symbol && !symbol.IsActive) symbol.Activate();
        }

        /// <summary>
        /// Fills result with one filter item per usable host, keyed by a segment key or a chain
        /// key. Elements that are not HostObjects are skipped, and so are MEP curves, curtain grid
        /// lines, curtain systems and hosted sweeps. Because result.Add is used, a key already
        /// present in result throws an ArgumentException.
        /// </summary>
        public static void DistributeHostObjects(this Document document, List<ElementId> ids, LoadMode mode, GeometryTolerance tolerance, Dictionary<string, List<ElementFilterItem>> result)
        {
            var hosts = new List<HostObject>();
            foreach (var id in ids)
            {
                var element = document.GetElement(id);
                var host = element as HostObject;
                if (host == null || element is MEPCurve || element is CurtainGridLine || element is CurtainSystemBase || element is HostedSweep) continue;
                var handled = false;
                // In Segments mode a host whose own curve segments come back non-empty gets a
                // SegmentRule immediately. Any other host falls through to the chain pass below.
                if (mode == LoadMode.Segments)
                {
                    var segments = DocumentGeometryExtensions.GetCurveSegments(host, tolerance);
                    if (segments != null && segments.Count != 0)
                    {
                        handled = true;
                        result.Add(DocumentGeometryExtensions.ToSegmentKey(id), new List<ElementFilterItem> { new SegmentRule { Segments = segments } });
                    }
                }
                if (!handled) hosts.Add(host);
            }
            // Chains are computed once over all the remaining hosts together, not per host, so
            // each host's entry comes from a shared computation. Each host's chains are then read
            // back by its id.
            var chains = DocumentGeometryExtensions.GetCurveChains(hosts, mode, tolerance);
            foreach (var host in hosts)
            {
                result.Add(DocumentGeometryExtensions.ToChainKey(host.Id), new List<ElementFilterItem> { new ChainRule { Chains = chains[host.Id] } });
            }
        }

        /// <summary>
        /// Warns once, listing every family name the requirements ask for that no loaded Family
        /// matches. A null type or a null document is logged as an error and ends the method. No
        /// requirements, or an empty requirement list, produces no message.
        /// </summary>
        public static void ReportMissingFamilies(this Type type, Document document, FamilyRequirements requirements)
        {
            if (type == null)
            {
                Logger.Error(StringTable.NoTypeText());
                return;
            }
            if (document == null)
            {
                Logger.Error(StringTable.NoDocumentText());
                return;
            }
            var required = requirements != null ? ElementIdCodec.GetRequiredFamilyNames(requirements, type) : null;
            if (required == null || required.Count == 0) return;
            // Names are compared with List.Contains, so the match is exact and case-sensitive.
            var loaded = new FilteredElementCollector(document).OfClass(typeof(Family)).Select(family => family.Name).ToList();
            var missing = new List<string>();
            foreach (var name in required)
            {
                if (!loaded.Contains(name)) missing.Add(name);
            }
            if (missing.Count == 0) return;
            string message = StringTable.MissingFamiliesPrefix() + string.Join(StringTable.TextEntry236(), missing) + StringTable.TextEntry164();
            Logger.Warning(message);
        }

        /// <summary>
        /// Returns true or false when the comparison can be decided, and null when it cannot, for
        /// example an ordering operator applied to an element id. Each branch handles one kind of
        /// value, and the generic comparer handles all remaining values.
        /// </summary>
        public static bool? MatchesValue(this Parameter parameter, object value, ComparisonOperator comparison, object option)
        {
            // A missing parameter counts as a null value, and only Equal and NotEqual are
            // answered. For example, Equal with a null value gives true, NotEqual with a non-null
            // value gives true, and any other operator gives null.
            if (parameter == null)
            {
                if (comparison == ComparisonOperator.Equal)
                    return value == null;
                else if (comparison == ComparisonOperator.NotEqual)
                    return value != null;
                return null;
            }
            // For an id-valued parameter compared against text, the parameter's display string is
            // compared instead of the raw id. When that display string is null, a StringTable text
            // stands in for it.
            if (value is string text && parameter.StorageType == StorageType.ElementId)
            {
                return ValueComparer.Matches(parameter.AsValueString() ?? StringTable.TextEntry10(), text, comparison, option);
            }
            else if (value is ElementId id)
            {
                if (!OperatorSupport.IsEqualityOperator(comparison))
                    return null;
                // The result is equal XOR negate. With NotEqual and matching ids this is true !=
                // true, which is false. With Equal and different ids it is false != false, which
                // is also false.
                var negate = comparison == ComparisonOperator.NotEqual;
                // If AsElementId yields null, the nullable comparison is false, so only Equal can
                // fail and only NotEqual can succeed.
                var equal = id.IntegerValue == parameter.AsElementId()?.IntegerValue;
                return equal != negate;
            }
            else if (value is Element element)
            {
                if (!OperatorSupport.IsEqualityOperator(comparison))
                    return null;
                var negate = comparison == ComparisonOperator.NotEqual;
                // The owning document's path must also match, so an element with the same integer
                // id in another document, such as a linked file, is not treated as equal.
                var equal = element.Id.IntegerValue == parameter.AsElementId()?.IntegerValue &&
                    element.Document.PathName == parameter.Element?.Document.PathName;
                return equal != negate;
            }
            else
                return ValueComparer.MatchesValue(DocumentGeometryExtensions.GetValue(parameter), value, comparison, option);
        }

        /// <summary>
        /// Logs a fixed error text, and appends the item's runtime type and identifier only when an
        /// item is given.
        /// </summary>
        internal static void ReportBaseFailure(this ElementFilterItem item)
        {
            var message = string.Format(StringTable.BaseFailureText());
            if (item != null)
                message += string.Format(StringTable.BaseFailureDetailFormat(), item.GetType(), item.Identifier);
            Logger.Error(message);
        }

        /// <summary>
        /// Logs an error naming the item's actual type, the expected type and the item identifier.
        /// Neither argument may be null.
        /// </summary>
        internal static void ReportTypeMismatch(this ElementFilterItem item, Type expected)
        {
            Logger.Error(string.Format(StringTable.TypeMismatchFormat(), item.GetType().Name, expected.Name, item.Identifier));
        }

        /// <summary>
        /// Logs an error giving the element's runtime type name and its integer id.
        /// </summary>
        internal static void ReportElementType(this Element element)
        {
            Logger.Error(string.Format(StringTable.ElementTypeFormat(), element.GetType().Name, element.Id.IntegerValue));
        }

        /// <summary>
        /// Logs an error that pairs the item identifier with the integer id of the given element
        /// type.
        /// </summary>
        internal static void ReportTypeIdMismatch(this ElementFilterItem item, ElementType type)
        {
            Logger.Error(string.Format(StringTable.TypeIdMismatchFormat(), item.Identifier, type.Id.IntegerValue));
        }

        /// <summary>
        /// The three placement reports log the family placement type of the symbol's family
        /// together with the symbol id, each with its own format text.
        /// </summary>
        internal static void ReportPlacementType(this FamilySymbol symbol)
        {
            Logger.Error(string.Format(StringTable.PlacementTypeFormat(), symbol.Family.FamilyPlacementType, symbol.Id.IntegerValue));
        }

        internal static void ReportPlacementTypeAlt(this FamilySymbol symbol)
        {
            Logger.Error(string.Format(StringTable.PlacementTypeAltFormat(), symbol.Family.FamilyPlacementType, symbol.Id.IntegerValue));
        }

        internal static void ReportPlacementTypeOther(this FamilySymbol symbol)
        {
            Logger.Error(string.Format(StringTable.PlacementTypeOtherFormat(), symbol.Family.FamilyPlacementType, symbol.Id.IntegerValue));
        }

        /// <summary>
        /// Logs an error naming the content model by its display name.
        /// </summary>
        internal static void ReportLookupName(this ContentModel model)
        {
            Logger.Error(string.Format(StringTable.LookupNameFormat(), model.DisplayName));
        }

        /// <summary>
        /// Logs an error that carries only the symbol's integer id.
        /// </summary>
        internal static void ReportSymbolId(this FamilySymbol symbol)
        {
            Logger.Error(string.Format(StringTable.SymbolIdFormat(), symbol.Id.IntegerValue));
        }

        /// <summary>
        /// A null item is logged and gives null. Otherwise the item is cast to dynamic, so the
        /// FindHostElement overload that best matches its runtime type is chosen at run time rather
        /// than compile time.
        /// </summary>
        public static Element FindElementForReference(this ElementFilterItem item, Document document, GeometryTolerance tolerance = null)
        {
            if (item == null)
            {
                Logger.Error(StringTable.NoReferenceText());
                return null;
            }
            return FindHostElement((dynamic)item, document, tolerance);
        }

        /// <summary>
        /// Restricts the point search to floors, walls and roofs.
        /// </summary>
        public static Element FindHostElement(this MeasurementRecord record, Document document, GeometryTolerance tolerance = null)
        {
            var categories = new[] { BuiltInCategory.OST_Floors, BuiltInCategory.OST_Walls, BuiltInCategory.OST_Roofs };
            return FindHostElementInCategories(record, document, categories, tolerance);
        }

        /// <summary>
        /// Locates the element of one of the given categories at the item's caption position. When
        /// a related Tag names a link, the search runs in that linked document instead of the given
        /// one. A null item, a null document, a missing caption point or an unknown link each log
        /// an error and return null.
        /// </summary>
        public static Element FindHostElementInCategories(this IBindable item, Document document, IEnumerable<BuiltInCategory> categories, GeometryTolerance tolerance = null)
        {
            if (item == null)
            {
                Logger.Error(StringTable.NoReferenceText());
                return null;
            }
            if (document == null)
            {
                Logger.Error(StringTable.NoDocumentForLookupText());
                return null;
            }
            // Replaces a null tolerance with the context default, so the later geometry search
            // always has one.
            tolerance = ContextDefaults.OrDefault(tolerance);
            var caption = LayoutHelper.GetCaption(item);
            var point = caption == null ? null : ElementCreationExtensions.ToXyz(caption);
            if (point == null)
            {
                Logger.Error(StringTable.NoPositionText());
                return null;
            }
            var target = document;
            // Only an ElementFilterItem can carry a related Tag, and that tag's text names the
            // link instance to search. A blank or whitespace text keeps the search in the host
            // document.
            var linkName = item is ElementFilterItem filterItem ? Relations.FindRelated<Tag>(filterItem, null)?.Text : null;
            if (!string.IsNullOrWhiteSpace(linkName))
            {
                var link = DocumentGeometryExtensions.FindLinkInstance(target, linkName);
                target = link?.Document;
                if (target == null)
                {
                    Logger.Error(StringTable.LinkNotFoundText());
                    return null;
                }
                // The link's total transform maps link coordinates into host coordinates. Its
                // inverse therefore moves the caption point into the linked document's own
                // coordinates before the search.
                point = link.GetTotalTransform().Inverse.OfPoint(point);
            }
            return DocumentGeometryExtensions.FindElementAtPoint(point, target, categories, tolerance);
        }

        private static Element FindHostElement(this ElementFilterItem item, Document document, GeometryTolerance tolerance = null)
        {
            return null;
        }

        /// <summary>
        /// Returns a family symbol for the spec, reusing a loaded family when one matches the built
        /// name and creating one otherwise. The data must be a MaterialReference with family data,
        /// and the built name must not be blank. Duplicating, renaming and setting parameters
        /// change the document, so Revit requires the caller to have a transaction open.
        /// </summary>
        public static FamilySymbol GetOrCreateFamilySymbol(this FamilyElementSpec spec, Document document, GeometryTolerance tolerance = null)
        {
            var source = spec?.Source as MaterialReference;
            if (source?.Family == null)
            {
                Logger.Error(string.Format(StringTable.MissingFamilyDataFormat(), spec.Identifier));
                return null;
            }
            var familyName = BuildFamilyName(spec);
            if (string.IsNullOrWhiteSpace(familyName))
            {
                Logger.Error(string.Format(StringTable.MissingFamilyNameFormat(), source.DisplayName));
                return null;
            }
            tolerance = ContextDefaults.OrDefault(tolerance);
            // Families are matched on exact name equality with the result of BuildFamilyName.
            var family = new FilteredElementCollector(document).OfClass(typeof(Family)).FirstOrDefault(element => element.Name == familyName) as Family;
            if (family != null)
            {
                var symbols = family.GetFamilySymbolIds().Select(id => document.GetElement(id) as FamilySymbol).Where(symbol => symbol != null).ToList();
                // The wanted type name is the source's name. If no symbol has it, the family's
                // first symbol is duplicated under that name and receives the data's parameters. A
                // family with no symbols yields null.
                var existing = symbols.FirstOrDefault(symbol => symbol?.Name == spec.Source.Name);
                if (existing == null && symbols.Count != 0)
                {
                    existing = symbols[0].Duplicate(spec.Source.Name) as FamilySymbol;
                    ApplyFamilyParameters(source.Family, existing, tolerance);
                }
                return existing;
            }
            var isInstance = spec is InstanceSpec;
            var created = false;
            // A template family is tried first. LoadTemplateFamily returns null when the data kind
            // has no entry in PrefixByType or when loading produced no family, and the code then
            // falls back to building an extrusion from the outline.
            family = LoadTemplateFamily(document, source.Family, isInstance);
            if (family != null)
                family.Name = familyName;
            else
            {
                family = CreateExtrusionFamily(document, source, isInstance, tolerance);
                if (family == null) return null;
                family.Name = familyName;
                // The extrusion path is where FreeformFamily data belongs. Any other data kind
                // that reaches it is reported with its type name, because its template could not
                // be used.
                if (!(source.Family is FreeformFamily)) Logger.Warning(StringTable.UnknownTemplatePrefix() + source.Family.GetType().Name + StringTable.UnknownTemplateSuffix());
                created = true;
            }
            // The filter mode parameter is set for every newly loaded or built family, but not on
            // the reuse path above.
            ApplyVisibilityFilter(family, source.Leg);
            var newSymbol = document.GetElement(family.GetFamilySymbolIds().FirstOrDefault()) as FamilySymbol;
            if (newSymbol == null)
            {
                Logger.Warning(string.Format(StringTable.NoSymbolFormat(), spec.Identifier));
                return null;
            }
            // The new symbol is activated and renamed to the source name. Parameters are applied
            // only when the family came from a template, because an extrusion already takes its
            // geometry from the outline.
            newSymbol.Activate();
            newSymbol.Name = spec.Source.Name;
            if (!created) ApplyFamilyParameters(source.Family, newSymbol, tolerance);
            return newSymbol;
        }

        /// <summary>
        /// Builds the template file path from LibraryPath, a separator text, the template name and
        /// the family file extension. The loaded family comes back through the out argument, and
        /// the boolean result of LoadFamily is not used.
        /// </summary>
        private static Family LoadTemplateFamily(this Document document, FamilyData data, bool isInstance)
        {
            var templateName = GetTemplateName(data, isInstance);
            if (string.IsNullOrWhiteSpace(templateName))
                return null;
            document.LoadFamily(LibraryPath + StringTable.TextEntry6() + templateName + StringTable.FamilyFileExtension(), out var family);
            return family;
        }

        /// <summary>
        /// Builds a family by extruding the data's outline inside a template document, then saves,
        /// loads and deletes it. The outline must be non-empty, every segment must be at least
        /// 0.001 long, and every chain joined from the segments must be closed. The tolerance must
        /// be non-null, and GetOrCreateFamilySymbol passes its defaulted value.
        /// </summary>
        private static Family CreateExtrusionFamily(this Document document, MaterialReference source, bool isInstance, GeometryTolerance tolerance = null)
        {
            var segments = source?.Family?.Outline?.ToList();
            if (segments == null || segments.Count == 0)
            {
                Logger.Error(string.Format(StringTable.NoOutlineFormat(), source.DisplayName));
                return null;
            }
            if (segments.Any(segment => LayoutHelper.GetLength(segment) < 0.001))
            {
                Logger.Error(string.Format(StringTable.ZeroLengthFormat(), source.DisplayName));
                return null;
            }
            // Segments are joined into chains within the tolerance, and a single open chain
            // rejects the whole outline.
            var chains = SolidOps.JoinSegments(segments, tolerance.Tolerance);
            if (chains.Any(chain => !GeometryExtensions.IsClosed(chain, tolerance.Tolerance)))
            {
                Logger.Error(string.Format(StringTable.OpenOutlineFormat(), source.DisplayName));
                return null;
            }
            Family family = null;
            var uiDocument = new Autodesk.Revit.UI.UIDocument(document);
            // Instance and type families use different template files, chosen by the same prefix
            // that GetTemplatePrefix gives the template family names.
            var template = uiDocument.Application.Application.OpenDocumentFile(LibraryPath + StringTable.TextEntry6() + GetTemplatePrefix(isInstance) + StringTable.TemplateFileExtension());
            try
            {
                // The template's first extrusion serves only to supply its sketch plane's frame.
                // It is deleted once the new extrusion exists.
                var placeholder = new FilteredElementCollector(template).OfClass(typeof(Extrusion)).FirstElement() as Extrusion;
                var frame = ElementCreationExtensions.ToFrame(placeholder.Sketch.SketchPlane.GetPlane());
                var transform = TransformOps.GetTransform(new ScheduleItem(), frame);
                // The chains are carried into the placeholder's sketch frame, and each closed
                // chain becomes one loop of the extrusion profile.
                chains = chains.Select(chain => CurveOps.Transform(chain, transform)).ToList();
                var profile = new CurveArrArray();
                foreach (var chain in chains)
                    profile.Append(ElementCreationExtensions.ToCurveArray(chain));
                var viewName = isInstance ? StringTable.InstanceViewName() : StringTable.TypeViewName();
                var view = new FilteredElementCollector(template).OfClass(typeof(View)).FirstOrDefault(element => element.Name == viewName) as View;
                // Returning here still runs the finally block, so the template document is closed
                // without saving.
                if (view == null) return null;
                Reference lowerReference;
                Reference upperReference;
                double depth;
                XYZ direction;
                // Instance families extrude along +Z between two named levels, with depth equal to
                // the difference in their elevations. For example, levels at 0 and 10 give a depth
                // of 10.
                if (isInstance)
                {
                    var lowerLevel = new FilteredElementCollector(template).OfClass(typeof(Level)).FirstOrDefault(element => element.Name == StringTable.LowerLevelName()) as Level;
                    var upperLevel = new FilteredElementCollector(template).OfClass(typeof(Level)).FirstOrDefault(element => element.Name == StringTable.UpperLevelName()) as Level;
                    if (lowerLevel == null || upperLevel == null) return null;
                    lowerReference = lowerLevel.GetPlaneReference();
                    upperReference = upperLevel.GetPlaneReference();
                    depth = upperLevel.ProjectElevation - lowerLevel.ProjectElevation;
                    direction = XYZ.BasisZ;
                }
                else
                {
                    // Type families extrude along -X between two named reference planes. Depth is
                    // the end plane's origin X minus the start plane's origin X, so end at 4 and
                    // start at 1 give 3.
                    var endPlane = new FilteredElementCollector(template).OfClass(typeof(ReferencePlane)).FirstOrDefault(element => element.Name == StringTable.EndPlaneName()) as ReferencePlane;
                    var startPlane = new FilteredElementCollector(template).OfClass(typeof(ReferencePlane)).FirstOrDefault(element => element.Name == StringTable.StartPlaneName()) as ReferencePlane;
                    if (endPlane == null || startPlane == null) return null;
                    upperReference = endPlane.GetReference();
                    lowerReference = startPlane.GetReference();
                    depth = endPlane.GetPlane().Origin.X - startPlane.GetPlane().Origin.X;
                    direction = -XYZ.BasisX;
                }
                using (var transaction = new Transaction(template, StringTable.ExtrusionTransactionName()))
                {
                    transaction.Start();
                    var sketchPlane = SketchPlane.Create(template, lowerReference.ElementId);
                    // The first argument makes the extrusion a solid, and it sits on a sketch
                    // plane built from the lower reference.
                    var extrusion = template.FamilyCreate.NewExtrusion(true, profile, sketchPlane, depth);
                    var options = new Autodesk.Revit.DB.Options();
                    // ComputeReferences is needed so the faces carry references that NewAlignment
                    // can lock.
                    options.ComputeReferences = true;
                    var faces = DocumentGeometryExtensions.GetFaces(extrusion, options, null);
                    // The bottom face is the planar face whose normal points against the extrusion
                    // direction, and the top face is the one whose normal points along it. These
                    // two faces are aligned to the lower and upper references so that the
                    // extrusion follows them.
                    var bottomFace = faces.Where(face => face is PlanarFace).FirstOrDefault(face => ((PlanarFace)face).FaceNormal.IsAlmostEqualTo(-direction));
                    var topFace = faces.Where(face => face is PlanarFace).FirstOrDefault(face => ((PlanarFace)face).FaceNormal.IsAlmostEqualTo(direction));
                    template.FamilyCreate.NewAlignment(view, lowerReference, bottomFace.Reference);
                    template.FamilyCreate.NewAlignment(view, upperReference, topFace.Reference);
                    template.Delete(placeholder.Id);
                    transaction.Commit();
                }
                // The template is saved under the source's file name in TempPath, and the folder
                // is created on demand. A failed save is logged and returns null, and the template
                // is still closed by the finally block.
                var path = TempPath + StringTable.TextEntry6() + source.FileName + StringTable.FamilyFileExtension();
                try
                {
                    if (!Directory.Exists(TempPath)) Directory.CreateDirectory(TempPath);
                    template.SaveAs(path);
                }
                catch (Exception)
                {
                    Logger.Error(StringTable.SaveFailedPrefix() + TempPath + StringTable.SaveFailedSuffix());
                    return null;
                }
                // The saved file is loaded into the target document and then deleted. A failed
                // delete is only logged as information, because the family is already loaded by
                // then.
                document.LoadFamily(path, out family);
                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                    Logger.Info(StringTable.DeleteFailedPrefix() + path + StringTable.DeleteFailedSuffix());
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged with its message, and the method returns whatever
                // family was set before the failure.
                Logger.Error(StringTable.WriteFailedPrefix() + ex.Message);
            }
            finally
            {
                // Closing with false discards every change made to the template document on all
                // paths.
                template.Close(false);
            }
            return family;
        }

        /// <summary>
        /// Writes the filter mode parameter from the kind of band handlers in the leg's items:
        /// primary gives 1, secondary gives 2 and tertiary gives 3. No handlers, handlers of more
        /// than one type, or an unrecognised handler type each write 4 and log a warning. The first
        /// two of these return false, and otherwise the result of SetParameter is returned.
        /// </summary>
        private static bool ApplyVisibilityFilter(this Family family, Leg leg)
        {
            var handlers = leg?.Items?.Where(item => item is IBandHandler)?.ToList();
            if (handlers == null || handlers.Count == 0)
            {
                Logger.Warning(string.Format(StringTable.NoBandsFormat(), family.Name, family.Id));
                ElementWriter.SetParameter(family, FilterModeParameter, 4);
                return false;
            }
            // Handlers count as mixed when their full type names differ. Two PrimaryBandHandler
            // items give one distinct name, so they are not mixed.
            if (handlers.Select(handler => handler.GetType().FullName).Distinct().Count() > 1)
            {
                Logger.Warning(string.Format(StringTable.MixedBandsFormat(), family.Name, family.Id));
                ElementWriter.SetParameter(family, FilterModeParameter, 4);
                return false;
            }
            var handlerType = handlers[0].GetType();
            if (handlerType == typeof(PrimaryBandHandler)) return ElementWriter.SetParameter(family, FilterModeParameter, 1);
            if (handlerType == typeof(SecondaryBandHandler)) return ElementWriter.SetParameter(family, FilterModeParameter, 2);
            if (handlerType == typeof(TertiaryBandHandler)) return ElementWriter.SetParameter(family, FilterModeParameter, 3);
            Logger.Warning(string.Format(StringTable.UnknownBandFormat(), family.Name, family.Id));
            return ElementWriter.SetParameter(family, FilterModeParameter, 4);
        }

        /// <summary>
        /// Casting to dynamic selects, at run time, the ApplyParameters overload for the most
        /// specific type of the data. Any data type without its own overload lands in the
        /// FamilyData overload, which only logs a warning.
        /// </summary>
        private static void ApplyFamilyParameters(this FamilyData data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ApplyParameters((dynamic)data, symbol, tolerance);
        }

        /// <summary>
        /// Writes the schedule's dimensions, count and pattern. It warns when the data's deviation
        /// exceeds the tolerance, so the tolerance must be non-null.
        /// </summary>
        private static void ApplyParameters(this Schedule data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, CountParameter, data.Count, true);
            ElementWriter.SetParameter(symbol, PatternParameter, data.Pattern, true);
            if (data.Deviation > tolerance.Tolerance) Logger.Warning(string.Format(StringTable.ScheduleDeformedFormat(), symbol.Id));
        }

        /// <summary>
        /// The spacing value is written to both spacing parameters. The anchor offsets are written
        /// negated, so an anchor offset of (2, -1) sets OffsetX to -2 and OffsetY to 1. An adjusted
        /// start or end is reported as a warning.
        /// </summary>
        private static void ApplyParameters(this DoubleFrameFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, CountParameter, data.Count, true);
            ElementWriter.SetParameter(symbol, PatternParameter, data.Pattern, true);
            ElementWriter.SetParameter(symbol, SpacingAltParameter, data.Spacing, true);
            ElementWriter.SetParameter(symbol, SpacingParameter, data.Spacing, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetXParameter, -anchor.Offset.X, true);
            ElementWriter.SetParameter(symbol, OffsetYParameter, -anchor.Offset.Y, true);
            if (data.IsAdjustedStart || data.IsAdjustedEnd) Logger.Warning(StringTable.FrameAdjustedText());
        }

        /// <summary>
        /// Writes only the five frame values and uses neither the anchor nor the tolerance.
        /// </summary>
        private static void ApplyParameters(this FrameFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, DepthParameter, data.Depth, true);
            ElementWriter.SetParameter(symbol, ProfileParameter, data.Profile, true);
            ElementWriter.SetParameter(symbol, StyleParameter, data.Style, true);
        }

        /// <summary>
        /// Only the X offset is written, negated, from the anchor. An adjusted panel is reported as
        /// a warning.
        /// </summary>
        private static void ApplyParameters(this GlazedPanelFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, CountParameter, data.Count, true);
            ElementWriter.SetParameter(symbol, PatternParameter, data.Pattern, true);
            ElementWriter.SetParameter(symbol, GlazingParameter, data.Glazing, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetXParameter, -anchor.Offset.X, true);
            if (data.IsAdjusted) Logger.Warning(StringTable.PanelAdjustedText());
        }

        /// <summary>
        /// Writes the grid's columns, rows and their spacings. Only the Y offset is written,
        /// negated, from the anchor.
        /// </summary>
        private static void ApplyParameters(this GrilleFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, RowsParameter, data.Rows, true);
            ElementWriter.SetParameter(symbol, RowSpacingParameter, data.RowSpacing, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, ColumnsParameter, data.Columns, true);
            ElementWriter.SetParameter(symbol, ColumnSpacingParameter, data.ColumnSpacing, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetYParameter, -anchor.Offset.Y, true);
        }

        /// <summary>
        /// Writes only the length.
        /// </summary>
        private static void ApplyParameters(this ReverseLouverFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, LengthParameter, data.Length, true);
        }

        /// <summary>
        /// Writes width and height, and warns when the deviation exceeds the tolerance, which must
        /// be non-null.
        /// </summary>
        private static void ApplyParameters(this FixedPanelFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            if (data.Deviation > tolerance.Tolerance) Logger.Warning(string.Format(StringTable.PanelDeformedFormat(), symbol.Id));
        }

        /// <summary>
        /// Same writes as the plain framed panel, plus the negated anchor X offset and a warning
        /// when the panel was adjusted.
        /// </summary>
        private static void ApplyParameters(this FramedPanelFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, CountParameter, data.Count, true);
            ElementWriter.SetParameter(symbol, GapParameter, data.Gap, true);
            ElementWriter.SetParameter(symbol, PatternParameter, data.Pattern, true);
            ElementWriter.SetParameter(symbol, SpacingParameter, data.Spacing, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetXParameter, -anchor.Offset.X, true);
            if (data.IsAdjusted) Logger.Warning(StringTable.PanelAdjustedText());
        }

        /// <summary>
        /// Writes width, height, thickness, count, gap, pattern and spacing, with no offsets.
        /// </summary>
        private static void ApplyParameters(this PlainFramedPanelFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, CountParameter, data.Count, true);
            ElementWriter.SetParameter(symbol, GapParameter, data.Gap, true);
            ElementWriter.SetParameter(symbol, PatternParameter, data.Pattern, true);
            ElementWriter.SetParameter(symbol, SpacingParameter, data.Spacing, true);
        }

        /// <summary>
        /// Uses the anchor's end offset Y with its sign unchanged, unlike the negated offsets
        /// written by the other kinds.
        /// </summary>
        private static void ApplyParameters(this OffsetPanelFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, ThicknessParameter, data.Thickness, true);
            ElementWriter.SetParameter(symbol, CountParameter, data.Count, true);
            ElementWriter.SetParameter(symbol, PatternParameter, data.Pattern, true);
            ElementWriter.SetParameter(symbol, SpacingParameter, data.Spacing, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetYParameter, anchor.EndOffset.Y, true);
            if (data.IsAdjusted) Logger.Warning(StringTable.PanelAdjustedText());
        }

        /// <summary>
        /// Writes only the length and depth.
        /// </summary>
        private static void ApplyParameters(this SuppressedPanelFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, LengthParameter, data.Length, true);
            ElementWriter.SetParameter(symbol, DepthParameter, data.Depth, true);
        }

        /// <summary>
        /// Section parameters are found by name rather than by built-in id. This kind fills
        /// sections one to three and writes zero to sections four to seven, so those never keep
        /// values copied from a duplicated symbol. It also writes both negated anchor offsets and
        /// warns when the deviation exceeds the tolerance.
        /// </summary>
        private static void ApplyParameters(this LouverFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter1Name(), data.Section1, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter2Name(), data.Section2, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter3Name(), data.Section3, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter4Name(), 0d, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter5Name(), 0d, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter6Name(), 0d, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter7Name(), 0d, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetXParameter, -anchor.Offset.X, true);
            ElementWriter.SetParameter(symbol, OffsetYParameter, -anchor.Offset.Y, true);
            if (data.Deviation > tolerance.Tolerance) Logger.Warning(string.Format(StringTable.LouverDeformedFormat(), symbol.Id));
        }

        /// <summary>
        /// Fills all seven named sections from the data and writes both negated anchor offsets.
        /// There is no deviation check.
        /// </summary>
        private static void ApplyParameters(this LouverVariantFamily data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            ElementWriter.SetParameter(symbol, WidthParameter, data.Width, true);
            ElementWriter.SetParameter(symbol, HeightParameter, data.Height, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter1Name(), data.Section1, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter2Name(), data.Section2, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter3Name(), data.Section3, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter4Name(), data.Section4, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter5Name(), data.Section5, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter6Name(), data.Section6, true);
            ElementWriter.SetParameter(symbol, StringTable.SectionParameter7Name(), data.Section7, true);
            var anchor = LayoutHelper.GetAnchor(data);
            ElementWriter.SetParameter(symbol, OffsetXParameter, -anchor.Offset.X, true);
            ElementWriter.SetParameter(symbol, OffsetYParameter, -anchor.Offset.Y, true);
        }

        /// <summary>
        /// Picks the source name when it is not blank, otherwise the family data's name, and warns
        /// when both are set but differ. Both blank gives null. The result is the template name, a
        /// separator text, and the chosen name with invalid characters replaced, one further
        /// replacement applied and the result trimmed. If the data kind has no template name, the
        /// null concatenates as empty text.
        /// </summary>
        private static string BuildFamilyName(this FamilyElementSpec spec)
        {
            var sourceName = spec?.Source?.Name;
            var familyDataName = (spec?.Source as MaterialReference)?.Family?.Name;
            if (string.IsNullOrWhiteSpace(sourceName) && string.IsNullOrWhiteSpace(familyDataName)) return null;
            if (!string.IsNullOrWhiteSpace(sourceName) && !string.IsNullOrWhiteSpace(familyDataName) && familyDataName != sourceName)
                Logger.Warning(StringTable.NameMismatchText());
            var name = !string.IsNullOrWhiteSpace(sourceName) ? sourceName : familyDataName;
            // The cast relies on the caller having already checked that Source is a
            // MaterialReference.
            var templateName = GetTemplateName(((MaterialReference)spec.Source).Family, spec is InstanceSpec);
            var invalidChars = new Regex(StringTable.InvalidNameCharsPattern());
            return templateName + StringTable.TextEntry4() + invalidChars.Replace(name, StringTable.TextEntry10()).Replace(StringTable.GetString657(), StringTable.TextEntry1()).Trim();
        }

        /// <summary>
        /// Lookup uses the exact runtime type, so a subclass of a listed type gets no template
        /// name. The prefix differs between instance and type families.
        /// </summary>
        private static string GetTemplateName(this FamilyData data, bool isInstance)
        {
            var type = data?.GetType();
            if (!PrefixByType.ContainsKey(type)) return null;
            return GetTemplatePrefix(isInstance) + PrefixByType[type];
        }

        /// <summary>
        /// Shared by GetTemplateName and CreateExtrusionFamily, so the template family names and
        /// the template document file names use the same instance or type prefix.
        /// </summary>
        private static string GetTemplatePrefix(bool isInstance)
        {
            return isInstance ? StringTable.InstanceTemplatePrefix() : StringTable.TypeTemplatePrefix();
        }

        /// <summary>
        /// Catch-all target of the dynamic dispatch. It changes nothing and only logs the data's
        /// type name and the symbol id.
        /// </summary>
        private static void ApplyParameters(this FamilyData data, FamilySymbol symbol, GeometryTolerance tolerance = null)
        {
            Logger.Warning(string.Format(StringTable.UnsupportedFamilyFormat(), data.GetType().Name, symbol.Id));
        }

        /// <summary>
        /// Loads the first family file in the library folder that matches the name and category. A
        /// null library folder, a null document or no matching file gives null. The load options
        /// object is built from the library on each call.
        /// </summary>
        public static Family LoadFamilyByName(this FamilyLibrary library, Document document, string familyName, string category)
        {
            if (library?.Folder == null || document == null) return null;
            var path = ElementIdCodec.FindFamilyFiles(library.Folder, familyName, category, null)?.FirstOrDefault();
            if (path == null) return null;
            document.LoadFamily(path, new RevitExtensions.FamilyLoadOptions(library), out var family);
            return family;
        }

        /// <summary>
        /// Loads one named symbol from the first matching file. The symbol is activated only when
        /// the load reports success. The out symbol is returned either way.
        /// </summary>
        public static FamilySymbol LoadFamilySymbolByName(this FamilyLibrary library, Document document, string familyName, string category, string symbolName)
        {
            if (library?.Folder == null || document == null) return null;
            var path = ElementIdCodec.FindFamilyFiles(library.Folder, familyName, category, symbolName)?.FirstOrDefault();
            if (path == null) return null;
            if (document.LoadFamilySymbol(path, symbolName, new RevitExtensions.FamilyLoadOptions(library), out var symbol))
            {
                if (!symbol.IsActive) symbol.Activate();
            }
            return symbol;
        }

        public static void LoadAddinAssembly()
        {
            // The assembly path is built relative to the folder of the running host executable. A
            // missing file does nothing, and a load error is swallowed.
            string folder = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            string path = Path.Combine(folder, StringTable.AddinFolderName(), StringTable.AddinSubfolderName(), StringTable.AddinAssemblyFileName());
            if (File.Exists(path))
            {
                try
                {
                    Assembly.LoadFrom(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Logs at information level, adding the material's id to the text when a material is
        /// given.
        /// </summary>
        internal static void ReportMaterialFailure(this Material material)
        {
            var message = StringTable.MaterialFailureText();
            if (material != null)
                message = string.Format(StringTable.MaterialFailureFormat(), message, material.Id.IntegerValue);
            Logger.Info(message);
        }

        /// <summary>
        /// Logs an information message containing the element's id, and the element must be
        /// non-null.
        /// </summary>
        internal static void ReportElementFailure(Element element)
        {
            Logger.Info(string.Format(StringTable.ElementFailureFormat(), element.Id));
        }

        /// <summary>
        /// Returns null when the open and system worksets together cover every workset. Otherwise
        /// it returns the ids of elements in those available worksets, building whichever filter
        /// needs fewer workset tests.
        /// </summary>
        public static IEnumerable<ElementId> GetChangedElementIds(this Document document)
        {
            // Union removes duplicates, so a workset that is both open and a system workset counts
            // once.
            var available = DocumentGeometryExtensions.GetOpenWorksetIds(document).Union(DocumentGeometryExtensions.GetSystemWorksetIds(document)).ToList();
            var all = DocumentGeometryExtensions.GetAllWorksetIds(document).ToList();
            if (available.Count == all.Count) return null;
            FilteredElementCollector collector = new FilteredElementCollector(document);
            // Integer division decides the filter. With 10 worksets and 3 available, 3 < 5 gives
            // an OR of three inclusive filters. With 8 available it gives an AND of two inverted
            // filters that exclude the two unavailable worksets.
            if (available.Count < all.Count / 2)
                collector = collector.WherePasses(new LogicalOrFilter(available.Select(id => (ElementFilter)new ElementWorksetFilter(id, false)).ToList()));
            else
                collector = collector.WherePasses(new LogicalAndFilter(all.Except(available).Select(id => (ElementFilter)new ElementWorksetFilter(id, true)).ToList()));
            return collector.ToElementIds();
        }

        /// <summary>
        /// Rewrites a reference into a linked element by editing its stable representation and
        /// parsing the result back. A reference whose linked element id is the invalid id -1 is not
        /// a link reference and yields null.
        /// </summary>
        public static Reference NormalizeStableReference(this Reference reference, Document document)
        {
            if (reference.LinkedElementId.IntegerValue == -1) return null;
            // The representation is split on ':' and rebuilt part by part with a StringTable
            // separator between parts. Any part containing the id marker is swapped for a fixed
            // text, chosen by whether the text rebuilt so far ends with the link suffix.
            string[] parts = reference.ConvertToStableRepresentation(document).Split(new char[] { ':' });
            string result = string.Empty;
            var first = true;
            foreach (var part in parts)
            {
                var value = part;
                if (part.Contains(StringTable.StableIdMarker()))
                {
                    if (result.EndsWith(StringTable.StableLinkSuffix()))
                        value = StringTable.StableIdMarker();
                    else
                        value = StringTable.StableIdReplacement();
                }
                if (!first)
                    result = result + StringTable.TextEntry310() + value;
                else
                {
                    result = value;
                    first = false;
                }
            }
            return Reference.ParseFromStableRepresentation(document, result);
        }

        /// <summary>
        /// Splits the rule at its element rules and collects each branch under the id of the
        /// element it names. A single failing branch discards the whole map and returns null.
        /// </summary>
        public static Dictionary<ElementId, RuleNode> BuildDependencyMap(this RuleNode rule, Document document)
        {
            var map = new Dictionary<ElementId, RuleNode>();
            var branches = RuleSplitter.SplitBy(rule, typeof(ElementRule));
            foreach (var branch in branches)
                if (!AddBranch(branch, document, map)) return null;
            return map;
        }

        /// <summary>
        /// Files one branch in the map. A branch with no element rule goes under the invalid id -1.
        /// A branch with exactly one element rule goes under each matching element's id, with that
        /// rule removed. A branch that is itself an element rule, fails IsValidTree or holds more
        /// than one element rule returns false.
        /// </summary>
        private static bool AddBranch(this RuleNode rule, Document document, Dictionary<ElementId, RuleNode> map)
        {
            if (rule == null) return false;
            if (rule is ElementRule)
            {
                Logger.Error(StringTable.NestedRuleText());
                return false;
            }
            if (!IsValidTree(rule)) return false;
            var elementRules = RuleQuery.FindAll(rule, typeof(ElementRule));
            if (elementRules.Count == 0)
            {
                AddOrMerge(map, rule, new ElementId(-1));
                return true;
            }
            else if (elementRules.Count == 1)
            {
                var elementRule = (ElementRule)elementRules[0];
                // Matching elements are looked up by the element rule's name and category. None
                // found is an error, and more than one only warns and files the branch under every
                // id found.
                var ids = DocumentGeometryExtensions.FindElementIds(document, elementRule.Name, elementRule.Category, null);
                if (ids.Count == 0)
                {
                    Logger.Error(StringTable.NoElementsPrefix() + elementRule.Name + StringTable.TextEntry164());
                    return false;
                }
                if (ids.Count > 1)
                    Logger.Warning(StringTable.ManyElementsPrefix() + elementRule.Name + StringTable.ManyElementsSuffix());
                foreach (var id in ids)
                {
                    // Removal and simplification sit inside the loop, so from the second id on,
                    // the element rule is already gone and those calls change nothing. Removing a
                    // child can leave a group with one child, which is why the tree is simplified
                    // before it is stored.
                    RemoveNode(rule, elementRule);
                    rule = RuleSimplifier.Simplify(rule);
                    AddOrMerge(map, rule, id);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges a rule into the map entry for an id. If the id holds A and B arrives, the entry
        /// becomes Or(A, B). A later C is appended to that OrRule, giving Or(A, B, C). An existing
        /// entry that is already an OrRule is extended in place.
        /// </summary>
        private static void AddOrMerge(this Dictionary<ElementId, RuleNode> map, RuleNode rule, ElementId id)
        {
            if (map.ContainsKey(id))
            {
                var existing = map[id];
                if (existing is OrRule orRule)
                    orRule.Children.Add(rule);
                else
                {
                    var group = new OrRule();
                    group.Children.Add(existing);
                    group.Children.Add(rule);
                    map[id] = group;
                }
            }
            else
                map[id] = rule;
        }

        /// <summary>
        /// Searches the tree depth-first and removes the first occurrence of target, either by
        /// clearing a Not's operand or by deleting it from a group's child list. It returns true
        /// once something is removed. The group case changes the tree only through the list that
        /// GetChildren returns.
        /// </summary>
        private static bool RemoveNode(this RuleNode rule, RuleNode target)
        {
            if (rule is NotRule notRule)
            {
                if (notRule.Operand == target)
                {
                    notRule.Operand = null;
                    return true;
                }
                return RemoveNode(notRule.Operand, target);
            }
            if (rule is GroupRule group)
            {
                var children = RuleQuery.GetChildren(group);
                if (children.Contains(target))
                {
                    children.Remove(target);
                    return true;
                }
                foreach (var child in children)
                {
                    if (RemoveNode(child, target)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the structure that AddBranch relies on. A Not must have an operand, and that
        /// operand may not be an element rule or contain any Not or element rule. An element rule
        /// may sit directly only under an And that has other children. For example,
        /// And(ElementRule, X) passes, while Or(ElementRule, X) and And(ElementRule) fail.
        /// </summary>
        private static bool IsValidTree(this RuleNode rule)
        {
            if (rule is NotRule notRule)
            {
                var operand = notRule.Operand;
                if (operand == null) return false;
                if (operand.GetType() == typeof(ElementRule))
                {
                    Logger.Error(StringTable.NegatedRuleText());
                    return false;
                }
                if (RuleQuery.FindAll(operand, typeof(NotRule)).Count != 0)
                {
                    Logger.Error(StringTable.NestedNegationText());
                    return false;
                }
                if (RuleQuery.FindAll(operand, typeof(ElementRule)).Count != 0)
                {
                    Logger.Error(StringTable.NegatedNestedRuleText());
                    return false;
                }
                return IsValidTree(operand);
            }
            if (rule is GroupRule group)
            {
                var children = RuleQuery.GetChildren(group);
                // Only direct children are checked here, and deeper levels are covered by the
                // recursive call on each child below.
                if (children.Any(child => child.GetType() == typeof(ElementRule)) &&
                    (rule is OrRule || rule is AndRule && children.Count == 1))
                {
                    Logger.Error(StringTable.GroupedRuleText());
                    return false;
                }
                return children.All(child => IsValidTree(child));
            }
            return true;
        }

        /// <summary>
        /// Returns null when the element or the label is missing. Otherwise it returns a pair of
        /// found and parameter: (true, parameter) on success and (false, null) when no parameter is
        /// found. IsConfirmed selects where to look: true means only the element's type, false
        /// means only the element, and null means the element first and then its type.
        /// </summary>
        public static Pair<bool, object> FindParameterByName(this Element element, ConfirmableRecord record)
        {
            if (element == null)
            {
                Logger.Error(StringTable.NoElementText());
                return null;
            }
            if (string.IsNullOrWhiteSpace(record?.Label))
            {
                Logger.Error(StringTable.NoParameterNameText());
                return null;
            }
            // When IsConfirmed is true, the lookup moves to the type element. An element with no
            // type yields (false, null) after an information message.
            if (record.IsConfirmed == true)
            {
                var typeElement = element.Document.GetElement(element.GetTypeId());
                if (typeElement != null) element = typeElement;
                else
                {
                    Logger.Info(string.Format(StringTable.NoTypeElementFormat(), element.Id));
                    return new Pair<bool, object>
                    {
                        First = false,
                        Second = null
                    };
                }
            }
            var parameter = element?.LookupParameter(record.Label);
            // The type fallback applies only when IsConfirmed is null. A parameter found this way
            // is logged so its origin is visible.
            if (parameter == null && record.IsConfirmed == null)
            {
                parameter = element.Document.GetElement(element.GetTypeId())?.LookupParameter(record.Label);
                if (parameter != null)
                    Logger.Info(string.Format(StringTable.ParameterOnTypeFormat(), record.Label, element.Id.IntegerValue));
            }
            if (parameter == null)
            {
                Logger.Info(string.Format(StringTable.ParameterMissingFormat(), element.Id, record.Label));
                return new Pair<bool, object>
                {
                    First = false,
                    Second = null
                };
            }
            return new Pair<bool, object>
            {
                First = true,
                Second = parameter
            };
        }

        /// <summary>
        /// Logs the load mode, and adds the element's type, id and name when an element is given.
        /// </summary>
        internal static void ReportInvalidTarget(this Element element, LoadMode mode)
        {
            var message = string.Format(StringTable.InvalidTargetFormat(), mode);
            if (element != null)
                message += string.Format(StringTable.InvalidTargetDetailFormat(), element.GetType(), element.Id.IntegerValue, element.Name);
            Logger.Warning(message);
        }

        /// <summary>
        /// Logs a warning built around the structural material type's ToString text.
        /// </summary>
        internal static void ReportInvalidTarget(this StructuralMaterialType materialType)
        {
            Logger.Warning(StringTable.UnsupportedMaterialPrefix() + materialType.ToString() + StringTable.UnsupportedMaterialSuffix());
        }

        /// <summary>
        /// Logs the symbol's name and integer id with a separator between them.
        /// </summary>
        internal static void ReportInvalidTarget(this FamilySymbol symbol)
        {
            Logger.Warning(StringTable.SymbolPrefix() + symbol.Name + StringTable.SymbolIdSeparator() + symbol.Id.IntegerValue.ToString());
        }

        /// <summary>
        /// Warns with the item's identifier only when the element is null, and does nothing
        /// otherwise.
        /// </summary>
        internal static void ReportMissingElement(this Element element, ElementFilterItem item)
        {
            if (element == null)
                Logger.Warning(string.Format(StringTable.MissingElementFormat(), item.Identifier));
        }

        internal static void ReportNoneSelected()
        {
            Logger.Warning(StringTable.NoneSelectedText());
        }

        /// <summary>
        /// Adds the item's identifier to the guard text only when an item is given.
        /// </summary>
        internal static void ReportGenericGuard(this ElementFilterItem item)
        {
            var message = StringTable.GenericGuardText();
            if (item != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, item.Identifier);
            Logger.Warning(message);
        }

        /// <summary>
        /// Lists which properties of the model hold null and warns once if any do. With no names
        /// given, every public property is checked by reflection. Otherwise only the named
        /// properties are checked. The element id is appended when one can be resolved from the
        /// model.
        /// </summary>
        internal static void ReportNullProperties(this ModelBase model, IEnumerable<string> propertyNames = null)
        {
            var missing = new List<string>();
            var type = model.GetType();
            if (propertyNames == null)
            {
                var properties = type.GetProperties();
                foreach (var property in properties)
                {
                    if (property.GetValue(model) == null) missing.Add(property.Name);
                }
            }
            else
            {
                foreach (var name in propertyNames)
                {
                    if (type.GetProperty(name).GetValue(model) == null) missing.Add(name);
                }
            }
            if (missing.Count > 0)
            {
                // Missing names are joined with the same separator text that ReportMissingFamilies
                // uses.
                var message = string.Format(StringTable.NullPropertiesFormat(), string.Join(StringTable.TextEntry236(), missing), model.DisplayName);
                var id = DocumentGeometryExtensions.GetElementId((ElementFilterItem)model);
                if (id != null)
                    message += string.Format(StringTable.ElementIdDetailFormat(), id.IntegerValue);
                Logger.Warning(message);
            }
        }

        /// <summary>
        /// Logs the instance's id and name, and the instance must be non-null.
        /// </summary>
        internal static void ReportFamilyInstanceId(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.FamilyInstanceFormat(), instance.Id.IntegerValue, instance.Name));
        }

        /// <summary>
        /// Formats the given text into a warning.
        /// </summary>
        internal static void ReportStringValue(this string value)
        {
            Logger.Warning(string.Format(StringTable.StringValueFormat(), value));
        }

        /// <summary>
        /// Both leg reports log the leg's display name, each with its own format text.
        /// </summary>
        internal static void ReportFamilyName(this Leg leg)
        {
            Logger.Warning(string.Format(StringTable.FamilyNameFormat(), leg.DisplayName));
        }

        internal static void ReportOneName(this Leg leg)
        {
            Logger.Warning(string.Format(StringTable.OneNameFormat(), leg.DisplayName));
        }

        /// <summary>
        /// Logs the integer id of the host attributes.
        /// </summary>
        internal static void ReportHostAttributes(this HostObjAttributes attributes)
        {
            Logger.Warning(string.Format(StringTable.HostAttributesFormat(), attributes.Id.IntegerValue));
        }

        /// <summary>
        /// Reports the list's item count next to its display name.
        /// </summary>
        internal static void ReportCountMismatch(this PartList list)
        {
            Logger.Warning(string.Format(StringTable.CountMismatchFormat(), list.Items.Count, list.DisplayName));
        }

        /// <summary>
        /// Logs only the symbol's integer id.
        /// </summary>
        internal static void ReportSymbolIdOnly(this FamilySymbol symbol)
        {
            Logger.Warning(string.Format(StringTable.SymbolIdOnlyFormat(), symbol.Id.IntegerValue));
        }

        /// <summary>
        /// This group of reports starts from fixed text and appends an id or identifier only when
        /// the argument is non-null, so each may be called with null.
        /// </summary>
        internal static void ReportInstanceFailure(this FamilyInstance instance)
        {
            var message = StringTable.InstanceFailureText();
            if (instance != null)
                message = string.Format(StringTable.ElementIdAppendFormat(), message, instance.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportInstanceGuard(this FamilyInstance instance)
        {
            var message = StringTable.InstanceGuardText();
            if (instance != null)
                message = string.Format(StringTable.InstanceGuardFormat(), message, instance.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportSourceFailure(this FamilyElementSpec spec)
        {
            var message = StringTable.SourceFailureText();
            if (spec != null)
                message = string.Format(StringTable.SourceFailureFormat(), message, spec.Identifier);
            Logger.Warning(message);
        }

        internal static void ReportHostFailure(this HostObject host)
        {
            var message = StringTable.HostFailureText();
            if (host != null)
                message = string.Format(StringTable.ElementIdAppendFormat(), message, host.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportHostGuard(this HostObject host)
        {
            var message = StringTable.HostGuardText();
            if (host != null)
                message = string.Format(StringTable.ElementIdAppendFormat(), message, host.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportElementGuard(this Element element)
        {
            var message = StringTable.ElementGuardText();
            if (element != null)
                message = string.Format(StringTable.ElementIdAppendFormat(), message, element.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportRxFailure(this IBandHandler handler)
        {
            var message = StringTable.RxFailureText();
            if (handler != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, handler.Identifier);
            Logger.Warning(message);
        }

        internal static void ReportRxGuard(this IBandHandler handler)
        {
            var message = StringTable.RxGuardText();
            if (handler != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, handler.Identifier);
            Logger.Warning(message);
        }

        internal static void ReportRbFailure(this ProfileSetting setting)
        {
            var message = StringTable.RbFailureText();
            if (setting != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, setting.Identifier);
            Logger.Warning(message);
        }

        internal static void ReportMaterialGuard(this Material material)
        {
            var message = StringTable.MaterialGuardText();
            if (material != null)
                message = string.Format(StringTable.MaterialGuardFormat(), message, material.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportInstanceNotice(this FamilyInstance instance)
        {
            // Starts from the material guard text and appends the instance id when an instance is
            // given.
            var message = StringTable.MaterialGuardText();
            if (instance != null)
                message = string.Format(StringTable.ElementIdAppendFormat(), message, instance.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportElementNotice(this Element element)
        {
            var message = StringTable.ElementNoticeText();
            if (element != null)
                message = string.Format(StringTable.ElementIdAppendFormat(), message, element.Id.IntegerValue);
            Logger.Warning(message);
        }

        /// <summary>
        /// Appends the item's name and full runtime type name between StringTable texts when an
        /// item is given, and logs at error level.
        /// </summary>
        internal static void ReportTypeFullName(this ElementFilterItem item)
        {
            var message = StringTable.TypeFullNameText();
            if (item != null) message = message + StringTable.NameOpenText() + item.Name + StringTable.TypeOpenText() + item.GetType().FullName + StringTable.TextEntry164();
            Logger.Error(message);
        }

        internal static void ReportNamedFailure(this ElementFilterItem item)
        {
            var message = StringTable.NamedFailureText();
            if (item != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, item.Identifier);
            Logger.Error(message);
        }

        /// <summary>
        /// Adds the block's display name and footnote to the text when a block is given.
        /// </summary>
        internal static void ReportIdAndName(this HeaderBlock block)
        {
            var message = StringTable.IdAndNameText();
            if (block != null)
                message = string.Format(StringTable.IdAndNameFormat(), message, block.DisplayName, block.Footnote);
            Logger.Error(message);
        }

        internal static void ReportJhFailure(this Junction junction)
        {
            var message = StringTable.JhFailureText();
            if (junction != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, junction.Identifier);
            Logger.Error(message);
        }

        /// <summary>
        /// An ElementFilterItem is reported with its identifier and full type name, and any other
        /// entity only by type name. The expected type is appended when given. The entity itself
        /// must be non-null.
        /// </summary>
        internal static void ReportUnexpectedType(this IEntity entity, Type expected = null)
        {
            string message = StringTable.UnexpectedTypeText();
            if (entity is ElementFilterItem item)
                message = string.Format(StringTable.UnexpectedItemFormat(), message, item.Identifier, entity.GetType().FullName);
            else message = string.Format(StringTable.UnexpectedObjectFormat(), message, entity.GetType().FullName);
            if (expected != null) message = string.Format(StringTable.ExpectedTypeFormat(), message, expected.FullName);
            Logger.Error(message);
        }

        internal static void ReportElementIdOnly(this Element element)
        {
            Logger.Warning(string.Format(StringTable.ElementIdOnlyFormat(), element.Id.IntegerValue));
        }

        internal static void ReportCurveType(this Curve curve)
        {
            // Logs only the last dot-separated part of the curve's type name, its short class
            // name.
            Logger.Error(string.Format(StringTable.CurveTypeFormat(), curve.GetType().ToString().Split(new char[] { '.' }).Last()));
        }

        internal static void ReportNoSelection()
        {
            Logger.Warning(StringTable.NoSelectionText());
        }

        internal static void ReportNamedGuard(this ElementFilterItem item)
        {
            var message = StringTable.NamedGuardText();
            if (item != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, item.Identifier);
            Logger.Warning(message);
        }

        internal static void ReportNamedNotice(this ElementFilterItem item)
        {
            var message = StringTable.NamedNoticeText();
            if (item != null)
                message = string.Format(StringTable.IdentifierDetailFormat(), message, item.Identifier);
            Logger.Warning(message);
        }

        /// <summary>
        /// Both instance count reports append the instance id only when an instance is given.
        /// </summary>
        internal static void ReportInstanceCount(this FamilyInstance instance)
        {
            var message = StringTable.InstanceCountText();
            if (instance != null) message += string.Format(StringTable.InstanceIdFormat(), instance.Id.IntegerValue);
            Logger.Warning(message);
        }

        internal static void ReportInstanceTotal(this FamilyInstance instance)
        {
            var message = StringTable.InstanceTotalText();
            if (instance != null) message += string.Format(StringTable.InstanceIdFormat(), instance.Id.IntegerValue);
            Logger.Warning(message);
        }

        /// <summary>
        /// Reads the placement type through the instance's type, which must be a FamilySymbol, so
        /// the instance must be non-null even though the id argument uses a null-conditional
        /// access.
        /// </summary>
        internal static void ReportPlacementOfInstance(this FamilyInstance instance)
        {
            var placementType = ((FamilySymbol)instance.Document.GetElement(instance.GetTypeId())).Family.FamilyPlacementType;
            Logger.Warning(string.Format(StringTable.PlacementOfInstanceFormat(), placementType, instance?.Id.IntegerValue));
        }

        /// <summary>
        /// Both id notices format the instance id through a null-conditional access, so a null
        /// instance gives an empty id in the message.
        /// </summary>
        internal static void ReportInstanceIdNotice(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.InstanceIdNoticeFormat(), instance?.Id.IntegerValue));
        }

        internal static void ReportInstanceIdAlert(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.InstanceIdAlertFormat(), instance?.Id.IntegerValue));
        }

        internal static void ReportPlacementOfInstanceAlt(this FamilyInstance instance)
        {
            var placementType = ((FamilySymbol)instance.Document.GetElement(instance.GetTypeId())).Family.FamilyPlacementType;
            Logger.Warning(string.Format(StringTable.PlacementOfInstanceAltFormat(), placementType, instance?.Id.IntegerValue));
        }

        /// <summary>
        /// The reference, symbol and kind reports each log the instance's integer id with a
        /// different format text.
        /// </summary>
        internal static void ReportInstanceRef(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.InstanceRefFormat(), instance.Id.IntegerValue));
        }

        internal static void ReportInstanceRefAlt(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.InstanceRefAltFormat(), instance.Id.IntegerValue));
        }

        internal static void ReportInstanceSymbol(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.InstanceSymbolFormat(), instance.Id.IntegerValue));
        }

        internal static void ReportInstanceKind(this FamilyInstance instance)
        {
            Logger.Warning(string.Format(StringTable.InstanceKindFormat(), instance.Id.IntegerValue));
        }

        /// <summary>
        /// Joins two formatted texts: the element's type, then its type with the title of its
        /// owning document.
        /// </summary>
        internal static void ReportElementDocument(this Element element)
        {
            Logger.Warning(string.Format(StringTable.ElementDocumentFormat(), element.GetType()) + string.Format(StringTable.ElementDocumentTitleFormat(), element.GetType(), element.Document.Title));
        }

        /// <summary>
        /// Logs the element's id, and the element must be non-null.
        /// </summary>
        internal static void ReportElementIdNotice(Element element)
        {
            Logger.Warning(string.Format(StringTable.ElementIdNoticeFormat(), element.Id));
        }

        /// <summary>
        /// Folder paths read from StringTable when the type is initialised, before any static
        /// member is used. LibraryPath holds the template families and templates, and TempPath
        /// receives the built extrusion families before they are loaded.
        /// </summary>
        private static readonly string LibraryPath = StringTable.LibraryFolder();
        private static readonly string TempPath = StringTable.TempFolder();
        /// <summary>
        /// Maps each family data type to the name part of its template, keyed by exact type. Both
        /// louver kinds map to the same name, so they load the same template file, yet different
        /// ApplyParameters overloads fill them. A type missing here has no template and goes
        /// through the extrusion path.
        /// </summary>
        private static readonly Dictionary<Type, string> PrefixByType = new Dictionary<Type, string>
        {
            { typeof(Schedule), StringTable.ScheduleFamilyName() },
            { typeof(DoubleFrameFamily), StringTable.DoubleFrameFamilyName() },
            { typeof(FrameFamily), StringTable.FrameFamilyName() },
            { typeof(GlazedPanelFamily), StringTable.GlazedPanelFamilyName() },
            { typeof(ReverseLouverFamily), StringTable.ReverseLouverFamilyName() },
            { typeof(GrilleFamily), StringTable.GrilleFamilyName() },
            { typeof(FixedPanelFamily), StringTable.FixedPanelFamilyName() },
            { typeof(FramedPanelFamily), StringTable.FramedPanelFamilyName() },
            { typeof(PlainFramedPanelFamily), StringTable.PlainFramedPanelFamilyName() },
            { typeof(OffsetPanelFamily), StringTable.OffsetPanelFamilyName() },
            { typeof(SuppressedPanelFamily), StringTable.SuppressedPanelFamilyName() },
            { typeof(LouverFamily), StringTable.LouverFamilyName() },
            { typeof(LouverVariantFamily), StringTable.LouverFamilyName() }
        };
    }
}
