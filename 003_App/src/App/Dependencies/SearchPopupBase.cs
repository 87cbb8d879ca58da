/*
 * Holds the shared state and event plumbing for a searchable pick-list pop-up: the candidate list,
 * the result limit, the exact-match flag, and the selection and close notifications. A subclass
 * shows its UI in TryShow and overrides ShowResults and SetQueryText. Search drives both, passing
 * the ranked matches from ApiScanner.SearchRanked. Subclasses call RaiseSelected when the user
 * picks a row or leaves without one, and RaiseClosed when the pop-up goes away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Models2;
using BsonCodec;
using FileRecords;
using Geometry.Model;

namespace App.Dependencies
{
    public abstract class SearchPopupBase
    {
        private EventHandler<ItemBinding> selected;
        private EventHandler closed;

        // This is the list containing what we're selecting from
        public List<IconStyle> Entries
        {
            get { return entries; }
            set { entries = value; }
        }
        private List<IconStyle> entries = new List<IconStyle>();
        public abstract bool TryShow(object owner);
        
        // Optional criteria
        public int MaxItems
        {
            get { return maxItems; }
            set { maxItems = value; }
        }
        private int maxItems = 20;

        public bool ExactMatch
        {
            get { return exactMatch; }
            set { exactMatch = value; }
        }
        private bool exactMatch = false;

        public SearchPopupBase()
        {
            // The candidates are copied into a new list at construction, and the scan time is
            // stamped in UTC on the shared PluginManager.
            Entries = PluginManager.Descriptors.ToList<IconStyle>();
            PluginManager.LastScan = new DateTime?(DateTime.UtcNow);
        }

        protected virtual void ShowResults(List<IconStyle> results) { }
        protected virtual void SetQueryText(string text) { }
        
        public void Search(string text)
        {
            SetQueryText(text);
            ShowResults(ApiScanner.SearchRanked(Entries, text, MaxItems, ExactMatch));
        }
        
        public void AddSelected(EventHandler<ItemBinding> handler) => selected += handler;
        public void RemoveSelected(EventHandler<ItemBinding> handler) => selected -= handler;
        
        protected void RaiseSelected(IconStyle item) => RaiseSelected(item, null);
        /// <summary>
        /// A null item is reported as a null ItemBinding, which listeners receive as a cancel.
        /// Otherwise the payload is parsed from the tooltip on first use and stored back on the
        /// item, so later picks reuse it.
        /// </summary>
        protected void RaiseSelected(IconStyle item, Point2 location)
        {
            if (item == null)
            {
                selected?.Invoke(this, null);
                return;
            }
            if (item.Payload == null && !string.IsNullOrEmpty((item.Tooltip)))
                item.Payload = BsonExtensions.ParseTaggedText(item.Tooltip);
            selected?.Invoke(this, new ItemBinding() { ValueType = item.ElementType, Value = item.Payload, Settings = location });
        }

        public void AddClosed(EventHandler handler) => closed += handler;
        public void RemoveClosed(EventHandler handler) => closed -= handler;
        protected void RaiseClosed() => closed?.Invoke(this, null);
    }
}
