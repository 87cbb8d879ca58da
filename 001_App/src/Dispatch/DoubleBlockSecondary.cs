/*
 * Holds thirteen double levels, Level01 to Level13, as a plain settable record. Each virtual
 * property reads and writes its own private field, which starts at 0 and is hidden from the
 * debugger so only the property shows. Unlike DoubleBlockPrimary, none of these properties carries
 * an attribute, and the class adds IDescribed to its interface list. No method or validation is
 * declared here, so values stay exactly as last set.
 */
using Core.Models;
using App.Contracts3;
using Metrics.Profiles;
using App.Settings2;
using Dispatch;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;

namespace Dispatch
{
    #region Class
    /// <summary>
    /// Implements CoefficientsB rather than the CoefficientsA of DoubleBlockPrimary, and adds
    /// IDescribed.
    /// </summary>
    public class DoubleBlockSecondary : EntityBase, CoefficientsB, IEntity, IRecord, IDescribed
    {
        #region Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level01 = 0;
        public virtual double Level01
        {
            // No check is made on the value: zero, negatives, NaN and infinities are all stored as
            // given.
            get { return level01; }
            set { level01 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level02 = 0;
        public virtual double Level02
        {
            get { return level02; }
            set { level02 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level03 = 0;
        public virtual double Level03
        {
            get { return level03; }
            set { level03 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level04 = 0;
        public virtual double Level04
        {
            get { return level04; }
            set { level04 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level05 = 0;
        public virtual double Level05
        {
            get { return level05; }
            set { level05 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level06 = 0;
        public virtual double Level06
        {
            get { return level06; }
            set { level06 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level07 = 0;
        /// <summary>
        /// Level07 sits in the middle of a flat run of thirteen properties; the class keeps no
        /// array or count, so code that walks the levels must name each property.
        /// </summary>
        public virtual double Level07
        {
            get { return level07; }
            set { level07 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level08 = 0;
        public virtual double Level08
        {
            get { return level08; }
            set { level08 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level09 = 0;
        public virtual double Level09
        {
            get { return level09; }
            set { level09 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level10 = 0;
        public virtual double Level10
        {
            // Level10 to Level13 follow the same pattern, so a new level needs both a
            // debugger-hidden field and a virtual property to match the rest.
            get { return level10; }
            set { level10 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level11 = 0;
        public virtual double Level11
        {
            get { return level11; }
            set { level11 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level12 = 0;
        public virtual double Level12
        {
            get { return level12; }
            set { level12 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double level13 = 0;
        public virtual double Level13
        {
            get { return level13; }
            set { level13 = value; }
        }

        #endregion
    }
    #endregion

}
