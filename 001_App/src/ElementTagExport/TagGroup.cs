using System.Collections.Generic;

namespace ElementTagExport
{
    /// <summary>
    /// The records of one warnings group with the settings of the input group that held its first
    /// element (ElementExtensions.Tags BuildTagGroups).
    /// </summary>
    public class TagGroup
    {
        public List<ElementRecord> Records { get; set; } = new List<ElementRecord>();

        public App.Settings.SettingsBase Settings { get; set; }
    }
}
