using System;
using System.Diagnostics;
using Autodesk.Revit.UI;

namespace Fentetor
{
    /// <summary>
    /// The part's application: the host starts it from the add-in manifest and it keeps the
    /// process-wide objects the part's windows and commands reach through it.
    /// </summary>
    public partial class App : IExternalApplication
    {
        /// <summary>The running application, set when the host starts it.</summary>
        public static App Instance { get; private set; }

        /// <summary>The host's main window, owner of the part's message boxes and dialogs.</summary>
        public IntPtr MainWindowHandle => Process.GetCurrentProcess().MainWindowHandle;

        /// <summary>The licence context the part's commands check before they run, for the host version it started in.</summary>
        public static Licensing.LicensedCommandBase cFe { get; private set; }

        /// <summary>The tool's options per document (grid dimension options, ...), kept for the session.</summary>
        public static DocumentSettings Settings { get; } = new DocumentSettings();

        /// <summary>How columns are dimensioned to grids: set from the options window, read as the defaults.</summary>
        public static SettingsModels.DimensionOptions DimensionSettings { get; set; } = new SettingsModels.DimensionOptions();

        /// <summary>The dimension type chosen in the options window (kept in the options' Prefix).</summary>
        public static string GridDimensionTypeName => DimensionSettings.Prefix;

        /// <summary>Which grid bubbles the grid bubble tool shows: set from its window, read under the second name.</summary>
        public static SettingsModels.DisplayFlags AnnotationSettings { get; set; } = new SettingsModels.DisplayFlags();

        /// <summary>The progress and error service of the part's long runs.</summary>
        public static ProgressService GateChecks { get; } = new ProgressService();

        /// <summary>
        /// The external event the modeless review windows raise to have the host run their requests
        /// (TagCommands.TagDialogHandler).
        /// </summary>
        public static CommandInfrastructure.CommandBase<System.Windows.Window> ModelessEvent
        {
            get => (CommandInfrastructure.CommandBase<System.Windows.Window>)modelessEvent;
            set => modelessEvent = value;
        }

        /// <summary>The external event the tool's dialogs raise (the same handler, its own pending request).</summary>
        public static CommandInfrastructure.CommandBase<System.Windows.Window> DialogEvent
        {
            get => (CommandInfrastructure.CommandBase<System.Windows.Window>)dialogEvent;
            set => dialogEvent = value;
        }

        private static object dialogEvent;
        private static object mainWindow;

        /// <summary>The open settings editor, cleared as it closes.</summary>
        public static System.Windows.Window MainWindowInstance { get => (System.Windows.Window)mainWindow; set => mainWindow = value; }

        // The window slots are held as objects: a field of a WPF type would stop the class from
        // loading where WPF is missing (the console host under Mono).
        private static object modelessEvent;
        private static object itemWindow;
        private static object pageWindow;

        /// <summary>The open empty-text tag list: set as the search opens it, read by the host event handlers, cleared as it closes.</summary>
        public static System.Windows.Window progressWindowSingle { get => (System.Windows.Window)itemWindow; set => itemWindow = value; }

        /// <summary>The open tag review list, read by the host event handlers.</summary>
        public static System.Windows.Window PageWindow { get => (System.Windows.Window)pageWindow; set => pageWindow = value; }

        /// <summary>The ribbon panel of the align-tags buttons.</summary>
        public const string AlignPanelName = "Align Tags";

        public Result OnStartup(UIControlledApplication application)
        {
            Instance = this;
            cFe = new Licensing.LicensedCommandBase { RevitVersion = application.ControlledApplication.VersionNumber };
            RibbonSetup.RibbonBuilder.AddAlignButtons(application.CreateRibbonPanel(AlignPanelName), typeof(App).Assembly.Location);
            CreateEvents();
            return Result.Succeeded;
        }

        /// <summary>
        /// Creates the external events the part's windows raise: one dialog handler each, which
        /// creates its own host event (its base's constructor) and runs the window it is raised with.
        /// A method of its own, so that OnStartup still loads where WPF is missing (the handler's
        /// base names System.Windows.Window).
        /// </summary>
        private static void CreateEvents()
        {
            DialogEvent = new TagCommands.TagDialogHandler();
            ModelessEvent = new TagCommands.TagDialogHandler();
        }

        public Result OnShutdown(UIControlledApplication application) => Result.Succeeded;
    }
}
