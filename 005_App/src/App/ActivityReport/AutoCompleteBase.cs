/*
 * Base for a search popup over menu entries: it keeps the candidate list, ranks it against typed
 * text through MenuSearch.SearchRanked with at most MaxItems results, and reports picks or
 * dismissal through two events. Subclasses supply the UI by overriding ShowFor, SetText and
 * RenderItems, and call the protected raise methods from their own handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Documents;
using FileRecords;
using Geometry;

namespace App.ActivityReport
{
    public abstract class AutoCompleteBase
    {
        public event EventHandler<ItemSelectedArgs> ItemSelected;
        public event EventHandler Dismissed;

        public List<MenuEntry> Items { get; set; } = new List<MenuEntry>();
        public int MaxItems { get; set; } = 20;
        public bool PrefixMatch { get; set; } = false;

        /// <summary>
        /// Copies the registry entries into a new Items list, so entries added to the registry
        /// later don't reach this instance unless Items is reassigned; it also stamps
        /// Registry.LastUpdated with the current UTC time.
        /// </summary>
        public AutoCompleteBase()
        {
            Items = Registry.Entries.ToList();
            Registry.LastUpdated = DateTime.UtcNow;
        }

        public abstract bool ShowFor(object owner);

        protected virtual void RenderItems(List<MenuEntry> items)
        {
        }

        protected virtual void SetText(string text)
        {
        }

        /// <summary>
        /// Sets the box text first, then renders at most MaxItems ranked matches for that same
        /// text.
        /// </summary>
        public void UpdateSuggestions(string text)
        {
            SetText(text);
            RenderItems(MenuSearch.SearchRanked(Items, text, MaxItems, PrefixMatch));
        }

        protected void RaiseItemSelected(MenuEntry entry)
        {
            RaiseItemSelected(entry, null);
        }

        /// <summary>
        /// A null entry stands for no pick: handlers get null event args, so they must check for
        /// that before reading ItemType or Path.
        /// </summary>
        protected void RaiseItemSelected(MenuEntry entry, Point2 position)
        {
            if (entry == null)
            {
                ItemSelected?.Invoke(this, null);
            }
            else
            {
                // Resolves Target from Detail only once; the result is stored on the entry and reused
                // for later picks.
                if (entry.Target == null && !string.IsNullOrEmpty(entry.Detail)) entry.Target = JsonSerialization.CommandHost.xd5a20b8422942c28(entry.Detail);
                ItemSelected?.Invoke(this, new ItemSelectedArgs() { ItemType = entry.ItemType, Path = entry.Target, Position = position });
            }
        }

        protected void RaiseDismissed()
        {
            Dismissed?.Invoke(this, null);
        }
    }
}
