/*
 * Two settable holders of double factors: ScaleFactors1 pairs each axis value with a mirror value,
 * and ScaleFactors2 pairs five gains with an inverse each. Every property starts at 1 when an
 * instance is built, and no method links the pairs.
 */
using App.Core;
using Annotations4;

namespace Finance.Core
{
    public class ScaleFactors1 : AttributeInfo, IValued
    {
        [RuleLambda]
        public virtual double ScaleX { get; set; } = 1;
        [RuleLambda]
        public virtual double ScaleXMirror { get; set; } = 1;
        [RuleLambda]
        public virtual double ScaleY { get; set; } = 1;
        [RuleLambda]
        public virtual double ScaleYMirror { get; set; } = 1;
        [RuleLambda]
        public virtual double ScaleZ { get; set; } = 1;
        [RuleLambda]
        public virtual double ScaleZMirror { get; set; } = 1;
    }

    public class ScaleFactors2 : AttributeInfo, IValued
    {
        /// <summary>
        /// Each inverse is stored on its own: setting GainA to 4 leaves GainAInverse at 1 unless it
        /// is also set to 0.25.
        /// </summary>
        [RuleLambda]
        public virtual double GainA { get; set; } = 1;
        [RuleLambda]
        public virtual double GainAInverse { get; set; } = 1;
        [RuleLambda]
        public virtual double GainB { get; set; } = 1;
        [RuleLambda]
        public virtual double GainBInverse { get; set; } = 1;
        [RuleLambda]
        public virtual double GainC { get; set; } = 1;
        [RuleLambda]
        public virtual double GainCInverse { get; set; } = 1;
        [RuleLambda]
        public virtual double GainD { get; set; } = 1;
        [RuleLambda]
        public virtual double GainDInverse { get; set; } = 1;
        [RuleLambda]
        public virtual double GainE { get; set; } = 1;
        [RuleLambda]
        public virtual double GainEInverse { get; set; } = 1;
    }
}
