/*
 * Remembers window placements by Guid so a window can be put back where an earlier one sat.
 * RegisterHandle serializes the placement of a window's native handle, and RestoreHandle applies
 * the saved string to another window; both go through WindowPlacementStore.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using App.Positions;

namespace Fentetor.Lib.Dialogs;
#pragma warning disable CA1416

public class WindowHandleStore
{
    /// <summary>
    /// The dictionary is static, so every instance shares the same placements, and registering an
    /// existing id replaces its entry.
    /// </summary>
    private static Dictionary<Guid, string> _placements = new Dictionary<Guid, string>();

    public void RegisterHandle(Window window, Guid id)
    {
        // Handle is zero until the window's native window has been created.
        var helper = new WindowInteropHelper(window);
        var placement = WindowPlacementStore.SerializeWindowPlacement(helper.Handle);
        _placements[id] = placement;
    }

    public void RestoreHandle(Window window, Guid id)
    {
        // An id that was never registered leaves the window untouched.
        if (!_placements.TryGetValue(id, out var placement)) return;
        var helper = new WindowInteropHelper(window);
        WindowPlacementStore.RestoreWindowPlacement(helper.Handle, placement);
    }
}
#pragma warning restore CA1416
