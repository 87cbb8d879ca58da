using System.Collections.Generic;

namespace Fentetor
{
    /// <summary>
    /// The part's progress and error service (<c>Fentetor.App.GateChecks</c>). Its progress
    /// window, steps, log and cancel checks serve the auto-tagging tool, which is not built; only
    /// the member the error report calls is here.
    /// </summary>
    public class ProgressService
    {
        private readonly HashSet<string> reportedErrors = new HashSet<string>();

        /// <summary>
        /// Notes an error message; true when the same message was reported before in this
        /// session, so its message box is shown once.
        /// </summary>
        public bool IsNewErrorReported(string message) => !reportedErrors.Add(message);
    }
}
