using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace App.FormHelpers
{
    /// <summary>
    /// Manages dialog windows to make sure the chain follow the oder last-in, first-out (LIFO)
    /// and bahaviour follows the next window rule.
    /// </summary>
    public class WindowManager
    {
        /// <summary>
        /// Window list storage
        /// </summary>
        public List<Window> Windows { get; set; } = new();

        /// <summary>
        /// The window that becomes active after a window is removed from the list
        /// </summary>
        private Window _nextActivedWindow = null;

        /// <summary>
        /// After finished a window, remove it from the list
        /// </summary>
        /// <param name="window"></param>
        public void RemoveWindow(Window window)
        {
            // The most recent loaded window left in the list becomes the next one and is
            // re-enabled; with none left, nothing happens.
            Windows.Remove(window);

            // After the current window is removed, find the next window in the list to be active.
            _nextActivedWindow = Windows.Where(i => i.IsLoaded).LastOrDefault();

            WindowActivate(_nextActivedWindow);
        }

        /// <summary>
        /// Focus the last opened window in the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowActivated(object sender, System.EventArgs e)
        {
            // if the target is not window, skip
            if (sender is not Window window)
                return;

            // Manual active of the next window has been removed from the list
            if ((!window.Equals(_nextActivedWindow)))
            {
                // Forces focus back to the chosen next window whenever any other window gets
                // activated.
                _nextActivedWindow.Activate();
            }
        }

        /// <summary>
        /// Close all or ignore closing the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // if the target is not window, skip
            if (sender is not Window window)
                return;

            // reject all active of next window
            if (!window.Equals(_nextActivedWindow))
                e.Cancel = true;

            RemoveWindow(window);
        }

        /// <summary>
        /// Disable window
        /// </summary>
        private void ActiveWindow(Window window)
        {
            if (window == null)
                return;
            // Despite its name, this method disables the window; DeactivateWindow relies on that.
            window.IsEnabled = false;
        }

        private void WindowActivate(Window window)
        {
            if (window == null)
                return;

            // Re-enabling lets the previous dialog take input again once the one above it is gone.
            window.IsEnabled = true;
        }

        private void DeactivateWindow(Window window) => ActiveWindow(window);
    }
}
