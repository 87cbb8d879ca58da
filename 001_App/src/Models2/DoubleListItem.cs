/*
 * Stores a list of doubles with a heading, a weight and an optional link to a ConfigSection. Its
 * inherited Description and its Heading serve as the two INameSource names.
 */
using MongoDB.Bson;

using System.Collections.Generic;

using App.States;

using static Resources.StringTable;

namespace Models2
{
    public class DoubleListItem : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<double> values = new List<double>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string heading = Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight = 1.0;

        /// <summary>
        /// Null until assigned; the item only points at the section, which holds no reference back
        /// to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ConfigSection group = null;

        public virtual List<double> Values
        {
            get => values;
            set => values = value;
        }

        public virtual string Heading
        {
            get => heading;
            set => heading = value;
        }

        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        public virtual ConfigSection Group
        {
            get => group;
            set => group = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        /// <summary>
        /// Writes through the interface land in Heading, so PrimaryName and SecondaryName edit
        /// Description and Heading respectively.
        /// </summary>
        string INameSource.SecondaryName { get => Heading; set => Heading = value; }
    }
}
