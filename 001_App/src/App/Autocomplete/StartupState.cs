using System;

namespace App.Autocomplete
{
    /// <summary>
    /// When the add-in last started or built its completion sources; records created after it
    /// belong to the current run.
    /// </summary>
    public static class StartupState
    {
        public static DateTime? LastRun { get; set; }

        public static void Startup() => LastRun = DateTime.UtcNow;
    }
}
