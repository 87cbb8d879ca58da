// String table of the host query library (its data is hidden like the other string tables): each
// accessor returns its own name as a placeholder.
namespace RevitExtensions
{
    internal static class PluginText
    {
        public static string EleNullCheckStatus => nameof(EleNullCheckStatus);
        public static string NullOrWithoutSolids => nameof(NullOrWithoutSolids);
        public static string NullWithId => nameof(NullWithId);
    }
}
