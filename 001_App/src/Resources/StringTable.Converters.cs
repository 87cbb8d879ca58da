// String-table accessors of the host conversions (RevitExtensions.ElementConverters and
// RevitHelpers2). The data is hidden: each returns its own name.
namespace Resources
{
    internal partial class StringTable
    {
        public static string FaceCreationFailed() => nameof(FaceCreationFailed);
        public static string UnsupportedFaceType() => nameof(UnsupportedFaceType);
        public static string GridProcessingFailed() => nameof(GridProcessingFailed);
    }
}
