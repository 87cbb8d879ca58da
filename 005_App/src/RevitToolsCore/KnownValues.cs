// The running application as the commands name it. ConstantGroup is the start's application object
// (part 001's RevitApplication.Current): its UI application, its progress tracker and its settings
// store (PaneRegistry).
using Autodesk.Revit.UI;
using Families;
using Geometry5;

namespace RevitToolsCore
{
    public static class KnownValues
    {
        public static class ConstantGroup
        {
            public static UIApplication UiApplication => RevitApplication.Current.UiApplication;

            /// <summary>The host's major version (2024 for "2024.1").</summary>
            public static int RevitVersion => RevitApplication.Current.ControlledApplication.GetRevitMajorVersion();

            public static ProgressReporter Progress => new ProgressReporter(RevitApplication.Current.TransactionGuard);

            public static SettingsStore SettingsStore => new SettingsStore(RevitApplication.Current.PrimaryService);
        }
    }

    /// <summary>The application's progress tracker under the names the commands call.</summary>
    public class ProgressReporter
    {
        private readonly ProgressTracker tracker;

        public ProgressReporter(ProgressTracker tracker) { this.tracker = tracker; }

        public void Start(string title, int count, string caption) => tracker.Start(title, count, caption);

        /// <summary>Advances one step; ReportOutcome once the user has cancelled.</summary>
        public ButtonResult Step(string message) => (ButtonResult)(int)tracker.Update(message);

        public void Close() => tracker.Reset();
    }

    /// <summary>The application's settings store: the stored settings of a type.</summary>
    public class SettingsStore
    {
        private readonly PaneRegistry registry;

        public SettingsStore(PaneRegistry registry) { this.registry = registry; }

        public T GetSettings<T>() where T : Configuration.IValidatable => registry.GetPane<T>();
    }
}
