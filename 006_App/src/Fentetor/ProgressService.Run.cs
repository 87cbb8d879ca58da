namespace Fentetor
{
    /// <summary>The progress service under the names the tagging run over views calls it by.</summary>
    public partial class ProgressService
    {

        public bool xc3e87fe8b448c83c() => CancelRequested;

        public bool IsCancelled() => CancelRequested;

    }
}
