/*
 * Three measurement entities share one base: a NodeRef reading and a LabelRecord-tagged Sample.
 * Sensor adds a unit and RuleKappa noise, Gauge an untagged bias, and Probe a mode and RuleKappa
 * gain.
 */
using Annotations4;
using App.Core;
using App.Enums;
using App.Layouts;

namespace App.Sensors
{
    public class Sensor : EntityBase, Curve2, IGeometryItem, IValued
    {
        /// <summary>
        /// Each instance gets its own new NodeRef, so readings are never shared between objects at
        /// creation.
        /// </summary>
        public virtual NodeRef Reading { get; set; } = new NodeRef();

        [LabelRecord]
        public virtual double Sample { get; set; }

        public virtual SensorUnit Unit { get; set; }

        [RuleKappa]
        public virtual double Noise { get; set; }

        public Sensor()
        {
        }
    }

    public class Gauge : EntityBase, Curve2, IGeometryItem, IValued
    {
        public virtual NodeRef Reading { get; set; } = new NodeRef();

        [LabelRecord]
        public virtual double Sample { get; set; }

        /// <summary>
        /// Bias has no rule attribute, unlike Noise and Gain.
        /// </summary>
        public virtual double Bias { get; set; }

        public Gauge()
        {
        }
    }

    public class Probe : EntityBase, Curve2, IGeometryItem, IValued
    {
        public virtual NodeRef Reading { get; set; } = new NodeRef();

        [LabelRecord]
        public virtual double Sample { get; set; }

        public virtual ProbeMode Mode { get; set; }

        [RuleKappa]
        public virtual double Gain { get; set; }

        public Probe()
        {
        }
    }
}
