/*
 * Holds a typed list of elements with a note, on top of KeyedNode. Unlike the other records,
 * PrimaryName maps to the inherited Key instead of a Description.
 */
using MongoDB.Bson;

using System.Collections.Generic;

namespace Models2
{
    public class TypedListItem<TEntity> : Analytics.KeyedNode<TEntity>, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TEntity> elements = new List<TEntity>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string note;

        public virtual List<TEntity> Elements
        {
            get => elements;
            set => elements = value;
        }

        public virtual string Note
        {
            get => note;
            set => note = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Key; set => Key = value; }
        /// <summary>
        /// Note starts null and Elements starts empty; SecondaryName reads and writes Note.
        /// </summary>
        string INameSource.SecondaryName { get => Note; set => Note = value; }
    }
}
