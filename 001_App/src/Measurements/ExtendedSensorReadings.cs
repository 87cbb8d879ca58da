/*
 * Carries twenty numeric channels plus a title and notes as one mutable record, built on the same
 * App.Contracts3.EntityBase and interface set as the other readings classes. Each property passes
 * straight through to a private field, so reads and writes have no side effects, no range checks
 * and no required order. The values are independent: setting one channel never changes another,
 * and nothing here sums, scales or compares them.
 */
using System.Diagnostics;

namespace Measurements
{
    public class ExtendedSensorReadings : App.Contracts3.EntityBase, IDataSnapshot, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        /// <summary>
        /// The channels are separate named properties rather than an array, so code that walks all
        /// channels has to name each of the twenty properties. Adding a channel means adding both a
        /// new property and a new backing field.
        /// </summary>
        public virtual double Channel01 { get { return channel01; } set { channel01 = value; } }
        public virtual double Channel02 { get { return channel02; } set { channel02 = value; } }
        public virtual double Channel03 { get { return channel03; } set { channel03 = value; } }
        public virtual double Channel04 { get { return channel04; } set { channel04 = value; } }
        public virtual double Channel05 { get { return channel05; } set { channel05 = value; } }
        public virtual double Channel06 { get { return channel06; } set { channel06 = value; } }
        public virtual double Channel07 { get { return channel07; } set { channel07 = value; } }
        public virtual double Channel08 { get { return channel08; } set { channel08 = value; } }
        public virtual double Channel09 { get { return channel09; } set { channel09 = value; } }
        public virtual double Channel10 { get { return channel10; } set { channel10 = value; } }
        public virtual double Channel11 { get { return channel11; } set { channel11 = value; } }
        public virtual double Channel12 { get { return channel12; } set { channel12 = value; } }
        public virtual double Channel13 { get { return channel13; } set { channel13 = value; } }
        public virtual double Channel14 { get { return channel14; } set { channel14 = value; } }
        public virtual double Channel15 { get { return channel15; } set { channel15 = value; } }
        public virtual double Channel16 { get { return channel16; } set { channel16 = value; } }
        public virtual double Channel17 { get { return channel17; } set { channel17 = value; } }
        public virtual double Channel18 { get { return channel18; } set { channel18 = value; } }
        public virtual double Channel19 { get { return channel19; } set { channel19 = value; } }
        public virtual double Channel20 { get { return channel20; } set { channel20 = value; } }
        /// <summary>
        /// Title and Notes accept null or any string, and nothing here replaces a null assigned
        /// after construction.
        /// </summary>
        public virtual string Title { get { return title; } set { title = value; } }
        public virtual string Notes { get { return notes; } set { notes = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel01 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel02 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel03 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel04 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel05 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel06 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel07 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel08 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel09 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel10 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel11 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel12 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel13 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel14 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel15 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel16 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel17 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel18 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel19 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double channel20 = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string title = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string notes = Resources.StringTable.Text010();
    }
}
