using Autodesk.Revit.DB;

namespace RevitTagging
{
    /// <summary>
    /// The settings session of the tagging tool (issue 8, job 2): members the settings editor
    /// (TagCommands.MainWindow) and the dialog handler reach, moved unchanged out of
    /// TagExtensions3.cs (its other members need the tagging engine).
    /// </summary>
    public static partial class TagExtensions3
    {
        public static string GetDocumentName(this Document doc)
        {
            return string.IsNullOrEmpty(doc.PathName) ? doc.Title : doc.PathName;
        }
    }
}
