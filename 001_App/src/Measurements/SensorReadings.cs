/*
 * Holds seven numeric readings and two flags, IsCalibrated and IsStable, as a settable record. The
 * flags are stored alongside the readings and are not derived from them, so code that writes
 * readings must also set the flags itself.
 */
using System.Diagnostics;

namespace Measurements
{
    public class SensorReadings : App.Contracts3.EntityBase, IDataSnapshot, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        /// <summary>
        /// Every property is virtual and only forwards to its own field, so overriding one in a
        /// derived type changes that value alone.
        /// </summary>
        public virtual double FirstReading { get { return firstReading; } set { firstReading = value; } }
        public virtual double SecondReading { get { return secondReading; } set { secondReading = value; } }
        public virtual double ThirdReading { get { return thirdReading; } set { thirdReading = value; } }
        public virtual double FourthReading { get { return fourthReading; } set { fourthReading = value; } }
        public virtual double FifthReading { get { return fifthReading; } set { fifthReading = value; } }
        public virtual double SixthReading { get { return sixthReading; } set { sixthReading = value; } }
        public virtual double SeventhReading { get { return seventhReading; } set { seventhReading = value; } }
        /// <summary>
        /// Both flags start false, so a new instance counts as neither calibrated nor stable until
        /// a caller sets them.
        /// </summary>
        public virtual bool IsCalibrated { get { return isCalibrated; } set { isCalibrated = value; } }
        public virtual bool IsStable { get { return isStable; } set { isStable = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double firstReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double secondReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double thirdReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double fourthReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double fifthReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double sixthReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double seventhReading = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isCalibrated = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isStable = false;
    }
}
