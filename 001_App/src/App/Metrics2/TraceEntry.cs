/*
 * Holds five settable values, two strings, two objects and one more string, each kept in a private
 * field behind a public virtual property with no checks, so null is stored and returned as given.
 * The explicit INoted members forward to these properties rather than to the fields. A value
 * written through INoted.Text is read back from Name, and Caption maps to Title, Data to Data2,
 * Extra to Payload and Hint to Category.
 */
using App.Contracts3;

namespace App.Metrics2
{
    public class TraceEntry :
            INoted,
            IRecord
    {
        /// <summary>
        /// Going through the virtual property, not the field, means a subclass that overrides Name
        /// also changes what INoted.Text reads and writes.
        /// </summary>
        string INoted.Text { get => Name; set => Name = value; }
        string INoted.Caption { get => Title; set => Title = value; }
        /// <summary>
        /// The INoted and public names differ here: Data maps to Data2, and Extra on the next line
        /// maps to Payload.
        /// </summary>
        object INoted.Data { get => Data2; set => Data2 = value; }
        object INoted.Extra { get => Payload; set => Payload = value; }
        string INoted.Hint { get => Category; set => Category = value; }

        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public virtual string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        public virtual object Data2
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        public virtual object Payload
        {
            get
            {
                return this.payload;
            }
            set
            {
                this.payload = value;
            }
        }

        public virtual string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }

        /// <summary>
        /// These backing fields are hidden from the debugger, so inspect values through the
        /// properties instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string title;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object data;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object payload;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string category;
    }
}
