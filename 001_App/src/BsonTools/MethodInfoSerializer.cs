using System;
using System.Linq;
using System.Reflection;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

namespace BsonTools
{
    /// <summary>
    /// A method as the add-in saves it (the target of a saved ribbon binding, the command of a
    /// session-log record): its declaring type, its name and its parameter types; read back as the
    /// same method of that type, or null when the type or the method is gone.
    /// </summary>
    public class MethodInfoSerializer : SerializerBase<MethodInfo>
    {
        const BindingFlags AnyMethod = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args, MethodInfo value)
        {
            if (value == null) { context.Writer.WriteNull(); return; }
            var document = new BsonDocument
            {
                { "DeclaringType", value.DeclaringType.FullName + ", " + value.DeclaringType.Assembly.GetName().Name },
                { "Name", value.Name },
                { "Parameters", new BsonArray(value.GetParameters().Select(p => p.ParameterType.ToString())) },
            };
            BsonDocumentSerializer.Instance.Serialize(context, document);
        }

        public override MethodInfo Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
        {
            if (context.Reader.CurrentBsonType == BsonType.Null) { context.Reader.ReadNull(); return null; }
            BsonDocument document = BsonDocumentSerializer.Instance.Deserialize(context);
            string typeName = document.GetValue("DeclaringType", BsonNull.Value).IsString ? document["DeclaringType"].AsString : null;
            Type type = typeName == null ? null : Type.GetType(typeName, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName.Split(',')[0].Trim(), false)).FirstOrDefault(t => t != null);
            if (type == null) return null;
            string name = document.GetValue("Name", BsonNull.Value).IsString ? document["Name"].AsString : null;
            string[] parameters = document.GetValue("Parameters", new BsonArray()).AsBsonArray.Select(p => p.ToString()).ToArray();
            return type.GetMethods(AnyMethod).FirstOrDefault(m => m.Name == name && m.GetParameters().Select(p => p.ParameterType.ToString()).SequenceEqual(parameters));
        }
    }

    /// <summary>Hands <see cref="MethodInfoSerializer"/> out for every kind of method object.</summary>
    public class MethodInfoSerializationProvider : IBsonSerializationProvider
    {
        static readonly MethodInfoSerializer serializer = new MethodInfoSerializer();

        public IBsonSerializer GetSerializer(Type type) => typeof(MethodInfo).IsAssignableFrom(type) ? serializer : null;
    }
}
