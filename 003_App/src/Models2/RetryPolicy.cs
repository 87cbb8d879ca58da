/*
 * RetryPolicy stores an on/off flag, a multiplier and a retry count as plain values; this class
 * performs no retries itself.
 */
using App.Core;

namespace Models2
{
    public class RetryPolicy : EntityBase
    {
        public virtual bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
        public virtual double Multiplier
        {
            get
            {
                return multiplier;
            }
            set
            {
                multiplier = value;
            }
        }
        public virtual int Retries
        {
            get
            {
                return retries;
            }
            set
            {
                retries = value;
            }
        }
        /// <summary>
        /// A new RetryPolicy is disabled, with multiplier 0 and 0 retries, and that is what
        /// Profile.Status holds until a caller changes it.
        /// </summary>
        private bool enabled;

        private double multiplier;

        private int retries;
    }
}
