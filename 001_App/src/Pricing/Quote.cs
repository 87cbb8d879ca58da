/*
 * Quote pairs an amount with analysis parameters, an edge side and a link to another edge
 * reference, all settable after creation.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
    public partial class Quote : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }

        /// <summary>
        /// Null until assigned; because Quote itself implements IEdgeReference, one Quote can point
        /// at another.
        /// </summary>
        public virtual IEdgeReference Reference3 { get; set; } = null;

        [SettingProfile05]
        public virtual double Amount { get; set; }

        public virtual IAnalysisBase Parameters { get; set; }

        public virtual EdgeSide Kind { get; set; } = EdgeSide.Side1;
    }
}
