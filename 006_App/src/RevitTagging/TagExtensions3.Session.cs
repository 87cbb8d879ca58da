using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;
using App.Slots;
using App.Strings;
using Sessions;
using SettingsModels;
using ElementHelpers;
using ElementModel;
using RequestModel;
using static RevitTagging.TagStorageFields;

namespace RevitTagging
{
    /// <summary>
    /// The settings session of the tagging tool: members the settings editor
    /// (TagCommands.MainWindow), the dialog handler (GetCachedConfig) and StartTagSession reach,
    /// with the model storage lookups and their fields.
    /// </summary>
    public static partial class TagExtensions3
    {
        public static string GetDocumentName(this Document doc)
        {
            return string.IsNullOrEmpty(doc.PathName) ? doc.Title : doc.PathName;
        }

        public static SettingsFile GetCachedConfig(this Document doc)
        {
            // 从内存中读取
            var d3 = ModelRegistry.Instance.Primary;
            if (d3 == null || !d3.UseDefaults)
            {
                TagExtensions2.StartTagSession();
                d3 = ModelRegistry.Instance.Primary;
                if (d3 == null || !d3.UseDefaults)
                {
                    ModelRegistry.Instance.Primary = null;
                    return null;
                }
            }
            return d3;
        }

        public static string GetDocumentTitle(this Document doc)
        {
            if (!doc.IsValidObject)
            {
                return null;
            }
            else return string.IsNullOrEmpty(doc.PathName) ? doc.Title : doc.PathName;
        }

        public static bool HasConfiguration(this Document doc)
        {
            string title = GetDocumentTitle(doc);
            if (ModelRegistry.Instance.Lookup.TryGetValue(title, out SettingsFile cached) && cached.UseDefaults)
                return true;

            SettingsFile loaded = LoadConfig(doc);
            if (loaded == null)
                return false;

            AlignConfig catalog = loaded.Catalog;
            return catalog.Rows.Count + catalog.Dimensions.Count + catalog.Leaders.Count > 0;
        }

