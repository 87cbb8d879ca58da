using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Diagnostics;

namespace Projects
{
    public partial class MeasurementSet
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minimum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maximum;
        public virtual double Minimum
        {
            get => minimum;
            set => minimum = value;
        }

        public virtual double Maximum
        {
            get => maximum;
            set => maximum = value;
        }

        /// <summary>
        /// Items reads and writes the items field directly, so setting it swaps the list itself rather
        /// than copying entries.
        /// </summary>
        public virtual List<ElementSelection> Items
        {
            get => items;
            set => items = value;
        }


        /// <summary>
        /// Minimum and maximum both start at zero, so an empty set reports the range 0 to 0;
        /// nothing keeps Minimum at or below Maximum.
        /// </summary>
        public MeasurementSet()
        {
            minimum = 0.0d;
            maximum = 0.0d;
            items = new List<ElementSelection>();
        }
    }
}
