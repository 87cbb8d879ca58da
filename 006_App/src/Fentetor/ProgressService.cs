using System.Collections.Generic;

namespace Fentetor
{
    /// <summary>
    /// The part's progress and error service (<c>Fentetor.App.GateChecks</c>): the error report's
    /// once-per-session check and the progress log of multi-view runs. Its window (WPF)
    /// shows the log and sets <see cref="CancelRequested"/>; only the members that built code calls
    /// are here.
    /// </summary>
    public partial class ProgressService
    {
        private readonly HashSet<string> reportedErrors = new HashSet<string>();

        /// <summary>
        /// Notes an error message; true when the same message was reported before in this
        /// session, so its message box is shown once.
        /// </summary>
        public bool IsNewErrorReported(string message) => !reportedErrors.Add(message);

        public string Title { get; private set; }
        public int Total { get; private set; }
        public int Done { get; private set; }
        public bool CancelRequested { get; set; }
        public List<string> Lines { get; } = new List<string>();

        /// <summary>Starts a run of the given number of steps, with an empty log.</summary>
        public void Start(string title, int total)
        {
            Title = title;
            Total = total;
            Done = 0;
            CancelRequested = false;
            Lines.Clear();
        }

        public void Log(string line) => Lines.Add(line);

        public void AddSeparator() => Lines.Add(string.Empty);

        /// <summary>Counts one step done; true when the user asked to stop.</summary>
        public bool Advance()
        {
            Done++;
            return CancelRequested;
        }

        public void Finish() => Total = Done;

        /// <summary>Logs step <paramref name="step"/> of <paramref name="total"/> of a run; true when the user asked to stop.</summary>
        public bool ShouldAbort(string title, int step, int total)
        {
            Title = title;
            Total = total;
            Done = step;
            return CancelRequested;
        }

        // The same run under the names the empty-text tag search calls.

        /// <summary>Logs the step and counts it; Stopped when the user asked to stop.</summary>
        public global::App.Codes.DisplayMode ProgressWindow_ShowAResult(string line)
        {
            Log(line);
            return Advance() ? global::App.Codes.DisplayMode.Stopped : global::App.Codes.DisplayMode.Running;
        }

        /// <summary>Redraws the progress window after a step the review ran; without its WPF window nothing is drawn.</summary>
        public void Refresh() { }
    }
}
