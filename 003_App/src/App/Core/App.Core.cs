/*
 * Defines generic mutable records with six to ten typed slots, plus EntityRecord2, an EntityBase
 * subclass holding text metadata, a timestamp, an identifier, an untyped payload and a list of
 * RecordEntry items. The classes contain no logic beyond get/set pairs, so any value is accepted
 * and callers enforce their own rules. Every slot or field starts either at its type's default or
 * at the value set by its initializer, as listed below.
 */
using System;
using System.Collections.Generic;

namespace App.Core
{
    /// <summary>
    /// Each slot is a plain field behind a virtual property. An unset slot holds default(T), which
    /// is null for reference types and zero for numeric types.
    /// </summary>
    public class SixSlotRecord<T1, T2, T3, T4, T5, T6> : IValued, IRecord
    {
        private T1 first;

        public virtual T1 First
        {
            get => first;

            set { first = value; }
        }

        private T2 second;

        public virtual T2 Second
        {
            get => second;

            set { second = value; }
        }

        private T3 third;

        public virtual T3 Third
        {
            get => third;

            set { third = value; }
        }

        private T4 fourth;

        public virtual T4 Fourth
        {
            get => fourth;

            set { fourth = value; }
        }

        private T5 fifth;

        public virtual T5 Fifth
        {
            get => fifth;

            set { fifth = value; }
        }

        private T6 sixth;

        public virtual T6 Sixth
        {
            get => sixth;

            set { sixth = value; }
        }
    }

    /// <summary>
    /// Follows the same pattern as SixSlotRecord, adding a seventh slot.
    /// </summary>
    public class SevenSlotRecord<T1, T2, T3, T4, T5, T6, T7> : IValued, IRecord
    {
        private T1 first;

        public virtual T1 First
        {
            get => first;

            set { first = value; }
        }

        private T2 second;

        public virtual T2 Second
        {
            get => second;

            set { second = value; }
        }

        private T3 third;

        public virtual T3 Third
        {
            get => third;

            set { third = value; }
        }

        private T4 fourth;

        public virtual T4 Fourth
        {
            get => fourth;

            set { fourth = value; }
        }

        private T5 fifth;

        public virtual T5 Fifth
        {
            get => fifth;

            set { fifth = value; }
        }

        private T6 sixth;

        public virtual T6 Sixth
        {
            get => sixth;

            set { sixth = value; }
        }

        private T7 seventh;

        public virtual T7 Seventh
        {
            get => seventh;

            set { seventh = value; }
        }
    }

    /// <summary>
    /// Follows the same pattern, with eight slots.
    /// </summary>
    public class EightSlotRecord<T1, T2, T3, T4, T5, T6, T7, T8> : IValued, IRecord
    {
        private T1 first;

        public virtual T1 First
        {
            get => first;

            set { first = value; }
        }

        private T2 second;

        public virtual T2 Second
        {
            get => second;

            set { second = value; }
        }

        private T3 third;

        public virtual T3 Third
        {
            get => third;

            set { third = value; }
        }

        private T4 fourth;

        public virtual T4 Fourth
        {
            get => fourth;

            set { fourth = value; }
        }

        private T5 fifth;

        public virtual T5 Fifth
        {
            get => fifth;

            set { fifth = value; }
        }

        private T6 sixth;

        public virtual T6 Sixth
        {
            get => sixth;

            set { sixth = value; }
        }

        private T7 seventh;

        public virtual T7 Seventh
        {
            get => seventh;

            set { seventh = value; }
        }

        private T8 eighth;

        public virtual T8 Eighth
        {
            get => eighth;

            set { eighth = value; }
        }
    }

    /// <summary>
    /// Follows the same pattern, with nine slots.
    /// </summary>
    public class NineSlotRecord<T1, T2, T3, T4, T5, T6, T7, T8, T9> : IValued, IRecord
    {
        private T1 first;

        public virtual T1 First
        {
            get => first;

            set { first = value; }
        }

        private T2 second;

        public virtual T2 Second
        {
            get => second;

            set { second = value; }
        }

        private T3 third;

        public virtual T3 Third
        {
            get => third;

            set { third = value; }
        }

        private T4 fourth;

        public virtual T4 Fourth
        {
            get => fourth;

            set { fourth = value; }
        }

        private T5 fifth;

        public virtual T5 Fifth
        {
            get => fifth;

            set { fifth = value; }
        }

