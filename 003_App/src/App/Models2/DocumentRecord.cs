/*
 * Stores a document's title, creation time, author, summary and body in private fields behind
 * virtual properties. None of the properties validate input.
 */
using System;

namespace App.Models2
{
    public class DocumentRecord : App.Core.IValued
    {

        /// <summary>
        /// Title reads and writes result, Summary reads and writes stackTrace, and Body reads and
        /// writes stackTrace1. All three start from StringTable.GetString1.
        /// </summary>
        private string result = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// CreatedAt starts at DateTime.MinValue, so a record whose time was never assigned reports
        /// that value.
        /// </summary>
        private DateTime resultDate = DateTime.MinValue;
        /// <summary>
        /// Author starts at the default value for EntryKind until it is set.
        /// </summary>
        private EntryKind doc;
        private string stackTrace = Contouring.Text.StringTable.GetString1();
        private string stackTrace1 = Contouring.Text.StringTable.GetString1();

        public virtual string Title
        {
            get => result;
            set => result = value;
        }

        public virtual DateTime CreatedAt
        {
            get => resultDate;
            set => resultDate = value;
        }

        public virtual EntryKind Author
        {
            get => doc;
            set => doc = value;
        }

        public virtual string Summary
        {
            get => stackTrace;
            set => stackTrace = value;
        }

        public virtual string Body
        {
            get => stackTrace1;
            set => stackTrace1 = value;
        }
    }
}
