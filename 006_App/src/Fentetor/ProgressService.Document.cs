namespace Fentetor
{
    /// <summary>The progress service under the names the document-wide review run calls it by (TagExtensions3.TagDocumentElements; written from its callers).</summary>
    public partial class ProgressService
    {
        /// <summary>Ends the progress (before a message shows).</summary>
        public void EndProgress() => Finish();

        /// <summary>Whether the user cancelled (<see cref="IsCancelled()"/>).</summary>
        public bool IsAborted() => CancelRequested;
    }
}
