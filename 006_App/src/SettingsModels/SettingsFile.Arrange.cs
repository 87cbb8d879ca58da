namespace SettingsModels
{
    public partial class AlignConfig
    {
        /// <summary>
        /// Whether the run's messages go to the progress log (TagExtensions2.LogIfEnabled drops them
        /// otherwise): a session switch, off, kept out of the saved settings.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool x3ea970e38402dda6 { get; set; }
    }
}
