/*
 * Wraps a native progress window so a long loop can report progress and learn whether the user
 * stopped it. Call Open first. Without it, both Validate overloads return Ready and do nothing.
 * Once the window reports Stopped, the flag latches, and every later Validate returns Stopped
 * without touching the window. Release closes the window but keeps the flag. Reset also clears it
 * for a new run.
 */
using System.Windows.Interop;

namespace Sessions;

public class ElementSession {
    private Fentetor.Dialogs.NativeSession session;
    private bool stopped = false;
    public ElementSession() {}
    public void Open(string title, int count) {
        session = Fentetor.Dialogs.NativeSession.Show(title, count, Fentetor.App.Instance.MainWindowHandle);
    }

    /// <summary>
    /// This overload passes only a message. The one below also passes current and total for the
    /// progress position.
    /// </summary>
    public App.Codes.DisplayMode Validate(string message = null) {
        if (session == null) {
            return App.Codes.DisplayMode.Ready;
        } else if (stopped) {
            return App.Codes.DisplayMode.Stopped;
        } else {
            var result = session.ProgressWindow_ShowAResult(message);
            stopped = result == App.Codes.DisplayMode.Stopped;
            return result;
        }
    }
    
    public App.Codes.DisplayMode Validate(double current, double total, string message = null) {
        if (session == null) {
            return App.Codes.DisplayMode.Ready;
        } else if (stopped) {
            return App.Codes.DisplayMode.Stopped;
        } else {
            var result = session.Validate(current, total, message);
            stopped = result == App.Codes.DisplayMode.Stopped;
            return result;
        }
    }

    public void Reset(){
        Release();
        stopped = false;
    }
    
    public void Release(){
        if (session != null) {
            session.Finish();
            session = null;
        }
    }
    
    /// <summary>
    /// This only reports whether the user stopped the run.
    /// </summary>
    public bool IsFaulted(){
        return stopped;
    }
}
