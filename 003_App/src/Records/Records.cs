/*
 * Defines RecordEntry, an EntityBase subclass with two construction-time timestamps, a title, a
 * summary and a MessageKind value. It also defines RecordGroup, which holds two separate lists of
 * such entries.
 */
using System;
using System.Collections.Generic;

namespace Records
{
    public class RecordEntry : App.Core.EntityBase
    {
        /// <summary>
        /// Uses DateTime.Now, which gives a local-kind value, while UpdatedUtc uses UtcNow. Both
        /// capture the construction time but carry different DateTimeKind values, so convert one
        /// before comparing them.
        /// </summary>
        private System.DateTime createdLocal = System.DateTime.Now;

        public virtual System.DateTime CreatedLocal
        {
            get => createdLocal;

            set { createdLocal = value; }
        }

        private System.DateTime updatedUtc = System.DateTime.UtcNow;

        public virtual System.DateTime UpdatedUtc
        {
            get => updatedUtc;

            set { updatedUtc = value; }
        }

        private string title = Contouring.Text.StringTable.GetString1();

        public virtual string Title
        {
            get => title;

            set { title = value; }
        }

        private string summary = Contouring.Text.StringTable.GetString1();

        public virtual string Summary
        {
            get => summary;

            set { summary = value; }
        }

        /// <summary>
        /// Holds default(MessageKind) until set.
        /// </summary>
        private MessageKind data;

        public virtual MessageKind Data
        {
            get => data;

            set { data = value; }
        }
    }

    public class RecordGroup : App.Core.EntityBase
    {
        /// <summary>
        /// Primary and Secondary are independent lists, each created empty per instance. Nothing
        /// here stops the same entry from appearing in both lists.
        /// </summary>
        private System.Collections.Generic.List<RecordEntry> primary = new System.Collections.Generic.List<RecordEntry>();

        public virtual System.Collections.Generic.List<RecordEntry> Primary
        {
            get => primary;

            set { primary = value; }
        }

        private System.Collections.Generic.List<RecordEntry> secondary = new System.Collections.Generic.List<RecordEntry>();

        public virtual System.Collections.Generic.List<RecordEntry> Secondary
        {
            get => secondary;

            set { secondary = value; }
        }
    }
}
