using Newtonsoft.Json;

namespace SettingsModels
{
    public partial class SettingsFile
    {
        /// <summary>The catalog under the name building the review's tag groups reads it by.</summary>
        [JsonIgnore]
        public AlignConfig AlignSettings => Catalog;
    }
}
