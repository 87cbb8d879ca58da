/*
 * Repeatable attribute for constructors and methods holding a topic and a note text, both fixed by
 * its single constructor.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = true)]
    public class NoteAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string note = StringTable.Text010();

        public virtual string Note
        {
            get => note;

            private set => note = value;
        }

        /// <summary>
        /// This initializer never survives construction, since the constructor always assigns
        /// Topic.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string topic = StringTable.DefaultDescription();

        public virtual string Topic
        {
            get => topic;

            private set => topic = value;
        }

        /// <summary>
        /// Constructor for the NoteAttribute attribute.
        /// </summary>
        /// <param name="category">
        /// Default is the empty string.
        /// </param>
        public NoteAttribute(string name, string category = "")
        {
            // Parameter names do not match what they fill: name becomes Topic and category becomes
            // Note.
            Topic = name;
            Note = category;
        }
    }
}
