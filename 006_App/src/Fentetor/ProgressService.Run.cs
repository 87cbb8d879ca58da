namespace Fentetor
{
    /// <summary>The progress service under the names the tagging run over views calls it by (issue 8, job 2; written from its callers).</summary>
    public partial class ProgressService
    {
        public void x0df6f1cad36c49da(string title, int total) => Start(title, total);

        public void x21e49eb2b299c9f7(string line) => Log(line);

        public void xde44b4a7ac5349a4() => AddSeparator();

        public void x96cd4c0f20c15e04() => Advance();

        public void xa6c7a84baa6750fc() => Finish();

        public void x7d9eb7acb13e2462() => FinalizeMainWindow();

        public bool xc3e87fe8b448c83c() => CancelRequested;

        public bool IsCancelled() => CancelRequested;

        public bool xe508235901303c17(string title, int step, int total) => ShouldAbort(title, step, total);

        public bool IsCancelled(string title, int step, int total) => ShouldAbort(title, step, total);

        public bool ReportProgress(string title, int step, int total) => ShouldAbort(title, step, total);

        public bool CallActionWithProgressDialog(string title, int step, int total) => ShouldAbort(title, step, total);

        /// <summary>Logs the title of a step of a run.</summary>
        public void BeginStep(string title) => Log(title);

        public void BeginProgress(string title) => Log(title);
    }
}
