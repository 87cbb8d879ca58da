/*
 * Records voltage, temperature, humidity, serial, firmware and three levels as one mutable record.
 * The minimum, maximum and threshold levels are stored independently: nothing checks that the
 * minimum is at most the maximum or that the threshold lies between them.
 */
using System.Diagnostics;

namespace Measurements
{
    public class StatusReadings : App.Contracts3.EntityBase, IDataSnapshot, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual double Voltage { get { return voltage; } set { voltage = value; } }
        public virtual double Temperature { get { return temperature; } set { temperature = value; } }
        public virtual double Humidity { get { return humidity; } set { humidity = value; } }
        public virtual string Serial { get { return serial; } set { serial = value; } }
        public virtual string Firmware { get { return firmware; } set { firmware = value; } }
        /// <summary>
        /// For example, MinimumLevel 10, MaximumLevel 5 and ThresholdLevel 20 are all stored
        /// exactly as set, so any consumer that needs an ordered range has to check it.
        /// </summary>
        public virtual double MinimumLevel { get { return minimumLevel; } set { minimumLevel = value; } }
        public virtual double MaximumLevel { get { return maximumLevel; } set { maximumLevel = value; } }
        public virtual double ThresholdLevel { get { return thresholdLevel; } set { thresholdLevel = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double voltage = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double temperature = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double humidity = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string serial = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string firmware = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double minimumLevel = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double maximumLevel = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double thresholdLevel = 0;
    }
}
