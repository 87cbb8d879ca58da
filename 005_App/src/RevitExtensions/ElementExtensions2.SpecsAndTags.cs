/*
 * Extension helpers over Revit API types that turn spec and unit names into ForgeTypeId values and
 * back, read tags, geometry and views, and gather sets of parameter ids for categories. Two static
 * name-to-ForgeTypeId dictionaries are filled by reflection on first use, then shared by every
 * spec and unit lookup. Parameter id collection runs from the category entry points through
 * GetUniqueElementIds or GetRelatedParameterIds into CollectParameterIds, which merges ids into
 * one HashSet<long>. Most helpers log through Logger and return null when input is null, missing
 * or of an unsupported kind.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using System.Linq;
using System.Collections.Generic;
using App.Sections;
using App.Labels;
using App.Strings;
using App.Exports;
using AssemblyHooks;
using Configuration4;
using CurveGeometry;
using Documents2;
using Geometry;
using App.Links;
using System;
using System.Reflection;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        /// <summary>Zwraca wewnętrzny ID typu danych na podstawie łańcucha znaków</summary>
        public static ForgeTypeId SpecTypeIdFromName(this string s)
        {
            // The map is built on the first call only; later calls reuse it, so a spec name is
            // resolved by one dictionary lookup.
            if (_dicFrogeTypeForParamMetric == null) InitSpecTypeIds();

            // Blank or whitespace input returns null without a warning; only a non-blank name that
            // is not a key is logged.
            if (!string.IsNullOrWhiteSpace(s))
            {
                // Keys are SpecTypeId property names compared with the default case-sensitive
                // comparer, so "Length" matches but "length" does not.
                if (_dicFrogeTypeForParamMetric.ContainsKey(s))
                    return _dicFrogeTypeForParamMetric[s];

                Logger.RegisterWarning(StringTable.SpecNotFoundText() + s + StringTable.NotFoundSuffixText());
            }
            return null;
        }

        /// <summary>
        /// Fills the spec map with one entry per ForgeTypeId-valued property declared on
        /// SpecTypeId, keyed by property name. Members of nested classes such as SpecTypeId.String
        /// are not properties of SpecTypeId itself, so they are not added. The build is bracketed
        /// by RegisterModule and CloseModule.
        /// </summary>
        private static void InitSpecTypeIds()
        {
            Logger.RegisterModule(true, true, true);

            _dicFrogeTypeForParamMetric = new Dictionary<string, ForgeTypeId>();

            foreach (PropertyInfo foundProperty in typeof(SpecTypeId).GetProperties())
            {
                // GetValue(null) reads a static property; the as cast gives null for any property
                // that is not a ForgeTypeId, and such properties are skipped.
                var idVal = foundProperty.GetValue(null) as ForgeTypeId;
                if (idVal != null) // add item to list if it is really property you are looking for
                    _dicFrogeTypeForParamMetric.Add(foundProperty.Name, idVal);
            }

            Logger.CloseModule();
        }

        /// <summary>Zwraca nazwę typu danych Forge na podstawie przekazanego identyfikatora ForgeID</summary>
        public static string GetSpecName(this ForgeTypeId s)
        {
            // Same lazy build as SpecTypeIdFromName, so either method may be called first.
            if (_dicFrogeTypeForParamMetric == null) InitSpecTypeIds();
            // The reverse lookup scans all values, and the first key whose value Equals s is
            // returned. A null or unknown id fails ContainsValue and falls through to the fallback
            // text.
            if (_dicFrogeTypeForParamMetric.ContainsValue(s))
                return _dicFrogeTypeForParamMetric.FirstOrDefault(val => val.Value.Equals(s)).Key;

            return StringTable.Text9();
        }

        /// <summary>Wywołuje metodę GetSpecName aby zwrócić nazwę typu danych dla przekazanego parametru poprzez jego typ danych</summary>
        public static string GetParameterSpecName(this Parameter p)
            => p.StorageType == StorageType.Double ? GetSpecName(p.Definition.GetDataType()) : StringTable.Text9() ;

        /// <summary>Zwraca typ materiału konstrukcyjnego na podstawie przekazanego łancucha znaków</summary>
        public static StructuralMaterialType ParseStructuralMaterialType(this string typString)
        {
            // Null or empty input gives Undefined before any parsing.
            if (string.IsNullOrEmpty(typString)) return StructuralMaterialType.Undefined;

            StructuralMaterialType result = StructuralMaterialType.Undefined;

            // Enum.TryParse is case-sensitive and runs on the untrimmed text, so "Steel" is
            // matched here while " steel " or "STEEL" falls through to the comparisons below;
            // numeric strings are also accepted here.
            if (Enum.TryParse(typString, out result)) return result;

            // The comparisons below match only when a StringTable text equals this lower-cased,
            // trimmed form.
            var strippedStr = typString.ToLower().Trim();

            if ((strippedStr == StringTable.AluminumText()))
                return StructuralMaterialType.Aluminum;

            if ((strippedStr == StringTable.ConcreteText()))
                return StructuralMaterialType.Concrete;

            // Two alternative texts both map to Steel.
            if ((strippedStr == StringTable.SteelText()) ||
                (strippedStr == StringTable.SteelAltText()))
                return StructuralMaterialType.Steel;

            if ((strippedStr == StringTable.WoodText()) )
                return StructuralMaterialType.Wood;

            return StructuralMaterialType.Undefined;
        }

        /// <summary>Zwraca typ konstrukcyjny na podstawie przekazanego typu BuilInCategory</summary>
        public static StructuralType GetStructuralType(this BuiltInCategory category)
        {
            // NonStructural is kept when the category is in none of the three groups.
            StructuralType result = StructuralType.NonStructural;

            // Checks run in the order column, brace, beam; a category found in an earlier group is
            // never tested against the later ones.
            if (GetBuiltInCategories(typeof(ColumnCategories)).Contains(category)) result = StructuralType.Column;
            else
                if (GetBuiltInCategories(typeof(BeamFamilySpec)).Contains(category)) result = StructuralType.Brace;
            else
                if (GetBuiltInCategories(typeof(ILinkSource)).Contains(category)) result = StructuralType.Beam;

            return result;
        }

        /// <summary>Zwraca bazowy typ klasy danych</summary>
        public static System.Type GetMappedType(this System.Type s)
        {
            // Returns the key of the first group whose values contain s, so a type listed in
            // several groups maps to the group enumerated first; a type in no group maps to
            // itself.
            foreach (var group in LisA_dict_B_btype)
            {
                if (group.Value.Any(type_a => type_a == s))
                    return group.Key;
            }
            return s;
        }

        /// <summary>Zwraca rozszerzony tekst ID elementu</summary>
        public static string ElementIdToString(this ElementId id) => StringTable.ElementIdPrefixText() + id.ToLongId();

        /// <summary>Zwraca element związany z przekazaną geometrią</summary>
        public static Element GetInstanceElement(this GeometryInstance symbol)
        {
            // A null instance gives null instead of failing on GetDocument.
            if (symbol == null) return null;
            // The lookup runs in the instance's own document by the symbol id of its symbol
            // geometry, so the result is the symbol element rather than the placed instance.
            return symbol.GetDocument().GetElement(symbol.GetSymbolGeometryId().SymbolId);
        }

        /// <summary>Zwraca identyfikatory zestawów roboczych dokumentu, które nie są zestawami użytkownika</summary>
        public static IEnumerable<WorksetId> GetUserWorksetIds(this Document doc)
        {
            // A null document gives null rather than an empty sequence, so callers must check for
            // null.
            if (doc == null) return null;

            // The second WorksetKindFilter argument inverts the filter, so the collector keeps
            // worksets of every kind other than UserWorkset.
            return new FilteredWorksetCollector(doc)
                .WherePasses(new WorksetKindFilter(WorksetKind.UserWorkset, true))
                .ToWorksetIds();
        }

        /// <summary>Zwraca listę powiązanych elementów Elementu przekazanego</summary>
        public static IEnumerable<ElementId> GetTaggedElementIds(this Element element)
        {
            // A null element gives null, not an empty list.
            if (element == null) return null;

            // Room, area and space tags are matched by their own cases before the IndependentTag
            // case; any other element is logged and gives null.
            switch (element)
            {
                // The single-item list holds null when the tag has no room, so callers get one
                // entry rather than an empty list; area and space tags behave the same way.
                case RoomTag roomTag: return GetRoomTagElementIds(roomTag);
                case AreaTag areaTag: return GetAreaTagElementIds(areaTag);
                case SpaceTag spaceTag: return GetSpaceTagElementIds(spaceTag);
                // GetTaggedLocalElementIds returns ids of elements in the tag's own document only,
                // so elements tagged in linked models are not included.
                case IndependentTag independentTag: return independentTag.GetIndependentTagElementIds();
                default: return LogUnsupportedTag(element);
            }
        }

        /// <summary>Zwraca listę z identyfikatorem pomieszczenia oznaczonego przez RoomTag</summary>
        private static IEnumerable<ElementId> GetRoomTagElementIds(RoomTag tag) => new List<ElementId>() { tag.Room?.Id };

        /// <summary>Zwraca listę z identyfikatorem obszaru oznaczonego przez AreaTag</summary>
        private static IEnumerable<ElementId> GetAreaTagElementIds(AreaTag tag) => new List<ElementId>() { tag.Area?.Id };

        /// <summary>Zwraca listę z identyfikatorem przestrzeni oznaczonej przez SpaceTag</summary>
        private static IEnumerable<ElementId> GetSpaceTagElementIds(SpaceTag tag) => new List<ElementId>() { tag.Space?.Id };

        /// <summary>Zwraca identyfikatory elementów oznaczonych przez IndependentTag</summary>
        private static IEnumerable<ElementId> GetIndependentTagElementIds(this IndependentTag tag) => tag.GetTaggedLocalElementIds();

        /// <summary>Zgłasza nieobsługiwany typ etykiety</summary>
        private static IEnumerable<ElementId> LogUnsupportedTag(Element element)
        {
            // The full runtime type name is logged so the unsupported tag class can be identified.
            Logger.RegisterEvent(StringTable.CachedString472() + element.GetType().FullName + StringTable.UnsupportedTagSuffixText());
            return null;
        }

        /// <summary>Zwraca listę punktów RevitAPI w XYZ z przekazanego CurveLoop</summary>
        public static List<XYZ> TessellateCurveLoop(this CurveLoop s)
        {
            // A null or empty loop is logged and gives null, not an empty list.
            if (s == null || s.Count() == 0)
            {
                Logger.RegisterEvent(StringTable.EmptyCurveLoopText());
                return null;
            }

            var ptList = new List<XYZ>();
            foreach (Curve curve in s)
            {
                var xpoints = curve.Tessellate();
                // The last point of each curve is dropped because, in a connected loop, it equals
                // the first point of the next curve. Example: an open loop A-B, B-C tessellates to
                // [A,B] and [B,C], which give A and B, and the step below adds C, giving [A,B,C].
                // A closed triangle A-B, B-C, C-A gives [A,B,C] with no repeated A.
                if (xpoints.Count != 0) ptList.AddRange(xpoints.Take(xpoints.Count - 1));
            }
            // In an open loop no curve follows the last one, so its end point is added back.
            if (s.IsOpen()) ptList.Add(s.Last().GetEndPoint(1));

            return ptList;
        }

        /// <summary>Zwraca listę wewnętrzną List<Element> zawieerającą identyfikatry elementów bez powtůrzeń</summary>
        public static List<Element> DistinctByDocumentKey(this List<Element> SPP_Elements)
        {
            // Holds the keys already seen; HashSet.Add returns false for a repeat, and that
            // element is skipped.
            var numbers = new HashSet<string>();
            var resultList = new List<Element>();

            // Null entries are skipped, and elements keep the order of their first occurrence.
            foreach (var e in SPP_Elements)
            {
                if (e == null) continue;
                // The key joins the document path and element id, so equal ids from two documents
                // with different paths are both kept.
                if (numbers.Add(e.GetDocumentKey()))
                {
                    resultList.Add(e);
                }
            }
            return resultList;
        }

        /// <summary>Zwraca tekst związany z identyfikatorem elementu doc.pathName</summary>
        private static string GetDocumentKey(this Element e) => $"{e.Document.PathName}{StringTable.Text216()}{e.Id.ToLongId()}";

        /// <summary>Zwraca identyfikatory parametrów wystąpień przekazanej kategorii (bez typów)</summary>
        public static HashSet<long> GetCategoryElementIds(this Document doc, BuiltInCategory CategoryBIC) 
            => GetUniqueElementIds(collector: new FilteredElementCollector(doc).OfCategory(CategoryBIC).WhereElementIsNotElementType());

        /// <summary>Zwraca identyfikatory parametrów elementów kolekcji</summary>
        public static HashSet<long> GetUniqueElementIds(this IEnumerable<Element> collector)
        {
            // Null or empty input returns an empty set, not null.
            var resultIdsRaw = new HashSet<long>();
            if (collector == null || !collector.Any()) return resultIdsRaw;

            var pierwszyElement = collector.FirstOrDefault();
            Document backDoc = pierwszyElement.Document;

            // Elements are grouped by type id and CollectParameterIds runs once per group, so its
            // family-name skipping for element types applies within one group only.
            var elementGrupyWstepne = collector .GroupBy(elem => elem.GetTypeId()).ToDictionary(group => group.Key, group => group.ToList());
            foreach (var element_Params_PData in elementGrupyWstepne)
            {
                var listaElementowPorownana = element_Params_PData.Value;
                // UnionWith merges each group's ids, so a parameter id found in several groups
                // appears once.
                resultIdsRaw.UnionWith(CollectParameterIds(listaElementowPorownana));
            }
            return resultIdsRaw;
        }

        /// <summary>Zwraca identyfikatory parametrów elementów przekazanej kolekcji</summary>
        private static HashSet<long> CollectParameterIds(this IEnumerable<Element> Elements)
        {
            var resultIdsRaw = new HashSet<long>();
            // Family names already seen, so only the first ElementType of each family adds its
            // parameters, while elements that are not ElementType always do. Example: types W1 and
            // W2 of one family give only W1's parameter ids.
            var haslo = new HashSet<string>();
            foreach (Element elem in Elements)
            {
                if (elem is ElementType)
                {
                    var rodzina_hsl = ((ElementType)elem).FamilyName;
                    if (haslo.Contains(rodzina_hsl)) continue;
                    haslo.Add(rodzina_hsl);
                }
                // Every parameter in ParametersMap adds its id as a long.
                foreach (Parameter p in elem.ParametersMap) resultIdsRaw.Add(p.Id.ToLongId());
            }
            return resultIdsRaw;
        }

        /// <summary>Zwraca Id klas poszczcególnych elementów kolekcji</summary>
        public static HashSet<long> GetTypeIds(this IEnumerable<Element> Elements)
        {
            // Collects distinct type ids; ids of -1 are left out.
            var TypyInstancji = new HashSet<long>();
            foreach (var klasa in Elements)
            {
                var getTypeID = klasa.GetTypeId().ToLongId();
                if (getTypeID != -1) TypyInstancji.Add(getTypeID);
            }
            return TypyInstancji;
        }

        /// <summary>Zwraca Hashset Id wszystkich parametrów podanej kategorii</summary>
        public static HashSet<long> GetCategoryTypeIds(this Document doc, BuiltInCategory CategoryBIC, bool tryb = false)
        {
            // With tryb true, element types of the category go through GetUniqueElementIds; with
            // false, instances go through GetRelatedParameterIds, which reads the parameters of
            // each instance's type.
            if (tryb) return GetUniqueElementIds(new FilteredElementCollector(doc)
                    .OfCategory(CategoryBIC).WhereElementIsElementType());
            else return GetRelatedParameterIds(new FilteredElementCollector(doc)
                    .OfCategory(CategoryBIC).WhereElementIsNotElementType());
        }

        /// <summary>Zwraca Hashset Id wszystkich parametrów typów elementów kolekcji</summary>
        public static HashSet<long> GetRelatedParameterIds(this IEnumerable<Element> Elements)
        {
            var resultIds = new HashSet<long>();

            // Null or empty input returns an empty set.
            if (Elements == null || !Elements.Any()) return resultIds;

            var firstElement = Elements.FirstOrDefault();

            // Every type id is resolved in the first element's document, so all elements must come
            // from one document.
            Document backDoc = firstElement.Document;

            // Grouping by element id puts each element in its own group unless it appears more
            // than once. The family-name skip in CollectParameterIds therefore starts fresh for
            // each element, so types of the same family all contribute.
            var sortedElements_params_PData = Elements.GroupBy(element => element.Id)
                .ToDictionary(group => group.Key, group => group.ToList());
            foreach (var element_Params_PData in sortedElements_params_PData)
            {
                var Elements_Compared = element_Params_PData.Value;
                // The element's type id, unless it is -1, is loaded as an element, and that type's
                // parameter ids are collected; the union below removes repeats across elements.
                var ParamsPack = Elements_Compared.GetTypeIds().Select(typeId => backDoc.GetElement(new ElementId(typeId))).CollectParameterIds();
                resultIds.UnionWith(ParamsPack);
            }
            return resultIds;
        }

        /// <summary> Zwraca ForgeTypeId na podstawie przekazanego łańcucha znaków</summary>
        public static ForgeTypeId UnitTypeIdFromName(this string s)
        {
            // Same lazy pattern as the spec map, but over UnitTypeId.
            if (_dicFrogeTypeForParamImperial == null) InitUnitTypeIds();

            // Blank input returns null silently; an unknown non-blank name is logged as a warning.
            if (!string.IsNullOrWhiteSpace(s))
            {
                if (_dicFrogeTypeForParamImperial.ContainsKey(s))
                    return _dicFrogeTypeForParamImperial[s];

                Logger.RegisterWarning(StringTable.UnitNotFoundText() + s + StringTable.NotFoundSuffixText());
            }
            return null;
        }

        /// <summary>
        /// Builds the unit map from the ForgeTypeId-valued properties declared on UnitTypeId, keyed
        /// by property name and bracketed by RegisterModule and CloseModule.
        /// </summary>
        private static void InitUnitTypeIds()
        {
            Logger.RegisterModule(false, true, true);

            _dicFrogeTypeForParamImperial = new Dictionary<string, ForgeTypeId>();

            foreach (PropertyInfo foundProperty in typeof(UnitTypeId).GetProperties())
            {
                var idVal = foundProperty.GetValue(null) as ForgeTypeId;
                if (idVal != null) // add item to list if it is really property you are looking for
                    _dicFrogeTypeForParamImperial.Add(foundProperty.Name, idVal);
            }

            Logger.CloseModule();
        }

        /// <summary>Zwraca łańcuch znaków parametru przeliczonego z jednostek metrycznych i imperialnych</summary>
        public static string GetParameterDisplayString(
            this Parameter param,
            bool O_Metrycznych,
            bool tak_lub_nie
            )
        {
            // A null parameter gives null.
            if (param == null) return null;
            var paramSpec = param.Definition.GetDataType();

            // The result depends on the storage type; storage types not listed, such as None, give
            // an empty string.
            switch (param.StorageType)
            {
                // Double parameters get a unit label: the metric unit for the spec when
                // O_Metrycznych is true, otherwise the unit chosen for the spec from the
                // parameter's document.
                case StorageType.Double: return GetUnitLabel(O_Metrycznych ? GetMetricUnitTypeId(paramSpec) : GetUnitTypeForSpec(paramSpec, param.Element.Document), tak_lub_nie);
                case StorageType.ElementId: return StringTable.ElementIdTypeText();
                case StorageType.Integer: 
                    // Integer checks run in the order yes/no, then integer spec; any other integer
                    // parameter gives an empty string when it has no value string, otherwise the
                    // generic integer text.
                    if(param.isYesNotype()) return StringTable.YesNoTypeText();
                    if (paramDataTypeIsInteger(param)) return StringTable.IntegerTypeText();
                    if(string.IsNullOrEmpty(param.AsValueString())) return string.Empty;
                    else return StringTable.OtherIntegerTypeText();
                case StorageType.String:
                    // Multiline and URL specs are tested by name before the plain text fallback.
                    if (paramSpec.NameEquals(SpecTypeId.String.MultilineText)) return StringTable.MultilineTextTypeText();
                    if(paramSpec.NameEquals(SpecTypeId.String.Url)) return StringTable.UrlTypeText();
                    return StringTable.TextTypeText();
            }
            return string.Empty;
        }

        /// <summary>Zwraca nazwę jednostki dla przekazanego ForgeTypeId</summary>
        public static string GetUnitName(this ForgeTypeId s)
        {
            // Built on the first call, as in UnitTypeIdFromName.
            if (_dicFrogeTypeForParamImperial == null) InitUnitTypeIds();
            // Linear reverse search; gives null when the id is not among the mapped values.
            if (_dicFrogeTypeForParamImperial.ContainsValue(s))
                return _dicFrogeTypeForParamImperial.FirstOrDefault(val => val.Value.Equals(s)).Key;
            
            return null;
        }

        /// <summary>Zwraca nazwę jednostki dla przekazanego parametru</summary>
        public static string GetParameterUnitName(this Parameter s)
        {
            // Only double parameters have a unit type, so any other parameter gives null before
            // GetUnitTypeId is called.
            if (s.StorageType != StorageType.Double) return null;
            return GetUnitName(s.GetUnitTypeId());
        }

        /// <summary>Zwraca podstawową lokalizację TagaDescriptor</summary>
        public static string GetLabelText(
            this OptionalFlag s,
            ILabelled settings = null
            )
        {
            // A missing flag is logged and gives null.
            if (s == null)
            {
                Logger.RegisterEvent(StringTable.MissingOptionText());
                return null;
            }

            // A non-blank LabelText from settings overrides the default; null settings or blank
            // text give the prefix plus OptionText.
            if (!string.IsNullOrWhiteSpace(settings?.LabelText)) return settings.LabelText;

            return StringTable.GetString1210() + s.OptionText;
        }

        /// <summary>Zwraca Curve z przekazanych punktów PT</summary>
        public static LineSegment GetToleranceResult(this ILinkSource pt, Calibration ss)
        {
            // Holds the message for whichever check fails.
            string Zgloszenie;
            if (pt == null)
            {
                Zgloszenie = StringTable.MissingLinkSourceText();
                Logger.RegisterEvent(Zgloszenie);
                return null;
            }

            // Only LineSegment sources are accepted; any other source is logged with its id and
            // gives null.
            var line = pt.Source as LineSegment;
            if (line == null)
            {
                Zgloszenie = StringTable.NotALineText() + pt.Id;
                Logger.RegisterEvent(Zgloszenie);
                return null;
            }

            // Only the vertical extent is tested, so a line whose ends differ in Z by no more than
            // the tolerance is rejected even if it is long horizontally. Example: tolerance 0.01,
            // start Z 1.000, end Z 1.005: the difference is 0.005, so the result is null.
            if (Math.Abs(line.Start.Z - line.End.Z) <= ss.Tolerance)
            {
                Zgloszenie = StringTable.ZeroLengthLineText() + pt.Id;
                Logger.RegisterEvent(Zgloszenie);
                return null;
            }

            // A line whose start lies above its end is logged and replaced by
            // ShapeTransforms.Reverse of it; a line that already rises is returned as it is.
            if (line.Start.Z > line.End.Z)
            {
                Zgloszenie = StringTable.ReversedLineText() + pt.Id;
                Logger.RegisterNegative(Zgloszenie);
                line = ShapeTransforms.Reverse(line);
            }
            return line;
        }

        /// <summary>
        /// Finds a view from the PlaceRecord label in two passes: an exact, case-sensitive title
        /// match among non-template views, then a match among sheets on a sheet-title form of the
        /// label. A blank label, or no match in either pass, gives null.
        /// </summary>
        public static Autodesk.Revit.DB.View FindViewByName
            (this PlaceRecord SPolecenie,
            Autodesk.Revit.DB.Document doc)
        {
            string layerParent = SPolecenie.Label;

            if(string.IsNullOrWhiteSpace(layerParent)) return null;

            var InJMesgsView = new List<Autodesk.Revit.DB.View>(new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View)).Cast<Autodesk.Revit.DB.View>());
            // Templates are removed, so a template with the same title is never returned.
            InJMesgsView.RemoveAll(w => w.IsTemplate);

            Autodesk.Revit.DB.View view = null;
            if (InJMesgsView != null && InJMesgsView.Count > 0) view = InJMesgsView.Find(x => x.Title.Equals(layerParent));
            if (view != null) return view;

            // The second pass searches sheets only.
            InJMesgsView = new List<Autodesk.Revit.DB.View>(new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<Autodesk.Revit.DB.View>());

            var layerParentALT = layerParent;
            // The label is wrapped in the sheet title format only when it does not already start
            // with the sheet prefix, so a label already in sheet form is compared unchanged.
            if (!layerParentALT.StartsWith(StringTable.SheetPrefixText())) layerParentALT = string.Format(StringTable.SheetTitleFormat(), layerParentALT);

            view = InJMesgsView.Find(x => x.Title.Equals(layerParentALT));

            return view;
        }
    }
}
