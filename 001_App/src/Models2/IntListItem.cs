/*
 * Stores a list of integers with a tag; the tag and the inherited Description serve as its two
 * INameSource names.
 */
using MongoDB.Bson;

using System.Collections.Generic;

using static Resources.StringTable;

namespace Models2
{
    public class IntListItem : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<int> numbers = new List<int>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string tag = Text010();

        public virtual List<int> Numbers
        {
            get => numbers;
            set => numbers = value;
        }

        public virtual string Tag
        {
            get => tag;
            set => tag = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        /// <summary>
        /// Writing SecondaryName replaces Tag, whose default comes from the same string-table text
        /// that other records here use.
        /// </summary>
        string INameSource.SecondaryName { get => Tag; set => Tag = value; }
    }
}
