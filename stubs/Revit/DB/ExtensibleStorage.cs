// Stand-in for the host's API: extensible storage. A schema (GUID, name, fields) is built once per
// process and found again by Schema.Lookup; an entity holds field values for one schema and is
// stored on an element (Element.GetEntity/SetEntity). Called members only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel { Public = 1, Vendor = 2, Application = 3 }

    public class Field
    {
        internal Field(Schema schema, string name, Type valueType, bool isArray) { Schema = schema; FieldName = name; ValueType = valueType; IsArray = isArray; }
        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public bool IsArray { get; }
        public ForgeTypeId SpecTypeId { get; internal set; }
        public string Documentation { get; internal set; }
    }

    public class FieldBuilder
    {
        internal FieldBuilder(string name, Type valueType, bool isArray) { Name = name; ValueType = valueType; IsArray = isArray; }
        internal string Name { get; }
        internal Type ValueType { get; }
        internal bool IsArray { get; }
        internal ForgeTypeId Spec { get; private set; }
        internal string Documentation { get; private set; }
        public FieldBuilder SetSpec(ForgeTypeId spec) { Spec = spec; return this; }
        public FieldBuilder SetDocumentation(string documentation) { Documentation = documentation; return this; }
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();
        private readonly List<Field> fields = new List<Field>();

        internal Schema(Guid guid, string name, IEnumerable<FieldBuilder> builders)
        {
            GUID = guid;
            SchemaName = name;
            fields.AddRange(builders.Select(b => new Field(this, b.Name, b.ValueType, b.IsArray) { SpecTypeId = b.Spec, Documentation = b.Documentation }));
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public AccessLevel ReadAccessLevel { get; internal set; }
        public AccessLevel WriteAccessLevel { get; internal set; }
        public string VendorId { get; internal set; }

        public static Schema Lookup(Guid guid)
        {
            lock (schemas) return schemas.TryGetValue(guid, out var schema) ? schema : null;
        }

        public static IList<Schema> ListSchemas()
        {
            lock (schemas) return schemas.Values.ToList();
        }

        internal static Schema Register(Schema schema)
        {
            lock (schemas)
            {
                if (schemas.ContainsKey(schema.GUID)) throw new Autodesk.Revit.Exceptions.ArgumentException("A schema with this GUID already exists.");
                schemas[schema.GUID] = schema;
                return schema;
            }
        }

        public Field GetField(string fieldName) => fields.FirstOrDefault(f => f.FieldName == fieldName);
        public IList<Field> ListFields() => fields.ToList();
    }

    public class SchemaBuilder
    {
        private readonly Guid guid;
        private readonly List<FieldBuilder> fields = new List<FieldBuilder>();
        private string name = string.Empty;
        private AccessLevel read = AccessLevel.Public, write = AccessLevel.Public;
        private string vendorId;

        public SchemaBuilder(Guid guid) { this.guid = guid; }

        public SchemaBuilder SetSchemaName(string schemaName) { name = schemaName; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) { read = level; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { write = level; return this; }
        public SchemaBuilder SetVendorId(string vendor) { vendorId = vendor; return this; }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(new FieldBuilder(fieldName, fieldType, false));
        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(new FieldBuilder(fieldName, fieldType, true));

        private FieldBuilder Add(FieldBuilder builder)
        {
            if (fields.Any(f => f.Name == builder.Name)) throw new Autodesk.Revit.Exceptions.ArgumentException("The schema already has a field of this name.");
            fields.Add(builder);
            return builder;
        }

        public Schema Finish() => Schema.Register(new Schema(guid, name, fields) { ReadAccessLevel = read, WriteAccessLevel = write, VendorId = vendorId });
    }

    /// <summary>The values of one schema's fields; an entity made without a schema is not valid.</summary>
    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        public Entity(Guid guid) { Schema = Schema.Lookup(guid); }

        public Schema Schema { get; }
        public bool IsValid() => Schema != null;
        public bool IsValidObject => true;

        public void Set<T>(Field field, T value) => Set(field?.FieldName, value);
        public void Set<T>(Field field, T value, ForgeTypeId unitTypeId) => Set(field?.FieldName, value, unitTypeId);
        public void Set<T>(string fieldName, T value) => values[Check(fieldName)] = value;
        public void Set<T>(string fieldName, T value, ForgeTypeId unitTypeId) =>
            values[Check(fieldName)] = value is double d ? (object)UnitUtils.ConvertToInternalUnits(d, unitTypeId) : value;

        public T Get<T>(Field field) => Get<T>(field?.FieldName);
        public T Get<T>(Field field, ForgeTypeId unitTypeId) => Get<T>(field?.FieldName, unitTypeId);
        public T Get<T>(string fieldName) => values.TryGetValue(Check(fieldName), out object v) && v is T t ? t : default(T);
        public T Get<T>(string fieldName, ForgeTypeId unitTypeId)
        {
            object v = Get<object>(fieldName);
            return v is double d && typeof(T) == typeof(double) ? (T)(object)UnitUtils.ConvertFromInternalUnits(d, unitTypeId) : v is T t ? t : default(T);
        }

        private string Check(string fieldName)
        {
            if (Schema == null || Schema.GetField(fieldName) == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The entity's schema has no field of this name.");
            return fieldName;
        }
    }

    /// <summary>An element that only holds entities (settings stored in the model).</summary>
    public class DataStorage : Element
    {
        public DataStorage(Document document) : base(document) { }
        public static DataStorage Create(Document document) => document.AddElement(new DataStorage(document));
    }
}
