/*
 * Keeps a two-way map in two dictionaries that Add fills together. Every public method rejects
 * null arguments through ArgumentGuard before using them.
 */
using System.Collections.Generic;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Emit;
using App.Strings;
using Guards;

namespace TextHelpers
{
    internal class LookupBase<TKey, TValue>
    {
        private Dictionary<TKey, TValue> forward;
        private Dictionary<TValue, TKey> reverse;
        protected Dictionary<TKey, TValue> Forward { get { return forward; } set { forward = value; } }
        protected Dictionary<TValue, TKey> Reverse { get { return reverse; } set { reverse = value; } }

        public LookupBase() { Forward = new Dictionary<TKey, TValue>(); Reverse = new Dictionary<TValue, TKey>(); }

        public LookupBase(Dictionary<TKey, TValue> entries) : this() { new ArgumentGuard().RequireNotNull(entries, StringTable.DictionaryParamName()); foreach (var entryKey in entries.Keys) Add(entryKey, entries[entryKey]); }

        /// <summary>
        /// Forward.Add throws on a duplicate key before Reverse is touched, while a repeated value
        /// keeps its first key: adding (1, "a") then (2, "a") makes Find("a") return 1.
        /// </summary>
        public virtual void Add(TKey key, TValue value) { new ArgumentGuard().RequireNotNull(key, StringTable.KeyParamName()).RequireNotNull(value, StringTable.ValueParamName()); Forward.Add(key, value); if (!Reverse.ContainsKey(value)) Reverse.Add(value, key); }

        public virtual bool ContainsKey(TKey key) { new ArgumentGuard().RequireNotNull(key, StringTable.Text43()); if (Forward.ContainsKey(key)) return true; return false; }

        /// <summary>
        /// Only reports whether value is present in Reverse; neither dictionary changes, and Find
        /// relies on this check.
        /// </summary>
        public virtual bool Remove(TValue value) { new ArgumentGuard().RequireNotNull(value, StringTable.Text43()); if (Reverse.ContainsKey(value)) return true; return false; }

        public virtual TKey Find(TValue value) { new ArgumentGuard().RequireNotNull(value, StringTable.Text43()); if (!Remove(value)) return default(TKey); return Reverse[value]; }

        /// <summary>
        /// A missing key returns default(TValue), just as Find returns default(TKey), so a stored
        /// default cannot be told apart from a miss.
        /// </summary>
        public virtual TValue Resolve(TKey key) { new ArgumentGuard().RequireNotNull(key, StringTable.Text43()); if (!ContainsKey(key)) return default(TValue); return Forward[key]; }
    }
}
