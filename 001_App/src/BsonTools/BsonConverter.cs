using System;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

namespace BsonTools
{
    /// <summary>
    /// Writes any object into a BSON document with its type's discriminator, and reads such a
    /// document back into an object of that type (the add-in's own documents: GUIDs in the
    /// standard representation, the add-in's types allowed).
    /// </summary>
    public static class BsonConverter
    {
        static BsonConverter()
        {
            // The GUID serializer's own representation applies to writing and reading alike, so a
            // document written here reads back (the default mode writes legacy GUIDs).
            BsonDefaults.GuidRepresentationMode = GuidRepresentationMode.V3;
            try { BsonSerializer.RegisterSerializer(new GuidSerializer(GuidRepresentation.Standard)); }
            catch (BsonSerializationException) { }
            try { BsonSerializer.RegisterSerializer(new ObjectSerializer(type => true)); }
            catch (BsonSerializationException) { }
            BsonSerializer.RegisterSerializationProvider(new MethodInfoSerializationProvider());
        }

        const string TypeKey = "_t";

        /// <summary>
        /// Writes the object's members as a document, with its type's name under "_t" first.
        /// </summary>
        public static void WriteObject(object value, IBsonWriter writer)
        {
            if (value == null || writer == null) return;
            var type = value.GetType();
            var document = new BsonDocument();
            using (var documentWriter = new BsonDocumentWriter(document))
                BsonSerializer.Serialize(documentWriter, type, value);
            document.InsertAt(0, new BsonElement(TypeKey, type.FullName + ", " + type.Assembly.GetName().Name));
            BsonSerializer.Serialize(writer, typeof(BsonDocument), document);
        }

        /// <summary>
        /// Rebuilds the object a document was written from; a document without a known type name
        /// is read as a plain object.
        /// </summary>
        public static object ReadObject(BsonDocument document)
        {
            if (document == null) return null;
            var copy = (BsonDocument)document.DeepClone();
            copy.RemoveTypeMarker();
            Type type = null;
            if (copy.Contains(TypeKey) && copy[TypeKey].IsString)
            {
                type = FindType(copy[TypeKey].AsString);
                if (type != null) copy.Remove(TypeKey);
            }
            return type == null ? BsonSerializer.Deserialize<object>(copy) : BsonSerializer.Deserialize(copy, type);
        }

        static Type FindType(string name)
        {
            var type = Type.GetType(name, false);
            if (type != null) return type;
            var fullName = name.Split(',')[0].Trim();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName, false);
                if (type != null) return type;
            }
            return null;
        }
    }
}