        public static SettingsFile LoadConfig(this Document doc)
        {
            try
            {
                Schema fentetorSchema = doc.FindSchema(false);
                if (fentetorSchema == null)
                    return null;

                DataStorage dataStorage = doc.FindDataStorage(fentetorSchema, false);
                if (dataStorage == null)
                    return null;

                Entity entity = dataStorage.GetEntity(fentetorSchema);
                if (entity == null || !entity.IsValid())
                    return null;

                string sSettingMainStrDataJson = entity.Get<string>(dataJsonField);
                if (sSettingMainStrDataJson == null)
                    return null;

                sSettingMainStrDataJson = TagExtensions5.AddEmptyJsonArrays(sSettingMainStrDataJson);

                JsonSerializerSettings jsonsettings = new JsonSerializerSettings();
                jsonsettings.Formatting = Newtonsoft.Json.Formatting.Indented;
                jsonsettings.TypeNameHandling = TypeNameHandling.All;
                var res = JsonConvert.DeserializeObject<SettingsFile>(sSettingMainStrDataJson, jsonsettings);

                TagExtensions5.RestoreTagBindings(res);

                res.FillMissingScales();

                return res;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        private static void FillMissingScales(this SettingsFile settingsFile)
        {
            List<TagRequest> requests = settingsFile.Catalog.Rows
                .Select(row => row.RowOptions)
                .Select(options => options.GetRequest().GetTagRequest())
                .ToList();
            requests.AddRange(settingsFile.Catalog.Dimensions
                .Select(dimension => dimension.Dimension)
                .Select(format => format.GetRequest().GetTagRequest()));
            requests.AddRange(settingsFile.Catalog.Leaders
                .Select(leader => leader.LeaderStyle)
                .Select(style => style.GetRequest().GetTagRequest()));

            foreach (TagRequest request in requests)
            {
                if (double.IsNaN(request.GetScale()))
                    request.SetScale(100d);
            }
        }

        public static bool IsPrintableView(this View k) => k != null && k.CanBePrinted && ViewTypeCatalog.ViewTypeNames.ContainsKey(k.ViewType);

        public static string GetViewSignature(this View view)
        {
            string viewTypeNames = string.Join(StringTable.LazyString96(), ViewTypeCatalog.ViewTypeNames.Values.Select(name => StringTable.LazyString495() + name));
            string viewType = view == null ? StringTable.LazyString391() : view.ViewType.ToString();
            return StringTable.LazyString392() + viewTypeNames + StringTable.LazyString393() + viewType + StringTable.LazyString394();
        }

        public static Dictionary<BuiltInCategory, FamilySymbol> GetDefaultTagSymbols(this Document doc, View view)
        {
            // 构建过滤器：独立标记、房间标记、空间标记
            List<ElementFilter> filterList = new List<ElementFilter>();
            filterList.Add(new ElementClassFilter(typeof(IndependentTag)));
            filterList.Add(new ElementCategoryFilter(BuiltInCategory.OST_RoomTags));
            filterList.Add(new ElementCategoryFilter(BuiltInCategory.OST_MEPSpaceTags));

            var loFilter = new LogicalOrFilter(filterList);

            var viewElements = new FilteredElementCollector(doc, view.Id).WherePasses(loFilter).WhereElementIsNotElementType()
                .ToList();

            // 存储统计结果
            Dictionary<BuiltInCategory, Dictionary<ElementId, int>> categoryTypeCount = new Dictionary<BuiltInCategory, Dictionary<ElementId, int>>();

            foreach (var elem in viewElements)
            {
                var elementTypeId = elem.GetTypeId();
                if (elementTypeId == null || elementTypeId == ElementId.InvalidElementId)
                    continue;

                var host = elem.GetTaggedHost(doc);
                var category = host?.Category;

                if (category == null)
                    continue;

                BuiltInCategory bic = (BuiltInCategory)CurveProvider.GetIdValue(category.Id);

                // 只统计可标记的类别
                if (!CategoryMap.TagCategories.ContainsKey(bic))
                    continue;

                if (!categoryTypeCount.TryGetValue(bic, out var typeDict))
                {
                    typeDict = new Dictionary<ElementId, int>();
                    categoryTypeCount[bic] = typeDict;
                }

                // 统计类型出现次数
                typeDict.TryGetValue(elementTypeId, out int count);
                typeDict[elementTypeId] = count + 1;
            }

            // 对每个类别选择出现次数最多的类型
            Dictionary<BuiltInCategory, FamilySymbol> resultDict = new Dictionary<BuiltInCategory, FamilySymbol>();

            foreach (var catPair in categoryTypeCount)
            {
                foreach (var typeId in catPair.Value.OrderByDescending(kv => kv.Value).Select(kv => kv.Key))
                {
                    if (doc.GetElement(typeId) is FamilySymbol famSymbol)
                    {
                        resultDict[catPair.Key] = famSymbol;
                        break;
                    }
                }
            }

            return resultDict;
        }

        public static Schema FindSchema(this Document doc, bool createIfMissing)
        {
            IList<Schema> schemas = Schema.ListSchemas();
            if (schemas != null)
            {
                foreach (Schema schema in schemas)
                {
                    if (schema.GUID == schemaGuid)
                        return schema;
                }
            }
            return createIfMissing ? CreateSchema() : null;
        }

        private static Schema CreateSchema()
        {
            SchemaBuilder builder = new SchemaBuilder(schemaGuid);
            builder.SetReadAccessLevel(AccessLevel.Vendor);
            builder.SetWriteAccessLevel(AccessLevel.Vendor);
            builder.SetVendorId(vendorId);
            builder.SetSchemaName(schemaName);
            builder.AddSimpleField(dataFieldName, typeof(string));
            builder.AddSimpleField(dataJsonField, typeof(string));
            return builder.Finish();
        }

        public static DataStorage FindDataStorage(this Document doc, Schema schema, bool createIfMissing)
        {
            string storageKey = GetStorageKey(doc);
            foreach (DataStorage dataStorage in new FilteredElementCollector(doc).OfClass(typeof(DataStorage)))
            {
                Entity entity = dataStorage.GetEntity(schema);
                if (entity == null || !entity.IsValidObject || !entity.IsValid())
                    continue;

                string value = null;
                try
                {
                    value = entity.Get<string>(dataFieldName);
                }
                catch (Exception)
                {
                }
                if (value == null)
                    continue;
                if (value == storageKey)
                    return dataStorage;
            }

            if (createIfMissing)
            {
                DataStorage created = DataStorage.Create(doc);
                return created;
            }
            return null;
        }

        public static string GetStorageKey(this Document doc)
        {
            return storageKeyPrefix + StringTable.LazyString376() + GetDocumentTitle(doc);
        }


        private static Element GetTaggedHost(this Element elem, Document doc)
        {
            switch (elem)
            {
                case RoomTag rt:
                    return rt.Room;
                case SpaceTag st:
                    return st.Space;
                case IndependentTag independentTag:
                    {
                        var collectList1 = independentTag.GetTaggedElementIds();

                        var host_elementId = collectList1?.FirstOrDefault();
                        if (host_elementId == null)
                            return null;

                        if (host_elementId.LinkInstanceId != ElementId.InvalidElementId)
                        {
                            // 先获取链接实例，再获取链接文档中的图元
                            var revitLinkType = doc.GetElement(host_elementId.LinkInstanceId);

                            var linkDoc = (revitLinkType as RevitLinkInstance)?.GetLinkDocument();
                            var host = linkDoc?.GetElement(host_elementId.LinkedElementId);
                            return host;
                        }
                        else
                        {
                            var host = doc.GetElement(host_elementId.HostElementId);
                            return host;
                        }
                    }
                default:
                    return null;
            }
        }

        public static string ToHashedName(this string text, bool usePlainPrefix)
        {
            if (usePlainPrefix)
                return StringTable.LazyString369() + text;

            char prefix = 'x';
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(text));
                byte[] head = new byte[8];
                Array.Copy(hash, head, 8);
                string hex = BitConverter.ToString(head).Replace(StringTable.LazyString376(), StringTable.LazyString68()).ToLower();
                return string.Format(StringTable.LazyString390(), prefix, hex);
            }
        }
    }

    /// <summary>
    /// The model storage's names and schema id: the schema id is a hidden string of a set form, and
    /// in a class of its own its failing initialiser stops only the members that read it. The members
    /// above read them through <c>using static</c>.
    /// </summary>
    public static class TagStorageFields
    {
        public static string dataFieldName = StringTable.LazyString400();
        public static string dataJsonField = StringTable.LazyString401();
        internal static string schemaName = StringTable.LazyString3();
        internal static string vendorId = StringTable.LazyString3();
        internal static Guid schemaGuid = new Guid(StringTable.LazyString402());
        public static readonly string storageKeyPrefix = StringTable.LazyString403();
    }
}
