namespace Fentetor
{
    /// <summary>The progress service under the names building the review's tag groups calls it by (issue 8, job 2; written from its callers).</summary>
    public partial class ProgressService
    {
        public void Begin(string title, int total) => Start(title, total);

        public void End() => FinalizeMainWindow();
    }
}
