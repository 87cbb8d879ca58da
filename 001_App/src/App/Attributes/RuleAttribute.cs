/*
 * Repeatable attribute allowed on any target, recording a message, a SideRole severity and an
 * optional hint, all set only by its constructor.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Model.Sides;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class RuleAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string message = StringTable.Text010();

        public virtual string Message
        {
            get => message;

            private set => message = value;
        }

        /// <summary>
        /// Starts at SideRole.Default, but the constructor always replaces it with the passed
        /// value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SideRole severity = SideRole.Default;

        public virtual SideRole Severity
        {
            get => severity;

            private set => severity = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string hint = StringTable.Text010();

        public virtual string Hint
        {
            get => hint;

            private set => hint = value;
        }

        /// <summary>
        /// Constructor for the RuleAttribute attribute.
        /// </summary>
        public RuleAttribute(string name, SideRole type, string role = "")
        {
            // Parameter names differ from what they fill: name becomes Message, type becomes
            // Severity and role becomes Hint.
            Message = name;
            Severity = type;
            Hint = role;
        }
    }
}
