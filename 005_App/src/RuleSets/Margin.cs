/*
 * Holds a horizontal and a vertical double offset, both 0 by default through field initializers.
 * The values are stored as assigned, and negative values are not rejected.
 */
using Core;
using System.Diagnostics;
namespace RuleSets
{
    public partial class Margin : IDescribable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double horizontal = 0d;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double vertical = 0d;

        public virtual double Horizontal
        {
            get { return horizontal; }
            set { horizontal = value; }
        }

        public virtual double Vertical
        {
            get { return vertical; }
            set { vertical = value; }
        }
    }
}
