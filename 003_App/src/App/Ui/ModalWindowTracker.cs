using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace App.Ui
{
    /// <summary>
    /// For handling modalless windows.
    /// </summary>
    public class ModalWindowTracker
    {
        private Window myParent;
        /// <summary>
        /// list of child windows
        /// </summary>
        public List<Window> Windows { get; set; } = new List<Window>();

        /// <summary>
        /// Register a window.
        /// </summary>
        /// <param name="win"></param>
        public void RegisterWindow( Window win )
        {
            // The new window becomes the one that is allowed to stay active and to close.
            myParent = win;
            if (Windows.Any()) Windows.ForEach(Disable);
            Windows.Add( win );
            win.Closing += winIsClosing;
            win.Activated += Win_Activated;
        }

        /// <summary>
        /// Unregister a window.
        /// </summary>
        /// <param name="win"></param>
        public void UnregisterWindow( Window win )
        {
            Windows.Remove( win );
            // Windows that are no longer loaded are skipped when picking the next active window;
            // if none is left, nothing is enabled.
            myParent = Windows.Where( a => a.IsLoaded ).LastOrDefault();
            Enable( myParent );
        }

        private void Win_Activated( object sender, System.EventArgs e )
        {
            var win = sender as Window;
            if( win == null ) return;
            // Any other window that gets activated hands focus back to the newest one.
            if(!win.Equals(myParent) ) myParent?.Activate();
        }

        private void winIsClosing( object sender , System.ComponentModel.CancelEventArgs e )
        {
            var win = sender as Window;
            if( win == null ) return;
            // Closing is cancelled for any window but the newest, which stays
            // registered.
            if(!win.Equals(myParent)) { e.Cancel = true; return; }
            UnregisterWindow( win );
        }

        private void Disable( Window win )
        {
            if( win == null ) return;
            win.IsEnabled = false;
        }

        private void Enable( Window win )
        {
            if( win == null ) return;
            win.IsEnabled = true;
        }
    }
}
