/*
 * Extension helpers that connect the app's record objects to a Revit document. They sort host
 * objects into a property dictionary, test parameter values against rule conditions, and find the
 * element at a record's point, also inside linked files. They get or build family types, either
 * from a library template or by extruding a profile in a family template, then save it to a temp
 * file and load it back. Other helpers isolate elements in a fitting view, filter elements by
 * workset, rewrite stable references and split filter criteria per resolved element. Many per-type
 * choices are made at run time through dynamic dispatch over overloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using App.Bounds;
using App.Exports;
using App.Links;
using App.Models;
using App.Paths;
using App.Phases;
using App.Ratings;
using App.Sections;
using App.Strings;
using App.Tickets;
using App.Views;
using AssemblyHooks;
using Configuration4;
using Core;
using CurveGeometry;
using DataModel;
using DataRecords;
using Documents2;
using Geometry.Frames;
using x11b0707443ec56a7;
using CriteriaFilters;
using x6460ca282b3de116;
using x95dc28dc87b29638;
using RecordContracts;

namespace ApiHelpers
{
    public static partial class FamilyElementHelpers
    {
        #region 关于文件路径 / File Paths
        /// <summary>
        /// Root folder of the family templates, read once when the class is first used.
        /// LoadFamilyFromTemplate, CreateExtrusionFamily and FindTemplateFileName all build their
        /// paths from this one folder.
        /// </summary>
        readonly static string FamilyLibraryPath = StringTable.GetString1283();
        #endregion

        /// <summary>
        /// <br>激活实例 / Activates Instances.</br>
        /// 
        /// <br>若族类型不是激活状态时，族载入或放置时可能会出现异常。 / 
        /// Family types may throw exceptions when loaded or placed if not activated.</br>
        /// </summary>
        public static void ActivateSymbol(this ElementType h)
        {
            // Only a FamilySymbol can be activated, and any other ElementType is left untouched.
            // Checking IsActive first skips the call for an already active type. Activate changes
            // the document, so an inactive symbol needs an open transaction in the caller.
            if (h is FamilySymbol fs &&
                !fs.IsActive) fs.Activate();
        }


        /// <summary>
        /// <br>按指定排序设置激活顺序，向数据字典提供数据 / 
        /// Prepared Data for Data Dictionary by Setting Activation Sequences by Given Sort Order.</br>
        /// </summary>
        public static void ProcessHostObjects(
            this Document doc,
            List<ElementId> elmIds,
            ElementKind category,
            Calibration settings,
            Dictionary<string, List<IProperties>> dDict)
        {
            // Collects the hosts that get no analytical-surface entry. They are handled after the
            // loop because their sort values come from one call over the whole list.
            var hosts = new List<HostObject>();

            foreach (var id in elmIds)
            {
                // An id is skipped when it does not resolve to a HostObject, or when it resolves
                // to one of the four excluded subclasses. The empty block lets these cases fall
                // through without adding anything to the list or the dictionary.
                if (!(doc.GetElement(id) is HostObject hObj) ||
                    hObj is MEPCurve || // 不考虑 MEPCurve (风管，管道和线管) / MEPCurves (Ducts, Pipes, and Conduits) not included.
                    hObj is CurtainGridLine || // 不考虑幕墙网格线 / Curtain girds not included.
                    hObj is CurtainSystemBase || // 不考虑幕墙系统 / Curtain systems not included.
                    hObj is HostedSweep) // 不考虑附墙扫掠 / Hosted Sweeps not included.
                { }
                else
                {
                    // Marks whether this element already got a dictionary entry, so it is not also
                    // queued for the sort pass.
                    var result = false;

                    // Only ElementKind.fT tries analytical surfaces. For every other kind, each
                    // accepted host goes straight to the sort pass.
                    if (category == ElementKind.fT)
                    {
                        var cats = ElementExtensions2.GetAnalyticalSurfaces(hObj, settings);
                        // A null or empty surface list falls back to the sort pass. An element
                        // without analytical surfaces therefore still ends up in dDict, as an MR
                        // entry instead of an Mq one.
                        if (cats != null && cats.Count > 0)
                        {
                            result = true;
                            var land = new xa5c7ce2ff4fbb32d.Mq
                            {
                                DLX = cats
                            };
                            // Dictionary.Add throws on a repeated key. The same id twice in
                            // elmIds, or a key already in dDict from an earlier call, raises an
                            // exception here instead of overwriting.
                            dDict.Add(ElementExtensions2.xda8a01a254831840(id), new List<IProperties> { land });
                        }
                    }

                    if (!result) hosts.Add(hObj);
                }
            }

            // One call computes values for all queued hosts at once. Its result is indexed by each
            // host's Id below, and an absent key would make the indexer throw
            // KeyNotFoundException.
            var sortValuesDict = ElementExtensions2.xd3abb00b25d2b7f4(hosts, category, settings);

            foreach (var host in hosts)
            {
                // Each remaining host gets a single-item list holding an MR entry with its value.
                // Its key is built by ElementIdToString, not by the helper used for the Mq entries
                // above.
                var cat = new xa5c7ce2ff4fbb32d.MR
                {
                    DLx = sortValuesDict[host.Id]
                };
                dDict.Add(ElementExtensions2.ElementIdToString(host.Id), new List<IProperties> { cat });
            }
        }


        /// <summary>
        /// <br>请检查工程文件中是否载入合适样板 / 
        /// A Suitable Family Template Could Not Be Found in the Current Project.</br>
        /// </summary>
        public static void ReportMissingFamilies(
            this Type t, Document doc, ModelConfig option)
        {
            // A null type or a null document only logs an error and returns. No exception leaves
            // this method for these inputs.
            if (t == null)
            {
                Logger.RecordError(StringTable.GetString1111());
                return;
            }
            if (doc == null)
            {
                Logger.RecordError(StringTable.GetString1112());
                return;
            }

            // Without an option there are no expected names, so the method returns silently. The
            // same happens when the resolver gives an empty list.
            var fileNames = option != null ? MappingResolver.GetFileNames(option, t) : null;

            if (fileNames == null || fileNames.Count == 0) return;
            // Names of all Family elements already in the project. The check below matches against
            // this list by exact, case-sensitive string equality.
            var existFamilyNames = new FilteredElementCollector(doc)
                                        .OfClass(typeof(Family))
                                        .Select(e => e.Name)
                                        .ToList();

            var lackingFiles = new List<string>();
            foreach (var fileName in fileNames)
            {
                // Example: expected names A, B, C with loaded families A and C leave lackingFiles
                // holding only B. A name listed twice in fileNames is reported twice.
                if (!existFamilyNames.Contains(fileName))
                    lackingFiles.Add(fileName);
            }

            // Only a warning is recorded, so absent families do not stop the caller. The message
            // joins the absent names between two fixed text pieces.
            if (lackingFiles.Count != 0)
            {
                var message = StringTable.GetString1113() +
                              string.Join(StringTable.Text240(), lackingFiles) +
                              StringTable.Text168();
                Logger.RecordWarning(message);
            }
        }

        /// <summary>
        /// <br>判断参数值是否等于所给的值 / Check If the Given Value Equals the Parameter Value.</br>
        /// </summary>
        public static bool? MatchParameterValue(
            this Autodesk.Revit.DB.Parameter p, object paraValue, ViewDetail condition, object value)
        {
            if (p == null)
            {
                // A null parameter is judged only for Value0 and Value1, by whether the expected
                // value is null. Any other condition has no answer and yields null.
                if (condition == ViewDetail.Value0)
                    return paraValue == null; // 参数不存在 同 参数存在，值等于空 / Parameter Non-existent Same with Parameter Existential and the Value is Empty
                else if (condition == ViewDetail.Value1) // 参数不存在 不同 参数存在，值等于空 / Parameter Non-existent Differs with Parameter Existential and the Value is Empty
                    return paraValue != null; // 参数不存在 不同 参数存在，值不等于空 / Parameter Non-existent Differs with Parameter Existential and the Value is not Empty

                return null;
            }
            else
            {
                // Branch order matters. A string compared with an ElementId parameter is matched
                // on the parameter's display text, and an ElementId or Element value is matched by
                // id. Anything else goes to the general comparison with the parameter's stored
                // value.
                if (paraValue is string paraStringValue &&
                    p.StorageType == StorageType.ElementId)
                {
                    return
                        RuleEvaluator
                        // 优先使用字符串值 / Preferably Use String Value
                        .x190d7463d4e92e3a(p.AsValueString() ?? StringTable.Text9(), paraStringValue, condition, value);
                }
                else if (paraValue is ElementId paraElmId) // 元素类型 / Element Type
                {
                    // Id comparison answers only the conditions accepted by this check. For the
                    // rest the result is null, meaning the rule cannot be judged.
                    if (ElementFilters.x9c2d23830a4ed898(condition))
                    {
                        // Value1 inverts the result: it answers true when the ids differ. Every
                        // other accepted condition answers true when they match.
                        var isSameIdCondition =
                            condition == ViewDetail.Value1;

                        var idIntValue = ElementExtensions2.ToLongId(paraElmId);
                        // A parameter that holds no ElementId gives a null long. That never equals
                        // the expected id, so this case counts as different.
                        var idValue =
                            p.AsElementId() is ElementId pId ? ElementExtensions2.ToLongId(pId) : (long?)null;

                        bool isSameId =
                            idIntValue == idValue;

                        // Example: expected id 42, parameter id 42, condition Value1. isSameId is
                        // true and isSameIdCondition is true, so the result is false; any other
                        // accepted condition returns true.
                        return !(isSameId == isSameIdCondition);
                    }
                    return null;
                }
                else if (paraValue is Element paraElm) // 元素类型 / Element Type
                {
                    if (ElementFilters.x9c2d23830a4ed898(condition))
                    {
                        var isSameIdCondition =
                            condition == ViewDetail.Value1;

                        var idIntValue = ElementExtensions2.ToLongId(paraElm.Id);
                        var idValue =
                            p.AsElementId() is ElementId pId ? ElementExtensions2.ToLongId(pId) : (long?)null;

                        // For an Element value the owning documents must also share the same
                        // PathName. An element with the same id in another file is treated as a
                        // different element.
                        bool isSameId =
                            idIntValue == idValue &&
                            paraElm.Document.PathName == p.Element?.Document.PathName;

                        return !(isSameId == isSameIdCondition);
                    }
                    return null;
                }
                // 不是元素类型 / Not Element Type
                else
                    return
                        RuleEvaluator
                        .x02a8f7bf6209e789(ElementExtensions2.GetParameterValue2(p), paraValue, condition, value);
            }
        }

        internal static void LogUnexpectedItem(this IProperties h)
        {
            // The base message passes through string.Format with no arguments. Details of the item
            // are appended only when the item is not null.
            var msg = string.Format(StringTable.GetString1114());
            if (h != null)
                msg += string.Format(StringTable.GetString1115(), h.GetType(), h.cvU);

            Logger.RecordError(msg);
        }
        internal static void LogTypeMismatch(this IProperties h, Type t)
        {
            // The message carries the record's runtime type name, the expected type name and the
            // record's cvU value, so both h and t must be non-null.
            Logger.RecordError(
                string.Format(StringTable.GetString1116(),
                    h.GetType().Name, t.Name, h.cvU));
        }
        internal static void LogElementTypeName(this Element h)
        {
            Logger.RecordError(
                string.Format(StringTable.GetString1117(),
                    h.GetType().Name, ElementExtensions2.ToLongId(h.Id)));
        }
        internal static void LogElementTypeId(this IProperties h, ElementType tp)
        {
            Logger.RecordError(
                $"{StringTable.GetString1118()}{h.cvU}{StringTable.GetString1119()}{ElementExtensions2.ToLongId(tp.Id)}");
        }
        /// <summary>
        /// The three placement-type loggers share the same lead-in text and differ only in the
        /// middle piece. Each prints the family placement type and the symbol id as a long.
        /// </summary>
        internal static void LogPlacementTypeStandard(this FamilySymbol h)
        {
            Logger.RecordError(
                $"{StringTable.GetString1120()}{h.Family.FamilyPlacementType}{StringTable.GetString1121()}{ElementExtensions2.ToLongId(h.Id)}");
        }
        internal static void LogPlacementTypeAlternate(this FamilySymbol h)
        {
            Logger.RecordError(
                $"{StringTable.GetString1120()}{h.Family.FamilyPlacementType}{StringTable.GetString1122()}{ElementExtensions2.ToLongId(h.Id)}");
        }
        internal static void LogPlacementTypeOther(this FamilySymbol h)
        {
            Logger.RecordError(
                $"{StringTable.GetString1120()}{h.Family.FamilyPlacementType}{StringTable.GetString1123()}{ElementExtensions2.ToLongId(h.Id)}");
        }
        internal static void LogGuidOnly(this PlaceRecord h)
        {
            Logger.RecordError(
                $"{StringTable.GetString1124()}{h.x262cd5e0bd596373}");
        }
        internal static void LogSymbolId(this FamilySymbol h)
        {
            Logger.RecordError(
                $"{StringTable.GetString1125()}{ElementExtensions2.ToLongId(h.Id)}");
        }

        public static Element ResolveElement(
            this IProperties h, Document doc, Calibration settings = null)
        {
            if (h == null)
            {
                Logger.RecordError(StringTable.GetString1126());
                return null;
            }

            // Typed as dynamic so that FindElementNearPoint binds to the overload fitting the
            // runtime type of h, not its declared IProperties type.
            dynamic dynH = h; // 按运行时类型选择重载 / Overload chosen by the runtime type
            // The null is cast to a concrete type so the runtime binder can match the
            // four-parameter overload. Categories left null are passed on to the final search
            // unchanged.
            if (h is INotifyChanged)
                return FamilyElementHelpers.FindElementNearPoint(dynH, doc, (IEnumerable<BuiltInCategory>)null, settings);
            // A record that is not INotifyChanged binds to the private IProperties overload, which
            // returns null, so it never resolves to an element.
            return FamilyElementHelpers.FindElementNearPoint(dynH, doc, settings);
        }
        public static Element FindElementNearPoint(
            this INotifyChanged h, Document doc, IEnumerable<BuiltInCategory> categories, Calibration settings = null)
        {
            if (h == null)
            {
                Logger.RecordError(StringTable.GetString1126());
                return null;
            }else if (doc == null)
            {
                Logger.RecordError(StringTable.GetString1127());
                return null;
            }

            // Replaces an absent settings object with the resolved default before it reaches the
            // search.
            settings = OptionsDefaults.x6248a2de822a3f6c(settings);

            // If there is no point, or no origin can be built from it, the lookup ends with an
            // error and a null result.
            var point = DR.x991dffcc02116cec(h);
            var origin = point == null ? null : ElementBuilders.x1b669893080fe7f4(point);
            if (origin == null)
            {
                Logger.RecordError(StringTable.GetString1128());
                return null;
            }

            var theDoc = doc;
            // A Ticket cloned from the record carries a Code. A non-blank Code names the linked
            // file the element lives in; otherwise the search runs in the host document.
            var linkedFileName = h is IProperties eJ
                ? ObjectCloner.xc8cced30d187c165<Ticket>(eJ, null)?.Code
                : null;
            if (!string.IsNullOrWhiteSpace(linkedFileName))
            {
                var linkInstance = ElementExtensions2.FindLinkInstanceByName(theDoc, linkedFileName);
                // When no link instance carries that name, or its document is not loaded,
                // GetLinkDocument gives no document and the lookup stops with an error.
                theDoc = linkInstance?.GetLinkDocument();
                if (theDoc == null)
                {
                    Logger.RecordError(StringTable.GetString1129());
                    return null;
                }

                // Moves the point from host coordinates into the link's own coordinates. Example:
                // a link placed with a translation of (10, 0, 0) maps host point (12, 3, 0) to (2,
                // 3, 0).
                origin = linkInstance.GetTotalTransform()
                                     .Inverse
                                     .OfPoint(origin);
            }

            return ElementExtensions2.x0bf4e25d31862f00(origin, theDoc, categories, settings);
        }
        static Element FindElementNearPoint(
            this IProperties h, Document doc, Calibration settings = null)
        {
            // Fallback for records that are not INotifyChanged: it returns null for every input.
            return null;
        }



        public static FamilySymbol LoadOrCreateFamilySymbol(
            this ILinkSource h, Document doc, Calibration settings = null)
        {
            // The record's target must be a MaterialSpec with a non-null DZC. The runtime type of
            // that DZC later picks the template suffix and the parameter mapping.
            var ps = h?.Target as MaterialSpec;
            var parenName = ps?.DZC;
            if (parenName == null)
            {
                Logger.RecordError($"{StringTable.GetString1130()}{h.cvU}");
                return null;
            }
            // The family name comes from GetFamilyName. A blank result means no name could be
            // built from either the target or its DZC.
            var symbolName = h.GetFamilyName();
            if (string.IsNullOrWhiteSpace(symbolName))
            {
                Logger.RecordError($"{StringTable.GetString1131()}{ps.x262cd5e0bd596373}");
                return null;
            }

            // From here on settings is non-null. The template path, the extrusion path and the
            // SetTypeParameters overloads rely on this when they read settings.Tolerance.
            settings = OptionsDefaults.x6248a2de822a3f6c(settings);

            // First looks for a family already in the project with the computed name. Only when
            // none exists is a new one loaded or built.
            var family = new FilteredElementCollector(doc)
                    .OfClass(typeof(Family))
                    .FirstOrDefault(
                        e => e.Name == symbolName)
                        as Family;
            
            if (family != null)
            {
                var types = family.GetFamilySymbolIds()
                                  .Select(id => doc.GetElement(id))
                                  .OfType<FamilySymbol>()
                                  .Where(t => t != null)
                                  .ToList();

                // The family's types are matched by symbol name. Example: a record named
                // 'Beam:300x600' looks for family 'Beam' and type '300x600'.
                var type = types.FirstOrDefault(
                    t => t?.Name == h.GetSymbolName());

                // With no matching type, the first existing one is duplicated under the wanted
                // name, activated and given its section values. A family with no types returns
                // null. Duplicate, Activate and the parameter writes change doc, so the caller
                // must hold an open transaction.
                if (type == null && types.Count != 0)
                {
                    type = types[0].Duplicate(h.GetSymbolName()) as FamilySymbol;
                    type.Activate();
                    parenName.ApplyTypeParameters(type, settings);
                }

                return type;
            }

            // A template-based family is tried first. A profile extrusion is built only when that
            // gives no family.
            family = doc.LoadFamilyFromTemplate(h, symbolName, settings);
            if (family == null)
            {
                family = doc.CreateExtrusionFamily(h, symbolName, settings);

                if (family == null)
                    return null;

                // For any DZC type other than SampleList, the extrusion path records a warning
                // naming that type. The built family is still kept and used.
                if (!(parenName is SampleList))
                {
                    Logger.RecordWarning(StringTable.GetString1132() +
                                        parenName.GetType().Name +
                                        StringTable.GetString1133());
                }
            }

            // Called with the new family and the spec's DZc value before the family's first type
            // is read.
            x90663a344e3d971f(family, ps?.DZc);


            // Takes the first symbol of the newly loaded family, then activates it and renames it
            // to the symbol name. A new family therefore yields one type named after the record.
            var symbol = doc.GetElement(
                             family.GetFamilySymbolIds()
                                   .FirstOrDefault())
                             as FamilySymbol;
            if (symbol == null)
            {
                Logger.RecordWarning(
                    StringTable.GetString1134() +
                    h.cvU);

                return null;
            }
            symbol.Activate();
            symbol.Name = h.GetSymbolName();

            return symbol;

        }

        static Family SaveAndLoadFamily(
            Document parenDoc, Document familyDoc, string fileName, ILinkSource h, Calibration settings)
        {
            Family result = null;

            // The family document is written to the temp folder because LoadFamily takes a file
            // path. The file is deleted again after loading.
            var tempPath = Path.GetTempPath();
            // RemoveInvalidPathChars keeps '\' and ':', so the directory part and drive colon of
            // the temp path survive. Invalid characters inside fileName are replaced.
            var newFilePath = RemoveInvalidPathChars(tempPath + StringTable.Text5() + fileName + StringTable.GetString1135());

            try
            {
                // Folder creation and saving fail together into one handler. It logs an error
                // naming the temp folder and returns null, so nothing is loaded.
                if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);

                var saveAsOption = new SaveAsOptions();
                // Overwriting lets a file left in the temp folder under the same name be replaced
                // instead of making the save fail.
                saveAsOption.OverwriteExistingFile = true;
                familyDoc.SaveAs(newFilePath, saveAsOption);
            }
            catch (Exception)
            {
                Logger.RecordError(StringTable.GetString1136() + tempPath + StringTable.GetString1137());
                return null;
            }

            // Only the out family is returned; the bool result of LoadFamily is not checked.
            parenDoc.LoadFamily(newFilePath, out result);

            try
            {
                // Failing to delete the temp file does not stop the load. Only a note with the
                // file path is logged, and the loaded family is still returned.
                File.Delete(newFilePath);
            }
            catch (Exception)
            {
                Logger.RecordNote(
                    StringTable.GetString1138() +
                    newFilePath +
                    StringTable.GetString1139());
            }

            return result;
        }

        static Family LoadFamilyFromTemplate(
            this Document doc, ILinkSource h, string fileName, Calibration settings = null)
        {
            // Without a template file for this record's type there is nothing to load, so null is
            // returned. The caller then builds an extrusion instead.
            var getHName = h.FindTemplateFileName();
            if (string.IsNullOrWhiteSpace(getHName))
                return null;

            // The template name found on disk is turned back into a full path by adding the same
            // extension used in the file search.
            var full = Path.Combine(FamilyLibraryPath, getHName + StringTable.GetString1135());

            Family result = null;

            // The template is opened through the Revit application, reached from a UIDocument of
            // the project.
            var uidoc = new UIDocument(doc);
            var openDoc = uidoc.Application.Application.OpenDocumentFile(full);
            // The outer finally closes the opened template without saving, whatever happens
            // inside, so the template on disk is never changed. The edits reach the project only
            // through the temp copy. Any exception is logged and leaves result null.
            try
            {
                try
                {
                    // Changes to the opened template need a transaction in that document; a
                    // transaction on the project does not cover it.
                    using (Transaction transaction = new Transaction(openDoc, StringTable.GetString1140()))
                    {
                        transaction.Start();
                        // Runs with the spec's DZc value inside the template document, before the
                        // document is saved and loaded.
                        xb6b205d3997b8c87(openDoc, (h?.Target as MaterialSpec)?.DZc);
                        transaction.Commit();
                    }

                    result = SaveAndLoadFamily(doc, openDoc, fileName, h, settings);
                }
                catch (Exception e) { Logger.RecordError(StringTable.GetString1141() + e.Message); }
            }
            finally { openDoc.Close(false); }

            // Section parameters are written to the loaded family's first type only after the
            // template is closed, because they belong to the project copy.
            if (result != null)
            {
                var symbol = doc.GetElement(
                                 result?.GetFamilySymbolIds()
                                       .FirstOrDefault())
                                 as FamilySymbol;
                if (symbol != null)
                    h.ApplySymbolParameters(symbol, settings);
            }

            return result;
        }

        static Family CreateExtrusionFamily(
            this Document doc, ILinkSource h, string fileName, Calibration settings = null)
        {
            // The DZC elements form the profile. A null or empty list ends with an error and no
            // family.
            var spec = h?.Target as MaterialSpec;
            var data = spec?.DZC?.Elements?
                                       .ToList();
            if (data == null || data.Count == 0)
            {
                Logger.RecordError($"{StringTable.GetString1142()}{spec.x262cd5e0bd596373}");
                return null;
            }

            // Any element for which DR.xadc95605a1b30c73 returns less than 0.001 rejects the whole
            // profile, before any document is opened.
            if (data.Any(x => DR.xadc95605a1b30c73(x) < 0.001))
            {
                Logger.RecordError($"{StringTable.GetString1143()}{spec.x262cd5e0bd596373}");
                return null;
            }

            // Profile pieces are grouped into loops within settings.Tolerance. Settings must be
            // non-null here, which LoadOrCreateFamilySymbol ensures before calling.
            var sortedData = LineFitter.SortIntoLoops(data, settings.Tolerance);

            // Every loop must be closed within the same tolerance, because the solid extrusion
            // below needs closed profile loops.
            if (sortedData.Any(x => !GeometryExtensions.IsClosed(x, settings.Tolerance)))
            {
                Logger.RecordError($"{StringTable.GetString1144()}{spec.x262cd5e0bd596373}");
                return null;
            }

            Family result = null;

            // Unlike the template path, this name is the plain prefix plus
            // StringTable.GetString1145(), with no type-specific suffix and no search of the
            // folder.
            var fullNames = FamilyLibraryPath + StringTable.Text5() + h.GetTemplatePrefix() + StringTable.GetString1145();
            var uidoc = new UIDocument(doc);
            var openDoc = uidoc.Application.Application.OpenDocumentFile(fullNames);
            try
            {
                try
                {
                    // The template is expected to hold an extrusion whose sketch plane defines the
                    // profile frame. That extrusion is deleted once the new one is aligned.
                    var firstExtrusion = new FilteredElementCollector(openDoc)
                                           .OfClass(typeof(Extrusion))
                                           .FirstElement()
                                           as Extrusion;

                    var sp = ElementBuilders.xaf3d124704ed77fa(firstExtrusion.Sketch.SketchPlane.GetPlane());
                    // The transform maps a default CoordinateFrame onto the template's sketch
                    // plane, so profile loops given in a local frame land on that plane.
                    var transform = ArcFactory.xfe9ad054f7458394(new CoordinateFrame(), sp);

                    sortedData = sortedData.Select(x => ShapeTransforms.xd2d68041b53daa75(x, transform)).ToList();

                    // Each sorted loop becomes one CurveArray, so several closed loops give one
                    // extrusion with several profile loops.
                    var curves = new CurveArrArray();
                    foreach (var cate in sortedData)
                    {
                        curves.Append(ElementBuilders.xc3ac114fe07da46a(cate));
                    }

                    // Plane references, depth, direction and view come from the overload chosen by
                    // the record's runtime type. If any piece is absent, null is returned and the
                    // finally block still closes the template.
                    var (plane1, plane2, offsetHeight, location, view) = h.GetAlignmentReferences(openDoc);
                    if (plane1 == null || plane2 == null || double.IsNaN(offsetHeight) || location == null || view == null)
                        return null;

                    using (Transaction transaction = new Transaction(openDoc, StringTable.GetString1146()))
                    {
                        transaction.Start();

                        // The sketch plane is built on the first reference, so the extrusion
                        // starts there and runs offsetHeight along that plane's normal. Example:
                        // levels at 0 and 3 give offsetHeight 3.
                        var skechPlane = SketchPlane.Create(openDoc, plane1.ElementId);
                        var ext = openDoc.FamilyCreate.NewExtrusion(true, curves, skechPlane, offsetHeight);

                        var opt = new Options();
                        // References must be computed, otherwise the faces carry no Reference that
                        // NewAlignment can lock to.
                        opt.ComputeReferences = true;
                        var faces = ElementExtensions2.GetFaces(ext, opt, null);

                        // The face pointing against location is locked to plane1, and the face
                        // pointing along it to plane2. With location +Z, the bottom face goes to
                        // the first level and the top face to the second.
                        var faceFirst = faces.Where(x => x is PlanarFace)
                                             .FirstOrDefault(x => ((PlanarFace)x).FaceNormal.IsAlmostEqualTo(-location));
                        var faceSecond = faces.Where(x => x is PlanarFace)
                                             .FirstOrDefault(x => ((PlanarFace)x).FaceNormal.IsAlmostEqualTo(location));

                        // Aligning both faces to the reference planes makes the extrusion depth
                        // follow those planes when they move in the family.
                        openDoc.FamilyCreate.NewAlignment(view, plane1, faceFirst.Reference);
                        openDoc.FamilyCreate.NewAlignment(view, plane2, faceSecond.Reference);

                        // Deleted in the same transaction, after its sketch plane was read above,
                        // so only the new extrusion remains in the saved family.
                        openDoc.Delete(firstExtrusion.Id);
                        transaction.Commit();
                    }

                    // A separate transaction runs the DZc-based step after the geometry has been
                    // committed.
                    using (Transaction transaction = new Transaction(openDoc, StringTable.GetString1140()))
                    {
                        transaction.Start();
                        xb6b205d3997b8c87(openDoc, spec?.DZc);
                        transaction.Commit();
                    }

                    result = SaveAndLoadFamily(doc, openDoc, fileName, h, settings);
                }
                catch (Exception e) { Logger.RecordError(StringTable.GetString1141() + e.Message); }
            }
            finally { openDoc.Close(false); }

            return result;
        }

        static void ApplySymbolParameters(
            this ILinkSource h, FamilySymbol symbol, Calibration settings = null)
        {
            // Dynamic dispatch picks the ApplyParametersFromLink overload by the runtime type of
            // h. BeamSpec has its own path; every other type takes the ILinkSource one.
            dynamic dynH = h;
            FamilyElementHelpers.ApplyParametersFromLink(dynH, symbol, settings);
        }
        static void ApplyParametersFromLink(
            this BeamSpec h, FamilySymbol symbol, Calibration settings = null)
        {
            // BeamSpec reads its spec from dIL rather than Target, and writes only the offset
            // parameter through SetOffsetParameter.
            var source = (h?.dIL as MaterialSpec)?.DZC;
            if (source == null)
            {
                Logger.RecordError($"{StringTable.GetString1154()}{h.x262cd5e0bd596373}");
                return;
            }

            dynamic dynSource = source;
            FamilyElementHelpers.SetOffsetParameter(dynSource, symbol, settings);
        }
        static void ApplyParametersFromLink(
            this ILinkSource h, FamilySymbol symbol, Calibration settings = null)
        {
            // The runtime type of the DZC object picks the SetTypeParameters overload. A type
            // without its own overload reaches the IPhaseSource fallback, which only logs a
            // warning.
            var source = (h?.Target as MaterialSpec)?.DZC;
            if (source == null)
            {
                Logger.RecordError($"{StringTable.GetString1154()}{h.cvU}");
                return;
            }

            dynamic dynSource = source;
            FamilyElementHelpers.SetTypeParameters(dynSource, symbol, settings);
        }
        static void ApplyTypeParameters(
            this IPhaseSource h, FamilySymbol symbol, Calibration settings = null)
        {
            // Same dynamic dispatch as ApplyParametersFromLink, entered directly with the DZC
            // object when an existing family type is duplicated.
            dynamic dynH = h;
            FamilyElementHelpers.SetTypeParameters(dynH, symbol, settings);
        }

        #region 结构截面参数 / Structural Section Parameters
        /// <summary>
        /// Fixed built-in parameter ids cast from integers. Each SetTypeParameters overload writes
        /// its own subset of them.
        /// </summary>
        const BuiltInParameter SectionParameter02 = (BuiltInParameter)(-1005502);
        const BuiltInParameter SectionParameter03 = (BuiltInParameter)(-1005503);
        const BuiltInParameter SectionParameter04 = (BuiltInParameter)(-1005504);
        const BuiltInParameter SectionParameter05 = (BuiltInParameter)(-1005505);
        const BuiltInParameter SectionParameter08 = (BuiltInParameter)(-1005508);
        const BuiltInParameter SectionParameter09 = (BuiltInParameter)(-1005509);
        const BuiltInParameter SectionParameter24 = (BuiltInParameter)(-1005524);
        const BuiltInParameter SectionParameter25 = (BuiltInParameter)(-1005525);
        const BuiltInParameter SectionParameter27 = (BuiltInParameter)(-1005527);
        const BuiltInParameter SectionParameter28 = (BuiltInParameter)(-1005528);
        const BuiltInParameter SectionParameter29 = (BuiltInParameter)(-1005529);
        const BuiltInParameter SectionParameter30 = (BuiltInParameter)(-1005530);
        const BuiltInParameter SectionParameter31 = (BuiltInParameter)(-1005531);
        const BuiltInParameter SectionParameter32 = (BuiltInParameter)(-1005532);
        const BuiltInParameter SectionParameter33 = (BuiltInParameter)(-1005533);
        const BuiltInParameter SectionParameter34 = (BuiltInParameter)(-1005534);
        const BuiltInParameter SectionParameter36 = (BuiltInParameter)(-1005536);
        const BuiltInParameter SectionParameter63 = (BuiltInParameter)(-1005563);
        const BuiltInParameter SectionParameter65 = (BuiltInParameter)(-1005565);
        #endregion

        static void SetTypeParameters(
            this ShortSchedule h, FamilySymbol symbol, Calibration settings = null)
        {
            // Values are copied one to one into section parameters. Each write targets a different
            // parameter, so their order does not matter.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.Rate1, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.Rate2, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.Rate3, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter24, h.Rate4, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter28, h.Rate5, true);

            // Rate6 is never written. A value above settings.Tolerance is reported with the symbol
            // id, so settings must be non-null here.
            if (h.Rate6 > settings.Tolerance)
            {
                Logger.RecordWarning($"{StringTable.GetString1155()}{symbol.Id}");
            }
        }
        static void SetTypeParameters(
            this BandSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.FirstValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.SecondValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.ThirdValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter24, h.FourthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter28, h.FifthValue, true);
            // SixthValue is written to two different parameters.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter65, h.SixthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter27, h.SixthValue, true);

            // The remaining two parameters take the negated DLr and DLS values, read from the
            // object that DR.x806c5477434bcb02 returns for this record.
            var dict = DR.x806c5477434bcb02(h);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter08, -dict.DFJ.DLr, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter09, -dict.DFJ.DLS, true);

            // Either flag is only reported; the values already written stay in place.
            if (h.FirstFlag || h.SecondFlag)
            {
                Logger.RecordWarning(StringTable.GetString1156());
            }
        }
        static void SetTypeParameters(
            this RangeSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            // Only five values are mapped, and the fourth and fifth go to SectionParameter30 and
            // SectionParameter29. This overload has no negated values and no flag check.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.FirstValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.SecondValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter05, h.ThirdValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter29, h.FifthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter30, h.FourthValue, true);
        }
        static void SetTypeParameters(
            this ThresholdSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.FirstValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.SecondValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.ThirdValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter24, h.FourthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter28, h.FifthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter36, h.SixthValue, true);

            // Only SectionParameter08 is set from the negated DLr value for this type.
            var dict = DR.x806c5477434bcb02(h);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter08, -dict.DFJ.DLr, true);

            if (h.FirstFlag)
            {
                Logger.RecordWarning(StringTable.GetString1157());
            }
        }
        static void SetTypeParameters(
            this FilterSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.FirstValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter32, h.SecondValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter34, h.ThirdValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.FourthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter31, h.FifthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter33, h.SixthValue, true);

            var dict = DR.x806c5477434bcb02(h);
            // Only SectionParameter09 is set from the negated DLS value for this type.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter09, -dict.DFJ.DLS, true);
        }
        static void SetTypeParameters(
            this OffsetSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            // A single value goes to SectionParameter04.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter04, h.FirstValue, true);
        }
        static void SetTypeParameters(
            this LowSchedule h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.Rate1, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.Rate2, true);

            // Rate3 is not written. A value above settings.Tolerance is reported with the symbol
            // id.
            if (h.Rate3 > settings.Tolerance)
            {
                Logger.RecordWarning($"{StringTable.GetString1158()}{symbol.Id}");
            }
        }
        static void SetTypeParameters(
            this ExtendedSchedule h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.Rate1, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.Rate2, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.Rate3, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter24, h.Rate4, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter63, h.Rate5, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter28, h.Rate6, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter27, h.Rate7, true);

            var dict = DR.x806c5477434bcb02(h);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter08, -dict.DFJ.DLr, true);

            // IsEnabled only triggers a warning, after all writes are done.
            if (h.IsEnabled)
            {
                Logger.RecordWarning(StringTable.GetString1157());
            }
        }
        static void SetTypeParameters(
            this WideSchedule h, FamilySymbol symbol, Calibration settings = null)
        {
            // The first parameter takes DOT rather than a Rate field. This overload reads no extra
            // object and logs nothing.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.DOT, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.Rate2, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.Rate3, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter24, h.Rate4, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter63, h.Rate5, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter28, h.Rate6, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter27, h.Rate7, true);
        }
        static void SetTypeParameters(
            this BoundedSchedule h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.Rate1, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.Rate2, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter25, h.Rate3, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter24, h.Rate4, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter28, h.Rate5, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter27, h.Rate6, true);

            var dict = DR.x806c5477434bcb02(h);
            // Unlike the other overloads, SectionParameter09 takes DFj.DLS as it is, without
            // negation.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter09, dict.DFj.DLS, true);

            if (h.IsEnabled)
            {
                Logger.RecordWarning(StringTable.GetString1157());
            }
        }
        static void SetTypeParameters(
            this SimpleSchedule h, FamilySymbol symbol, Calibration settings = null)
        {
            // Rate1 and Doc go to SectionParameter04 and SectionParameter05, and nothing else is
            // set.
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter04, h.Rate1, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter05, h.Doc, true);
        }
        static void SetTypeParameters(
            this GainSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.FirstValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.SecondValue, true);
            // The third to fifth values go to parameters looked up by name from StringTable, not
            // by built-in id.
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1159(), h.ThirdValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1160(), h.FourthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1161(), h.FifthValue, true);
            // The four further named parameters are set to zero here. ExtendedSettings fills the
            // same names with its own values.
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1162(), 0d, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1163(), 0d, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1164(), 0d, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1165(), 0d, true);

            var dict = DR.x806c5477434bcb02(h);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter08, -dict.DFJ.DLr, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter09, -dict.DFJ.DLS, true);

            // SixthValue is never written. When it exceeds the tolerance, a warning with the
            // symbol id is logged.
            if (h.SixthValue > settings.Tolerance)
            {
                Logger.RecordWarning($"{StringTable.GetString1166()}{symbol.Id}");
            }
        }
        static void SetTypeParameters(
            this ExtendedSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter03, h.FirstValue, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter02, h.SecondValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1159(), h.ThirdValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1160(), h.FourthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1161(), h.FifthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1162(), h.SixthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1163(), h.SeventhValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1164(), h.EighthValue, true);
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1165(), h.NinthValue, true);

            var dict = DR.x806c5477434bcb02(h);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter08, -dict.DFJ.DLr, true);
            ElementExtensions.SetDoubleParameter(symbol, SectionParameter09, -dict.DFJ.DLS, true);
        }
        static void SetOffsetParameter(
            this OffsetSettings h, FamilySymbol symbol, Calibration settings = null)
        {
            // Writes the value to a parameter found by name rather than by built-in id.
            ElementExtensions.SetDoubleParameter(symbol, StringTable.GetString1167(), h.FirstValue, true);
        }


        static string GetFamilyName(this ILinkSource h)
        {
            // The target's own name wins. The DZC name is used only when the target's name is
            // blank.
            var nHName = h?.Target?.cvu;
            var oNHName = (h?.Target as MaterialSpec)?.DZC?.cvu;

            if (string.IsNullOrWhiteSpace(nHName) &&
                string.IsNullOrWhiteSpace(oNHName))
                return null;

            // If both names are present but differ, only a warning is recorded, and the target's
            // name is still used.
            if (!string.IsNullOrWhiteSpace(nHName) &&
                !string.IsNullOrWhiteSpace(oNHName) &&
                oNHName != nHName)
                Logger.RecordWarning(StringTable.GetString1168());

            var hName = !string.IsNullOrWhiteSpace(nHName) ? nHName
                                                           : oNHName;

            // A 'family:type' name keeps the trimmed part before the first colon. Example:
            // 'Beam:300x600' gives 'Beam'.
            if (hName.Contains(':'))
                return hName.Split(':')[0].Trim();

            // Without a colon, the template file name (or the bare prefix when none exists) is
            // cleaned by one pattern. It is joined by StringTable.Text3() to the record name,
            // which is cleaned by another pattern, has one fixed substring replaced and is
            // trimmed.
            var pre = Regex.Replace(h.FindTemplateFileName() ?? h.GetTemplatePrefix(),
                                    StringTable.GetString1169(), StringTable.Text9());
            var r2 = new Regex(StringTable.GetString1170());
            return pre + StringTable.Text3() + r2.Replace(hName, StringTable.Text9()).Replace(StringTable.CachedString631(), StringTable.Text0()).Trim();
        }
        static string GetSymbolName(this ILinkSource h)
        {
            var nHName = h?.Target?.cvu;
            var oNHName = (h?.Target as MaterialSpec)?.DZC?.cvu;

            if (string.IsNullOrWhiteSpace(nHName) &&
                string.IsNullOrWhiteSpace(oNHName))
                return null;

            // Same name preference as GetFamilyName, but with no warning on a mismatch.
            var hName = !string.IsNullOrWhiteSpace(nHName) ? nHName
                                                           : oNHName;

            // Keeps only the second colon-separated piece. Example: 'Beam:300x600' gives '300x600'
            // and 'A:B:C' gives 'B'. A name without a colon is returned unchanged.
            if (hName.Contains(':'))
                return hName.Split(':')[1].Trim();
            return hName;
        }
        static string FindTemplateFileName(this ILinkSource h)
        {
            var cate = (h?.Target as MaterialSpec)?.DZC?.GetType();
            // The lookup uses the exact runtime type of DZC. A subclass of a listed type finds no
            // suffix and gets null.
            if (!TemplateSuffixes.ContainsKey(cate))
                return null;

            var name = h.GetTemplatePrefix() + TemplateSuffixes[cate];
            // Searches the library folder with a pattern built from the prefix, the type suffix
            // and the template extension. If several files match, the first one Directory.GetFiles
            // lists is used.
            var path = Directory.GetFiles(FamilyLibraryPath,
                    StringTable.Text314() + name + StringTable.GetString1135()
                    )
                    .FirstOrDefault();
            // Only the bare file name is returned; LoadFamilyFromTemplate adds the folder and
            // extension again.
            if (!string.IsNullOrEmpty(path))
                return Path.GetFileNameWithoutExtension(path);

            return null;
        }
        static string GetTemplatePrefix(this ILinkSource h)
        {
            // Dynamic dispatch gives ColumnCategories and BeamSpec records their own prefixes;
            // every other record type gets the general one.
            dynamic dynH = h;
            return FamilyElementHelpers.GetTemplatePrefixFor(dynH);
        }
        static string GetTemplatePrefixFor(this ColumnCategories h)
        {
            return StringTable.GetString1171();
        }
        static string GetTemplatePrefixFor(this BeamSpec h)
        {
            return StringTable.GetString1172();
        }
        static string GetTemplatePrefixFor(this ILinkSource h)
        {
            return StringTable.GetString1173();
        }
        static (Reference plane1, Reference plane2, double offsetHeight, XYZ location, View view) GetAlignmentReferences(
            this ILinkSource h, Document doc)
        {
            // Picks the GetAlignmentReferencesFor overload by the runtime type of h, in the same
            // way as GetTemplatePrefix.
            dynamic dynH = h;
            return FamilyElementHelpers.GetAlignmentReferencesFor(dynH, doc);
        }
        static (Reference plane1, Reference plane2, double offsetHeight, XYZ location, View view) GetAlignmentReferencesFor(
            this ColumnCategories h, Document doc)
        {
            // A view with the expected name must exist in the template. Otherwise a tuple of nulls
            // and NaN is returned, which CreateExtrusionFamily checks before using any piece.
            var view =
                new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .FirstOrDefault(e => e.Name == StringTable.aWv())
                as View;
            if (view == null)
                return (null, null, double.NaN, null, null);

            // Two named levels bound the extrusion, and both must exist.
            var l1 =
                new FilteredElementCollector(doc)
                .OfClass(typeof(Level))
                .FirstOrDefault(e => e.Name == StringTable.aWW())
                as Level;
            var l2 =
                new FilteredElementCollector(doc)
                .OfClass(typeof(Level))
                .FirstOrDefault(e => e.Name == StringTable.aWw())
                as Level;
            if (l1 == null || l2 == null)
                return (null, null, double.NaN, null, null);

            var plane1 = l1.GetPlaneReference();
            var plane2 = l2.GetPlaneReference();
            // Depth is the elevation difference, positive when the second level lies above the
            // first. Example: levels at 0 and 3.5 give 3.5 along +Z.
            var offsetHeight = l2.ProjectElevation - l1.ProjectElevation;
            var location = XYZ.BasisZ;
            return (plane1, plane2, offsetHeight, location, view);
        }
        static (Reference plane1, Reference plane2, double offsetHeight, XYZ location, View view) GetAlignmentReferencesFor(
            this BeamSpec h, Document doc)
        {
            var view =
                new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .FirstOrDefault(e => e.Name == StringTable.aWv())
                as View;
            if (view == null)
                return (null, null, double.NaN, null, null);

            var l1 =
                new FilteredElementCollector(doc)
                .OfClass(typeof(ReferencePlane))
                .FirstOrDefault(e => e.Name == StringTable.aWX())
                as ReferencePlane;
            var l2 =
                new FilteredElementCollector(doc)
                .OfClass(typeof(ReferencePlane))
                .FirstOrDefault(e => e.Name == StringTable.aWx())
                as ReferencePlane;
            if (l1 == null || l2 == null)
                return (null, null, double.NaN, null, null);

            // Reference planes replace levels here, and the Z difference of their origins gives
            // the depth. Example: planes at Z -0.25 and 0.25 give 0.5.
            var plane1 = l1.GetReference();
            var plane2 = l2.GetReference();
            var offsetHeight = l2.GetPlane().Origin.Z - l1.GetPlane().Origin.Z;
            var location = XYZ.BasisZ;
            return (plane1, plane2, offsetHeight, location, view);
        }
        static (Reference plane1, Reference plane2, double offsetHeight, XYZ location, View view) GetAlignmentReferencesFor(
            this ILinkSource h, Document doc)
        {
            var view =
                new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .FirstOrDefault(e => e.Name == StringTable.aWY())
                as View;
            if (view == null)
                return (null, null, double.NaN, null, null);

            var l1 =
                new FilteredElementCollector(doc)
                .OfClass(typeof(ReferencePlane))
                .FirstOrDefault(e => e.Name == StringTable.aWy())
                as ReferencePlane;
            var l2 =
                new FilteredElementCollector(doc)
                .OfClass(typeof(ReferencePlane))
                .FirstOrDefault(e => e.Name == StringTable.aWZ())
                as ReferencePlane;
            if (l1 == null || l2 == null)
                return (null, null, double.NaN, null, null);

            var plane1 = l1.GetReference();
            var plane2 = l2.GetReference();
            // The first plane sits at a larger X than the second here, so the offset is l1 minus
            // l2 and the two references are returned in that order below; the extrusion direction is -X,
            // so the depth must be measured along that axis to come out positive.
            var offsetHeight = l1.GetPlane().Origin.X - l2.GetPlane().Origin.X;
            var location = -XYZ.BasisX;
            // Order is (plane1, plane2) on purpose: the caller aligns its first plane with the
            // face whose normal is opposite to location, and here location is -X.
            return (plane1, plane2, offsetHeight, location, view);
        }
        static string RemoveInvalidPathChars(string fileName)
        {
            // Combines both invalid-character sets without duplicates, then drops '\' and ':' from
            // the set. A full Windows path thus keeps its separators and drive colon.
            var invalidPathChars = Path.GetInvalidPathChars();
            var invalidFileNameChars = Path.GetInvalidFileNameChars();

            var allInvalidChars =
                invalidPathChars
                .Concat(invalidFileNameChars)
                .Distinct()
                .Where(ch => ch != '\\' && ch != ':')
                .ToArray();

            // Each remaining invalid character is replaced with StringTable.Text9(). Example: a
            // '?' or '*' inside the file name is replaced, while the 'C:\' at the start stays.
            foreach (var invalidChar in allInvalidChars)
            {
                fileName =
                    fileName
                    .Replace(invalidChar.ToString(), StringTable.Text9());
            }

            return fileName;
        }
        static void SetTypeParameters(
            this IPhaseSource e, FamilySymbol s, Calibration settings = null)
        {
            // Fallback when no specific overload fits the runtime type. Nothing is written; only a
            // warning naming the type and the symbol id is logged.
            Logger.RecordWarning(
                $"{StringTable.GetString1174()}{e.GetType().Name}{StringTable.GetString1175()}{s.Id}");
        }

        public static bool IsolateElements(
            this UIDocument uiDoc, IEnumerable<ElementId> ids)
        {
            // Checks run in order, and each failure logs and returns false: no UIDocument, no
            // document, a read-only document, or a transaction already open.
            var hasUidoc = uiDoc != null;
            var doc = uiDoc?.Document;
            if (!hasUidoc)
            {
                Logger.RecordError(StringTable.GetString1176());
                return false;
            }
            if (doc == null)
            {
                Logger.RecordWarning(StringTable.GetString1177());
                return false;
            }
            if (doc.IsReadOnly)
            {
                Logger.RecordWarning(StringTable.GetString1178());
                return false;
            }
            // A modifiable document means a transaction is already open. This method starts its
            // own transactions and may switch the active view, so it refuses to run in that state.
            if (doc.IsModifiable)
            {
                Logger.RecordError(StringTable.GetString1179());
                return false;
            }

            // The view is chosen before any transaction, because choosing it may create a 3D view
            // in a transaction of its own.
            var targetView = FindTargetView(doc, uiDoc.ActiveView, ids.ToList());
            if (targetView == null)
            {
                Logger.RecordWarning(StringTable.GetString1180());
                return false;
            }

            // The active view is switched outside any transaction, since Revit does not allow
            // changing it while the document is modifiable.
            uiDoc.ActiveView = targetView;

            using (var transaction = new Transaction(doc, StringTable.GetString1181()))
            {
                transaction.Start();
                // Hidden categories and elements are revealed first, so the temporary isolation
                // then shows the requested elements instead of isolating invisible ones.
                RevealElements(doc, targetView, ids.ToList());
                targetView.IsolateElementsTemporary(ids.ToList());
                transaction.Commit();
            }
            return true;
        }
        static View FindTargetView(
            Document doc, View origView, List<ElementId> ids)
        {
            // Ids that resolve to no element are only reported. They are left out of the
            // view-specific check but still count in the later checks on ids.
            var invalids =
                ids.Where(e => doc.GetElement(e) == null)
                   .ToList();
            if (invalids.Count > 0)
                Logger.RecordWarning(
                    StringTable.GetString1182() +
                    string.Join(StringTable.Text240(), invalids.Select(id => ElementExtensions2.ToLongId(id)))
                    );

            var elmIds = ids.Where(e => doc.GetElement(e) != null)
                            .ToList();
            var viewSpecificIds =
                elmIds.Where(e => doc.GetElement(e).ViewSpecific)
                      .ToList();

            // Holds as longs the ids that are not view-specific. It is used to tell whether the
            // elements that annotations point to were also requested.
            var viewSpecificTodo =
                ids.Except(viewSpecificIds)
                   .Select(e => ElementExtensions2.ToLongId(e))
                   .ToHashSet();

            // View-specific elements decide the view, because they can only be shown in their
            // owner view.
            if (viewSpecificIds.Count > 0)
            {
                var firstElm = doc.GetElement(viewSpecificIds.First());
                var firstViewId = firstElm.OwnerViewId;

                // Elements owned by different views cannot be isolated in one view. Null is
                // returned, and IsolateElements then logs a warning.
                if (!viewSpecificIds.All(e => doc.GetElement(e).OwnerViewId == firstViewId))
                {
                    Logger.RecordWarning(StringTable.GetString1183());
                    return null;
                }

                // Elements that the annotations point to should also be in the request. Any that
                // are not are listed in a warning, but this does not change the chosen view.
                var uniqueviewSpecificIds =
                    viewSpecificIds.GetReferencedElementIds(doc)
                                   .Select(id => ElementExtensions2.ToLongId(id))
                                   .ToList();

                if (uniqueviewSpecificIds.Count > 0)
                {
                    // Example: a tag on wall 20 with ids {tag, 20} reports nothing. With ids {tag}
                    // alone, 20 is listed.
                    var nonConformingIds =
                        uniqueviewSpecificIds.Where(e => !viewSpecificTodo.Contains(e))
                                             .Distinct()
                                             .ToList();

                    if (nonConformingIds.Count > 0)
                    {
                        Logger.RecordWarning(
                            StringTable.GetString1184() +
                            string.Join(StringTable.Text240(), nonConformingIds) +
                            StringTable.GetString1185()
                            );
                    }
                }

                // Returns the owner view of the first view-specific element, which the check above
                // makes the owner of all of them.
                return doc.GetElement(firstViewId) as View;
            }

            // Schedules, drafting views and sheets are never reused for isolation.
            if (origView != null &&
                !(origView is ViewSchedule) &&
                !(origView is ViewDrafting) &&
                !(origView is ViewSheet))
            {
                // The current view is kept only if every requested id resolves to an element that
                // the view's collector returns. A single miss sends the choice to the 3D view.
                var todos = new FilteredElementCollector(doc, origView.Id).ToElementIds();
                var isApplying = ids.All(e => doc.GetElement(e) is Element elm &&
                                              todos.Contains(e));

                if (isApplying)
                    return origView;
            }
            // Last resort is the default 3D view, created when none exists. This returns null if
            // the document has no three-dimensional view family type.
            return GetOrCreate3DView(doc);
        }
        static void RevealElements(
            Document doc, View view, List<ElementId> ids)
        {
            foreach (var id in ids)
            {
                var elm = doc.GetElement(id);
                var cate = elm?.Category;
                // The category is unhidden only when this view lets its visibility be controlled
                // and it is currently hidden.
                if (cate != null &&
                    cate.get_AllowsVisibilityControl(view) &&
                    view.GetCategoryHidden(cate.Id))
                {
                    view.SetCategoryHidden(cate.Id, false);
                }

                // Ids that resolve to no element are skipped here.
                if (elm != null && elm.IsHidden(view))
                {
                    var id2s = new List<ElementId> { id };
                    try
                    {
                        // A failure to unhide one element is ignored, so the remaining elements
                        // are still revealed.
                        view.UnhideElements(id2s);
                    }
                    catch { }
                }
            }
            // Crop boxes are turned off so elements outside the crop region are not cut away
            // during isolation.
            var view3d = view as View3D;
            if (view3d != null &&
                view3d.CropBoxActive) view3d.CropBoxActive = false;

            if (view.CropBoxActive) view.CropBoxActive = false;
        }
        static View3D GetOrCreate3DView(Document doc)
        {
            // An existing 3D view found by Find3DView is reused; a new view is made only when
            // there is none.
            var view3d = ElementExtensions2.Find3DView(doc);
            if (view3d != null) return view3d;

            // The first three-dimensional view family type is taken. Without one no view is
            // created, and null is returned.
            var vftId =
                new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Cast<ViewFamilyType>()
                .FirstOrDefault(vt => vt.ViewFamily == ViewFamily.ThreeDimensional)
                ?.Id;

            if (vftId != null)
            {
                // Creation runs in its own transaction, which is why IsolateElements requires that
                // no transaction is open.
                using (var transaction = new Transaction(doc, StringTable.GetString1186()))
                {
                    transaction.Start();
                    view3d = View3D.CreateIsometric(doc, vftId);
                    view3d.Name = StringTable.GetString1187();
                    transaction.Commit();
                }
            }

            return view3d;
        }

        static ICollection<ElementId> GetReferencedElementIds(
            this IEnumerable<ElementId> ids, Document doc)
        {
            // Collects the ids that annotations refer to. Duplicates are allowed here;
            // FindTargetView removes them afterwards with Distinct.
            var conforming = new List<ElementId>();
            foreach (var id in ids)
            {
                var elm = doc.GetElement(id);

                // A tag contributes every local element it tags.
                if (elm is IndependentTag indTag)
                    conforming.AddRange(indTag.GetTaggedLocalElementIds().ToList());

                // A hosted family instance contributes its host.
                if (elm is FamilyInstance fi &&
                    fi.Host != null)
                {
                    conforming.Add(fi.Host.Id);
                }

                // Dimensions contribute only the element of their first reference. SpotDimension
                // derives from Dimension, so a spot dimension passes both checks and adds its
                // first reference twice.
                if (elm is Dimension dim &&
                    dim.References.Size > 0)
                {
                    var r = dim.References[0];
                    if (r != null)
                    {
                        conforming.Add(r.ElementId);
                    }
                }

                if (elm is SpotDimension spotDim &&
                    spotDim.References.Size > 0)
                {
                    var r = spotDim.References[0];
                    if (r != null)
                    {
                        conforming.Add(r.ElementId);
                    }
                }
            }

            return conforming;
        }

        public static Family LoadFamilyFromLibrary(
            this ListingSettings h, Document doc, string category, string fullCategory)
        {
            // Returns null without a catalog, a document or a resolved path. Only the first
            // resolved path is loaded.
            if (h?.Catalog == null || doc == null)
                return null;

            var loadPathNames =
                MappingResolver.GetLoadPathNames(h.Catalog, category, fullCategory, null);

            var loadPathName = loadPathNames?.FirstOrDefault();

            if (loadPathName == null)
                return null;

            // The FamilyLoadOptions built from h decide how a family that is already loaded is
            // treated. The out family is returned as Revit sets it, and the bool result is not
            // checked.
            doc.LoadFamily(loadPathName, new FamilyLoadOptions(h), out var family);
            return family;
        }
        public static FamilySymbol LoadFamilySymbolFromLibrary(
            this ListingSettings h, Document doc, string category, string fullCategory, string name)
        {
            if (h?.Catalog == null || doc == null)
                return null;

            var loadPathNames =
                MappingResolver.GetLoadPathNames(h.Catalog, category, fullCategory, name);

            var loadPathName = loadPathNames?.FirstOrDefault();

            if (loadPathName == null)
                return null;

            // The symbol is activated only after a successful load. When nothing loads, whatever
            // the out parameter holds is returned.
            var hasLoaded =
                doc.LoadFamilySymbol(loadPathName, name, new FamilyLoadOptions(h), out var symbol);
            if (hasLoaded && !symbol.IsActive)
                symbol.Activate();
            return symbol;
        }

        public static void LoadPluginAssembly()
        {
            // 执行程序的完整目录 / Command Directory
            var commandDir = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            // The DLL path is built from the folder of the running host executable plus three
            // fixed segments.
            var dllFilePath = Path.Combine(commandDir, StringTable.GetString1188(), StringTable.GetString1189(), StringTable.GetString1190());
            if (File.Exists(dllFilePath))
            {
                try
                {
                    // Any load failure is swallowed, and the returned Assembly is not kept.
                    // Loading only brings its types into the process.
                    var dll = System.Reflection.Assembly.LoadFrom(dllFilePath);
                }
                catch
                {
                }
            }
        }

        internal static void LogMaterialId(this Material h)
        {
            // The material id is added to the title only for a non-null material, and the result
            // is logged as a note.
            var title = StringTable.GetString1191();
            if (h != null)
                title = string.Format(StringTable.GetString1192(), title, ElementExtensions2.ToLongId(h.Id));

            Logger.RecordNote(title);
        }

        internal static void LogElementIdMessage(Element h)
        {
            Logger.RecordNote(
                $"{StringTable.GetString1193()}{h.Id}{StringTable.GetString1194()}");
        }

        public static IEnumerable<ElementId> GetWorksetFilteredElementIds(
            this Document doc)
        {
            // The worksets to show are the union of two id sets. When its count equals the count
            // of all worksets, null is returned and no collector is built; only counts are
            // compared, not ids.
            var renderedIds =
                ElementExtensions2.x75f226f197bb4e9c(doc)
                   .Union(ElementExtensions2.GetUserWorksetIds(doc))
                   .ToList();
            var allIds = ElementExtensions2.GetWorksetIds(doc).ToList();
            if (renderedIds.Count == allIds.Count)
                return null;

            var reorder =
                new FilteredElementCollector(doc);
            // Builds whichever filter needs fewer parts. Example: with 10 worksets and 3 shown, 3
            // < 5 gives an OR of 3 inclusion filters. With 7 shown, 7 is not below 5, so an AND of
            // the other 3 as exclusion filters is used.
            if (renderedIds.Count < (allIds.Count / 2)) // 包含方更好 / Benefits from inclusive methods
            {
                var ids = renderedIds;
                reorder = reorder
                          .WherePasses(new LogicalOrFilter(
                              ids.Select(x => new ElementWorksetFilter(x))
                                 .Cast<ElementFilter>()
                                 .ToList()
                                 )
                              );
            }
            else // 排除方更好 / Benefits from exclusive methods
            {
                var ids = allIds.Except(renderedIds);
                reorder = reorder
                          .WherePasses(new LogicalAndFilter(
                              ids.Select(x => new ElementWorksetFilter(x, true))
                                 .Cast<ElementFilter>()
                                 .ToList()
                                 )
                              );
            }
            // Returns the ids of all elements in the whole document that pass the workset filter.
            return reorder.ToElementIds();
        }
        public static Reference ParseStableReference(
            this Reference h, Document doc)
        {
            // A reference whose LinkedElementId is -1 points into no linked element; it is not
            // rewritten and gives null.
            if (ElementExtensions2.ToLongId(h.LinkedElementId) == -1) return null;

            var sr = h.ConvertToStableRepresentation(doc);
            // The stable string is split on ':' and rebuilt piece by piece, with
            // StringTable.Text70() between pieces.
            var ss = sr.Split(':');

            var newSr = string.Empty;
            var isFirstId = true;
            foreach (var s0 in ss)
            {
                var s = s0;
                // A piece that contains the marker text is swapped for one of two fixed values,
                // chosen by how the text built so far ends.
                if (s.Contains(StringTable.GetString1195()))
                {
                    if (newSr.EndsWith(StringTable.GetString1196()))
                        s = StringTable.GetString1195();
                    else
                        s = StringTable.GetString1197();
                }
                // The first piece starts the string with no leading separator; each later piece is
                // appended after one.
                if (!isFirstId)
                    newSr = newSr + StringTable.Text70() + s;
                else
                {
                    newSr = s;
                    isFirstId = false;
                }
            }

            // The rewritten string is parsed back into a Reference for the same document.
            return Reference.ParseFromStableRepresentation(doc, newSr);
        }

        public static Dictionary<ElementId, ElementCriterion> BuildFilterDictionary(
            this ElementCriterion h, Document doc)
        {
            // Maps an element id to the criterion that applies to it. InvalidElementId collects
            // the criteria that depend on no ValueToggle.
            var result = new Dictionary<ElementId, ElementCriterion>();
            var all = x2a0e6201bcc55f9d.am.x4c1a7da1d5fd7a9a(h, typeof(ValueToggle));
            foreach (var hc in all)
            {
                // One failing criterion makes the whole result null instead of a partial
                // dictionary.
                if (!hc.AddCriterion(doc, result)) return null;
            }

            return result;
        }
        static bool AddCriterion(
            this ElementCriterion a1, Document doc, Dictionary<ElementId, ElementCriterion> result)
        {
            // A null criterion, or a bare ValueToggle, cannot be placed and fails.
            if (a1 == null) return false;

            if (a1 is ValueToggle)
            {
                Logger.RecordError(StringTable.GetString1198());
                return false;
            }

            // Structure rules are checked before any ValueToggle is resolved, so an invalid
            // criterion is never changed.
            if (!a1.IsCriterionValid()) return false;

            // 要么无 ValueToggle，要么唯一 ValueToggle / Either no ValueToggle or one ValueToggle
            var depend = x2a0e6201bcc55f9d.ao.x322fc44715d68497(a1, typeof(ValueToggle));
            // With no ValueToggle, the criterion applies regardless of element and is stored under
            // InvalidElementId.
            if (depend.Count == 0)
            {
                result.MergeCriterion(a1, ElementId.InvalidElementId);
                return true;
            }
            else if (depend.Count == 1)
            {
                var b1 = (ValueToggle)depend[0];
                // A single ValueToggle is resolved to element ids through its ValueText and
                // IsValued. Finding none is an error; finding several only gives a warning.
                var index_s = ElementExtensions2.x2c3863151d949902(doc,
                        b1.ValueText, b1.IsValued, null
                        );
                if (index_s.Count == 0)
                {
                    Logger.RecordError(StringTable.GetString1199() + b1.ValueText + StringTable.Text168());
                    return false;
                }
                else if (index_s.Count > 1)
                {
                    Logger.RecordWarning(
                        StringTable.GetString1200() + b1.ValueText +
                        StringTable.GetString1201());
                }

                // For each resolved id, the toggle is removed and the criterion is passed through
                // x2a0e6201bcc55f9d.an.x411519491c3678d7. The result is merged under that id. Two
                // or more ValueToggles end in false.
                foreach (var id in index_s)
                {
                    a1.RemoveChild(b1);
                    a1 = x2a0e6201bcc55f9d.an.x411519491c3678d7(a1);
                    result.MergeCriterion(a1, id);
                }

                return true;
            }

            return false;
        }
        static void MergeCriterion(
            this Dictionary<ElementId, ElementCriterion> target, ElementCriterion element, ElementId key)
        {
            // The first criterion for a key is stored as it is. A second turns the entry into a
            // new ChildList holding both, and later ones are appended. Example: A, B, C under one
            // id give ChildList [A, B, C].
            if (target.ContainsKey(key))
            {
                var prevHd = target[key];
                // An existing ChildList entry is extended in place, including one that was itself
                // stored as a criterion.
                if (prevHd is ChildList childList)
                    childList.Entries.Add(element);
                else
                {
                    var logOr = new ChildList();
                    logOr.Entries.Add(prevHd);
                    logOr.Entries.Add(element);
                    target[key] = logOr;
                }
            }
            else
                target[key] = element;
        }
        static bool RemoveChild(this ElementCriterion a1, ElementCriterion b1)
        {
            // For a SingleChild, the Owner is cleared when it is the target; otherwise the search
            // continues inside the Owner.
            if (a1 is SingleChild hc)
            {
                if (hc.Owner == b1)
                {
                    hc.Owner = null;
                    return true;
                }
                return RemoveChild(hc.Owner, b1);
            }
            else if (a1 is AnnotatedBase hlf)
            {
                // For an AnnotatedBase, the target is removed from the child list returned for it.
                // Otherwise each child is searched in turn, and the first successful removal ends
                // the search.
                var all = x2a0e6201bcc55f9d.ao.xaab2c7006d339ca0(hlf);
                if (all.Contains(b1))
                {
                    all.Remove(b1);
                    return true;
                }

                foreach (var h in all)
                {
                    var r = RemoveChild(h, b1);
                    if (r) return r;
                }
            }

            // False means the target was not found anywhere below a1.
            return false;
        }
        static bool IsCriterionValid(this ElementCriterion a1)
        {
            if (a1 is SingleChild hc)
            {
                var x = hc.Owner;
                // A SingleChild must have an Owner. The Owner may not be a ValueToggle and may
                // contain no further SingleChild or ValueToggle below it.
                if (x == null) return false;
                else if (x.GetType() == typeof(ValueToggle))
                {
                    Logger.RecordError(StringTable.GetString1202());
                    return false;
                }
                else if (x2a0e6201bcc55f9d.ao.x322fc44715d68497(x, typeof(SingleChild)).Count != 0)
                {
                    Logger.RecordError(StringTable.GetString1203());
                    return false;
                }
                else if (x2a0e6201bcc55f9d.ao.x322fc44715d68497(x, typeof(ValueToggle)).Count != 0)
                {
                    Logger.RecordError(StringTable.GetString1204());
                    return false;
                }

                // When those rules hold, the Owner itself must also pass the same checks.
                return x.IsCriterionValid();
            }
            else if (a1 is AnnotatedBase hlf)
            {
                var all = x2a0e6201bcc55f9d.ao.xaab2c7006d339ca0(hlf);
                // A ValueToggle that sits directly inside a ChildList, or is the only child of a
                // ChildCollection, is rejected.
                if (all.Any(child => child.GetType() == typeof(ValueToggle)) &&
                    (a1 is ChildList ||
                    (a1 is ChildCollection && all.Count == 1)))
                {
                    Logger.RecordError(StringTable.GetString1205());
                    return false;
                }
                // Every child must pass. An AnnotatedBase with no children passes.
                return all.All(child => child.IsCriterionValid());
            }

            // Any other criterion type is valid as it is.
            return true;
        }

        internal static void LogElementWithKind(
            this Element h, ElementKind c)
        {
            // The element kind is always formatted in. Type, id and name are appended only when
            // the element exists.
            var title = string.Format(StringTable.GetString1214(), c);
            if (h != null)
                title += string.Format(StringTable.GetString1215(),
                    h.GetType(), ElementExtensions2.ToLongId(h.Id), h.Name);
            Logger.RecordWarning(title);
        }
        internal static void LogStructuralMaterialType(this StructuralMaterialType h)
        {
            Logger.RecordWarning(
                StringTable.GetString1216() +
                h.ToString() +
                StringTable.GetString1217());
        }
        internal static void LogFamilySymbolName(this FamilySymbol h)
        {
            Logger.RecordWarning(
                StringTable.GetString1218() +
                h.Name +
                StringTable.GetString1219() +
                ElementExtensions2.ToLongId(h.Id).ToString());
        }
        internal static void LogMissingElement(this Element h, IProperties i)
        {
            // A warning is written only when the element is null; a found element produces no
            // output.
            if (h == null)
                Logger.RecordWarning(
                    string.Format(StringTable.GetString1220(),
                        i.cvU)
                    );
        }
        internal static void LogEmptyMessage()
        {
            Logger.RecordWarning(StringTable.GetString1221());
        }

        internal static void LogNullItem(this IProperties h)
        {
            var title = StringTable.GetString1222();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordWarning(title);
        }
        internal static void LogNullProperties(
            this RecordBase h, IEnumerable<string> propertyNames = null)
        {
            var lackingPropertyNames = new List<string>();

            var type = h.GetType();
            // With no names given, every public property of the runtime type is read by
            // reflection. Otherwise only the named properties are read.
            if (propertyNames == null)
            {
                var pInfos = type.GetProperties();
                foreach (var pInfo in pInfos)
                {
                    if (pInfo.GetValue(h) == null)
                        lackingPropertyNames.Add(pInfo.Name);
                }
            }
            else
            {
                foreach (var propertyName in propertyNames)
                {
                    if (type.GetProperty(propertyName).GetValue(h) == null)
                        lackingPropertyNames.Add(propertyName);
                }
            }

            if (lackingPropertyNames.Count > 0)
            {
                var msg = string.Format(StringTable.GetString1224(),
                            string.Join(StringTable.Text240(), lackingPropertyNames),
                            h.x262cd5e0bd596373);

                // When the record maps to a reference id, that id is appended to the warning.
                var refId = ElementExtensions2.x62cf46674928f1cb((IProperties)h);
                if (refId != null)
                    msg += string.Format(StringTable.GetString1225(), ElementExtensions2.ToLongId(refId));

                Logger.RecordWarning(msg);
            }
        }
        internal static void LogInstanceNameId(this FamilyInstance h)
        {
            Logger.RecordWarning(
                string.Format(StringTable.GetString1226(),
                    ElementExtensions2.ToLongId(h.Id), h.Name));
        }

        internal static void LogText(this string h)
        {
            Logger.RecordWarning(
                    string.Format(StringTable.GetString1227(), h));
        }
        internal static void LogPqGuid(this Position2 h)
        {
            Logger.RecordWarning(
                string.Format(StringTable.GetString1228(),
                    h.x262cd5e0bd596373));
        }
        internal static void LogPqAlternate(this Position2 h)
        {
            Logger.RecordWarning(
                string.Format(StringTable.GetString1229(),
                    h.x262cd5e0bd596373));
        }

        internal static void LogHostAttributesId(this HostObjAttributes h)
        {
            Logger.RecordWarning(
                string.Format(StringTable.GetString1230(),
                    ElementExtensions2.ToLongId(h.Id)));
        }
        internal static void LogCountedGuid(this RoofType h)
        {
            // The count of dcf is printed together with the record identifier.
            Logger.RecordWarning(
                string.Format(StringTable.GetString1231(),
                    h.dcf.Count, h.x262cd5e0bd596373));
        }

        internal static void LogSymbolIdOnly(this FamilySymbol h)
        {
            Logger.RecordWarning(
                string.Format(StringTable.GetString1232(),
                    ElementExtensions2.ToLongId(h.Id)));
        }
        internal static void LogInstanceFirst(this FamilyInstance h)
        {
            var title = StringTable.GetString1233();
            if (h != null)
                title = string.Format(StringTable.GetString1234(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogInstanceSecond(this FamilyInstance h)
        {
            var title = StringTable.GetString1235();
            if (h != null)
                title = string.Format(StringTable.GetString1236(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogPTGuid(this ILinkSource h)
        {
            var title = StringTable.GetString1237();
            if (h != null)
                title = string.Format(StringTable.GetString1238(), title, h.cvU);
            Logger.RecordWarning(title);
        }

        internal static void LogHostObjectVariantA(this HostObject h)
        {
            var title = StringTable.GetString1239();
            if (h != null)
                title = string.Format(StringTable.GetString1234(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogHostObjectVariantB(this HostObject h)
        {
            var title = StringTable.GetString1240();
            if (h != null)
                title = string.Format(StringTable.GetString1234(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogElementVariant(this Element h)
        {
            var title = StringTable.GetString1241();
            if (h != null)
                title = string.Format(StringTable.GetString1234(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }

        internal static void LogSOVariantA(this IBeam h)
        {
            var title = StringTable.GetString1242();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordWarning(title);
        }
        internal static void LogSOVariantB(this IBeam h)
        {
            var title = StringTable.GetString1243();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordWarning(title);
        }

        internal static void LogRsGuid(this IRatingRecord h)
        {
            var title = StringTable.GetString1244();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordWarning(title);
        }

        internal static void LogMaterialVariant(this Material h)
        {
            var title = StringTable.GetString1245();
            // Shares its base text with LogInstanceVariant but uses a different format string for
            // the id.
            if (h != null)
                title = string.Format(StringTable.GetString1246(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogInstanceVariant(this FamilyInstance h)
        {
            var title = StringTable.GetString1245();
            if (h != null)
                title = string.Format(StringTable.GetString1234(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogElementLabel(this Element h)
        {
            var title = StringTable.GetString1247();
            if (h != null)
                title = string.Format(StringTable.GetString1234(), title, ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }

        internal static void LogItemTypeName(this IProperties h)
        {
            var title = StringTable.GetString1248();
            // Uses cvu (not cvU) together with the record's full type name, built by interpolation
            // instead of a format string.
            if (h != null)
                title = $"{title}{StringTable.GetString1249()}{h.cvu}{StringTable.GetString1250()}{h.GetType().FullName}{StringTable.Text168()}";
            Logger.RecordError(title);
        }
        internal static void LogItemLabel(this IProperties h)
        {
            var title = StringTable.GetString1251();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordError(title);
        }

        internal static void LogMFDetails(this Contact h)
        {
            var title = StringTable.GetString1252();
            if (h != null)
                title = string.Format(StringTable.GetString1253(), title, h.x262cd5e0bd596373, h.Phone);
            Logger.RecordError(title);
        }
        internal static void LogJOGuid(this IExportSet h)
        {
            var title = StringTable.GetString1254();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordError(title);
        }
        internal static void LogTypedItem(
            this IDescribable h, Type t = null)
        {
            var title = StringTable.GetString1255();

            // Records that are IProperties also show their cvU. A type passed as t is appended by
            // its full name.
            if (h is IProperties gh)
                title = string.Format(StringTable.GetString1256(),
                    title, gh.cvU, h.GetType().FullName);
            else
                title = string.Format(StringTable.GetString1257(),
                    title, h.GetType().FullName);

            if (t != null)
                title = string.Format(StringTable.GetString1258(),
                    title, t.FullName);

            Logger.RecordError(title);
        }

        internal static void LogElementIdOnly(this Element h)
        {
            Logger.RecordWarning(
                string.Format(StringTable.GetString1259(), ElementExtensions2.ToLongId(h.Id)));
        }
        internal static void LogCurveKind(this Curve h)
        {
            // Only the last dot-separated part of the type name is kept. Example:
            // Autodesk.Revit.DB.Line prints as Line.
            Logger.RecordError(
                string.Format(StringTable.GetString1260(),
                    h.GetType().ToString().Split('.').Last()));
        }
        internal static void LogNoArgs()
        {
            Logger.RecordWarning(StringTable.GetString1261());
        }

        internal static void LogItemGuidA(this IProperties h)
        {
            var title = StringTable.GetString1262();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordWarning(title);
        }
        internal static void LogItemGuidB(this IProperties h)
        {
            var title = StringTable.GetString1263();
            if (h != null)
                title = string.Format(StringTable.GetString1223(), title, h.cvU);
            Logger.RecordWarning(title);
        }

        internal static void LogInstanceHostA(this FamilyInstance h)
        {
            // The id part is appended to the base text instead of being formatted around it, as in
            // the neighbouring helpers.
            var title = StringTable.GetString1264();
            if (h != null)
                title += string.Format(StringTable.GetString1265(),
                    ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogInstanceHostB(this FamilyInstance h)
        {
            var title = StringTable.GetString1266();
            if (h != null)
                title += string.Format(StringTable.GetString1265(),
                    ElementExtensions2.ToLongId(h.Id));
            Logger.RecordWarning(title);
        }
        internal static void LogPlacementAndHost(this FamilyInstance h)
        {
            // The placement type is read from the instance's family symbol before the message is
            // built.
            var placementType = ((FamilySymbol)h.Document.GetElement(h.GetTypeId())).Family.FamilyPlacementType;
            Logger.RecordWarning(
                $"{StringTable.GetString1267()}{placementType}{StringTable.GetString1268()}{(h == null ? (long?)null : ElementExtensions2.ToLongId(h.Id))}");
        }
        internal static void LogHostIdA(this FamilyInstance h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1269()}{(h == null ? (long?)null : ElementExtensions2.ToLongId(h.Id))}");
        }
        internal static void LogHostIdB(this FamilyInstance h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1270()}{(h == null ? (long?)null : ElementExtensions2.ToLongId(h.Id))}");
        }
        internal static void LogPlacementAndHostAlt(this FamilyInstance h)
        {
            var placementType = ((FamilySymbol)h.Document.GetElement(h.GetTypeId())).Family.FamilyPlacementType;
            Logger.RecordWarning(
                $"{StringTable.GetString1267()}{placementType}{StringTable.GetString1271()}{(h == null ? (long?)null : ElementExtensions2.ToLongId(h.Id))}");
        }
        internal static void LogInstanceIdA(this FamilyInstance h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1272()}{ElementExtensions2.ToLongId(h.Id)}");
        }
        internal static void LogInstanceIdB(this FamilyInstance h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1273()}{ElementExtensions2.ToLongId(h.Id)}");
        }
        internal static void LogInstanceIdC(this FamilyInstance h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1274()}{ElementExtensions2.ToLongId(h.Id)}");
        }
        internal static void LogInstanceIdD(this FamilyInstance h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1275()}{ElementExtensions2.ToLongId(h.Id)}");
        }

        internal static void LogElementDocumentTitle(this Element h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1276()}{h.GetType()}{StringTable.GetString1277()}{StringTable.GetString1278()}{h.GetType()}{StringTable.GetString1279()}{h.Document.Title}{StringTable.GetString1280()}");
        }
        internal static void LogElementIdAlt(Element h)
        {
            Logger.RecordWarning(
                $"{StringTable.GetString1281()}{h.Id}{StringTable.GetString1282()}");
        }

        /// <summary>
        /// Maps the exact runtime type of a section record to its template file suffix.
        /// GainSettings and ExtendedSettings share one suffix, and unlisted types get no template.
        /// </summary>
        readonly static Dictionary<Type, string> TemplateSuffixes = new Dictionary<Type, string>
        {
            {typeof(ShortSchedule), StringTable.GetString1284()},
            {typeof(BandSettings), StringTable.GetString1285()},
            {typeof(RangeSettings), StringTable.GetString1286()},
            {typeof(ThresholdSettings), StringTable.GetString1287()},
            {typeof(OffsetSettings), StringTable.GetString1288()},
            {typeof(FilterSettings), StringTable.GetString1289()},
            {typeof(LowSchedule), StringTable.MV()},
            {typeof(ExtendedSchedule), StringTable.Mv()},
            {typeof(WideSchedule), StringTable.MW()},
            {typeof(BoundedSchedule), StringTable.Mw()},
            {typeof(SimpleSchedule), StringTable.MX()},
            {typeof(GainSettings), StringTable.Mx()},
            {typeof(ExtendedSettings), StringTable.Mx()},
            {typeof(SampleList), StringTable.MY()}
        };
    }
}
