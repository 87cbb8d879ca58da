using Newtonsoft.Json;

namespace SettingsModels
{
    /// <summary>Members of the settings file that its callers use under other names.</summary>
    public partial class SettingsFile
    {
        /// <summary>Set when the editor's category selection changed; cleared as the cards load.</summary>
        [JsonIgnore]
        public bool IsCategorySelectionChanged { get; set; }
    }
}
