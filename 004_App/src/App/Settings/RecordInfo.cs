/*
 * Stores a record's descriptive text fields plus a link to a parent RecordInfo, all as plain
 * read-write virtual properties. Each setter assigns its backing field directly, with no trimming,
 * validation or comparison, so null and empty strings are kept exactly as given. The class can sit
 * in IItem lists and is marked IIdentified through the interfaces it declares.
 */
using System.Diagnostics;

namespace App.Settings
{
    public class RecordInfo : ModelBases.ModelBase, IItem, ModelBases.IIdentified
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so only the properties show when a
        /// RecordInfo is inspected; none has an initializer, so every string starts as null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _title;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _subtitle;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _author;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _publisher;
        /// <summary>
        /// Holds a reference, not a copy, so edits made to the parent object show through every
        /// record that points at it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private RecordInfo _parent;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _tag;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _label;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _notes;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _summary;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _description;

        public virtual string Title
        {
            get => _title;
            set => _title = value;
        }

        public virtual string Subtitle
        {
            get => _subtitle;
            set => _subtitle = value;
        }

        public virtual string Author
        {
            get => _author;
            set => _author = value;
        }

        public virtual string Publisher
        {
            get => _publisher;
            set => _publisher = value;
        }

        /// <summary>
        /// Parent starts as null; setting it to another RecordInfo links the two records by
        /// reference.
        /// </summary>
        public virtual RecordInfo Parent
        {
            get => _parent;
            set => _parent = value;
        }

        public virtual string Tag
        {
            get => _tag;
            set => _tag = value;
        }

        public virtual string Label
        {
            get => _label;
            set => _label = value;
        }

        public virtual string Notes
        {
            get => _notes;
            set => _notes = value;
        }

        public virtual string Summary
        {
            get => _summary;
            set => _summary = value;
        }

        public virtual string Description
        {
            get => _description;
            set => _description = value;
        }
    }
}
