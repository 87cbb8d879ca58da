namespace Fentetor
{
    /// <summary>The progress service under the names the tagging run over views calls it by (issue 8, job 2; written from its callers).</summary>
    public partial class ProgressService
    {

        public bool xc3e87fe8b448c83c() => CancelRequested;

        public bool IsCancelled() => CancelRequested;

    }
}
