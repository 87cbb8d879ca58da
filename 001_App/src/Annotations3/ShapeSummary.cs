/*
 * Keeps seven scalar statistics and a description as a plain entity. Unlike ShapeDetail and
 * ShapeRecord, it has no vector members and implements IAnalysisBounded in place of the weighted
 * and core analysis interfaces.
 */
using App.Contracts3;
using App.Graph2;
using App.Settings2;

namespace Annotations3
{
    public partial class ShapeSummary : EntityBase, IAnalysisBounded, IAnalysisBase, Attribute2, IRecord, Element2, IEntity, Presentation.IDescribed, IStrength
    {
        public override string Description { get; set; }

        [GroupEntry]
        public virtual double Peak { get; set; }

        [SettingProfile25]
        public virtual double Trough { get; set; }

        [SettingProfile25]
        public virtual double Mean { get; set; }

        [SettingProfile34]
        public virtual double Variance { get; set; }

        [SignedQuad]
        public virtual double Deviation { get; set; }

        [SettingProfile32]
        public virtual double Skew { get; set; }

        [SettingProfile32]
        public virtual double Kurtosis { get; set; }

        /// <summary>
        /// All seven statistics start at 0, and Description starts null.
        /// </summary>
        public ShapeSummary()
        {
        }
    }
}
