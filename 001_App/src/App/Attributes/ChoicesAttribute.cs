/*
 * Attribute for methods, which may be applied several times, pairing a heading with a list of
 * allowed string values. Both properties have private setters, so the constructors are the only
 * place they are filled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ChoicesAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string heading = StringTable.Text010();

        public virtual string Heading
        {
            get => heading;

            private set => heading = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> choices = new List<string>();

        public virtual List<string> Choices
        {
            get => choices;

            private set => choices = value;
        }

        /// <summary>
        /// Constructor for the ChoicesAttribute attribute.
        /// </summary>
        /// <param name="validTypes">List of valid string values.</param>
        public ChoicesAttribute(string type, List <string> validTypes)
        {
            Heading = type;
            // ToList copies the caller's list, so later changes to the passed list do not reach
            // Choices; a null list throws.
            Choices = validTypes.ToList();
        }

        /// <summary>
        /// Constructor for the ChoicesAttribute attribute.
        /// </summary>
        /// <param name="validTypes">Comma-separated valid string values.</param>
        public ChoicesAttribute(string type, string validTypes)
        {
            Heading = type;
            // Splits on commas and trims each piece, so "a, b ,c" gives a, b and c; adjacent
            // commas yield blank entries, and a null string throws.
            Choices = validTypes.Split(',').Select(t => t.Trim()).ToList();
        }
    }
}
