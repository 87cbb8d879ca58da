using System;
using App.Codes;

namespace Fentetor.Dialogs
{
    /// <summary>
    /// The progress dialog that Sessions.ElementSession opens over the host window: the part's
    /// progress service (<see cref="ProgressService"/>) under the names ElementSession calls.
    /// Its window is WPF and not here.
    /// </summary>
    public class NativeSession : ProgressService
    {
        public IntPtr Owner { get; private set; }

        public static NativeSession Show(string title, int count, IntPtr owner)
        {
            var session = new NativeSession { Owner = owner };
            session.Start(title, count);
            return session;
        }

        /// <summary>Logs step <paramref name="current"/> of <paramref name="total"/>; Stopped when the user asked to stop.</summary>
        public DisplayMode Validate(double current, double total, string message) =>
            ShouldAbort(message, (int)current, (int)total) ? DisplayMode.Stopped : DisplayMode.Running;

    }
}
