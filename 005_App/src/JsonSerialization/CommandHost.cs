// JSON text of an object (usage log lines, snapshots) and back; the text names the object's type,
// so it reads back as the type it was written from.
using Newtonsoft.Json;

namespace JsonSerialization
{
    public static class CommandHost
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameHandling = TypeNameHandling.Objects,
        };

        public static string Serialize(object value) => JsonConvert.SerializeObject(value, settings);

        /// <summary>The object a line of JSON text holds; null when the text is no such object.</summary>
        public static object Deserialize(string text)
        {
            try { return string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject(text, settings); }
            catch (JsonException) { return null; }
        }
    }
}
