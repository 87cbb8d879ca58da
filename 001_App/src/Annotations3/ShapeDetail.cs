/*
 * Holds a description plus a set of numeric and vector values as a plain data entity, with no
 * logic beyond storing what callers assign. Each value carries one of several attributes, so code
 * that reads those attributes can pick out groups of members. For example, Pressure and
 * Temperature carry GroupEntry, and the seven doubles from Velocity to Vigor carry
 * SettingProfile32.
 */
using App.Contracts3;
using App.Graph2;
using App.Settings2;
using Geometry;
using Element2 = App.Graph2.Element2;

namespace Annotations3
{
    public partial class ShapeDetail : EntityBase, IAnalysisWeighted, IAnalysisCore, IAnalysisBase, Attribute2, IRecord, Element2, IEntity, Presentation.IDescribed, IStrength
    {
        /// <summary>
        /// Overrides the base Description with its own auto-property storage, so it starts null and
        /// does not read through to any base implementation.
        /// </summary>
        public override string Description { get; set; }

        [GroupEntry]
        public virtual double Pressure { get; set; }

        [GroupEntry]
        public virtual double Temperature { get; set; }

        [SettingProfile25]
        public virtual double Humidity { get; set; }

        [SignedQuad]
        public virtual Vector3 Range { get; set; }

        [SignedQuad]
        public virtual Vector3 Window { get; set; }

        [SettingProfile25]
        public virtual Vector3 Frame { get; set; }

        [SettingProfile34]
        public virtual Vector3 Slot { get; set; }

        [SettingProfile28]
        public virtual Vector3 Tier { get; set; }

        [SettingProfile28]
        public virtual Vector3 Band { get; set; }

        [SettingProfile32]
        public virtual double Velocity { get; set; }

        [SettingProfile32]
        public virtual double Acceleration { get; set; }

        [SettingProfile32]
        public virtual double Density { get; set; }

        [SettingProfile32]
        public virtual double Viscosity { get; set; }

        [SettingProfile32]
        public virtual double Pulse { get; set; }

        [SettingProfile32]
        public virtual double Torque { get; set; }

        [SettingProfile32]
        public virtual double Vigor { get; set; }

        /// <summary>
        /// Assigns nothing, so every double starts at 0 and Description at null.
        /// </summary>
        public ShapeDetail()
        {
        }
    }
}
