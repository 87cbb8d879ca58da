// Missing own type written from its callers: windows of the loaded plug-in assemblies, shown by name.
// It is the start's RevitUiExtensions.ShowDialogWindow (part 001) under the commands' name; a result
// table is shown without waiting (CreateWindow, as the twin of the space placement shows its report).
using Geometry5;

namespace RevitToolsCore
{
    public static class DialogService
    {
        /// <summary>Shows the named window of the plug-in assembly built for the running host version, with these constructor arguments.</summary>
        public static void ShowWindow(string assemblyName, string windowName, object[] arguments) => RevitUiExtensions.ShowDialogWindow(assemblyName, windowName, arguments);

        /// <summary>Shows the named result-table window of the plug-in assembly and returns at once.</summary>
        public static void ShowTable(string assemblyName, string windowName, object[] arguments) => RevitUiExtensions.CreateWindow(assemblyName, windowName, arguments);
    }
}
