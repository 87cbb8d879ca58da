/*
 * Extension helpers that look up entities in keyed dictionaries, test Revit elements for location
 * kinds and parameters, and build summary and host-reference records for elements. The
 * string-keyed lookups filter stored IEntity lists by type, while the Guid-keyed lookups resolve
 * stored numeric ids through a Document. ToElementSummary and ToElementReference cast to dynamic,
 * so the runtime type of the element picks the most specific CreateElementSummary or
 * GetHostReference overload. GetInsertIds and GetHostCurtainGrid relate a host object to the
 * elements it contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Diagnostics;
using Mapping;
using Model.Groups;
using Options;
using Records;
using Resources;
using Shared.Codes;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        #region 0                                          Общие расширения вне пространства имен

        #region Продвинутое преобразование списка

        #endregion

        #region 1                                          Расширения, без параметра
        /// <summary>
        /// Returns null when the dictionary is null, the key is blank, the key is absent or its
        /// list is null; otherwise it returns a new list of the entries of type A, in stored order.
        /// That list is empty rather than null when nothing matches, so callers can tell a missing
        /// key from a type mismatch.
        /// </summary>
        public static List<A> GetElementsByKey<A>(this Dictionary<string, List<IEntity>> source, string key)
        where A : IEntity
        {
            if (source == null || string.IsNullOrWhiteSpace(key)) return null;

            List<IEntity> res = null;

            if (source.TryGetValue(key, out res) && res != null)
                return res.FindAll(e => e is A).Cast<A>().ToList();
            return null;
        }

        /// <summary>
        /// The number is turned into text with ToString, so it only matches entries stored under
        /// that decimal text form.
        /// </summary>
        public static List<A> GetElementsByKey<A>(this Dictionary<string, List<IEntity>> source, long key)
          where A : IEntity
        {
            return source.GetElementsByKey<A>(key.ToString());
        }

        public static List<A> GetElementsByKey<A>(this Dictionary<string, List<IEntity>> source, ElementId key)
          where A : IEntity
        {
            return source.GetElementsByKey<A>(key.ToString());
        }

        /// <summary>
        /// Zero matches and several matches both give default(A), which is null for reference
        /// types, so a caller cannot tell an ambiguous key from an absent one.
        /// </summary>
        public static A GetSingleElementByKey<A>(this Dictionary<string, List<IEntity>> source, string key)
            where A : IEntity
        {
            var matches = source.GetElementsByKey<A>(key);

            if (matches != null && matches.Count == 1)
                return matches[0];

            return default(A);
        }

        public static A GetSingleElementByKey<A>(this Dictionary<string, List<IEntity>> source, long key)
            where A : IEntity
        {
            return source.GetSingleElementByKey<A>(key.ToString());
        }

        public static A GetSingleElementByKey<A>(this Dictionary<string, List<IEntity>> source, ElementId key)
            where A : IEntity
        {
            return source.GetSingleElementByKey<A>(key.ToString());
        }

        #endregion

        #region Element

        /// <summary>
        /// l admits point-located elements and n admits curve-located ones; with both false the
        /// result is always false.
        /// </summary>
        public static bool IsPlacedOnLocation(this Element element, bool l = true, bool n = true)
            => element != null && ((l && element?.Location is LocationPoint) ||
                                             (n && element?.Location is LocationCurve));

        #endregion

        #region CurtainCell

        /// <summary>
        /// Reading PlanarizedCurveLoops can throw, and any exception counts as having no loops; a
        /// null loop array also gives false.
        /// </summary>
        public static bool HasPlanarizedCurveLoops(this CurtainCell value)
        {
            try
            {
                return value.PlanarizedCurveLoops?.IsEmpty == false;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Parameter

        /// <summary>
        /// Despite the nullable return type this never yields null, because a null parameter falls
        /// back to false.
        /// </summary>
        public static bool? HasValue(this Parameter parameter)
        {
            return parameter?.HasValue ?? false;
        }

        #endregion

        #region Element

        /// <summary>
        /// Only InternalDefinition exposes BuiltInParameter; other definitions cast to null and
        /// never match, so the scan stops at the first built-in match.
        /// </summary>
        public static bool HasBuiltInParameter(this Element element, BuiltInParameter builtInParameter)
        {
            if (element == null)
                return false;

            foreach (Parameter p in element.Parameters)
                if ((p.Definition as InternalDefinition)?.BuiltInParameter == builtInParameter)
                    return true;

            return false;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, and the first parameter with that name ends
        /// the scan.
        /// </summary>
        public static bool HasParameterNamed(this Element element, string parameterName)
        {
            if (element == null)
                return false;

            foreach (Parameter p in element.Parameters)
                if (p.Definition.Name == parameterName)
                    return true;

            return false;
        }

        #endregion

        #region Instance

        #endregion

        #region Document

        #endregion

        public static IdentityRecord ToElementReference(this Element e)
        {
            if (e == null)
                return null;

            // Family instances reach the FamilyInstance overload below; every other element type
            // falls to the Element overload, which returns null.
            return ElementExtensions.GetHostReference((dynamic)e);
        }

        private static IdentityRecord GetHostReference(this Element element) => null;

        public static RecordEntry ToElementSummary(this Element e)
        {
            // At runtime this selects the Family, GraphicsStyle or ElementType overload where one
            // fits, and otherwise the general Element overload.
            return ElementExtensions.CreateElementSummary((dynamic)e);
        }

        public static RecordEntry CreateElementSummary(this Autodesk.Revit.DB.Family e)
        {
            // A family record carries only its unique id, id, category and name; the other fields
            // hold the placeholder text or -1.
            return new RecordEntry(e.UniqueId, GetIntegerId(e.Id), e.FamilyCategory.Name, e.Name, StringTable.Text010(),
                -1, StringTable.Text010(), -1, -1, StringTable.Text010());
        }

        public static RecordEntry CreateElementSummary(this Autodesk.Revit.DB.GraphicsStyle e)
        {
            return new RecordEntry(e.UniqueId, GetIntegerId(e.Id), e.GraphicsStyleCategory?.Parent?.Name ?? StringTable.Text010(),
                StringTable.Text010(), StringTable.Text010(), -1, StringTable.Text010(), -1, -1, StringTable.Text010());
        }

        public static RecordEntry CreateElementSummary(this Autodesk.Revit.DB.ElementType e)
        {
            // The type's own id also fills the type-id field.
            return new RecordEntry(e.UniqueId, GetIntegerId(e.Id), e.Category?.Name, e.FamilyName, e.Name,
                GetIntegerId(e.Id), StringTable.Text010(), -1, -1, StringTable.Text010());
        }

        public static RecordEntry CreateElementSummary(this Autodesk.Revit.DB.Element e)
        {
            if (e == null)
                return null;

            // Each field keeps its placeholder or -1 when the matching parameter is missing.
            string category_name = StringTable.Text010();
            string fam_name = StringTable.Text010();
            string type_name = StringTable.Text010();
            long typeId = -1;
            string worksetName = StringTable.Text010();
            long viewId = -1;
            long parentId = -1;
            string docName = StringTable.Text010();

            Parameter p = e.get_Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM);
            if (p != null)
                category_name = p.AsValueString();

            p = e.get_Parameter(BuiltInParameter.ELEM_FAMILY_PARAM);
            if (p != null)
                fam_name = p.AsValueString();

            p = e.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM);
            if (p != null)
                type_name = p.AsValueString();

            // long.TryParse writes 0 on failure, so a display string that is not a plain number
            // leaves typeId at 0 rather than -1.
            p = e.get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM);
            if (p != null)
                long.TryParse(p.AsValueString(), out typeId);

            // The workset parameter is only read when the document is workshared.
            if (e.Document.IsWorkshared)
            {

                p = e.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
                if (p != null)
                    worksetName = p.AsValueString();
            }

            if (e.ViewSpecific)
                viewId = GetIntegerId(e.OwnerViewId);

            // Only nested family instances have a SuperComponent, so parentId stays -1 for
            // top-level instances.
            if (e is FamilyInstance)
            {
                var park = e as FamilyInstance;

                var parent = park.SuperComponent;

                if (parent != null)
                {
                    parentId = GetIntegerId(parent.Id);

                }

            }

            // The document title is only recorded for linked documents, so the placeholder marks
            // elements of the host document.
            if (e.Document.IsLinked) docName = e.Document.Title;

            return new RecordEntry(e.UniqueId, GetIntegerId(e.Id), category_name, fam_name, type_name, typeId, worksetName, viewId, parentId, docName);
        }

        #endregion
    
        /// <summary>
        /// Each stored id is resolved in doc and cast to A; an element of another type makes Cast
        /// throw, while an id that resolves to nothing passes through as null.
        /// </summary>
        public static List<A> GetElementsByGuid<A>(this Dictionary<Guid, List<long>> source, Document doc, Guid guid)
            where A : global::Autodesk.Revit.DB.Element
        {
            if (source == null || doc == null)
                return null;

            if (source.ContainsKey(guid))
                return source[guid].Select(id => doc.GetElement(RevitHelpers2.ToElementId(id))).Cast<A >().ToList();

            return null;
        }

        public static A GetSingleElementByGuid<A>(this Dictionary<Guid, List<long>> source, Document doc, Guid guid)
            where A : global::Autodesk.Revit.DB.Element
        {
            if (source == null || doc == null)
                return null;

            // A single element is returned only when the Guid maps to exactly one id; with the as
            // cast, an element of the wrong type gives null instead of throwing.
            if (source.ContainsKey(guid) && source[guid].Count == 1)
                return doc.GetElement(RevitHelpers2.ToElementId(source[guid][0])) as A;

            return null;
        }

    
        /// <summary>
        /// Code1 returns every insert that FindInserts reports. Code2 and any unlisted code return
        /// null. Codes 3 to 5 return null for ceilings, hosts with curtain grids or hosts without a
        /// bounding box, and otherwise keep only the family instances among the inserts whose boxes
        /// intersect the host's own box.
        /// </summary>
        public static IList<ElementId> GetInsertIds(this HostObject collector,
            CodeB side)
        {
            switch (side)
            {
                case CodeB.Code1:
                    return collector.FindInserts(true, true, true, true);
                case CodeB.Code2:
                    return null;
                case CodeB.Code3:
                case CodeB.Code4:
                case CodeB.Code5:
                    if (collector is Ceiling || GetCurtainGrids(collector).Count != 0)
                        return null;

                    var bb = collector.get_BoundingBox(null);

                    if (bb == null)
                        return null;

                    var vv = collector.FindInserts(true, true, true, true);


                    List<Element> all_elements = new List<Element>();

                    // A FilteredElementCollector built from an empty id collection throws, so the
                    // empty case skips it and yields an empty list.
                    if (vv.Count != 0)
                    {
                        BoundingBoxIntersectsFilter bbintfilter =
                            new BoundingBoxIntersectsFilter(new Outline(bb.Min, bb.Max));

                        all_elements =
                            new FilteredElementCollector(collector.Document, vv)
                                .WherePasses(bbintfilter)
                                .ToList();
                    }

                    return all_elements.Where(e => e is FamilyInstance)
                        .Select(e => e.Id)
                        .ToList();
            }

            return null;
        }
        /// <summary>
        /// Returns the first curtain grid of the host whose panel ids include this instance, and
        /// null when the host is not a HostObject or no grid holds it.
        /// </summary>
        public static CurtainGrid GetHostCurtainGrid(this FamilyInstance instance)
        {
            if (instance?.Host is HostObject host &&
                GetCurtainGrids(host) is List<CurtainGrid> grids)
                return grids.FirstOrDefault(grid =>
                    Enumerable.Where(grid.GetPanelIdsSafe(), id => id == instance.Id).Any());

            return null;
        }

        public static IdentityRecord GetHostReference(this FamilyInstance famInst)
        {
            var father = famInst?.Host;

            if (father == null)
                return null;

            // Внутренний элемент относительно которого проводим все операции Если это линка, то указываем путь
            string rl = StringTable.Text010();
            // Id Revit внутреннего элемента относительно которого проводим все операции
            long id = -1;

            // For a host inside a link, rl becomes the link type name and id the linked element
            // behind the host face reference; without that reference id stays -1 and a warning is
            // logged.
            if (father is RevitLinkInstance)
            {
                rl = (famInst.Document.GetElement(father.GetTypeId()) as RevitLinkType)?.Name;

                var ref_ = famInst.HostFace?.CreateReferenceInLink();


                if (ref_ != null)
                    id = GetIntegerId(ref_.ElementId);
                else
                {
                    Logger.Warning(StringTable.MissingHostFaceReferenceText());
                }
            }
            else
            {
                // A host in a linked document gets its title plus the separator in rl, and
                // detached linked documents are logged as a warning as well.
                id = GetIntegerId(father.Id);

                if (father.Document.IsLinked)
                {
                    if (father.Document.IsDetached)
                    {
                        Logger.Warning(StringTable.DetachedDocumentText());
                    }

                    rl = father.Document.Title + StringTable.LinkNameSeparator();
                }
            }

            return new IdentityRecord(id, rl);
        }
}
}