        private T6 sixth;

        public virtual T6 Sixth
        {
            get => sixth;

            set { sixth = value; }
        }

        private T7 seventh;

        public virtual T7 Seventh
        {
            get => seventh;

            set { seventh = value; }
        }

        private T8 eighth;

        public virtual T8 Eighth
        {
            get => eighth;

            set { eighth = value; }
        }

        private T9 ninth;

        public virtual T9 Ninth
        {
            get => ninth;

            set { ninth = value; }
        }
    }

    /// <summary>
    /// Follows the same pattern, with ten slots, the widest record here.
    /// </summary>
    public class TenSlotRecord<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : IValued, IRecord
    {
        private T1 first;

        public virtual T1 First
        {
            get => first;

            set { first = value; }
        }

        private T2 second;

        public virtual T2 Second
        {
            get => second;

            set { second = value; }
        }

        private T3 third;

        public virtual T3 Third
        {
            get => third;

            set { third = value; }
        }

        private T4 fourth;

        public virtual T4 Fourth
        {
            get => fourth;

            set { fourth = value; }
        }

        private T5 fifth;

        public virtual T5 Fifth
        {
            get => fifth;

            set { fifth = value; }
        }

        private T6 sixth;

        public virtual T6 Sixth
        {
            get => sixth;

            set { sixth = value; }
        }

        private T7 seventh;

        public virtual T7 Seventh
        {
            get => seventh;

            set { seventh = value; }
        }

        private T8 eighth;

        public virtual T8 Eighth
        {
            get => eighth;

            set { eighth = value; }
        }

        private T9 ninth;

        public virtual T9 Ninth
        {
            get => ninth;

            set { ninth = value; }
        }

        private T10 tenth;

        public virtual T10 Tenth
        {
            get => tenth;

            set { tenth = value; }
        }
    }

    /// <summary>
    /// Groups descriptive strings, a creation time, an identifier, a payload and child entries on
    /// top of EntityBase.
    /// </summary>
    public class EntityRecord2 : EntityBase
    {
        /// <summary>
        /// The field initializer stamps the UTC time at construction, and the setter can overwrite
        /// it afterwards.
        /// </summary>
        private System.DateTime createdUtc = System.DateTime.UtcNow;

        /// <summary>
        /// Declared without an initializer, so Payload is null until assigned.
        /// </summary>
        private object payload;

        public virtual System.DateTime CreatedUtc
        {
            get => createdUtc;

            set { createdUtc = value; }
        }

        /// <summary>
        /// Like the other string fields here, starts from StringTable.GetString1() until set.
        /// </summary>
        private string name6 = Contouring.Text.StringTable.GetString1();

        public virtual string Name6
        {
            get => name6;

            set { name6 = value; }
        }

        private string label = Contouring.Text.StringTable.GetString1();

        public virtual string Label
        {
            get => label;

            set { label = value; }
        }

        private string tag = Contouring.Text.StringTable.GetString1();

        public virtual string Tag
        {
            get => tag;

            set { tag = value; }
        }

        /// <summary>
        /// Stays Guid.Empty until assigned, because nothing in this class generates a new Guid.
        /// </summary>
        private System.Guid identifier = System.Guid.Empty;

        public virtual System.Guid Identifier
        {
            get => identifier;

            set { identifier = value; }
        }

        private string code = Contouring.Text.StringTable.GetString1();

        public virtual string Code
        {
            get => code;

            set { code = value; }
        }

        public virtual object Payload
        {
            get => payload;

            set { payload = value; }
        }

        private string notes = Contouring.Text.StringTable.GetString1();

        public virtual string Notes
        {
            get => notes;

            set { notes = value; }
        }

        private string comment = Contouring.Text.StringTable.GetString1();

        public virtual string Comment
        {
            get => comment;

            set { comment = value; }
        }

        private string location = Contouring.Text.StringTable.GetString1();

        public virtual string Location
        {
            get => location;

            set { location = value; }
        }

        /// <summary>
        /// Each instance gets its own empty list, so entries can be added at once. The setter
        /// accepts any list, including null.
        /// </summary>
        private System.Collections.Generic.List<Records.RecordEntry> entries = new System.Collections.Generic.List<Records.RecordEntry>();

        public virtual System.Collections.Generic.List<Records.RecordEntry> Entries
        {
            get => entries;

            set { entries = value; }
        }
    }
}
