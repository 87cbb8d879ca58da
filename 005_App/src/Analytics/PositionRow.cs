using System;

using App.Models;
using Core;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace Analytics
{
    /// <summary>
    /// Position row that is filled once by its constructor. Count, Total, Category, Ratio and every
    /// figure are readonly. Only Label and Snapshot can change after construction.
    /// </summary>
    public class PositionRow : RecordBase, IElementData, IProperties, IDescribable, IComparableRecord, IDescribed2
    {
        #region Label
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
        /// Starts as null. This is the only value besides Label that can be reassigned after
        /// construction.
        /// </summary>
        public virtual IBeam Snapshot
        {
            get { return mSnapshot; }
            set { mSnapshot = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        IBeam mSnapshot = null;
        #endregion

        #region Count
        /// <summary>
        /// The field initializers (0, 0, Default, 0) are always overwritten, because the only
        /// constructor assigns every one of these fields.
        /// </summary>
        public virtual int Count
        {
            get { return mCount; }
        }
        /// <summary>
        /// The value used for the Count property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly int mCount = 0;

        public virtual double Total
        {
            get { return mTotal; }
        }
        /// <summary>
        /// The value used for the Total property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mTotal = 0;

        /// <summary>
        /// The Default initializer never survives construction. The category always comes from the
        /// constructor argument.
        /// </summary>
        public virtual PositionCategory Category
        {
            get { return mCategory; }
        }
        /// <summary>
        /// The value used for the Category property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly PositionCategory mCategory = PositionCategory.Default;

        public virtual double Ratio
        {
            get { return mRatio; }
        }
        /// <summary>
        /// The value used for the Ratio property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mRatio = 0;
        #endregion

        #region Base
        /// <summary>
        /// Base is the only int-free figure named after the constructor parameter baseValue,
        /// because base is a C# keyword and cannot be used as a plain parameter name.
        /// </summary>
        [RateStepAttributeA]
        public virtual double Base
        {
            get { return mBase; }
        }
        /// <summary>
        /// The value used for the Base property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mBase;
        #endregion

        #region Cost
        [Exposed]
        public virtual double Cost
        {
            get { return mCost; }
        }
        /// <summary>
        /// The value used for the Cost property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mCost;
        #endregion

        #region Fee
        [Exposed]
        public virtual double Fee
        {
            get { return mFee; }
        }
        /// <summary>
        /// The value used for the Fee property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFee;
        #endregion

        #region Tax
        /// <summary>
        /// The attribute on each figure sets how it is exposed, stepped or treated as a duration.
        /// The pattern matches ScenarioValues: Tax corresponds to Factor04, Yield and Discount to
        /// Factor05 and Factor06, and Accrual to Factor07.
        /// </summary>
        [RateStepAttributeC]
        public virtual double Tax
        {
            get { return mTax; }
        }
        /// <summary>
        /// The value used for the Tax property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mTax;
        #endregion

        #region Yield
        [RateStepAttributeD]
        public virtual double Yield
        {
            get { return mYield; }
        }
        /// <summary>
        /// The value used for the Yield property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mYield;
        #endregion

        #region Discount
        [RateStepAttributeD]
        public virtual double Discount
        {
            get { return mDiscount; }
        }
        /// <summary>
        /// The value used for the Discount property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mDiscount;
        #endregion

        #region Accrual
        [RateStepAttributeE]
        public virtual double Accrual
        {
            get { return mAccrual; }
        }
        /// <summary>
        /// The value used for the Accrual property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mAccrual;
        #endregion

        #region Premium
        /// <summary>
        /// Premium, Carry, Hedge and Drift carry the Duration attribute, like Factor08 through
        /// Factor11 in ScenarioValues.
        /// </summary>
        [Duration]
        public virtual double Premium
        {
            get { return mPremium; }
        }
        /// <summary>
        /// The value used for the Premium property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mPremium;
        #endregion

        #region Carry
        [Duration]
        public virtual double Carry
        {
            get { return mCarry; }
        }
        /// <summary>
        /// The value used for the Carry property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mCarry;
        #endregion

        #region Hedge
        [Duration]
        public virtual double Hedge
        {
            get { return mHedge; }
        }
        /// <summary>
        /// The value used for the Hedge property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mHedge;
        #endregion

        #region Drift
        [Duration]
        public virtual double Drift
        {
            get { return mDrift; }
        }
        /// <summary>
        /// The value used for the Drift property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mDrift;
        #endregion

        #region Skew
        [Exposed]
        public virtual double Skew
        {
            get { return mSkew; }
        }
        /// <summary>
        /// The value used for the Skew property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mSkew;
        #endregion

        #region Margin
        [Exposed]
        public virtual double Margin
        {
            get { return mMargin; }
        }
        /// <summary>
        /// The value used for the Margin property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mMargin;
        #endregion

        #region Reserve
        [Exposed]
        public virtual double Reserve
        {
            get { return mReserve; }
        }
        /// <summary>
        /// The value used for the Reserve property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mReserve;
        #endregion

        #region Exposure
        [Exposed]
        public virtual double Exposure
        {
            get { return mExposure; }
        }
        /// <summary>
        /// The value used for the Exposure property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mExposure;
        #endregion

        #region Buffer
        [Exposed]
        public virtual double Buffer
        {
            get { return mBuffer; }
        }
        /// <summary>
        /// The value used for the Buffer property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mBuffer;
        #endregion

        #region Cushion
        [Exposed]
        public virtual double Cushion
        {
            get { return mCushion; }
        }
        /// <summary>
        /// The value used for the Cushion property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mCushion;
        #endregion

        #region Floor
        /// <summary>
        /// Floor and Ceiling are not compared here, so a Floor above Ceiling is stored as given.
        /// </summary>
        [RateStepAttributeA]
        public virtual double Floor
        {
            get { return mFloor; }
        }
        /// <summary>
        /// The value used for the Floor property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mFloor;
        #endregion

        #region Ceiling
        [RateStepAttributeA]
        public virtual double Ceiling
        {
            get { return mCeiling; }
        }
        /// <summary>
        /// The value used for the Ceiling property
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        readonly double mCeiling;
        #endregion

        #region constructors
        /// <summary>
        /// After the first four arguments, all parameters are doubles assigned by position.
        /// Swapping two of them, for example fee and tax, still compiles but stores the wrong
        /// values. Any change to this order must be made at every call site.
        /// </summary>
        public PositionRow(IBeam snapshot, int count, double total, PositionCategory category, double ratio, double baseValue, double cost, double fee, double tax, double yield, double discount, double accrual, double premium, double carry, double hedge, double drift, double skew, double margin, double reserve, double exposure, double buffer, double cushion, double floor, double ceiling)
        {
            // Assigned through the virtual property rather than the field, so an override of
            // Snapshot in a derived class runs during construction, before that class's own
            // constructor body.
            Snapshot = snapshot;
            // The assignment order among these readonly fields has no effect, because each one is
            // written exactly once and none is read here.
            mTotal = total;
            mCount = count;
            mCategory = category;
            mRatio = ratio;
            mBase = baseValue;
            mCost = cost;
            mFee = fee;
            mTax = tax;
            mYield = yield;
            mDiscount = discount;
            mAccrual = accrual;
            mPremium = premium;
            mCarry = carry;
            mHedge = hedge;
            mDrift = drift;
            mSkew = skew;
            mMargin = margin;
            mReserve = reserve;
            mExposure = exposure;
            mBuffer = buffer;
            mCushion = cushion;
            mFloor = floor;
            mCeiling = ceiling;
        }
        #endregion
    }
}
