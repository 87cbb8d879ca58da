/*
 * Holds three summary figures, Mean, Variance and Deviation, as doubles, along with a StatusKind
 * from App.Tracking, each behind a plain property that stores exactly what it is given.
 */
namespace App.Metrics
{
    using System.Diagnostics;

    public class Statistics : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double mean = 0d; 
        
        [App.Descriptors.LevelLabelDescriptor]
        public virtual double Mean
        {
            get
            {
                return mean; 
            }

            set
            {
                mean = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double variance = 0d; 
        
        /// <summary>
        /// Variance and Deviation are stored separately, and neither is derived from the other, so
        /// setting Variance to 4 leaves Deviation at its old value rather than 2.
        /// </summary>
        [App.Descriptors.LevelLabelDescriptor]
        public virtual double Variance
        {
            get
            {
                return variance; 
            }

            set
            {
                variance = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double deviation = 0d; 
        
        [App.Descriptors.LevelLabelDescriptor]
        public virtual double Deviation
        {
            get
            {
                return deviation; 
            }

            set
            {
                deviation = value; 
            }
        }
        
        /// <summary>
        /// Starts as StatusKind.None, so a new instance reports None until a caller assigns a
        /// status.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Tracking.StatusKind status = App.Tracking.StatusKind.None; 
        
        public virtual App.Tracking.StatusKind Status
        {
            get
            {
                return status; 
            }

            set
            {
                status = value; 
            }
        }
        public Statistics()
        {
        }
    }
}
