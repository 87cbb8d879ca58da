/*
 * Defines two sample types that both implement ISample, so either one can sit in the ISample lists
 * held by the profile classes. SampleRecord carries two bool flags that start false and nine
 * double measures that start at 0. SampleCounter carries nine double amounts and an int Total, all
 * starting at 0. In both types, each virtual property reads and writes its own private field with
 * no checks or side effects, and each field is hidden from the debugger so only the properties
 * show. Neither type shares state with the other or with any other instance.
 */
using Core.Models;
using App.Settings2;
using App.Contracts3;
using Metrics.Profiles;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;

namespace Measurements
{
    #region Class
    /// <summary>
    /// A new SampleRecord has both flags false and every measure at 0d, so it cannot be told apart
    /// from one whose values were all explicitly set to those defaults.
    /// </summary>
    public class SampleRecord : EntityBase, ISample, IEntity, IRecord
    {
        #region Properties
        /// <summary>
        /// Flag01 and Flag02 default to false, and their setters accept either value with no side
        /// effect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool flag01 = false;
        public virtual bool Flag01
        {
            get { return flag01; }
            set { flag01 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool flag02 = false;
        public virtual bool Flag02
        {
            get { return flag02; }
            set { flag02 = value; }
        }

        /// <summary>
        /// Measures use the 0d literal for their default, which is the same value as the 0 used in
        /// the other classes; any double is accepted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure01 = 0d;
        public virtual double Measure01
        {
            get { return measure01; }
            set { measure01 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure02 = 0d;
        public virtual double Measure02
        {
            get { return measure02; }
            set { measure02 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure03 = 0d;
        public virtual double Measure03
        {
            get { return measure03; }
            set { measure03 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure04 = 0d;
        public virtual double Measure04
        {
            get { return measure04; }
            set { measure04 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure05 = 0d;
        public virtual double Measure05
        {
            get { return measure05; }
            set { measure05 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure06 = 0d;
        public virtual double Measure06
        {
            get { return measure06; }
            set { measure06 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure07 = 0d;
        public virtual double Measure07
        {
            get { return measure07; }
            set { measure07 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure08 = 0d;
        public virtual double Measure08
        {
            get { return measure08; }
            set { measure08 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double measure09 = 0d;
        public virtual double Measure09
        {
            get { return measure09; }
            set { measure09 = value; }
        }
        #endregion
    }
    #endregion

    #region Class
    /// <summary>
    /// Second ISample implementation, so a list of ISample can mix SampleRecord and SampleCounter items.
    /// Callers must check the type before reading members.
    /// </summary>
    public class SampleCounter : EntityBase, ISample, IEntity, IRecord
    {
        #region Properties
        /// <summary>
        /// Amount01 to Amount09 match Measure01 to Measure09 in type and default but have different
        /// names, so code cannot read one type's values through the other's names.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount01 = 0d;
        public virtual double Amount01
        {
            get { return amount01; }
            set { amount01 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount02 = 0d;
        public virtual double Amount02
        {
            get { return amount02; }
            set { amount02 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount03 = 0d;
        public virtual double Amount03
        {
            get { return amount03; }
            set { amount03 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount04 = 0d;
        public virtual double Amount04
        {
            get { return amount04; }
            set { amount04 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount05 = 0d;
        public virtual double Amount05
        {
            get { return amount05; }
            set { amount05 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount06 = 0d;
        public virtual double Amount06
        {
            get { return amount06; }
            set { amount06 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount07 = 0d;
        public virtual double Amount07
        {
            get { return amount07; }
            set { amount07 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount08 = 0d;
        public virtual double Amount08
        {
            get { return amount08; }
            set { amount08 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount09 = 0d;
        public virtual double Amount09
        {
            get { return amount09; }
            set { amount09 = value; }
        }

        /// <summary>
        /// Total is the only int in these two classes. Because it is a plain int, caller arithmetic
        /// that goes past int.MaxValue (2147483647) wraps to a negative number in an unchecked
        /// context before it is stored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int total = 0;
        /// <summary>
        /// Total is not linked to the nine amounts: setting an amount does not change Total, and
        /// setting Total does not change any amount.
        /// </summary>
        public virtual int Total
        {
            get { return total; }
            set { total = value; }
        }
        #endregion
    }
    #endregion

}
