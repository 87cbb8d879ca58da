/*
 * Holds one record's Position2 value and a double weight, each in a private field behind a virtual
 * property that reads and writes it with no checks.
 */
namespace App.Entries
{
    using System.Diagnostics;
    using App.Bounds;
    using Core;
    using PropertyTags;
    using DynamicInputs;
    
    public class Entry : RecordBase, IIdentified, IProperties, IDescribable
    {
        public virtual Position2 Info
        {
            get
            {
                return this.info;
            }

            set
            {
                this.info = value;
            }
        }
        
        /// <summary>
        /// The setter stores any double as given, including negative values or NaN.
        /// </summary>
        [Exposed]
        public virtual double Weight
        {
            get
            {
                return this.weight;
            }

            set
            {
                this.weight = value;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Position2 info;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight;

        /// <summary>
        /// Starts Info as a non-null Position2 and Weight at zero, though the Info setter can still
        /// store null later.
        /// </summary>
        public Entry()
        {
            this.info = new Position2();
            this.weight = 0;
        }
    }
}
