/*
 * Places an item at an X, Y position together with an anchor source and a region.
 */
using App.Contracts3;
using App.Portfolio;
using App.Settings2;
using Annotations3;

namespace Drawing
{
    public partial class Placement : EntityBase, IDimensioned, IEntity, IRecord
    {
        public virtual ILevelSource Anchor { get; set; }
        [SettingProfile05]
        public virtual double X { get; set; } = 0;
        public virtual IAnalysisBase Region { get; set; }
        [SettingProfile05]
        public virtual double Y { get; set; } = 0;
        /// <summary>
        /// New placements start hidden, unrotated and at scale 1 until these are set.
        /// </summary>
        public virtual bool Visible { get; set; } = false;
        public virtual double Rotation { get; set; } = 0;
        public virtual double Scale9 { get; set; } = 1;
    }
}
