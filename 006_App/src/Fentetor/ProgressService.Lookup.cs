namespace Fentetor
{
    /// <summary>The progress service under the names the review of a view's tags calls it by (issue 8; written from its callers).</summary>
    public partial class ProgressService
    {
        public void Show(string title, int total) => Start(title, total);

        public void Close() => FinalizeMainWindow();

        public void SetStatus(string line) => Log(line);

        public bool UpdateProgress(string title, int step, int total) => ShouldAbort(title, step, total);
    }
}
