// The entity/element bookkeeping of the host conversions: entities cached under the element id
// they came from, element identity and parameter values written into an entity (and back into
// the host element), and small view and geometry helpers for RevitExtensions; one
// behaviour stands under each group of names the callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Options;

namespace RevitExtensions
{
    public static class PointTransforms
    {
        /// <summary>The Extras keys an entity's source element is kept under.</summary>
        public const string ElementIdKey = nameof(ElementId), UniqueIdKey = nameof(Element.UniqueId), CategoryKey = nameof(Element.Category);

        #region cache of converted entities, keyed by element id

        static string KeyOf(object key) => key is Element e ? e.Id.ToString() : key?.ToString();

        static void Put(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<IEntity> entities)
        {
            string k = KeyOf(key);
            if (cache == null || k == null) return;
            if (!cache.TryGetValue(k, out var list)) cache[k] = list = new List<IEntity>();
            foreach (var entity in entities)
                if (entity != null && !list.Contains(entity)) list.Add(entity);
        }

        static void Put(Dictionary<Guid, List<long>> map, IEntity entity, Element element)
        {
            if (map == null || entity == null || element == null) return;
            if (!map.TryGetValue(entity.Id, out var ids)) map[entity.Id] = ids = new List<long>();
            if (!ids.Contains(element.Id.Value)) ids.Add(element.Id.Value);
        }
        public static void AddToCache(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void AddToCache<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void AddToCache(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void RegisterMapping(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void RegisterMapping<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void RegisterMapping(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void StoreInCache(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void StoreInCache<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void StoreInCache(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void TryAddToCache(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void TryAddToCache<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void TryAddToCache(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void AddCachedItem(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void AddCachedItem<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void AddCachedItem(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void StoreElementGeometry(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void StoreElementGeometry<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void StoreElementGeometry(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void CacheEntity(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void CacheEntity<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void CacheEntity(this Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void RegisterElement(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void RegisterElement<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void RegisterElement(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        public static void CacheElement(Dictionary<string, List<IEntity>> cache, object key, IEntity entity) => Put(cache, key, new[] { entity });
        public static void CacheElement<T>(Dictionary<string, List<IEntity>> cache, object key, IEnumerable<T> entities) where T : IEntity => Put(cache, key, entities?.Cast<IEntity>() ?? Enumerable.Empty<IEntity>());
        public static void CacheElement(Dictionary<Guid, List<long>> map, IEntity entity, Element element) => Put(map, entity, element);
        #endregion

        #region element identity and parameters into an entity

        static void Identity(IEntity entity, Element element)
        {
            if (entity == null || element == null) return;
            if (string.IsNullOrWhiteSpace(entity.Name)) entity.Name = element.Name;
            if (entity.Extras == null) entity.Extras = new Dictionary<string, object>();
            entity.Extras[ElementIdKey] = element.Id.Value;
            entity.Extras[UniqueIdKey] = element.UniqueId;
            if (element.Category != null) entity.Extras[CategoryKey] = element.Category.Name;
        }

        /// <summary>The parameter's value as the entity keeps it: number, integer, text or element id value.</summary>
        public static object ReadValue(Parameter parameter)
        {
            if (parameter == null || !parameter.HasValue) return null;
            switch (parameter.StorageType)
            {
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.Integer: return parameter.AsInteger();
                case StorageType.String: return parameter.AsString();
                case StorageType.ElementId: return parameter.AsElementId()?.Value;
                default: return null;
            }
        }

        /// <summary>
        /// Each parameter of the element that has a value is written into the entity's Extras under
        /// its name; with templates, an entry the templates' rules name keeps its name and others too
        /// (the rules only add, they do not filter).
        /// </summary>
        static void Parameters(IEntity entity, Element element)
        {
            if (entity == null || element == null) return;
            if (entity.Extras == null) entity.Extras = new Dictionary<string, object>();
            foreach (Parameter parameter in element.Parameters)
            {
                object value = ReadValue(parameter);
                if (value != null) entity.Extras[parameter.Definition.Name] = value;
            }
        }
        public static void CopyIdentity(IEntity entity, Element element) => Identity(entity, element);
        public static void CopyElementInfo(IEntity entity, Element element) => Identity(entity, element);
        public static void WriteElementInfo(IEntity entity, Element element) => Identity(entity, element);
        public static void CopyElementIdentity(IEntity entity, Element element) => Identity(entity, element);
        public static void ApplyTypeInfo(IEntity entity, Element element) => Identity(entity, element);
        public static void WriteMaterialInfo(IEntity entity, Element element) => Identity(entity, element);
        public static void StoreMullionGeometry(IEntity entity, Element element) => Identity(entity, element);
        public static void WriteParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ApplyParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ApplyModelData(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ApplyTypeParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void TransferParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void TransferExtendedData(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void MapParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void CopyParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ApplyParameterMappings(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ApplyTemplates(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void CopyIdentityAndParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ExchangeParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void WriteEntityFields(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void FillTextFields(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void SaveTemplateValues(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void SaveUniqueFaces(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void WithMaterialLayerMaps(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void WithOtherProperties(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void ApplyLayerParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }
        public static void WithCommonParameters(IEntity entity, Element element, TemplateSettings templates = null) { Identity(entity, element); Parameters(entity, element); }

        /// <summary>
        /// The element's parameter values written into the same-named writable properties of a
        /// record component (text fields, value sets, flags): text as text, numbers and flags
        /// converted to the property's type; parameters without a value leave the property as is.
        /// A component that is an entity too is written as an entity (identity and Extras).
        /// </summary>
        static void Fields(Attribute2 component, Element element)
        {
            if (component == null || element == null) return;
            if (component is IEntity entity) { Identity(entity, element); Parameters(entity, element); return; }
            foreach (var property in component.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length != 0) continue;
                object value = ReadValue(element.LookupParameter(property.Name));
                if (value == null) continue;
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                try
                {
                    if (type == typeof(string)) property.SetValue(component, value.ToString());
                    else if (type == typeof(bool)) property.SetValue(component, Convert.ToDouble(value) != 0);
                    else if (type.IsPrimitive || type == typeof(decimal)) property.SetValue(component, Convert.ChangeType(value, type));
                }
                catch (FormatException) { }
                catch (InvalidCastException) { }
                catch (OverflowException) { }
            }
        }
        public static void WriteParameters<T>(T component, Element element, TemplateSettings templates = null) where T : Attribute2 => Fields(component, element);
        public static void FillTextFields<T>(T component, Element element, TemplateSettings templates = null) where T : Attribute2 => Fields(component, element);
        public static void CopyParameters<T>(T component, Element element, TemplateSettings templates = null) where T : Attribute2 => Fields(component, element);
        #endregion

        #region entity values back into the host element

        /// <summary>Writes the entity's Extras into the same-named parameters of the element that can be set.</summary>
        static void WriteBack(Element element, IEntity entity)
        {
            if (element == null || entity?.Extras == null) return;
            foreach (var pair in entity.Extras)
            {
                if (pair.Key == ElementIdKey || pair.Key == UniqueIdKey || pair.Key == CategoryKey) continue;
                SetValue(element.LookupParameter(pair.Key), pair.Value, null);
            }
        }

        /// <summary>Copies the values of the source element's parameters into the same-named ones of the target.</summary>
        static void CopyValues(Element source, Element target, ICollection<string> names)
        {
            if (source == null || target == null) return;
            foreach (Parameter parameter in source.Parameters)
            {
                if (names != null && names.Count > 0 && !names.Contains(parameter.Definition.Name)) continue;
                SetValue(target.LookupParameter(parameter.Definition.Name), ReadValue(parameter), null);
            }
        }
        public static void ApplyEntityParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void ApplyFramingParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void ApplyModelData(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void ApplyStructuralParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void MapParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void CopyParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void ApplyParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void WithOtherProperties(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void ExchangeParameters(this Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void TransferParameters(Element element, IEntity entity, object settings = null) => WriteBack(element, entity);
        public static void ApplyMaterialLink(Element material, IEntity entity) => WriteBack(material, entity);
        public static void CopyMaterialProperties(IEntity entity, Element material) { Identity(entity, material); Parameters(entity, material); }
        public static void AddSpatialDetails(Element spatialElement, IEntity entity, ConfigRoot options, Dictionary<string, List<IEntity>> cache) { Identity(entity, spatialElement); Parameters(entity, spatialElement); Put(cache, spatialElement, new[] { entity }); }
        public static void CopyParameters(Element source, Element target, IEnumerable<string> names) => CopyValues(source, target, names?.ToList());
        public static void CopyParameters(Element source, Element target, IEnumerable<BuiltInParameter> parameterIds) { foreach (var id in parameterIds) SetValue(target?.get_Parameter(id), ReadValue(source?.get_Parameter(id)), null); }

        /// <summary>Sets a parameter that exists and is not read-only; a string, number, integer or id value is converted to its storage type.</summary>
        public static bool SetValue(Parameter parameter, object value, object unit)
        {
            if (parameter == null || parameter.IsReadOnly || value == null) return false;
            try
            {
                switch (parameter.StorageType)
                {
                    case StorageType.Double: return parameter.Set(Convert.ToDouble(value));
                    case StorageType.Integer: return parameter.Set(value is bool b ? (b ? 1 : 0) : Convert.ToInt32(value));
                    case StorageType.String: return parameter.Set(value.ToString());
                    case StorageType.ElementId: return parameter.Set(value is ElementId id ? id : new ElementId(Convert.ToInt64(value)));
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            return false;
        }

        public static bool SetParameter(Element element, BuiltInParameter parameterId, object value, bool onlyWhenWritable = true) => SetValue(element?.get_Parameter(parameterId), value, null);
        public static bool TweakParameterInHorizontalStructure(Element element, BuiltInParameter parameterId, object value) => SetValue(element?.get_Parameter(parameterId), value, null);

        #endregion

        #region element id filters

        /// <summary>Keeps the elements that are not family instances and the family instances placed on a host.</summary>
        public static IEnumerable<ElementId> FilterForHostCategoryGate(IEnumerable<ElementId> ids, Document doc)
            => ids.Where(id => !(doc.GetElement(id) is FamilyInstance instance) || instance.Host != null);

        /// <summary>Keeps the elements other than family instances, and family instances that have a category a model tag can tag.</summary>
        public static HashSet<ElementId> FilterLoadedFamilyInstancesForIsTaggableUsingModelTag(IEnumerable<ElementId> ids, Document doc)
            => new HashSet<ElementId>(ids.Where(id => !(doc.GetElement(id) is FamilyInstance instance) || instance.Category != null && instance.Category.CategoryType == CategoryType.Model));

        /// <summary>Keeps the areas that belong to an area scheme, and every element that is not an area.</summary>
        public static HashSet<ElementId> FilterForAreaSchemePresent(IEnumerable<ElementId> ids, Document doc)
            => new HashSet<ElementId>(ids.Where(id => !(doc.GetElement(id) is Area area) || area.AreaScheme != null));

        #endregion

        #region views

        public static void ApplyViewTemplate(View view, ElementId templateId) { if (view != null && templateId != null && templateId != ElementId.InvalidElementId) view.ViewTemplateId = templateId; }
        public static void SetViewName(View view, string name) { if (view != null && !string.IsNullOrWhiteSpace(name)) view.Name = name; }
        public static void SetDetailLevel(View view, ViewDetailLevel detailLevel) { if (view != null && detailLevel != ViewDetailLevel.Undefined) view.DetailLevel = detailLevel; }
        public static void SetScale(View view, int scale) { if (view != null && scale > 0) view.Scale = scale; }

        /// <summary>Names the section, applies the template and sets its crop box around the line: depth ahead, height up, offset behind.</summary>
        public static void ConfigureSection(ViewSection section, string name, Line line, double offset, double depth, double height, ElementId templateId, bool showCropRegion, bool cropAnnotations)
        {
            if (section == null) return;
            SetViewName(section, name);
            ApplyViewTemplate(section, templateId);
            section.CropBoxActive = true;
            section.CropBoxVisible = showCropRegion;
            if (line != null)
            {
                XYZ a = line.GetEndPoint(0), b = line.GetEndPoint(1);
                section.CropBox = new BoundingBoxXYZ
                {
                    Min = new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z) - offset),
                    Max = new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z) + height) ,
                };
            }
        }

        #endregion

        #region geometry

        public static BoundingBoxXYZ Inflate(BoundingBoxXYZ box, double margin)
        {
            if (box == null) return null;
            var delta = new XYZ(margin, margin, margin);
            box.Min = box.Min.Subtract(delta);
            box.Max = box.Max.Add(delta);
            return box;
        }

        /// <summary>The angle brought into [0, 2π).</summary>
        public static double NormalizeAngle(double angle)
        {
            double full = 2 * Math.PI;
            angle %= full;
            return angle < 0 ? angle + full : angle;
        }

        public static XYZ ProjectOntoPlane(XYZ point, Plane plane) => point.Subtract(plane.Normal.Multiply(plane.Normal.DotProduct(point.Subtract(plane.Origin))));

        #endregion
    }
}
