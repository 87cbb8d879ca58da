using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using App.Tokens;
using WpfDialog;

namespace Geometry5
{
    /// <summary>
    /// The add-in's windows and ribbon items as the host holds them: dialogs are owned by the
    /// host's main window, removed ribbon items leave their panel, and selections made in a grid
    /// are written back to the items.
    /// </summary>
    public static class DialogRegistry
    {
        /// <summary>
        /// Makes the host's main window the owner of <paramref name="window"/>, so the dialog stays
        /// in front of the host and closes with it.
        /// </summary>
        public static void SetRevitOwner(Window window)
        {
            if (window == null) return;
            IntPtr owner = RibbonHelpers.GetMainWindowHandle();
            if (owner != IntPtr.Zero) new WindowInteropHelper(window).Owner = owner;
        }

        /// <summary>
        /// Takes <paramref name="item"/> off the ribbon: out of its panel, split button or row.
        /// False when it is null or on no panel.
        /// </summary>
        public static bool RemoveItem(Autodesk.Windows.RibbonItem item)
        {
            if (item == null) return false;
            foreach (Autodesk.Windows.RibbonTab tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
                foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
                {
                    if (panel.Source.Items.Remove(item)) return true;
                    foreach (Autodesk.Windows.RibbonItem container in panel.Source.Items)
                    {
                        if (container is Autodesk.Windows.RibbonList list && list.Items.Remove(item)) return true;
                        if (container is Autodesk.Windows.RibbonRowPanel row && row.Items.Remove(item)) return true;
                    }
                }
            return false;
        }

        /// <summary>
        /// Marks the items the grid selected and unmarks those it deselected; items not in
        /// <paramref name="items"/> are left alone.
        /// </summary>
        public static void SyncSelection(IEnumerable<OwnedItem> items, List<OwnedItem> added, List<OwnedItem> removed)
        {
            foreach (OwnedItem item in items)
            {
                if (added != null && added.Contains(item)) item.IsSelected = true;
                else if (removed != null && removed.Contains(item)) item.IsSelected = false;
            }
        }

        /// <summary>
        /// The spec with the same comparison slot and the opposite negation, as GetSpecTuple pairs
        /// them; a spec without a counterpart is returned unchanged.
        /// </summary>
        public static Keyword ToNegatedKeyword(Keyword keyword)
        {
            (Model.Choices.ChoiceSlot?, bool) spec = ParameterChoices.GetSpecTuple(keyword);
            foreach (Keyword candidate in Enum.GetValues(typeof(Keyword)))
                if (ParameterChoices.GetSpecTuple(candidate) == (spec.Item1, !spec.Item2)) return candidate;
            return keyword;
        }
    }
}
