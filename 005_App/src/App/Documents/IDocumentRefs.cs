/*
 * Read-only contract that exposes two Revit element ids and two Revit documents, a primary and a
 * secondary of each.
 */
namespace App.Documents
{
    /// <summary>
    /// All four members are get-only, so only an implementation decides how they are set.
    /// </summary>
    public interface IDocumentRefs
    {
        Autodesk.Revit.DB.ElementId PrimaryElement
        {
            get;
        }
        Autodesk.Revit.DB.ElementId SecondaryElement
        {
            get;
        }
        Autodesk.Revit.DB.Document PrimaryDocument
        {
            get;
        }
        Autodesk.Revit.DB.Document SecondaryDocument
        {
            get;
        }
    }
}
