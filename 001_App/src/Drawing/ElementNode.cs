/*
 * Positioned drawing node with a style source, bounds, opacity, horizontal offset and scale.
 */
using App.Contracts3;
using App.Portfolio;
using App.Settings2;
using Annotations3;

namespace Drawing
{
    public partial class ElementNode : EntityBase, IDimensioned, IEntity, IRecord
    {
        public virtual IPositionSource Style { get; set; }
        [SettingProfile05]
        public virtual double Opacity { get; set; } = 0;
        public virtual IAnalysisBase Bounds { get; set; }
        public virtual double OffsetX { get; set; } = 0;
        /// <summary>
        /// Scale starts at 1, so a new node is unscaled.
        /// </summary>
        public virtual double ScaleX { get; set; } = 1;
    }
}
