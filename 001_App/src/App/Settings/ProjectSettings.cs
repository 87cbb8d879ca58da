/*
 * Holds per-section settings as plain virtual properties over private fields, with no logic in any
 * accessor. Five long properties further down read and write the same maxAgeTicks field, so a
 * write through any one of them shows up through MaxAgeTicks and all the others. Defaults come
 * from the field initializers: -1 for both tick values and 5 retries. Caching, eviction and
 * refresh start on, and every other flag or counter starts off or zero. There is no store at
 * first, and the tag list starts empty.
 */
using System.Collections.Generic;
namespace App.Settings
{
    public class ProjectSettings : App.Contracts3.EntityBase
    {
        public virtual bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
        /// <summary>
        /// Shares its field with CategoryId, Category, CategoryCode, RuleId and x31e71640228bd994.
        /// It reads -1 until something is written, and every one of those aliases then reads -1 as
        /// well.
        /// </summary>
        public virtual long MaxAgeTicks
        {
            get { return maxAgeTicks; }
            set { maxAgeTicks = value; }
        }
        /// <summary>
        /// Also -1 by default, but unlike MaxAgeTicks, no other property aliases this field.
        /// </summary>
        public virtual long ExpiryTicks
        {
            get { return expiryTicks; }
            set { expiryTicks = value; }
        }
        /// <summary>
        /// Hits, Misses and MaxRetries are stored as given. Nothing in this class increments or
        /// bounds them, so negative or overflowed values are kept.
        /// </summary>
        public virtual int Hits
        {
            get { return hits; }
            set { hits = value; }
        }
        public virtual int Misses
        {
            get { return misses; }
            set { misses = value; }
        }
        public virtual int MaxRetries
        {
            get { return maxRetries; }
            set { maxRetries = value; }
        }
        public virtual bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }
        public virtual bool IsLoaded
        {
            get { return isLoaded; }
            set { isLoaded = value; }
        }
        public virtual bool IsCacheable
        {
            get { return isCacheable; }
            set { isCacheable = value; }
        }
        public virtual bool AllowEviction
        {
            get { return allowEviction; }
            set { allowEviction = value; }
        }
        public virtual bool AllowRefresh
        {
            get { return allowRefresh; }
            set { allowRefresh = value; }
        }
        public virtual bool IsPinned
        {
            get { return isPinned; }
            set { isPinned = value; }
        }
        /// <summary>
        /// Null until assigned; the getter then returns null.
        /// </summary>
        public virtual App.Graph.IParentNode Store
        {
            get { return store; }
            set { store = value; }
        }
        /// <summary>
        /// The getter returns the list object itself, so Add or Remove on the result changes this
        /// instance. The setter swaps the reference and accepts null, after which the getter
        /// returns null.
        /// </summary>
        public virtual System.Collections.Generic.List<string> Tags5
        {
            get { return tags5; }
            set { tags5 = value; }
        }
        // The category id of the section (the enabled-category list reads it as MaxAgeTicks) under
        // the names the tag placement callers give it.
        public virtual long CategoryId
        {
            get { return maxAgeTicks; }
            set { maxAgeTicks = value; }
        }
        public virtual long Category
        {
            get { return maxAgeTicks; }
            set { maxAgeTicks = value; }
        }
        // BuildMinimumSizeMap keys a group's tolerance by this category id too.
        public virtual long x31e71640228bd994
        {
            get { return maxAgeTicks; }
            set { maxAgeTicks = value; }
        }
        /// <summary>
        /// Another alias of maxAgeTicks: writing 42 here makes MaxAgeTicks, CategoryId, Category,
        /// RuleId and x31e71640228bd994 all read 42.
        /// </summary>
        public virtual long CategoryCode
        {
            get { return maxAgeTicks; }
            set { maxAgeTicks = value; }
        }
        // GetElementsNotExcluded collects it as a section's category id.
        public virtual long RuleId
        {
            get { return maxAgeTicks; }
            set { maxAgeTicks = value; }
        }
        // Two switches that only the tag layout reads, under the names its callers give them (no
        // member above is read for them): skip tags with no name when measuring, and match the
        // readings to the document's tag types by family and type name.
        public virtual bool xb3aae810664f14e1 { get; set; }
        /// <summary>
        /// Both auto-properties start false, so both switches are off until a caller sets them.
        /// </summary>
        public virtual bool x46cb37fcc98ccd47 { get; set; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool isEnabled = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        long maxAgeTicks = -1L;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        long expiryTicks = -1L;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        int hits = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        int misses = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        int maxRetries = 5;
        /// <summary>
        /// IsDirty and IsLoaded start false and are plain flags that no code in this class sets.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool isDirty = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool isLoaded = false;
        /// <summary>
        /// This flag, together with allowEviction and allowRefresh, starts true, unlike the other
        /// booleans here.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool isCacheable = true;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool allowEviction = true;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool allowRefresh = true;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool isPinned = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        App.Graph.IParentNode store = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<string> tags5 = new System.Collections.Generic.List<string>();
    }
}
