/*
 * Holds a visibility flag, an integer index and a double weight, each starting at false or zero,
 * behind virtual properties whose setters store the value as given.
 */
using System.Diagnostics;
using ModelBases;

namespace Defaults
{
	public class ValueSettings : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;

        public virtual bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int index = 0;

        /// <summary>
        /// Index has no range check, so any int, including a negative one, is stored and returned
        /// unchanged.
        /// </summary>
        public virtual int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0.0d;

        public virtual double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = (value);
            }
        }
    }
}
