/*
 * Keeps three XYZ points together, fixed at construction and exposed read-only as First, Second
 * and Third.
 */
using System.Diagnostics;

using Autodesk.Revit.DB;

namespace LeaderTagging
{
    internal class Triad
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly XYZ first;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly XYZ second;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly XYZ third;

        public XYZ First => this.first;

        public XYZ Second => this.second;

        public XYZ Third => this.third;

        /// <summary>
        /// Stores the arguments in the order given, with no checks, so any of them may be null.
        /// </summary>
        public Triad(
            XYZ first,
            XYZ second,
            XYZ third)
        {
            this.first = first;
            this.second = second;
            this.third = third;
        }
    }
}
