/*
 * Position2 is a mutable record of rate-related numbers, a settings reference and an edge side.
 * Every property has a public setter, so values are set by property assignment after creation and
 * can change at any time.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
    public partial class Position2 : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
    {
        public override string Description { get; set; }

        [SettingProfile05]
        public virtual double Weight { get; set; }

        public virtual IAnalysisBase Settings { get; set; }

        [SettingProfile05]
        public virtual double Rate { get; set; }

        [SettingProfile05]
        public virtual double Spread { get; set; }

        [SettingProfile05]
        public virtual double Fee { get; set; }

        [SettingProfile05]
        public virtual double Floor { get; set; }

        [SettingProfile05]
        public virtual double Cap { get; set; }

        [SettingProfile05]
        public virtual double Margin { get; set; }

        /// <summary>
        /// Stays Side1 until a caller assigns another side.
        /// </summary>
        public virtual EdgeSide Kind { get; set; } = EdgeSide.Side1;
    }
}
