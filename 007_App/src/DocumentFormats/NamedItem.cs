namespace DocumentFormats
{
    /// <summary>The format of a project document (ProjectDocument.Format), a named item.</summary>
    public class NamedItem { }
}
