namespace VisualHelpers
{
    public static partial class TreeHelper
    {
        /// <summary>The name of an enum value as the settings show it (TagExtensions3.GetEnumOptions): <see cref="ToSpace"/>.</summary>
        public static string FormatName(string name) => ToSpace(name);
    }
}
