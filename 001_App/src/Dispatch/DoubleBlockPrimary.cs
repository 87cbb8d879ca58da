/*
 * Holds ten double readings, Reading01 to Reading10, as a plain settable record with no logic of
 * its own. Each property is virtual, reads and writes its own private field, and starts at 0 until
 * a caller sets it. Reading03, Reading05 and Reading08 are tagged SingleStepAttribute and the
 * other seven TripleAttribute, so any code that inspects these attributes by reflection sees two
 * separate groups.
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
    public class DoubleBlockPrimary : EntityBase, CoefficientsA, IEntity, IRecord
    {

        #region Properties

        /// <summary>
        /// DebuggerBrowsableState.Never hides the backing field in debugger views so only the
        /// property shows; every field in this class carries the same marker.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading01 = 0;
        [TripleAttribute]
        public virtual double Reading01
        {
            // Get and set pass the value straight through with no range check, so NaN, infinities
            // and negatives are stored exactly as given.
            get { return reading01; }
            set { reading01 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading02 = 0;
        [TripleAttribute]
        public virtual double Reading02
        {
            get { return reading02; }
            set { reading02 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading03 = 0;
        /// <summary>
        /// Reading03 is the first of the three properties tagged SingleStepAttribute; Reading05 and
        /// Reading08 are the other two.
        /// </summary>
        [SingleStepAttribute]
        public virtual double Reading03
        {
            get { return reading03; }
            set { reading03 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading04 = 0;
        [TripleAttribute]
        public virtual double Reading04
        {
            get { return reading04; }
            set { reading04 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading05 = 0;
        [SingleStepAttribute]
        public virtual double Reading05
        {
            get { return reading05; }
            set { reading05 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading06 = 0;
        [TripleAttribute]
        public virtual double Reading06
        {
            get { return reading06; }
            set { reading06 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading07 = 0;
        [TripleAttribute]
        public virtual double Reading07
        {
            get { return reading07; }
            set { reading07 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading08 = 0;
        [SingleStepAttribute]
        public virtual double Reading08
        {
            get { return reading08; }
            set { reading08 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading09 = 0;
        [TripleAttribute]
        public virtual double Reading09
        {
            get { return reading09; }
            set { reading09 = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double reading10 = 0;
        [TripleAttribute]
        public virtual double Reading10
        {
            // Setting Reading10, like any reading here, raises no event and updates no other
            // field, so nothing in this class reacts to the change.
            get { return reading10; }
            set { reading10 = value; }
        }

        #endregion
    }
    #endregion

}
