namespace Fentetor
{
    /// <summary>The progress service under the names the tagging run over views calls it by.</summary>
    public partial class ProgressService
    {

        public bool IsCancelRequested() => CancelRequested;

        public bool IsCancelled() => CancelRequested;

    }
}
