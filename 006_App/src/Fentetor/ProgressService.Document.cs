namespace Fentetor
{
    /// <summary>The progress service under the names the document-wide review run calls it by (TagExtensions3.TagDocumentElements).</summary>
    public partial class ProgressService
    {

        /// <summary>Whether the user cancelled (<see cref="IsCancelled()"/>).</summary>
        public bool IsAborted() => CancelRequested;
    }
}
