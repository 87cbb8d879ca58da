using App.Models;
using App.Phases;
using Core;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace Analytics
{
    /// <summary>
    /// Scenario row that is filled once by its constructor. Parameters and all nineteen factors are
    /// readonly, so the only way to change a value is to build a new instance. Label and Snapshot
    /// stay settable.
    /// </summary>
    public class ScenarioValues : RecordBase, IElementBase, IElementData, IProperties, IDescribable, IComparableRecord, IDescribed2
    {
        #region Label
        /// <summary>
        /// The value used for the Label property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string mLabel;

        public override string Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }
        #endregion

        #region Snapshot
        /// <summary>
        /// This is the only settable reference on the row. It starts as null, and the constructor
        /// never assigns it.
        /// </summary>
        public virtual IBeam Snapshot
        {
            get { return mSnapshot; }
            set { mSnapshot = value; }
        }
        /// <summary>
        /// The value used for the Snapshot property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        IBeam mSnapshot = null;
        #endregion

        #region Parameters
        /// <summary>
        /// Fixed at construction. The constructor does not check for null, so a null parameters
        /// argument gives a row whose Parameters is null.
        /// </summary>
        public virtual IPhaseSource Parameters
        {
            get { return mParameters; }
        }
        /// <summary>
        /// The value used for the Parameters property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly IPhaseSource mParameters;
        #endregion

        #region Factor01
        /// <summary>
        /// The attribute on each factor sets how that value is exposed, stepped or treated as a
        /// duration. Moving a factor to a different attribute changes how it is handled, but its
        /// stored number stays the same.
        /// </summary>
        [RateStepAttributeA]
        public virtual double Factor01
        {
            get { return mFactor01; }
        }
        /// <summary>
        /// The value used for the Factor01 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor01;
        #endregion

        #region Factor02
        [Exposed]
        public virtual double Factor02
        {
            get { return mFactor02; }
        }
        /// <summary>
        /// The value used for the Factor02 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor02;
        #endregion

        #region Factor03
        [Exposed]
        public virtual double Factor03
        {
            get { return mFactor03; }
        }
        /// <summary>
        /// The value used for the Factor03 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor03;
        #endregion

        #region Factor04
        [RateStepAttributeC]
        public virtual double Factor04
        {
            get { return mFactor04; }
        }
        /// <summary>
        /// The value used for the Factor04 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor04;
        #endregion

        #region Factor05
        [RateStepAttributeD]
        public virtual double Factor05
        {
            get { return mFactor05; }
        }
        /// <summary>
        /// The value used for the Factor05 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor05;
        #endregion

        #region Factor06
        [RateStepAttributeD]
        public virtual double Factor06
        {
            get { return mFactor06; }
        }
        /// <summary>
        /// The value used for the Factor06 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor06;
        #endregion

        #region Factor07
        [RateStepAttributeE]
        public virtual double Factor07
        {
            get { return mFactor07; }
        }
        /// <summary>
        /// The value used for the Factor07 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor07;
        #endregion

        #region Factor08
        /// <summary>
        /// Factor08 through Factor11 carry the Duration attribute and form one contiguous block of
        /// the constructor's arguments.
        /// </summary>
        [Duration]
        public virtual double Factor08
        {
            get { return mFactor08; }
        }
        /// <summary>
        /// The value used for the Factor08 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor08;
        #endregion

        #region Factor09
        [Duration]
        public virtual double Factor09
        {
            get { return mFactor09; }
        }
        /// <summary>
        /// The value used for the Factor09 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor09;
        #endregion

        #region Factor10
        [Duration]
        public virtual double Factor10
        {
            get { return mFactor10; }
        }
        /// <summary>
        /// The value used for the Factor10 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor10;
        #endregion

        #region Factor11
        [Duration]
        public virtual double Factor11
        {
            get { return mFactor11; }
        }
        /// <summary>
        /// The value used for the Factor11 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor11;
        #endregion

        #region Factor12
        /// <summary>
        /// Factor12 through Factor17 are all Exposed. Factor02 and Factor03 are the only other
        /// Exposed factors.
        /// </summary>
        [Exposed]
        public virtual double Factor12
        {
            get { return mFactor12; }
        }
        /// <summary>
        /// The value used for the Factor12 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor12;
        #endregion

        #region Factor13
        [Exposed]
        public virtual double Factor13
        {
            get { return mFactor13; }
        }
        /// <summary>
        /// The value used for the Factor13 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor13;
        #endregion

        #region Factor14
        [Exposed]
        public virtual double Factor14
        {
            get { return mFactor14; }
        }
        /// <summary>
        /// The value used for the Factor14 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor14;
        #endregion

        #region Factor15
        [Exposed]
        public virtual double Factor15
        {
            get { return mFactor15; }
        }
        /// <summary>
        /// The value used for the Factor15 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor15;
        #endregion

        #region Factor16
        [Exposed]
        public virtual double Factor16
        {
            get { return mFactor16; }
        }
        /// <summary>
        /// The value used for the Factor16 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor16;
        #endregion

        #region Factor17
        [Exposed]
        public virtual double Factor17
        {
            get { return mFactor17; }
        }
        /// <summary>
        /// The value used for the Factor17 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor17;
        #endregion

        #region Factor18
        /// <summary>
        /// Factor18 and Factor19 share the rate-step attribute used by Factor01.
        /// </summary>
        [RateStepAttributeA]
        public virtual double Factor18
        {
            get { return mFactor18; }
        }
        /// <summary>
        /// The value used for the Factor18 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor18;
        #endregion

        #region Factor19
        [RateStepAttributeA]
        public virtual double Factor19
        {
            get { return mFactor19; }
        }
        /// <summary>
        /// The value used for the Factor19 property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFactor19;
        #endregion

        #region constructors
        /// <summary>
        /// The arguments are assigned strictly by position, factor01 to Factor01 and so on through
        /// factor19. All nineteen are plain doubles, so a call that swaps two of them still
        /// compiles and silently stores the values in the wrong properties. Keep this order
        /// unchanged, or update every call site together with it.
        /// </summary>
        public ScenarioValues(IPhaseSource parameters, double factor01, double factor02, double factor03, double factor04, double factor05, double factor06, double factor07, double factor08, double factor09, double factor10, double factor11, double factor12, double factor13, double factor14, double factor15, double factor16, double factor17, double factor18, double factor19)
        {
            // The reference is stored as given, with no null check.
            mParameters = parameters;
            mFactor01 = factor01;
            mFactor02 = factor02;
            mFactor03 = factor03;
            mFactor04 = factor04;
            mFactor05 = factor05;
            mFactor06 = factor06;
            mFactor07 = factor07;
            mFactor08 = factor08;
            mFactor09 = factor09;
            mFactor10 = factor10;
            mFactor11 = factor11;
            mFactor12 = factor12;
            mFactor13 = factor13;
            mFactor14 = factor14;
            mFactor15 = factor15;
            mFactor16 = factor16;
            mFactor17 = factor17;
            mFactor18 = factor18;
            mFactor19 = factor19;
        }
        #endregion
    }
}
