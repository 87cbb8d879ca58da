namespace App.Slots
{
    /// <summary>
    /// Whether the tool's commands take input while a run goes, and the status message (written
    /// from its callers, TagExtensions2.Tagging/.6): the process keeps it.
    /// </summary>
    public static class UiStatus
    {
        public static bool Enabled { get; private set; } = true;

        public static string Message { get; private set; }

        public static void SetEnabled(bool value) => Enabled = value;

        public static void SetMessage(string value) => Message = value;
    }
}
