namespace SettingsModels
{
    public partial class HostOptions
    {
        /// <summary>Whether a run over several views closes each view's window when it goes on to the next (off unless set).</summary>
        public bool xb3c3fffba3eb3bd3 { get; set; }
    }
}
