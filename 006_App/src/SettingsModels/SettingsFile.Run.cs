namespace SettingsModels
{
    /// <summary>The settings under the names a tagging run over views reads them by (issue 8, job 2; written from its callers).</summary>
    public partial class SettingsFile
    {
        /// <summary>The host options (the run reads its view option from them).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public HostOptions xf880375a34d1f919 => Layout;
    }

    public partial class HostOptions
    {
        /// <summary>Whether a run over several views closes each view's window when it goes on to the next (off unless set).</summary>
        public bool xb3c3fffba3eb3bd3 { get; set; }
    }
}
