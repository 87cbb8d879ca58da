/*
 * Extension helpers for WPF forms: a default height for controls, in-place reordering and removal
 * of flagged entries in an ObservableCollection, and minimizing or restoring all loaded windows at
 * once.
 */
using System.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace App.FormHelpers
{
    public static class LayoutExtensions
    {
        public static void ApplyHeight(this Control a, Families.WindowLayout b)
        {
            // Only an unset height (NaN, WPF's Auto) is replaced by ItemSpacing; an explicit
            // height is kept.
            a.Height = double.IsNaN(a.Height) ? b.ItemSpacing : a.Height;
        }

        public static void MoveFlaggedDown<A>(this ObservableCollection<A> a) where A : x24566c21d4b81933.IFlaggable
        {
            // Walks from the end so an item just moved down is not visited again. If the last item
            // is flagged, nothing moves, and flagged blocks keep their order.
            for (int i = a.Count - 1; i >= 0; i--)
            {
                var o = a[i];
                if (o.IsFlagged)
                {
                    if (i == a.Count - 1) return;
                    a.Move(i, i + 1);
                }
            }
        }

        public static void MoveFlaggedUp<A>(this ObservableCollection<A> a) where A : x24566c21d4b81933.IFlaggable
        {
            // Mirror of MoveFlaggedDown: a flagged first item stops the whole move.
            for (int i = 0; i < a.Count; i++)
            {
                var o = a[i];
                if (o.IsFlagged)
                {
                    if (i == 0) return;
                    a.Move(i, i - 1);
                }
            }
        }

        public static void RemoveFlagged<A>(this ObservableCollection<A> a) where A : x24566c21d4b81933.IFlaggable
        {
            // Removing from the back keeps the indices of items not yet visited valid.
            for (int i = a.Count - 1; i >= 0; i--)
            {
                var o = a[i];
                if (o.IsFlagged)
                {
                    a.RemoveAt(i);
                }
            }
        }

        public static void SetLoadedWindowsMinimized(this WindowManager a, bool b)
        {
            // Only loaded windows are changed, taken as a list before any state is set.
            var cs = a.Windows.Where(a => a.IsLoaded).ToList();

            if (b)
            {
                cs.ForEach(a => a.WindowState = System.Windows.WindowState.Minimized);
            }
            else
            {
                cs.ForEach(a => a.WindowState = System.Windows.WindowState.Normal);
            }
        }
    }
}
