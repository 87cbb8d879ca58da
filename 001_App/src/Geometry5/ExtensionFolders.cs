// The add-in manager's one setting: the folder under which it looks for the host version's folder
// of third-party add-ins. Unset (the default), that is the folder the code names; set (the
// environment variable APP_EXTENSIONS_FOLDER, or Root), it is this folder.
using System;

namespace Geometry5
{
    public static class ExtensionFolders
    {
        public const string VariableName = "APP_EXTENSIONS_FOLDER";

        public static string Root { get; set; } = Environment.GetEnvironmentVariable(VariableName);

        public static string Apply(string folder) => string.IsNullOrEmpty(Root) ? folder : Root;
    }
}
