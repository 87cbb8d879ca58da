/*
 * Holds an immutable text and an optional subtitle, both set once by the constructor.
 * IDescribed2.Description returns the same value as Text.
 */
using App.Contracts3;

namespace App.Metrics2
{
    public class TraceLabel :
            IDescribed2,
            Attribute2,
            IRecord,
            IDescribed
    {
        string IDescribed2.Description => Text;

        public virtual string Text => this.text;

        public virtual string Subtitle => this.subtitle;

        /// <summary>
        /// nameRelationship becomes Text and code becomes Subtitle; neither is checked, so both may
        /// be null.
        /// </summary>
        public TraceLabel(string nameRelationship, string code = null)
        {
            this.text = nameRelationship;
            this.subtitle = code;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string text;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string subtitle = null;
    }
}
