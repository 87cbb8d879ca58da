/*
 * Holds a lighter quote record: a label, a weight, a snapshot reference, a pricing mode and a link
 * to a parent view source, all mutable through virtual properties. As in the extended record, the
 * view-source template reads and writes Snapshot, so the two always hold the same value.
 */
using App.Models;
using Core;
using x1fdc9f931fe6afce;
using PropertyTags;

namespace Records
{
    public class QuoteRecord : RecordBase, IViewSource, IProperties, IDescribable, IComparableRecord
    {
        IBeam IViewSource.Template { get => Snapshot; set => Snapshot = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string mLabel;

        public override string Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }

        /// <summary>
        /// Parent is typed as IViewSource, so it can be any view source, such as an
        /// ExtendedQuoteRecord or another QuoteRecord. It starts null, meaning no parent until one
        /// is set.
        /// </summary>
        public virtual IViewSource Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        IViewSource mParent = null;

        [Exposed]
        public virtual double Weight
        {
            get { return mWeight; }
            set { mWeight = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double mWeight;

        public virtual IBeam Snapshot
        {
            get { return mSnapshot; }
            set { mSnapshot = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        IBeam mSnapshot;

        public virtual PriceMode Mode
        {
            get { return mMode; }
            set { mMode = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        PriceMode mMode = PriceMode.Default;

        /// <summary>
        /// Weight starts at 0, Parent, Label and Snapshot start null, and Mode starts at
        /// PriceMode.Default.
        /// </summary>
        public QuoteRecord()
        {
        }
    }
}
