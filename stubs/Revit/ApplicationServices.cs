// Stand-in for the host's application services (Autodesk.Revit.ApplicationServices).
namespace Autodesk.Revit.ApplicationServices
{
    public partial class ControlledApplication
    {
        public string VersionNumber { get; set; } = "2024";
        public string VersionBuild { get; set; } = "24.0.0.0";
        public string Language { get; set; } = "English_USA";
    }

    public partial class Application : ControlledApplication
    {
        public string Username { get; set; } = System.Environment.UserName;
        /// <summary>The shortest curve the application accepts (the stand-in's curves reject shorter ones).</summary>
        public double ShortCurveTolerance { get; set; } = 1e-9;
    }
}
