using System;
using System.Collections.Generic;
using System.Windows;

namespace WindowServices
{
    /// <summary>
    /// Where each of the part's windows was last closed (by window id, for the session): a window
    /// opens again at the place and size it was closed at.
    /// </summary>
    public class WindowPlacement
    {
        // Left, top, width and height of each window.
        private readonly Dictionary<Guid, double[]> placements = new Dictionary<Guid, double[]>();

        public void SavePlacement(Window window, Guid windowId) =>
            placements[windowId] = new[] { window.Left, window.Top, window.Width, window.Height };

        public void RestorePlacement(Window window, Guid windowId)
        {
            if (!placements.TryGetValue(windowId, out double[] placement)) return;
            window.Left = placement[0];
            window.Top = placement[1];
            window.Width = placement[2];
            window.Height = placement[3];
        }

        // The option and review windows call the two steps by shorter names.

    }
}
