/*
 * Annotation record for a line segment: start and end coordinates, an angle and a description, all
 * plain settable values with nothing derived between them.
 */
using App.Contracts3;
using App.Graph2;
using App.Settings2;

namespace Annotations3
{
    public partial class Annotation : EntityBase, IAnalysisBounded, IAnalysisBase, Attribute2, IRecord, Element2, IEntity, Presentation.IDescribed, IStrength
    {
        /// <summary>
        /// Backing field for the overridden Description, so reads return the last value set.
        /// </summary>
        private string description;
        public override string Description { get => description; set => description = value; }
        [GroupEntry]
        public virtual double StartX { get; set; }
        [SettingProfile25]
        public virtual double StartY { get; set; }
        [SettingProfile25]
        public virtual double EndX { get; set; }
        [SettingProfile34]
        public virtual double EndY { get; set; }
        [SignedQuad]
        public virtual double Angle { get; set; }
    }
}
