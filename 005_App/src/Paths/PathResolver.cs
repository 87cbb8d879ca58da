// Resolves an export location to a full file path.
namespace Paths
{
    public static class PathResolver
    {
        public static string GetFullPath(Containers.ExportPath path) => System.IO.Path.GetFullPath(path.FilePath);
    }
}
