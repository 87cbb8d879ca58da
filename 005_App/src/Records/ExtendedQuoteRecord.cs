/*
 * Holds one quote as a mutable record: a label, a score, a snapshot reference, six price values
 * and a pricing mode. Each value sits in its own field behind a virtual read-write property. The
 * view-source template is routed through Snapshot, so both names read and write the same field.
 * Nothing is computed or checked, and every value stays as last set.
 */
using App.Models;
using Core;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace Records
{
    public class ExtendedQuoteRecord : RecordBase, IViewSource, IProperties, IDescribable, IComparableRecord
    {
        /// <summary>
        /// This explicit implementation is reached only through an IViewSource reference. It goes
        /// through the virtual Snapshot property, so an override of Snapshot in a subclass also
        /// governs the template.
        /// </summary>
        IBeam IViewSource.Template { get => Snapshot; set => Snapshot = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string mLabel;

        public override string Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }

        [Exposed]
        public virtual double Score
        {
            get { return mScore; }
            set { mScore = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mScore;

        public virtual IBeam Snapshot
        {
            get { return mSnapshot; }
            set { mSnapshot = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        IBeam mSnapshot;

        [Exposed]
        public virtual double Bid
        {
            get { return mBid; }
            set { mBid = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mBid;

        [Exposed]
        public virtual double Ask
        {
            get { return mAsk; }
            set { mAsk = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mAsk;

        /// <summary>
        /// Mid is stored on its own rather than derived from Bid and Ask. Setting Bid or Ask leaves
        /// Mid and Spread unchanged, so each is set separately.
        /// </summary>
        [Exposed]
        public virtual double Mid
        {
            get { return mMid; }
            set { mMid = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mMid;

        [Exposed]
        public virtual double Spread
        {
            get { return mSpread; }
            set { mSpread = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mSpread;

        /// <summary>
        /// Nothing ties Low to High, and either accepts any double, including NaN.
        /// </summary>
        [Exposed]
        public virtual double Low
        {
            get { return mLow; }
            set { mLow = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mLow;

        [Exposed]
        public virtual double High
        {
            get { return mHigh; }
            set { mHigh = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mHigh;

        public virtual PriceMode Mode
        {
            get { return mMode; }
            set { mMode = value; }
        }
        /// <summary>
        /// Mode starts at PriceMode.Default until a caller sets it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        PriceMode mMode = PriceMode.Default;

        /// <summary>
        /// Construction leaves every numeric value at 0 and Label and Snapshot null. The record is
        /// filled through the setters afterwards.
        /// </summary>
        public ExtendedQuoteRecord()
        {
        }
    }
}
