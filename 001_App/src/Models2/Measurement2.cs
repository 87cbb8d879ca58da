/*
 * Stores one measured magnitude with a caption, a multiplier and an optional ConfigSection, and
 * names itself by Description and Caption.
 */
using MongoDB.Bson;

using App.States;

using static Resources.StringTable;

namespace Models2
{
    public class Measurement2 : App.Contracts3.EntityBase, INameSource, BaseField, App.Contracts3.IRecord
    {
        /// <summary>
        /// Starts as NaN, so test for an unset value with double.IsNaN. NaN compares unequal to
        /// everything, itself included, which makes Magnitude == double.NaN false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double magnitude = double.NaN;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string caption = Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double multiplier = 1.0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ConfigSection section = null;

        public virtual double Magnitude
        {
            get => magnitude;
            set => magnitude = value;
        }

        public virtual string Caption
        {
            get => caption;
            set => caption = value;
        }

        public virtual double Multiplier
        {
            get => multiplier;
            set => multiplier = value;
        }

        public virtual ConfigSection Section
        {
            get => section;
            set => section = value;
        }

        // INameSource's members stand here under other names.
        string INameSource.PrimaryName { get => Description; set => Description = value; }
        /// <summary>
        /// Through the interface, SecondaryName reads and writes Caption, whose default is the
        /// string-table text.
        /// </summary>
        string INameSource.SecondaryName { get => Caption; set => Caption = value; }
    }
}
