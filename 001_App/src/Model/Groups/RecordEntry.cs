/*
 * Immutable entry holding a payload with size, source, target, reference, length, format, start,
 * end and message values. All of them are set only through the optional constructor parameters.
 */
using App.Contracts3;
using Resources;

namespace Model.Groups {
    
    public class RecordEntry : IPayload, Attribute2, IRecord, IDescribed {
        /// <summary>
        /// IPayload.Payload returns Payload2 as an object. It holds a string, since the constructor
        /// only takes a string payload.
        /// </summary>
        object IPayload.Payload => Payload2;


        public virtual object Payload2 => this.payload;    
        private readonly object payload = StringTable.Text010();

        public virtual long Size => this.size;
        /// <summary>
        /// Size, Length, Start and End default to -1, both here and in the constructor's defaults.
        /// An omitted value therefore reads back as -1.
        /// </summary>
        private readonly long size = -1;

        public virtual string Source => this.source;
        private readonly string source = StringTable.Text010();

        public virtual string Target => this.target;
        private readonly string target = StringTable.Text010();

        public virtual string Reference => this.reference;
        private readonly string reference = StringTable.Text010();

        public virtual long Length => this.length;
        private readonly long length = -1;

        public virtual string Format => this.format;
        private readonly string format = StringTable.Text010();

        public virtual long Start => this.start;
        private readonly long start = -1;

        public virtual long End => this.end;
        private readonly long end = -1;
    
        public virtual string Message => this.message;
        private readonly string message = StringTable.Text010();

        /// <summary>
        /// The string parameters default to "". They replace the field initializers, so new
        /// RecordEntry() has "" in every string field rather than the StringTable.Text010 value.
        /// For example, new RecordEntry(size: 10) gives Size 10 and -1 for Length, Start and End.
        /// </summary>
        public RecordEntry(string payload = "",
                           long size = -1,
                           string source = "",
                           string target = "",
                           string reference = "",
                           long length = -1,
                           string format = "",
                           long start = -1,
                           long end = -1,
                           string message = "") {
            this.payload = payload;
            this.size = size;
            this.source = source;
            this.target = target;
            this.reference = reference;
            this.length = length;
            this.format = format;
            this.start = start;
            this.end = end;
            this.message = message;
        }
    }
}
