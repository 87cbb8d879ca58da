/*
 * Provides Revit helper extensions for unit and spec lookups, category classification, choosing
 * documents across links by scope, reading attributes from methods and properties by reflection,
 * building element display names and text templates, and matching elements or key/value pairs
 * against rule objects. Several lookups are stored in private static dictionaries that fill lazily
 * on first use and that nothing here clears: specs by unit, categories by label, categories by
 * type and bucket, unit convertibility, property presence, category labels and internal scale
 * factors. Scopes, display names and filter-node validation pick an overload from the runtime type
 * through dynamic dispatch, so a new subtype needs a matching overload. Most public methods log a
 * null argument through Logger.Warn and then return null, NaN or false instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Annotations5;
using App.Attachments;
using App.Attributes;
using App.Conditions;
using App.Features;
using App.Graph;
using App.States;
using Categorization;
using Diagnostics;
using FilterModel;
using Model.Groups;
using Model.Options;
using Model.Rows;
using Reflection.Documentation;
using Resources;
using RevitExtensions;
using Rules;
using Parameter = Autodesk.Revit.DB.Parameter;
using ElementIdSet = Rules.ElementIdSet;
using TextNode = App.Graph.TextNode;
using IParentNode = App.Graph.IParentNode;
using LabelAttribute = Annotations5.LabelAttribute;
using NameAttribute = Annotations5.NameAttribute;

namespace RevitHelpers
{
    /// <summary>
    /// Générique utils
    /// </summary>
    public static class RevitExtensions2
    {
        #region Parameter
        /// <summary>
        /// Récupère la précision des unités spécifiées par la valeur en virgule flottante par le paramètre dans l'interface utilisateur.
        ///  Renvoie NaN si le type de données spécifié n'est pas un type mesurable
        /// </summary>
        /// <param name="parameter">Paramètre cible (doit être mesurable)</param>
        /// <param name="document">Document du paramètre cible</param>
        public static double GetAccuracy(this Parameter parameter, Document document) =>
            parameter.GetParameterSpec().GetAccuracy(document);

        /// <summary>
        /// Récupère la précision des unités spécifiées par la valeur en virgule flottante par le paramètre dans l'interface utilisateur.
        ///  Renvoie NaN si le type de données spécifié n'est pas un type mesurable
        /// </summary>
        /// <param name="specTypeId">Type de données (doit être un type Measurable)</param>
        /// <param name="document">Document</param>
        public static double GetAccuracy(this ForgeTypeId specTypeId, Document document)
        {
            // A null spec and a spec that is not measurable both give NaN. Extension syntax on a
            // null ForgeTypeId still reaches this check, so FormatWithUnit can pass a spec it did
            // not find and get NaN back instead of an exception.
            if (specTypeId == null || !UnitUtils.IsMeasurableSpec(specTypeId))
                return Double.NaN;
            // The accuracy comes from this document's own unit settings, so two documents with
            // different unit settings can give different results for the same spec.
            var units = document.GetUnits();
            var formatOptions = units.GetFormatOptions(specTypeId);
            return formatOptions.Accuracy;
        }

        /// <summary>
        /// Récupère la valeur du préfixe
        /// </summary>
        /// <param name="prefixed">Élément préfixé</param>
        public static string ToSafeString(this IPrefixed prefixed)
        {
            // A null item is logged and answered with a fixed string-table text, not null. The
            // reflection path below can still return null.
            if (prefixed == null)
            {
                Logger.Warn(StringTable.NullPrefixedMessage());
                return StringTable.Text010();
            }
            // The prefix is read by property name through Logger.TryGetProperty, not through the
            // IPrefixed interface. When the property is missing or holds null, value stays null
            // and so does the result.
            Logger.TryGetProperty(prefixed, StringTable.PrefixPropertyName(), out var value);
            return value?.ToString();
        }

        /// <summary>
        /// Récupère le type de données du paramètre
        /// </summary>
        /// <param name="parameter">Paramètre</param>
        public static ForgeTypeId GetParameterSpec(this Parameter parameter) => parameter.Definition.GetDataType();
        #endregion

        #region Document
        /// <summary>
        /// Retourne tous les documents liés et le document actuel
        /// </summary>
        /// <param name="document">Document actuel</param>
        public static List<Document> GetWithLinkedDocuments(this Document document)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullDocumentMessage());
                return null;
            }
            // The current document always comes first, so callers can treat index 0 as the host.
            // Link documents follow in collector order.
            var documents = new List<Document> { document };
            // GetLinkDocument gives null for links that are not loaded, and those are dropped. The
            // list is not de-duplicated, so two instances that resolve to the same Document add it
            // twice.
            documents.AddRange(new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().Select(link => link.GetLinkDocument()).Where(linkDocument => linkDocument != null));
            return documents;
        }

        /// <summary>
        /// Obtenir toutes les instances RevitLink
        /// </summary>
        public static List<RevitLinkInstance> GetLinkInstances(this Document document) => new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().ToList();
        #endregion

        #region ForgeTypeId
        /// <summary>
        /// Récupérez tous les types de données ForgeTypeId pouvant être compatibles avec l'unité ForgeTypeId spécifiée.
        /// </summary>
        /// <param name="unitTypeId">Unité</param>
        public static ForgeTypeId[] GetSpecsForUnit(this ForgeTypeId unitTypeId)
        {
            // The reverse map is built on the first call and reused afterwards. unitTypeId must
            // not be null, because Dictionary.TryGetValue rejects a null key.
            if (specsByUnit == null) InitDataTypeIdByUniedForgeTypeIdDic();
            specsByUnit.TryGetValue(unitTypeId, out var specs);
            // An unknown unit gives an empty array, never null. ToArray returns a new array, so
            // callers cannot change the cached list.
            return specs?.ToArray() ?? new ForgeTypeId[0];
        }

        /// <summary>
        /// Maps each unit to every measurable spec that lists it as valid. It stays null until
        /// InitDataTypeIdByUniedForgeTypeIdDic fills it.
        /// </summary>
        private static Dictionary<ForgeTypeId, List<ForgeTypeId>> specsByUnit = null;

        /// <summary>
        /// Inverts UnitUtils.GetValidUnits: a unit that is valid for two specs ends up as one key
        /// holding both specs, in the order GetAllMeasurableSpecs returns them. That order matters
        /// because GetInternalScaleFactor, FormatWithUnit and MatchesRule pick the first spec for a
        /// unit.
        /// </summary>
        private static void InitDataTypeIdByUniedForgeTypeIdDic()
        {
            specsByUnit = new Dictionary<ForgeTypeId, List<ForgeTypeId>>();
            foreach (var spec in UnitUtils.GetAllMeasurableSpecs())
            {
                foreach (var unit in UnitUtils.GetValidUnits(spec))
                {
                    // The list is created the first time a unit is seen, so each key keeps one
                    // list that gathers specs across the outer loop.
                    if (!specsByUnit.ContainsKey(unit))
                        specsByUnit.Add(unit, new List<ForgeTypeId>());
                    specsByUnit[unit].Add(spec);
                }
            }
        }

        /// <summary>
        /// Convertir la condition de catégorie en List<BuiltInCategory>
        /// </summary>
        /// <param name="condition">Condition de catégorie</param>
        public static List<BuiltInCategory> ToCategories(this CategoryCondition condition)
        {
            if (condition == null)
            {
                Logger.Warn(StringTable.NullCategoryConditionMessage());
                return null;
            }
            // Dispatch is on the runtime subtype of the condition. Only id sets and name sets are
            // handled; any other CategoryCondition throws NotSupportedException carrying its type
            // name.
            switch (condition)
            {
                case ElementIdSet idSet:
                    return idSet.ToCategoriesById();
                case ElementNameSet nameSet:
                    return nameSet.ToCategoriesByName();
                default:
                    throw new NotSupportedException(condition.GetType().Name);
            }
        }
        #endregion

        /// <summary>
        /// Names are matched against the user-visible labels of BuiltInCategory values. Names with
        /// no matching label are skipped without a warning, so the result can be shorter than the
        /// input or empty.
        /// </summary>
        public static List<BuiltInCategory> ToCategoriesByName(this ElementNameSet nameSet)
        {
            if (nameSet == null)
            {
                Logger.Warn(StringTable.NullCategoryConditionMessage());
                return null;
            }
            // The label map is built once, on first use, from every BuiltInCategory value.
            if (categoriesByLabel == null) BuildCategoriesByLabelDic();
            var categories = new List<BuiltInCategory>();
            foreach (var name in nameSet.Names)
            {
                if (categoriesByLabel.TryGetValue(name, out var category))
                    categories.Add(category);
            }

            return categories;
        }

        /// <summary>
        /// Turns numeric category ids into BuiltInCategory values and keeps only ids that are
        /// defined members of the enum.
        /// </summary>
        public static List<BuiltInCategory> ToCategoriesById(this ElementIdSet idSet)
        {
            if (idSet == null)
            {
                Logger.Warn(StringTable.NullCategoryConditionMessage());
                return null;
            }
            var categories = new List<BuiltInCategory>();
            foreach (long id in idSet.Ids)
            {
                // Each long id is narrowed to int before the enum check.
                var intId = (int)id;
                var value = (object)intId;
                // Enum.IsDefined throws when the value's type differs from the enum's underlying
                // type, so the boxed int is converted to that type whenever the two differ.
                var underlyingType = Enum.GetUnderlyingType(typeof(BuiltInCategory));
                if (intId.GetType() != underlyingType)
                    value = Convert.ChangeType(intId, underlyingType);
                // An id that matches no member, for example 42 when no member has that value, is
                // dropped and not reported.
                if (Enum.IsDefined(typeof(BuiltInCategory), value))
                {
                    categories.Add((BuiltInCategory)value);
                }
            }
            return categories;
        }

        /// <summary>
        /// Walks every BuiltInCategory value. Labels that are null or empty are left out;
        /// GetCategoryLabel caches null when LabelUtils throws. When two values share a label, the
        /// later value in enumeration order overwrites the earlier one.
        /// </summary>
        private static void BuildCategoriesByLabelDic()
        {
            categoriesByLabel = new Dictionary<string, BuiltInCategory>();
            foreach (BuiltInCategory category in Enum.GetValues(typeof(BuiltInCategory)))
            {
                var label = category.GetCategoryLabel();
                if (!string.IsNullOrEmpty(label))
                    categoriesByLabel[label] = category;
            }
        }

        /// <summary>
        /// Maps category labels to categories and stays null until BuildCategoriesByLabelDic runs.
        /// </summary>
        private static Dictionary<string, BuiltInCategory> categoriesByLabel = null;

        #region MethodInfo
        /// <summary>
        /// Gives null when the method is null or has no NameAttribute.
        /// </summary>
        public static string GetMethodAttributeText(this MethodInfo method) => method?.GetCustomAttribute<NameAttribute>()?.Name;

        /// <summary>
        /// Récupérer le texte spécifique à afficher comme nom de méthode à partir de MethodInfo
        /// </summary>
        /// <param name="method">MethodInfo</param>
        /// <param name="count">Count number if method has multiple count</param>
        public static string GetMethodCaption(this MethodInfo method, int count = 0)
        {
            // The TagAttribute text wins. Only when it is missing or blank is the method name
            // turned into title words.
            var caption = method?.GetCustomAttribute<TagAttribute>()?.Tag;
            if (string.IsNullOrWhiteSpace(caption))
                caption = WpfHelpers.ToTitleWords(method.Name);
            // WrapText receives count unchanged; GetMethodDocumentation calls this overload with
            // 0.
            caption = GeneralExtensions.WrapText(caption, count);
            return caption;
        }

        /// <summary>
        /// Récupérer le texte spécifique à afficher comme nom de méthode à partir de MethodInfo
        /// </summary>
        /// <param name="method">MethodInfo</param>
        /// <param name="splitLines">Répartir le texte sur deux lignes</param>
        public static string GetMethodCaption(this MethodInfo method, bool splitLines)
        {
            // Uses the same caption rule as the int overload, but a null method carries null
            // through to the result instead of reaching method.Name.
            var caption = method?.GetCustomAttribute<TagAttribute>()?.Tag;
            if (string.IsNullOrWhiteSpace(caption))
                caption = method != null ? WpfHelpers.ToTitleWords(method.Name) : null;
            // The caption is split into two lines only when splitLines is true; a null caption
            // stays null.
            if (splitLines)
                caption = caption != null ? GeneralExtensions.SplitIntoTwoLines(caption) : null;
            return caption;
        }
        #endregion

        #region ForgeTypeId_2
        /// <summary>
        /// Vérifiez si les deux ForgeTypeId spécifiés sont compatibles
        /// </summary>
        /// <param name="first">ForgeTypeId 1</param>
        /// <param name="second">ForgeTypeId 2</param>
        public static bool CanConvertUnits(this ForgeTypeId first, ForgeTypeId second)
        {
            // A null on either side counts as not convertible, and this answer is not cached.
            if (first == null || second == null)
                return false;
            // The two TypeId strings are sorted before they are joined, so (a, b) and (b, a) share
            // one cache entry and one conversion test.
            var key = string.Join(StringTable.Text010(), new[] { first, second }.Select(typeId => typeId.TypeId).OrderBy(typeId => typeId));
            if (convertibleUnitsCache.TryGetValue(key, out var canConvert))
                return canConvert;
            // When neither id has a display label, the pair counts as convertible without calling
            // UnitUtils.
            if (string.IsNullOrEmpty(ElementExtensions.GetDisplayLabel(first, true)) && string.IsNullOrEmpty(ElementExtensions.GetDisplayLabel(second, true)))
                canConvert = true;
            else
            {
                // Compatibility is tested by converting the value 1. Any exception leaves
                // canConvert false, the default that the failed TryGetValue assigned.
                try
                {
                    UnitUtils.Convert(1, first, second);
                    canConvert = true;
                }
                catch
                {
                }
            }

            // Both outcomes are cached, so a pair whose conversion throws is tried only once per
            // process. Add cannot collide, because the lookup above missed.
            convertibleUnitsCache.Add(key, canConvert);
            return canConvert;
        }

        /// <summary>
        /// Holds convertibility results keyed by the sorted, joined TypeId strings. Only
        /// CanConvertUnits writes to it, and nothing removes entries.
        /// </summary>
        private static Dictionary<string, bool> convertibleUnitsCache = new Dictionary<string, bool>();
        #endregion

        #region CategoryType_BuiltInCategory
        /// <summary>
        /// Unions the sets of every bucket under this category type. Each call builds a new
        /// HashSet, so callers can change the result without touching the shared table.
        /// </summary>
        public static HashSet<BuiltInCategory> GetCategories(this CategoryType categoryType) =>
            new HashSet<BuiltInCategory>(GetCategoriesByTypeAndBucket()[categoryType].SelectMany(entry => entry.Value));

        /// <summary>
        /// Obtenir les catégories BuiltIn des CategoryType
        /// </summary>
        /// <param name="categoryTypes">CategoryType</param>
        public static HashSet<BuiltInCategory> GetCategories(this IEnumerable<CategoryType> categoryTypes) =>
            new HashSet<BuiltInCategory>(categoryTypes.SelectMany(categoryType => categoryType.GetCategories()));

        /// <summary>
        /// Unions one bucket across all category types, since the table is indexed by type first.
        /// Every type holds every bucket key, so the inner indexer finds a set for any defined
        /// Bucket value.
        /// </summary>
        public static HashSet<BuiltInCategory> GetCategories(this Bucket bucket) =>
            new HashSet<BuiltInCategory>(GetCategoriesByTypeAndBucket().SelectMany(entry => entry.Value[bucket]));

        /// <summary>
        /// Buckets that share categories add each category only once, because the union goes into
        /// one HashSet.
        /// </summary>
        public static HashSet<BuiltInCategory> GetCategories(this IEnumerable<Bucket> buckets) =>
            new HashSet<BuiltInCategory>(buckets.SelectMany(bucket => bucket.GetCategories()));

        /// <summary>
        /// Obtenir les catégories BuiltIn des CategoryType et Bucket
        /// </summary>
        /// <param name="categoryType">CategoryType</param>
        /// <param name="bucket">Bucket</param>
        public static HashSet<BuiltInCategory> GetCategories(this CategoryType categoryType, Bucket bucket) =>
            new HashSet<BuiltInCategory>(GetCategoriesByTypeAndBucket()[categoryType][bucket]);

        /// <summary>
        /// Obtenez les catégories BuiltIn de plusieurs CategoryTypes et Buckets
        /// </summary>
        /// <param name="categoryTypes">CategoryTypes</param>
        /// <param name="buckets">Buckets</param>
        public static HashSet<BuiltInCategory> GetCategories(this IEnumerable<CategoryType> categoryTypes,
            IEnumerable<Bucket> buckets) => new HashSet<BuiltInCategory>(
            categoryTypes.SelectMany(categoryType =>
                GetCategoriesByTypeAndBucket()[categoryType].Where(entry => buckets.Contains(entry.Key)).SelectMany(entry => entry.Value)));

        /// <summary>
        /// Builds the type-by-bucket table on the first call and returns the same instance
        /// afterwards. The inner sets are shared, so callers must only read them; every public
        /// GetCategories copies them into a new HashSet.
        /// </summary>
        private static Dictionary<CategoryType, Dictionary<Bucket, HashSet<BuiltInCategory>>>
            GetCategoriesByTypeAndBucket()
        {
            // The field is assigned after the build finishes, so an exception during the build
            // leaves it null and the next call retries.
            if (categoriesByTypeAndBucket == null) categoriesByTypeAndBucket = InitCategoryTypesAndBucketsAndBuiltInCategoriesDic();
            return categoriesByTypeAndBucket;
        }

        /// <summary>
        /// Caches the CategoryType → Bucket → categories table and stays null until the first
        /// GetCategories call.
        /// </summary>
        private static Dictionary<CategoryType, Dictionary<Bucket, HashSet<BuiltInCategory>>> categoriesByTypeAndBucket = null;

        /// <summary>
        /// Builds the table in two passes. First every CategoryType and Bucket pair gets an empty
        /// set; then those sets are filled from the ElementCategory members and their attributes.
        /// </summary>
        private static Dictionary<CategoryType, Dictionary<Bucket, HashSet<BuiltInCategory>>>
            InitCategoryTypesAndBucketsAndBuiltInCategoriesDic()
        {
            var result = new Dictionary<CategoryType, Dictionary<Bucket, HashSet<BuiltInCategory>>>();
            // Creating every pair in advance means later indexing with any defined CategoryType
            // and Bucket finds a set, possibly empty, instead of throwing KeyNotFoundException.
            foreach (CategoryType categoryType in Enum.GetValues(typeof(CategoryType)))
            {
                var byBucket = new Dictionary<Bucket, HashSet<BuiltInCategory>>();
                foreach (Bucket bucket in Enum.GetValues(typeof(Bucket)))
                {
                    byBucket.Add(bucket, new HashSet<BuiltInCategory>());
                }

                result.Add(categoryType, byBucket);
            }

            // Each ElementCategory member is matched to the BuiltInCategory of the same name
            // through its ToString text.
            foreach (ElementCategory elementCategory in Enum.GetValues(typeof(ElementCategory)))
            {
                var category = Logger.ParseEnum<BuiltInCategory>(elementCategory.ToString());
                // A parse result of 0 skips the member completely.
                if (category == 0)
                    continue;
                // Attributes are read from the enum field whose name is the member's name.
                var field = typeof(ElementCategory).GetField(elementCategory.ToString());
                var labelAttribute = field.GetCustomAttribute<Annotations2.LabelAttribute>();
                // A missing label, or one that ParseCategoryType does not recognise, falls back to
                // default(CategoryType), the value whose underlying number is 0.
                var categoryType = (labelAttribute == null ? null : labelAttribute.Value.ParseCategoryType()).GetValueOrDefault();
                var disciplinesAttribute = field.GetCustomAttribute<Annotations2.DisciplinesAttribute>();
                // Discipline names that are not Bucket names are dropped. A member without a
                // DisciplinesAttribute gets null buckets and is put in no set.
                var buckets = disciplinesAttribute?.Disciplines.Select(name => name.ParseGroup()).Where(bucket => bucket.HasValue)
                    .Select(bucket => bucket.Value).ToList();
                if (buckets != null)
                {
                    foreach (Bucket bucket in buckets)
                    {
                        // A category goes into one set for each parsed discipline, so a category
                        // with two disciplines appears under both buckets of its type.
                        result[categoryType][bucket].Add(category);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Convert string to Nullable<Bucket>
        /// </summary>
        /// <param name="text"></param>
        public static Bucket? ParseGroup(this string text)
        {
            // This Enum.TryParse overload is case-sensitive. It also accepts numeric text and
            // succeeds even for numbers that have no named member.
            if (Enum.TryParse(text, out Bucket bucket))
                return bucket;
            return null;
        }

        /// <summary>
        /// Obtenez la catégorie de l'élément qui serait renvoyée par l'API
        /// </summary>
        public static string GetCategoryName(this Element element)
        {
            // The first matching branch decides. The special element kinds are tested before
            // element.Category because they take their name from a fixed string-table text or from
            // a related category.
            string name;
            // A GraphicsStyle takes the name of its style category's parent, which is null when
            // that category has no parent. A Family uses its FamilyCategory. An element without a
            // category gets the string table's no-category name.
            if (element is LinePatternElement)
                name = StringTable.LinePatternsName();
            else if (element is ParameterFilterElement)
                name = StringTable.FiltersName();
            else if (element is GraphicsStyle)
                name = (element as GraphicsStyle).GraphicsStyleCategory?.Parent?.Name;
            else if (element is Family)
                name = (element as Family).FamilyCategory.Name;
            else if (element.Category == null)
                name = StringTable.NoCategoryName();
            else
                name = element.Category?.Name;
            return name;
        }

        /// <summary>
        /// Convert string to Nullable<CategoryType>
        /// </summary>
        /// <param name="text"></param>
        public static CategoryType? ParseCategoryType(this string text)
        {
            // Maps back to CategoryType the same four string-table names that GetCategoryTypeName
            // produces. The comparisons are exact, case-sensitive string equality. The
            // case-var-when form is needed because the names come from method calls, which a plain
            // case label cannot use.
            switch (text)
            {
                case var _ when text == StringTable.AnalyticalModelTypeName():
                    return CategoryType.AnalyticalModel;
                case var _ when text == StringTable.AnnotationTypeName():
                    return CategoryType.Annotation;
                case var _ when text == StringTable.InternalTypeName():
                    return CategoryType.Internal;
                case var _ when text == StringTable.Text126():
                    return CategoryType.Model;
            }

            // Any other text, null included, gives null.
            // InitCategoryTypesAndBucketsAndBuiltInCategoriesDic then falls back to
            // default(CategoryType).
            return null;
        }
        #endregion

        #region Document_Settings
        /// <summary>
        /// Récupère le document actuel/les documents liés en fonction des paramètres de portée
        /// </summary>
        /// <param name="document">Document actuel</param>
        /// <param name="options">Portée</param>
        public static List<Document> FilterDocuments(this Document document, DisplayOptions options)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullCurrentDocumentMessage());
                return null;
            }
            if (options == null)
            {
                Logger.Warn(StringTable.NullScopeMessage());
                return null;
            }
            // Casting to dynamic picks the GetScopedDocuments overload that fits the runtime type
            // of options. The call uses static-method form because extension-method syntax is not
            // bound on dynamic arguments. A runtime type that fits no overload fails at run time
            // with a binder exception, so a new scope type needs its own overload here.
            return GetScopedDocuments(document, (dynamic)options);
        }

        /// <summary>
        /// Récupère le document actuel/les documents liés en fonction des paramètres de portée
        /// </summary>
        /// <param name="document">Document actuel</param>
        /// <param name="scope">Utilisé pour déterminer quel document retourner dans la portée</param>
        public static List<Document> GetScopedDocuments(this Document document, EmptyRecord scope)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullCurrentDocumentMessage());
                return null;
            }

            if (scope == null)
            {
                Logger.Warn(StringTable.NullScopeMessage());
                return null;
            }

            // This scope gives only the current document, with no links.
            return new List<Document> { document };
        }

        /// <summary>
        /// Récupère le document actuel/les documents liés en fonction des paramètres de portée
        /// </summary>
        /// <param name="document">Document actuel</param>
        /// <param name="scope">Utilisé pour déterminer quel document retourner dans la portée</param>
        public static List<Document> GetScopedDocuments(this Document document, ExcludedIdFilter scope)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullCurrentDocumentMessage());
                return null;
            }

            if (scope == null)
            {
                Logger.Warn(StringTable.NullScopeMessage());
                return null;
            }

            // Only ids in ExcludedIds that resolve to loaded RevitLinkInstance elements contribute
            // their link documents; the current document is not included. Ids of other elements
            // become null through the as cast and are filtered out.
            return scope.ExcludedIds.Select(id => document.GetElement(id.ToElementId()) as RevitLinkInstance)
                .Select(link => link?.GetLinkDocument()).Where(linkDocument => linkDocument != null).ToList();
        }

        /// <summary>
        /// Récupère le document actuel/les documents liés en fonction des paramètres de portée
        /// </summary>
        /// <param name="document">Document actuel</param>
        /// <param name="scope">Utilisé pour déterminer quel document retourner dans la portée</param>
        public static List<Document> GetScopedDocuments(this Document document, IdFilter scope)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullCurrentDocumentMessage());
                return null;
            }

            if (scope == null)
            {
                Logger.Warn(StringTable.NullScopeMessage());
                return null;
            }

            var documents = new List<Document>();
            // IsInclusive puts the current document first. Without it the result holds only link
            // documents and can be empty.
            if (scope.IsInclusive)
                documents.Add(document);
            // A null Ids is allowed and adds no links. Ids that are not RevitLinkInstance
            // elements, or links that are not loaded, are dropped. The order follows the
            // enumeration of Ids.
            if (scope.Ids != null)
                documents.AddRange(scope.Ids.Select(id => document.GetElement(id.ToElementId()) as RevitLinkInstance)
                    .Select(link => link?.GetLinkDocument()).Where(linkDocument => linkDocument != null));
            return documents;
        }

        /// <summary>
        /// Récupère le document actuel et tous les documents liés
        /// </summary>
        /// <param name="document">Document actuel</param>
        /// <param name="scope">Utilisé pour déterminer quel document retourner dans la portée</param>
        public static List<Document> GetScopedDocuments(this Document document, ExtraRecord scope)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullCurrentDocumentMessage());
                return null;
            }

            if (scope == null)
            {
                Logger.Warn(StringTable.NullScopeMessage());
                return null;
            }

            // This scope gives the current document plus every loaded link, through
            // GetWithLinkedDocuments.
            return document.GetWithLinkedDocuments();
        }

        /// <summary>
        /// Récupère le document actuel/les documents liés en fonction des id
        /// </summary>
        /// <param name="document">Document actuel</param>
        /// <param name="ids">Id (-1 pour le document actuel)</param>
        public static List<Document> GetScopedDocuments(this Document document, IEnumerable<long> ids)
        {
            if (document == null)
            {
                Logger.Warn(StringTable.NullCurrentDocumentMessage());
                return null;
            }
            if (ids == null)
            {
                Logger.Warn(StringTable.NullIdsMessage());
                return null;
            }
            // The id -1 marks the current document. For example, ids {-1, 5, 5} build IsInclusive
            // true and Ids {5}. The result is the current document, then the document of element 5
            // if that element is a loaded link.
            var scope = new IdFilter
            {
                IsInclusive = ids.Contains(-1),
                Ids = new HashSet<long>(ids.Where(id => id != -1))
            };
            // Compile-time overload resolution picks the IdFilter overload here, so no dynamic
            // dispatch is involved.
            return document.GetScopedDocuments(scope);
        }
        #endregion

        #region MethodInfo_2
        /// <summary>
        /// Recupérer le sous-titre à partir de l'attribut de la méthode
        /// </summary>
        /// <param name="method">MethodInfo</param>
        public static string GetMethodDescription(this MethodInfo method) => method?.GetCustomAttribute<LabelAttribute>()?.Subtitle;
        #endregion

        #region ParameterInfo

        /// <summary>
        /// Récupérer les informations d'unité depuis les paramètres ParameterInfo
        /// </summary>
        /// <param name="parameter">ParameterInfo</param>
        /// <param name="document">Document revit actuel</param>
        public static ConfigSection GetParameterUnitInfo(this ParameterInfo parameter, Document document)
        {
            if (parameter == null)
            {
                Logger.Warn(StringTable.NullParameterInfoMessage());
                return null;
            }
            if (document == null)
            {
                Logger.Warn(StringTable.NullTargetDocumentMessage());
                return null;
            }
            // Only double, float and decimal parameters can carry unit information. Any other type
            // gives null without a warning.
            if (parameter.ParameterType != typeof(double) && parameter.ParameterType != typeof(float) &&
                parameter.ParameterType != typeof(decimal))
                return null;
            // The spec comes from an ActionAttribute on the declaring member whose Route equals
            // this parameter's name. That attribute must be a LabeledItemData whose Binding is a
            // NamedValue, or the chain gives null. When several attributes match, the first one
            // GetCustomAttributes returns wins.
            var value = (parameter.Member.GetCustomAttributes<ActionAttribute>()
                .FirstOrDefault(attribute => attribute.Route == parameter.Name) as LabeledItemData)?.Binding as NamedValue;
            if (value != null)
            {
                // The NamedValue holds the spec's type id as text. It becomes a ForgeTypeId and is
                // then mapped to the unit the document displays for that spec. Only imperial
                // length units give a section, because GetUnitInfo returns null for any other
                // unit.
                var typeIdText = value.Value;
                var specTypeId = ElementExtensions.ToForgeTypeId(typeIdText);
                return ElementExtensions.GetDocumentUnitTypeId(specTypeId, document).GetUnitInfo();
            }
            return null;
        }

        /// <summary>
        /// Récupérer le facteur d'échelle depuis les paramètres ParameterInfo
        /// </summary>
        /// <param name="parameter">ParameterInfo</param>
        /// <param name="document">Document revit actuel</param>
        public static double GetParameterScale(this ParameterInfo parameter, Document document)
        {
            // Invalid input gives NaN rather than 1, so callers can tell it apart from a real
            // factor.
            if (parameter == null)
            {
                Logger.Warn(StringTable.NullParameterInfoMessage());
                return double.NaN;
            }
            if (document == null)
            {
                Logger.Warn(StringTable.NullTargetDocumentMessage());
                return double.NaN;
            }
            double scale = 1;
            // Unlike GetParameterUnitInfo, only double parameters are scaled; float and decimal
            // parameters get 1.
            if (parameter.ParameterType != typeof(double))
                return scale;
            // The spec lookup through ActionAttribute, LabeledItemData and NamedValue is the same
            // as in GetParameterUnitInfo, so both methods read one attribute for unit and scale.
            var value = (parameter.Member.GetCustomAttributes<ActionAttribute>()
                .FirstOrDefault(attribute => attribute.Route == parameter.Name) as LabeledItemData)?.Binding as NamedValue;
            if (value != null)
            {
                var typeIdText = value.Value;
                var specTypeId = ElementExtensions.ToForgeTypeId(typeIdText);
                // A spec that is not measurable gives 1 from GetScaleFactor, the same as a
                // parameter without the attribute.
                return specTypeId.GetScaleFactor(document);
            }
            return scale;
        }
        #endregion

        #region ForgeTypeId_3
        /// <summary>
        /// Récupérer les informations d'unité impériale depuis les paramètres ForgeTypeId
        /// </summary>
        public static ConfigSection GetUnitInfo(this ForgeTypeId unitTypeId)
        {
            // Only the four imperial length units produce a section; every other unit reaches the
            // final return null.
            if (unitTypeId.HasImperialParts())
            {
                // These names are offered as Tags. The one used as the section Name is removed
                // further down.
                var names = new List<string>
                {
                    StringTable.FeetPartName(),
                    StringTable.InchesPartName(),
                    StringTable.FractionPartName(),
                    StringTable.UnitPartName04(),
                    StringTable.UnitPartName05(),
                    StringTable.UnitPartName06(),
                    StringTable.UnitPartName07(),
                    StringTable.UnitPartName08(),
                    StringTable.UnitPartName09(),
                    StringTable.UnitPartName10(),
                    StringTable.UnitPartName11(),
                    StringTable.UnitPartName12(),
                    StringTable.UnitPartName13(),
                    StringTable.UnitPartName14(),
                    StringTable.UnitPartName15()
                };
                // The defaults fit a display based on feet: feet and inches Idle, fraction Done.
                // Ratios are relative to the foot, so one inch counts as 0.08333333333333333,
                // which is 1/12, the inverse of the 12 used in the inch branches.
                var feetState = TaskState.Idle;
                var inchesState = TaskState.Idle;
                var fractionState = TaskState.Done;
                double feetRatio = 1;
                double inchesRatio = 0.08333333333333333;
                string usedName;
                // Feet marks the feet part Running. FeetFractionalInches keeps every default.
                if (unitTypeId == Autodesk.Revit.DB.UnitTypeId.Feet)
                {
                    usedName = StringTable.FeetPartName();
                    feetState = TaskState.Running;
                }
                else if (unitTypeId == Autodesk.Revit.DB.UnitTypeId.FeetFractionalInches)
                    usedName = StringTable.FeetFractionalInchesPartName();
                else if (unitTypeId == Autodesk.Revit.DB.UnitTypeId.Inches)
                {
                    // For inch-based units the ratios are relative to the inch: a foot counts as
                    // 12 and an inch as 1. Traced for Inches: feet Idle with ratio 12, inches
                    // Running with ratio 1, fraction Done with ratio 1.
                    usedName = StringTable.InchesPartName();
                    inchesState = TaskState.Running;
                    feetRatio = 12;
                    inchesRatio = 1;
                }
                else if (unitTypeId == Autodesk.Revit.DB.UnitTypeId.FractionalInches)
                {
                    // FractionalInches uses the inch ratios but leaves both feet and inches Idle.
                    usedName = StringTable.FractionalInchesPartName();
                    feetRatio = 12;
                    inchesRatio = 1;
                }
                else
                    return null;

                // Entries always come in the order feet, inches, fraction, and the fraction entry
                // shares the inches ratio.
                var entries = new List<ConfigEntry> { new ConfigEntry
                    {
                        Description = StringTable.FeetPartName(),
                        Kind = feetState,
                        Ratio = feetRatio,
                        Description3 = StringTable.GetCachedText545()
                    },
                    new ConfigEntry
                    {
                        Description = StringTable.InchesPartName(),
                        Kind = inchesState,
                        Ratio = inchesRatio,
                        Description3 = StringTable.Text142()
                    },
                    new ConfigEntry
                    {
                        Description = StringTable.FractionPartName(),
                        Kind = fractionState,
                        Ratio = inchesRatio,
                        Description3 = StringTable.Text142()
                    }
                };
                // List.Remove drops the first name equal to usedName, if there is one. The
                // FeetFractionalInches and FractionalInches part names are not among the calls in
                // the list, so for those units Tags loses nothing unless a listed text equals
                // them.
                names.Remove(usedName);
                return new ConfigSection
                {
                    Entries = entries,
                    Name = usedName,
                    Tags = names
                };
            }
            return null;
        }

        /// <summary>
        /// Vérifiez si l'unité est une unité de longueur impériale (pieds, pouces, fractions)
        /// </summary>
        private static bool HasImperialParts(this ForgeTypeId unitTypeId) => unitTypeId == Autodesk.Revit.DB.UnitTypeId.Feet ||
                                                       unitTypeId == Autodesk.Revit.DB.UnitTypeId.Inches ||
                                                       unitTypeId == Autodesk.Revit.DB.UnitTypeId.FractionalInches ||
                                                       unitTypeId == Autodesk.Revit.DB.UnitTypeId.FeetFractionalInches;
        #endregion

        /// <summary>
        /// Reads the nested items by property name. A missing property or any value that is not a
        /// List&lt;FilterItem&gt; becomes a new empty list, so callers never get null.
        /// </summary>
        public static List<FilterItem> GetNestedItems(this IIdentified identified)
        {
            Logger.TryGetProperty(identified, StringTable.NestedItemsPropertyName(), out var items);
            return items as List<FilterItem> ?? new List<FilterItem>();
        }

        #region ViewType_FilterItem
        /// <summary>
        /// Convert ViewType attribute to FilterItem
        /// </summary>
        /// <param name="attribute">ViewType attribute</param>
        public static List<FilterItem> BuildViewItems(this ViewTypeAttribute attribute)
        {
            // The attribute must not be null, because its members are read directly.
            var viewTypes = attribute.ViewTypes;
            var kind = attribute.Kind;
            var items = new List<FilterItem>();
            // A null or empty list adds nothing. Otherwise all view types go into one ListNode,
            // each as a Binding2 whose owner is a TextNode with the view-type label and whose Data
            // is the view type.
            if (viewTypes != null && viewTypes.Count != 0)
            {
                items.Add(new ListNode
                {
                    Nodes = viewTypes.Select(viewType => new Binding2
                        { Owner = new TextNode { Text = StringTable.ViewTypeLabel() }, Data = viewType }).ToList<FilterItem>()
                });
            }

            // A Kind of 0 adds no mask item. Any other value adds one Binding2 whose Data is true
            // only for MaskMode.Enabled. Example: two view types with MaskMode.Enabled give two
            // items, a ListNode of two bindings and a binding that holds true.
            if (kind != 0)
            {
                var isEnabled = kind == MaskMode.Enabled;
                items.Add(new Binding2
                    { Owner = new TextNode { Text = StringTable.MaskModeLabel() }, Data = isEnabled });
            }

            return items;
        }

        /// <summary>
        /// Convert ViewFamily attribute to FilterItem
        /// </summary>
        /// <param name="attribute">ViewFamily attribute</param>
        public static List<FilterItem> BuildViewItems(this ViewFamilyAttribute attribute)
        {
            // Builds the same ListNode shape as the view-type overload, with the view-family label
            // and no mask item. Missing families give an empty list.
            var items = new List<FilterItem>();
            if (attribute.ViewFamilies != null && attribute.ViewFamilies.Count != 0)
            {
                items.Add(new ListNode
                {
                    Nodes = attribute.ViewFamilies.Select(viewFamily => new Binding2
                        { Owner = new TextNode { Text = StringTable.ViewFamilyLabel() }, Data = viewFamily }).ToList<FilterItem>()
                });
            }

            return items;
        }
        #endregion

        #region Type
        /// <summary>
        /// Vérifiez si le type spécifié a la propriété spécifiée
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="propertyName">Nom de la propriété</param>
        public static bool HasProperty(this Type type, string propertyName)
        {
            // Caches on two levels, type first and property name second. Found and missing results
            // are both cached, so reflection runs once per type and name.
            var hasProperty = false;
            if (propertyCache.TryGetValue(type, out var properties))
            {
                if (!properties.TryGetValue(propertyName, out hasProperty))
                {
                    // Type.GetProperty matches public properties by exact, case-sensitive name.
                    hasProperty = type.GetProperty(propertyName) != null;
                    properties[propertyName] = hasProperty;
                }
            }
            else
            {
                // The first query for a type creates its inner map holding this single result.
                hasProperty = type.GetProperty(propertyName) != null;
                propertyCache[type] = new Dictionary<string, bool> { { propertyName, hasProperty } };
            }

            return hasProperty;
        }

        /// <summary>
        /// Vérifiez si l'objet spécifié a la propriété spécifiée
        /// </summary>
        /// <param name="instance">objet</param>
        /// <param name="propertyName">Nom de la propriété</param>
        public static bool HasProperty(object instance, string propertyName)
        {
            // A null instance has no properties, so the answer is false.
            if (instance == null)
                return false;
            // Dictionaries answer by key instead of through reflection, so a dictionary-backed
            // object reports its keys and not its CLR properties.
            if (instance is IDictionary<string, object> dictionary)
                return dictionary.ContainsKey(propertyName);
            // Any other object is judged by its runtime type's public properties, through the
            // cached Type overload.
            return instance?.GetType().HasProperty(propertyName) ?? false;
        }

        /// <summary>
        /// Caches, per type, which property names exist; entries are never removed.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, bool>> propertyCache =
            new Dictionary<Type, Dictionary<string, bool>>();

        /// <summary>
        /// Vérifiez si le type (ou le type d'élément de la collection) appartient à l'espace de noms de l'application
        /// </summary>
        /// <param name="type">Type</param>
        public static bool IsAppNamespaceType(this Type type)
        {
            if (type == null)
                return false;
            // A type qualifies when its namespace starts with the app prefix. A null namespace, as
            // for a type in the global namespace, does not qualify.
            if (type.Namespace?.StartsWith(StringTable.AppNamespacePrefix()) == true)
                return true;
            // An enumerable type qualifies through its element type only when it has exactly one
            // generic argument. A List<T> of an app type qualifies; a Dictionary<K, V> does not,
            // and neither does an array, since arrays have no generic arguments.
            if (typeof(IEnumerable).IsAssignableFrom(type))
            {
                var arguments = type.GetGenericArguments();
                return arguments.Length == 1 && arguments[0].Namespace?.StartsWith(StringTable.AppNamespacePrefix()) == true;
            }
            return false;
        }
        #endregion

        #region MethodInfo_3
        /// <summary>
        /// Récupérez le libellé à partir de l'attribut MethodInfo
        /// </summary>
        /// <param name="method">MethodInfo</param>
        public static string GetMethodGroup(this MethodInfo method) => method?.GetCustomAttribute<LabelAttribute2>()?.Label;

        /// <summary>
        /// Obtenir le nom complet de la méthode (type déclarant et signature)
        /// </summary>
        /// <param name="method">MethodInfo</param>
        public static string GetMethodFullName(this MethodInfo method) =>
            method?.DeclaringType?.ToString() + StringTable.Text166() +
            string.Join(StringTable.Text010(), method.ToString().Split(' ').Skip(1));

        /// <summary>
        /// Vérifiez si la méthode porte l'attribut MarkerAttribute
        /// </summary>
        /// <param name="method">MethodInfo</param>
        public static bool HasMarkerAttribute(this MethodInfo method) => method?.GetCustomAttribute<MarkerAttribute>() !=
                                                                   null;

        /// <summary>
        /// Vérifiez si la méthode porte l'attribut TextInfoAttribute
        /// </summary>
        /// <param name="method">MethodInfo</param>
        public static bool HasSecondaryMarker(this MethodInfo method) => method?.GetCustomAttribute<TextInfoAttribute>() !=
                                                                   null;

        /// <summary>
        /// Each getter in this group reads one member of one attribute. The null-conditional chain
        /// turns a null method or a missing attribute into null.
        /// </summary>
        public static string GetMethodUrl(this MethodInfo method) => method?.GetCustomAttribute<TextInfoAttribute>()?.ImageName;

        /// <summary>
        /// Gives the TextInfoAttribute's Tooltip, or null when the attribute is absent.
        /// </summary>
        public static string GetMethodLink(this MethodInfo method)
        {
            var attribute = method?.GetCustomAttribute<TextInfoAttribute>();
            return attribute?.Tooltip;
        }

        public static string GetMethodIcon(this MethodInfo method) => method?.GetCustomAttribute<TextInfoAttribute>()?.Text;

        public static string GetMethodNote(this MethodInfo method) => method?.GetCustomAttribute<LabelAttribute>()?.Title;

        /// <summary>
        /// IconAttribute's IconPath is returned unchanged, or null when the attribute is missing.
        /// </summary>
        public static string GetMethodHint(this MethodInfo method) => method?.GetCustomAttribute<IconAttribute>()?.IconPath;

        public static string GetMethodRemark(this MethodInfo method) => method?.GetCustomAttribute<HelpUrlAttribute>()?.Url;

        /// <summary>
        /// Obtenir le nom de la méthode suivi de sa documentation
        /// </summary>
        /// <param name="method">MethodInfo</param>
        public static string GetMethodDocumentation(this MethodInfo method) =>
            method.GetMethodCaption(0) + StringTable.DocumentationSeparator() +
            ReflectionHelpers.GetMemberDocumentation(method, true).TrimEnd('\r', '\n');

        /// <summary>
        /// Obtenir le nom court lisible de l'assembly
        /// </summary>
        /// <param name="assembly">Assembly</param>
        public static string GetAssemblyShortName(this Assembly assembly)
        {
            // The name comes from the assembly's AssemblyName, without version or culture.
            var name = assembly.GetName().Name;
            // When the name starts with the assembly prefix, Substring(6, Length - 11) removes the
            // first 6 and the last 5 characters, so the name must then be at least 11 characters
            // long. For a 20-character name, 9 characters starting at index 6 remain.
            if (name.StartsWith(StringTable.AssemblyNamePrefix()))
                name = name.Substring(6, name.Length - 11);
            // The shortened name is split into title words, and then every occurrence of one
            // string-table text is replaced by another.
            return WpfHelpers.ToTitleWords(name).Replace(StringTable.Text004(), StringTable.Text010());
        }
        #endregion

        #region BuiltInCategory_CategoryType_Bucket
        /// <summary>
        /// Each call builds a new HashSet through GetCategories before the Contains test, so a loop
        /// over many categories rebuilds the set every time.
        /// </summary>
        public static bool IsInCategory(this BuiltInCategory category, CategoryType categoryType) => categoryType.GetCategories().Contains(category);

        /// <summary>
        /// Tests membership in the union of this bucket across all category types.
        /// </summary>
        public static bool IsInCategory(this BuiltInCategory category, Bucket bucket) => bucket.GetCategories().Contains(category);

        /// <summary>
        /// Tests the single set for this type and bucket.
        /// </summary>
        public static bool IsInCategory(this BuiltInCategory category, CategoryType categoryType, Bucket bucket) =>
            categoryType.GetCategories(bucket).Contains(category);

        public static string GetCategoryTypeName(this CategoryType categoryType)
        {
            // Gives the four names that ParseCategoryType turns back into the same values. Any
            // other member falls back to its enum name, which ParseCategoryType maps to null.
            switch (categoryType)
            {
                case CategoryType.AnalyticalModel:
                    return StringTable.AnalyticalModelTypeName();
                case CategoryType.Annotation:
                    return StringTable.AnnotationTypeName();
                case CategoryType.Internal:
                    return StringTable.InternalTypeName();
                case CategoryType.Model:
                    return StringTable.Text126();
                default:
                    return categoryType.ToString();
            }
        }

        /// <summary>
        /// The bucket's name is its enum member name, and ParseGroup turns that back into the same
        /// value.
        /// </summary>
        public static string GetGroupName(this Bucket bucket) => bucket.ToString();

        /// <summary>
        /// Obtenir le libellé de la catégorie BuiltIn (mis en cache)
        /// </summary>
        /// <param name="category">BuiltInCategory</param>
        public static string GetCategoryLabel(this BuiltInCategory category)
        {
            // This starting value does not survive a cache miss, because TryGetValue sets label to
            // null when the category is not cached yet.
            var label = StringTable.Text010();
            if (categoryLabels.TryGetValue(category, out label))
                return label;
            try
            {
                // LabelUtils.GetLabelFor can throw for some values. The exception is swallowed and
                // label stays null.
                label = LabelUtils.GetLabelFor(category);
            }
            catch
            {
            }
            // The result is cached even when it is null, so a failing category is tried only once.
            // BuildCategoriesByLabelDic skips these null labels.
            categoryLabels.Add(category, label);
            return label;
        }

        /// <summary>
        /// Caches labels per BuiltInCategory, null for values whose lookup threw.
        /// </summary>
        private static Dictionary<BuiltInCategory, string> categoryLabels = new Dictionary<BuiltInCategory, string>();
        #endregion

        #region PropertyInfo
        /// <summary>
        /// Vérifiez si l'attribut ToggleAttribute de la propriété est marqué comme requis
        /// </summary>
        /// <param name="property">PropertyInfo</param>
        public static bool IsSerializedProperty(this PropertyInfo property) => property?.GetCustomAttribute<ToggleAttribute>()?.IsRequired ==
                                                        true;

        /// <summary>
        /// Vérifiez si l'attribut ToggleAttribute de la propriété est marqué comme optionnel
        /// </summary>
        /// <param name="property">PropertyInfo</param>
        public static bool IsIgnoredProperty(this PropertyInfo property) => property?.GetCustomAttribute<ToggleAttribute>()?.IsOptional == true;
        #endregion

        #region ForgeTypeId_4
        public static bool IsImperialLengthUnit(this ForgeTypeId unitTypeId)
        {
            if (unitTypeId != null)
            {
                // Checks the same four units as HasImperialParts, but a null unit is logged and
                // answered with false.
                if (unitTypeId == Autodesk.Revit.DB.UnitTypeId.FeetFractionalInches ||
                    unitTypeId == Autodesk.Revit.DB.UnitTypeId.FractionalInches ||
                    unitTypeId == Autodesk.Revit.DB.UnitTypeId.Feet ||
                    unitTypeId == Autodesk.Revit.DB.UnitTypeId.Inches)
                    return true;
                return false;
            }

            Logger.Warn(StringTable.NullUnitMessage());
            return false;
        }

        /// <summary>
        /// UnitUtils.IsUnit is called only for a non-null id, so null gives false.
        /// </summary>
        public static bool IsUnitId(this ForgeTypeId typeId) => typeId != null && UnitUtils.IsUnit(typeId);

        /// <summary>
        /// Facteur de conversion entre l'unité du document et l'unité par défaut du type de données
        /// </summary>
        /// <param name="specTypeId">Type de données</param>
        /// <param name="document">Document</param>
        public static double GetScaleFactor(this ForgeTypeId specTypeId, Document document)
        {
            // Converts one of the document's display units for this spec into the spec's default
            // unit. If the document showed millimetres and the default unit were metres, the
            // factor would be 0.001. A null spec or one that is not measurable gives 1.
            if (specTypeId != null && UnitUtils.IsMeasurableSpec(specTypeId))
                return UnitUtils.Convert(1, ElementExtensions.GetDocumentUnitTypeId(specTypeId, document), ElementExtensions.GetDefaultUnit(specTypeId));
            return 1;
        }

        /// <summary>
        /// Facteur de conversion de l'unité vers l'unité interne (mis en cache)
        /// </summary>
        /// <param name="unitTypeId">Unité</param>
        public static double GetInternalScaleFactor(this ForgeTypeId unitTypeId)
        {
            // The cache is per unit, and unitTypeId must be non-null for the dictionary lookup.
            if (scaleFactors.TryGetValue(unitTypeId, out var factor))
                return factor;
            if (unitTypeId.IsUnitId())
            {
                // One of this unit is converted to internal units and then passed through
                // ElementConverters.ConvertToInternal with the first spec valid for the unit.
                // GetSpecsForUnit must return at least one spec here, or the [0] index throws.
                var internalValue = UnitUtils.ConvertToInternalUnits(1, unitTypeId);
                factor = ElementConverters.ConvertToInternal(internalValue, unitTypeId.GetSpecsForUnit()[0]);
            }
            else
                factor = 1;
            // Ids that are not units cache 1, so the check runs once per id.
            scaleFactors[unitTypeId] = factor;
            return factor;
        }

        /// <summary>
        /// Caches internal scale factors per unit, filled by GetInternalScaleFactor.
        /// </summary>
        private static Dictionary<ForgeTypeId, double> scaleFactors = new Dictionary<ForgeTypeId, double>();
        #endregion

        #region string_3
        /// <summary>
        /// Vérifiez si la chaîne peut être convertie correctement en nombre pour l'unité spécifiée
        /// </summary>
        /// <param name="text">chaîne</param>
        /// <param name="unitTypeId">ForgeTypeId</param>
        public static bool CanParseForUnit(this string text, ForgeTypeId unitTypeId)
        {
            // GetUnitInfo gives a section only for imperial length units, so other units are
            // parsed with a null section. The scale passed is 1, and the text is accepted when
            // ParseNumber returns a value.
            var unitInfo = unitTypeId.GetUnitInfo();
            return WpfHelpers.ParseNumber(text, 1, unitInfo).HasValue;
        }
        #endregion

        #region Element
        /// <summary>
        /// Convertir un élément en nom d'affichage
        /// </summary>
        /// <param name="element">Élément à convertir</param>
        /// <param name="showCategory">Afficher la catégorie</param>
        /// <param name="showId">Afficher l'ID</param>
        public static string GetDisplayName(this Element element, bool showCategory = false, bool showId = true)
        {
            // Dynamic dispatch picks the most specific BuildDisplayName overload for the element's
            // runtime type: RevitLinkInstance, ElementType, View or Family, and Element for
            // anything else. The private overloads can be bound because binding happens in this
            // class's context.
            return BuildDisplayName((dynamic)element, showCategory, showId);
        }

        private static string BuildDisplayName(this Element element, bool showCategory, bool showId)
        {
            // The flags choose between the category and id texts and the string table's default
            // text.
            var prefix = element.GetCategoryPrefix(showCategory);
            var suffix = element.GetIdSuffix(showId);
            // The family-and-type name is preferred. Levels, and elements for which that name is
            // blank, fall back to element.Name.
            var name = ElementExtensions.GetFamilyAndTypeName(element);
            if (element is Level || string.IsNullOrWhiteSpace(name))
                name = element.Name;
            return prefix + name + suffix;
        }

        private static string BuildDisplayName(this RevitLinkInstance link, bool showCategory, bool showId)
        {
            var prefix = link.GetCategoryPrefix(showCategory);
            var suffix = link.GetIdSuffix(showId);
            // Links take their text from ElementExtensions.GetLinkDisplayName rather than from the
            // family-and-type name.
            return prefix + ElementExtensions.GetLinkDisplayName(link) + suffix;
        }

        private static string BuildDisplayName(this ElementType elementType, bool showCategory, bool showId)
        {
            var prefix = elementType.GetCategoryPrefix(showCategory);
            var suffix = elementType.GetIdSuffix(showId);
            // A type shows its family name, a string-table separator and then its own name.
            return prefix + elementType.FamilyName + StringTable.CachedString1050() + elementType.Name + suffix;
        }

        private static string BuildDisplayName(this View view, bool showCategory, bool showId)
        {
            var prefix = view.GetCategoryPrefix(showCategory);
            // A template view gets an extra prefix after the category prefix, and the view's Title
            // is used instead of its Name.
            if (view.IsTemplate)
                prefix += StringTable.TemplatePrefix();
            var suffix = view.GetIdSuffix(showId);
            return prefix + view.Title + suffix;
        }

        private static string BuildDisplayName(this Family family, bool showCategory, bool showId)
        {
            var prefix = family.GetCategoryPrefix(showCategory);
            var suffix = family.GetIdSuffix(showId);
            // A family shows only its own name between prefix and suffix.
            return prefix + family.Name + suffix;
        }

        /// <summary>
        /// Obtenez la catégorie de l'élément comme préfixe
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="showCategory">Afficher la catégorie</param>
        private static string GetCategoryPrefix(this Element element, bool showCategory) =>
            showCategory ? StringTable.Text372() + element.GetCategoryName() + StringTable.CategorySuffix() : StringTable.Text010();

        /// <summary>
        /// Obtenez l'ID d'élément formaté comme suffixe
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="showId">Afficher l'ID</param>
        private static string GetIdSuffix(this Element element, bool showId) =>
            showId ? string.Format(StringTable.IdFormat(), ElementExtensions.GetIntegerId(element.Id)) : StringTable.Text010();
        #endregion

        #region string_4
        public static string FormatTemplate(this Element element, string template)
        {
            // A null element or a blank template gives null rather than the template text.
            if (element is null || string.IsNullOrWhiteSpace(template))
                return null;
            var builder = new StringBuilder();
            var start = 0;
            var end = 0;
            while (true)
            {
                // IndexOf only finds where to look for the closing brace; the real start is
                // recomputed relative to the first closing brace after it below.
                start = template.IndexOf('{');
                if (start == -1)
                {
                    break;
                }

                // Only a '}' after the first '{' closes a placeholder; a '}' before it stays in
                // the literal text appended below.
                end = template.IndexOf('}', start);
                if (end == -1)
                    break;
                // Searching backward from the '}' picks the innermost '{'. For "x{a{b}c": the
                // first '{' is at 1 and the '}' at 5, LastIndexOf gives 3, so "x{a" is copied
                // literally, "{b}" is resolved, and "c" becomes the remaining template.
                start = template.LastIndexOf('{', end);
                builder.Append(template.Substring(0, start));
                var placeholder = template.Substring(start, end - start + 1);
                // A placeholder that resolves to null appends nothing, because
                // StringBuilder.Append ignores a null string. For example, "Wall {Name}" becomes
                // "Wall " followed by the resolved value.
                builder.Append(element.ResolvePlaceholder(placeholder));
                // The template is consumed from the front each pass, so the loop ends once no '{'
                // or no '}' after it remains; the rest is appended as plain text after the loop.
                template = template.Substring(end + 1);
            }

            // Text after the last complete placeholder, or a '{' with no '}' after it, is copied
            // unchanged.
            builder.Append(template);
            return builder.ToString();
        }

        private static string ResolvePlaceholder(this Element element, string placeholder)
        {
            if (element == null || string.IsNullOrWhiteSpace(placeholder))
                return null;
            // Trim('{') strips '{' from both ends and TrimEnd('}') strips the trailing '}',
            // leaving the bare key.
            placeholder = placeholder.Trim('{').TrimEnd('}');
            switch (placeholder)
            {
                // The keys come from method calls, so case-var-when is used. The first equal key
                // wins, and the comparison is exact and case-sensitive.
                case var _ when placeholder == StringTable.IdKey():
                    return ElementExtensions.GetIntegerId(element.Id).ToString();
                case var _ when placeholder == StringTable.Text117():
                    return element.Name;
                case var _ when placeholder == StringTable.Text280():
                    // The type name comes from the element's type element. An element without a
                    // type gets InvalidElementId from GetTypeId; GetElement returns null for that
                    // id, so the result is null.
                    return element.Document.GetElement(element.GetTypeId())?.Name;
                case var _ when placeholder == StringTable.LevelKey():
                    // The level key first reads a parameter named by the key. Only a blank value
                    // falls back to the name of the element at LevelId.
                    var level = ElementExtensions.GetStringParameter(element, placeholder);
                    if (string.IsNullOrWhiteSpace(level) && element.LevelId != null)
                        level = element.Document.GetElement(element.LevelId)?.Name;
                    return level;
                default:
                    // Any other key is read as the element's parameter named by the key text.
                    return ElementExtensions.GetStringParameter(element, placeholder);
            }
        }
        #endregion

        #region List<TimestampedRecord>
        /// <summary>
        /// Construit le résumé des codes par état
        /// </summary>
        /// <param name="records"></param>
        public static string BuildSummary(this List<TimestampedRecord> records)
        {
            // Codes recorded with AccessMode.Append form the primary list and those with
            // AccessMode.Write the secondary list. Each list is de-duplicated with Distinct, and
            // records in any other state are ignored.
            var primaryCodes = records.Where(record => record.State == AccessMode.Append).Select(record => record.Code).Distinct()
                .ToList();
            var secondaryCodes = records.Where(record => record.State == AccessMode.Write).Select(record => record.Code).Distinct()
                .ToList();
            var builder = new StringBuilder();
            // The summary format receives the secondary count first and the primary count second.
            builder.Append(string.Format(StringTable.SummaryFormat(), secondaryCodes.Count, primaryCodes.Count));
            // Each section is written only when it is non-empty and is numbered from 1. Example:
            // Write codes A, A, B and Append code C give counts 2 and 1, a secondary section
            // listing 1 A and 2 B, then a primary section listing 1 C.
            if (secondaryCodes.Count != 0)
            {
                builder.Append(StringTable.SecondaryHeader());
                var index = 1;
                foreach (var code in secondaryCodes)
                {
                    builder.Append(string.Format(StringTable.SummaryItemFormat(), index++, code));
                }
            }
            if (primaryCodes.Count != 0)
            {
                builder.Append(StringTable.PrimaryHeader());
                var index = 1;
                foreach (var code in primaryCodes)
                {
                    builder.Append(string.Format(StringTable.SummaryItemFormat(), index++, code));
                }
            }

            return builder.ToString();
        }
        #endregion

        #region Document
        /// <summary>
        /// Calculez modelPath d'un seul document à l'ouverture du document
        /// </summary>
        /// <param name="document">Document doc</param>
        public static ModelPath GetModelPath(this Document document)
        {
            ModelPath modelPath;
            // Cloud models use their cloud path; every other document has its PathName converted.
            if (document.IsModelInCloud)
                modelPath = document.GetCloudModelPath();
            else
            {
                var pathName = document.PathName;
                modelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(pathName);
            }

            return modelPath;
        }
        #endregion

        #region double_2
        public static string FormatWithUnit(this double value, ForgeTypeId unitTypeId, Document document)
        {
            var scale = unitTypeId.GetInternalScaleFactor();
            var specs = unitTypeId.GetSpecsForUnit();
            // Picks the first spec valid for this unit whose document display unit is this same
            // unit. When no spec qualifies, spec is null.
            var spec = specs?.FirstOrDefault(s => ElementExtensions.GetDocumentUnitTypeId(s, document) == unitTypeId);
            // A null spec still reaches the GetAccuracy extension, which returns NaN for null, so
            // formatting goes ahead with NaN accuracy.
            var accuracy = spec.GetAccuracy(document);
            var unitInfo = unitTypeId.GetUnitInfo();
            // The cached internal scale and the imperial section, which is null for other units,
            // go along with the value and the accuracy.
            return WpfHelpers.FormatNumber(value, scale, unitInfo, accuracy);
        }
        #endregion

        #region IPairSource_2
        public static bool? MatchesRule(this IPairSource source, ValueHolder holder)
        {
            if (source == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (holder == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            // holder must implement IGraphNode or the cast throws. A node that is not valid gives
            // null rather than false.
            if (!((IGraphNode)holder).IsValid())
                return null;
            // Gives true only when a pair with the holder's target key exists, is not locked and
            // has a non-empty label.
            var pair = source.FindPair(holder.Target);
            return pair != null && !pair.IsLocked && !string.IsNullOrEmpty(pair.Label);
        }

        /// <summary>
        /// Vérifier si la valeur de la paire correspondante répond à la condition de la liaison
        /// </summary>
        /// <param name="source">Source des paires</param>
        /// <param name="binding">Liaison</param>
        public static bool? MatchesRule(this IPairSource source, Binding2 binding)
        {
            if (source == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (binding == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            // Like the ValueHolder overload, binding must implement IGraphNode; a binding that is
            // not valid gives null.
            if (!((IGraphNode)binding).IsValid())
                return null;
            var pair = source.FindPair(binding.Owner);
            // A binding whose key has no pair in the source counts as matched.
            if (pair == null)
                return true;
            var left = pair.Value;
            var right = binding.Data;
            // The comparison is unit-aware only when both sides are ValueRecord; otherwise the raw
            // pair value and binding data are compared.
            if (right is ValueRecord rightRecord && left is ValueRecord leftRecord)
            {
                // Both texts are trimmed, and null becomes a string-table default, before they are
                // read as unit ids.
                var leftText = leftRecord.Text?.Trim() ?? StringTable.Text010();
                var rightText = rightRecord.Text?.Trim() ?? StringTable.Text010();
                var leftUnit = ElementExtensions.ToForgeTypeId2(leftText);
                var rightUnit = ElementExtensions.ToForgeTypeId2(rightText);
                // Units that cannot be converted, null unit ids included, make the binding fail
                // outright.
                if (!leftUnit.CanConvertUnits(rightUnit))
                {
                    return false;
                }
                // Both amounts go through ElementConverters.ConvertToInternal with the left unit's
                // first spec and then through ConvertFromInternalUnits into the left unit. The
                // right unit takes part only in the compatibility test.
                var spec = leftUnit.GetSpecsForUnit().FirstOrDefault();
                var leftValue = leftRecord.Amount;
                var rightValue = rightRecord.Amount;
                // When the left unit has no spec, the raw amounts are compared.
                if (spec != null)
                {
                    leftValue = UnitUtils.ConvertFromInternalUnits(ElementConverters.ConvertToInternal(leftValue, spec), leftUnit);
                    rightValue = UnitUtils.ConvertFromInternalUnits(ElementConverters.ConvertToInternal(rightValue, spec), leftUnit);
                }
                // A double in pair.Extra acts as a step. The right value's remainder modulo the
                // step is compared with that remainder after Cloner.RoundTo. When they differ by
                // at most tolerance, both values are rounded to the step. A step of 0 gives a NaN
                // remainder, which fails the test, so nothing is rounded.
                if (pair.Extra is double step)
                {
                    var remainder = rightValue % step;
                    if (Math.Abs(Cloner.RoundTo(remainder, step) - remainder) <= tolerance)
                    {
                        leftValue = Cloner.RoundTo(leftValue, step);
                        rightValue = Cloner.RoundTo(rightValue, step);
                    }
                }
                left = leftValue;
                right = rightValue;
            }
            // CompareLoosely applies binding.Mode with the same tolerance, and a null result
            // counts as false.
            var result = ConditionEvaluator.CompareLoosely(left, right, binding.Mode, tolerance);
            return result.GetValueOrDefault();
        }

        /// <summary>
        /// This tolerance is shared by the step test and the loose comparison.
        /// </summary>
        private static double tolerance = 1e-06;

        public static bool? MatchesRule(this Element element, TypeSet typeSet)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (typeSet == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            var elementType = element.GetType();
            // Matches when the element's runtime type is one of the listed types or derives from
            // one, so listing a base type matches every subclass. A null Types collection gives
            // null.
            return typeSet.Types?.Any(type => type.IsAssignableFrom(elementType));
        }

        /// <summary>
        /// Vérifie si l'id de catégorie de l'élément fait partie de l'ensemble
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="idSet">Ensemble d'id de catégorie</param>
        public static bool? MatchesRule(this Element element, ElementIdSet idSet)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (idSet == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            // Elements without a category never match. Category ids are compared as the integers
            // GetIntegerId returns.
            var categoryId = element?.Category == null ? (long?)null : ElementExtensions.GetIntegerId(element.Category.Id);
            return categoryId.HasValue && idSet.Ids.Contains(categoryId.Value);
        }

        /// <summary>
        /// Vérifie si le nom de catégorie de l'élément fait partie de l'ensemble
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="nameSet">Ensemble de noms de catégorie</param>
        public static bool? MatchesRule(this Element element, ElementNameSet nameSet)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (nameSet == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            var categoryName = element?.Category?.Name;
            // The match uses the name collection's own Contains. For an element without a
            // category, the name tested is null.
            return nameSet.Names.Contains(categoryName);
        }

        /// <summary>
        /// Retourne l'option correspondant à un type ou à une instance
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="options">Options</param>
        public static bool? MatchesRule(this Element element, FlagOptions options)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (options == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            // ElementType instances answer with IsHidden, and all other elements with IsEnabled.
            return element is ElementType ? options.IsHidden : options.IsEnabled;
        }

        /// <summary>
        /// Vérifie si l'id de l'élément fait partie de la collection
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="collection">Collection d'id</param>
        public static bool? MatchesRule(this Element element, ElementIdCollection collection)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (collection == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }

            var id = element == null ? (long?)null : ElementExtensions.GetIntegerId(element.Id);
            // The element is non-null by this point, so the id always has a value, and the match
            // is membership in ElementIds.
            return id.HasValue && collection.ElementIds.Contains(id.Value);
        }

        /// <summary>
        /// Vérifie si l'id de l'élément ne fait pas partie des id exclus
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="filter">Filtre d'id</param>
        public static bool? MatchesRule(this Element element, ElementIdFilter filter)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (filter == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }

            var id = element == null ? (long?)null : ElementExtensions.GetIntegerId(element.Id);
            // This is the opposite test: the element matches when its id is not among the filter's
            // ElementIds.
            return id.HasValue && !filter.ElementIds.Contains(id.Value);
        }

        /// <summary>
        /// Permet de voir si l'élément est sélectionné
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="option">Option</param>
        public static bool? MatchesRule(this Element element, FlagOption option)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }

            if (option == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }
            var document = element.Document;
            // Elements from linked documents are never treated as selected, and the selection is
            // not read for them.
            if (document.IsLinked)
                return false;
            var id = element.Id;
            // A new UIDocument wraps the element's document to read its current selection.
            var selectedIds = new UIDocument(document).Selection.GetElementIds();
            if (selectedIds.Contains(id))
                return true;
            // When IsVisible is set, members of selected groups or assemblies also count,
            // including members of nested containers.
            if (option.IsVisible)
            {
                if (document.IsInSelectedContainer(selectedIds, id))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Déterminez si l'élément correspond au filtre élément
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="idSet">Filtre</param>
        public static bool? MatchesRule(this Element element, IdSet idSet)
        {
            if (element == null)
            {
                Logger.Warn(StringTable.NullSubjectMessage());
                return null;
            }
            if (idSet == null)
            {
                Logger.Warn(StringTable.NullRuleMessage());
                return null;
            }

            // The IdSet becomes a Revit ElementFilter for the element's document, and a null
            // filter counts as no match.
            var filter = idSet.ToElementFilter(element.Document);
            return filter?.PassesFilter(element) ?? false;
        }

        /// <summary>
        /// Searches depth-first. For each id that is a Group or AssemblyInstance, its members are
        /// checked directly and then searched as containers in turn. Example: selected group G
        /// holds group H, which holds wall W; W is not among G's members, but the recursive call
        /// over G's members finds H and then W. Ids of other element kinds are skipped, and the
        /// first hit returns true.
        /// </summary>
        private static bool IsInSelectedContainer(this Document document, IEnumerable<ElementId> ids, ElementId id)
        {
            foreach (var containerId in ids)
            {
                var container = document.GetElement(containerId);
                ICollection<ElementId> memberIds = null;
                if (container is Group group)
                    memberIds = group.GetMemberIds();
                else if (container is AssemblyInstance assembly)
                    memberIds = assembly.GetMemberIds();
                if (memberIds != null)
                {
                    if (memberIds.Contains(id) || document.IsInSelectedContainer(memberIds, id))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// OptionalFlag items match on key and on Confirmed equal to the flag. TextNode items match
        /// when the key equals the text. Any other DataItem finds nothing, and the first matching
        /// pair in Pairs order is used.
        /// </summary>
        private static IPair FindPair(this IPairSource source, DataItem item)
        {
            IPair pair = null;
            if (item is OptionalFlag flag)
            {
                pair = source.Pairs.FirstOrDefault(p => p.Key == flag.Key && p.Confirmed == flag.Flag);
            }
            else if (item is TextNode node)
            {
                pair = source.Pairs.FirstOrDefault(p => p.Key == node.Text);
            }

            return pair;
        }

        #endregion

        #region FilterItem
        public static bool IsActive(this FilterItem item)
        {
            if (item == null)
            {
                Logger.Warn(StringTable.NullFilterItemMessage());
                return false;
            }
            // Dynamic dispatch picks the IsValid overload for the runtime type: IGraphNode,
            // ILinkedNode, IParentNode or DataItem. A type that fits two of these equally well
            // fails at run time with an ambiguity error, and one that fits none fails with a
            // binder error.
            return IsValid((dynamic)item);
        }

        /// <summary>
        /// A graph node is valid when it is non-null and its Parent is valid. The IsValid overload
        /// that handles Parent is fixed at compile time by Parent's declared type.
        /// </summary>
        public static bool IsValid(this IGraphNode node) => node != null && IsValid(node.Parent);

        public static bool IsValid(this ILinkedNode node)
        {
            if (node == null)
                return false;
            // A linked node needs a Next that is itself active, so validity follows the chain
            // until a node of another kind decides.
            var next = node.Next;
            return next != null && next.IsActive();
        }

        public static bool IsValid(this IParentNode node)
        {
            // A parent with no children is not valid. Otherwise every child must be non-null and
            // active, so one inactive child makes the whole parent invalid.
            if (node?.Children == null || node.Children.Count == 0)
                return false;
            return node.Children.All(child => child != null && child.IsActive());
        }

        /// <summary>
        /// A data item is valid when it has a key. Dynamic dispatch picks the OptionalFlag or
        /// TextNode overload, and any other DataItem type fails to bind at run time.
        /// </summary>
        public static bool IsValid(this DataItem item) => HasKey((dynamic)item);

        /// <summary>
        /// A null flag or a blank key counts as having no key.
        /// </summary>
        public static bool HasKey(this OptionalFlag flag) => !string.IsNullOrWhiteSpace(flag?.Key);

        /// <summary>
        /// A null node or blank text counts as having no key, so an unlabeled TextNode makes its
        /// item invalid.
        /// </summary>
        public static bool HasKey(this TextNode node) => !string.IsNullOrWhiteSpace(node?.Text);
        #endregion
    }
}
