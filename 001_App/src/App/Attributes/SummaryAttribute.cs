/*
 * Attribute for classes and methods holding a single summary text, settable only through its
 * constructor.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class SummaryAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string summary = StringTable.Text010();

        public virtual string Summary
        {
            get => summary;

            private set => summary = value;
        }

        /// <summary>
        /// Constructor for the SummaryAttribute attribute.
        /// </summary>
        public SummaryAttribute(string groupId = "")
        {
            // groupId is stored as Summary despite its name; omitting it stores the parameter's
            // default.
            Summary = groupId;
        }
    }
}
