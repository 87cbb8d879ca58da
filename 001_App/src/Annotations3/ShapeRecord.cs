/*
 * Stores a description with numeric and vector values as a plain data entity, with no logic of its
 * own. Members are grouped by attribute rather than by type. SignedQuad, for instance, covers the
 * vector Start and the doubles Ratio, Offset and Scale, so any code that groups members by
 * attribute will get both kinds together.
 */
using App.Contracts3;
using App.Graph2;
using App.Settings2;
using Geometry;
using Element2 = App.Graph2.Element2;

namespace Annotations3
{
    public partial class ShapeRecord : EntityBase, IAnalysisWeighted, IAnalysisCore, IAnalysisBase, Attribute2, IRecord, Element2, IEntity, Presentation.IDescribed, IStrength
    {
        /// <summary>
        /// Overridden as its own auto-property, so it starts null and keeps no link to any base
        /// storage.
        /// </summary>
        public override string Description { get; set; }

        [GroupEntry]
        public virtual double Minimum { get; set; }

        [GroupEntry]
        public virtual double Maximum { get; set; }

        [SettingProfile25]
        public virtual double Average { get; set; }

        [SignedQuad]
        public virtual Vector3 Start { get; set; }

        [SettingProfile28]
        public virtual Vector3 Middle { get; set; }

        [SettingProfile25]
        public virtual Vector3 End { get; set; }

        [SettingProfile34]
        public virtual Vector3 Origin8 { get; set; }

        [SignedQuad]
        public virtual double Ratio { get; set; }

        [SignedQuad]
        public virtual double Offset { get; set; }

        [SignedQuad]
        public virtual double Scale { get; set; }

        [SettingProfile28]
        public virtual double Spread { get; set; }

        [SettingProfile32]
        public virtual double Weight20 { get; set; }

        [SettingProfile32]
        public virtual double Bias { get; set; }

        [SettingProfile32]
        public virtual double Gain { get; set; }

        [SettingProfile32]
        public virtual double Lift { get; set; }

        [SettingProfile32]
        public virtual double Drift { get; set; }

        [SettingProfile32]
        public virtual double Shift { get; set; }

        /// <summary>
        /// Leaves every double at 0 and Description null.
        /// </summary>
        public ShapeRecord()
        {
        }
    }
}
