/*
 * Rule and reading records built on ModelBases.DataEntityBase. The five rule classes each hold one
 * double tagged with a Geometry.Metadata descriptor attribute and implement IRule with IDescribed
 * and IIdentified; ThresholdRule alone uses IThresholdRule and ThetaDescriptor, while the others
 * use ILimitRule and PhiDescriptor. Sensor and TimeLog only collect lists.
 */
using System;
using System.Collections.Generic;

namespace Records2
{
    public class Sensor : ModelBases.DataEntityBase
    {
        /// <summary>
        /// Unit and Format start at Er.Xs and ER.wt, and Readings starts as an empty list rather
        /// than null.
        /// </summary>
        public virtual Er Unit { get; set; } = Er.Xs;
        public virtual ER Format { get; set; } = ER.wt;
        public virtual System.Collections.Generic.List<double> Readings { get; set; } = new System.Collections.Generic.List<double>();
    }
    public class ThresholdRule : ModelBases.DataEntityBase, IThresholdRule, ModelBases.IDescribed, ModelBases.IIdentified, IRule
    {
        [Geometry.Metadata.ThetaDescriptor]
        public virtual double Threshold { get; set; } = 0;
    }
    public class TimeLog : ModelBases.DataEntityBase
    {
        /// <summary>
        /// Timestamps keeps DateTime values in insertion order, with no sorting or duplicate check.
        /// </summary>
        public virtual System.Collections.Generic.List<System.DateTime> Timestamps { get; set; } = new System.Collections.Generic.List<DateTime>();
    }
    public class LimitRule : ModelBases.DataEntityBase, ILimitRule, ModelBases.IDescribed, ModelBases.IIdentified, IRule
    {
        [Geometry.Metadata.PhiDescriptor]
        public virtual double Limit { get; set; } = 0;
    }
    public class CeilingRule : ModelBases.DataEntityBase, ILimitRule, ModelBases.IDescribed, ModelBases.IIdentified, IRule
    {
        [Geometry.Metadata.PhiDescriptor]
        public virtual double Ceiling { get; set; } = 0;
    }
    public class FloorRule : ModelBases.DataEntityBase, ILimitRule, ModelBases.IDescribed, ModelBases.IIdentified, IRule
    {
        [Geometry.Metadata.PhiDescriptor]
        public virtual double Floor { get; set; } = 0;
    }
    public class MarginRule : ModelBases.DataEntityBase, ILimitRule, ModelBases.IDescribed, ModelBases.IIdentified, IRule
    {
        [Geometry.Metadata.PhiDescriptor]
        public virtual double Margin { get; set; } = 0;
    }
}
