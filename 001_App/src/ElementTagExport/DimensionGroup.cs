/*
 * Groups element selections with a width and a height, both zero until set.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace ElementTagExport
{
    public class DimensionGroup
    {
        public virtual double Width
        {
            get { return width; }
            set { width = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double width = 0;

        public virtual double Height
        {
            get { return height; }
            set { height = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double height = 0;

        public virtual List<ElementSelection2> Selections
        {
            get { return selections; }
            set { selections = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so callers can add selections at once. Width and Height
        /// are not derived from the selections.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementSelection2> selections = new List<ElementSelection2>();
    }
}
