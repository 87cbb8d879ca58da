/*
 * Holds a changeable record of nineteen double weights, a description and an analysis curve. Each
 * value sits in a private field behind a public virtual property with a plain getter and setter.
 * Nothing is checked or derived: every setter stores its value as given, and every getter returns
 * the stored field. A new instance starts with all weights at 0 and with the curve and description
 * null. Callers fill it in after the parameterless constructor by setting properties in any order.
 */
using System.Diagnostics;
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace App.Quoting
{
    public partial class ParameterBuffer : EntityBase, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed
    {
        /// <summary>
        /// Backing field for Description. The DebuggerBrowsable attribute on this field and the
        /// fields below hides them in the debugger, so only the properties show. It stays null
        /// until Description is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;

        /// <summary>
        /// Overrides the base Description with plain field storage. There is no trimming or null
        /// check, so null or empty text is kept as given.
        /// </summary>
        public override string Description
        {
            get => description;
            set => description = value;
        }

        /// <summary>
        /// Stores the analysis curve reference without checking it. Setting null returns the object
        /// to its initial state for this property.
        /// </summary>
        public virtual IAnalysisBase Curve
        {
            get => curve;
            set => curve = value;
        }

        /// <summary>
        /// The weights carry attributes in a fixed sequence. RangeEntry is on 01, 18 and 19.
        /// SettingProfile05 is on 02, 03 and 12 to 17. QuadrantAttribute is on 04, SettingProfile26
        /// on 05 and 06, SixAttribute on 07, and SettingProfile27 on 08 to 11. RateSet's Rate01 to
        /// Rate19 use exactly this sequence, so changing one here makes the two types differ.
        /// </summary>
        [RangeEntry]
        public virtual double Weight01
        {
            get => weight01;
            set => weight01 = value;
        }

        [SettingProfile05]
        public virtual double Weight02
        {
            get => weight02;
            set => weight02 = value;
        }

        [SettingProfile05]
        public virtual double Weight03
        {
            get => weight03;
            set => weight03 = value;
        }

        [QuadrantAttribute]
        public virtual double Weight04
        {
            get => weight04;
            set => weight04 = value;
        }

        [SettingProfile26]
        public virtual double Weight05
        {
            get => weight05;
            set => weight05 = value;
        }

        [SettingProfile26]
        public virtual double Weight06
        {
            get => weight06;
            set => weight06 = value;
        }

        [SixAttribute]
        public virtual double Weight07
        {
            get => weight07;
            set => weight07 = value;
        }

        [SettingProfile27]
        public virtual double Weight08
        {
            get => weight08;
            set => weight08 = value;
        }

        [SettingProfile27]
        public virtual double Weight09
        {
            get => weight09;
            set => weight09 = value;
        }

        [SettingProfile27]
        public virtual double Weight10
        {
            get => weight10;
            set => weight10 = value;
        }

        [SettingProfile27]
        public virtual double Weight11
        {
            get => weight11;
            set => weight11 = value;
        }

        [SettingProfile05]
        public virtual double Weight12
        {
            get => weight12;
            set => weight12 = value;
        }

        [SettingProfile05]
        public virtual double Weight13
        {
            get => weight13;
            set => weight13 = value;
        }

        [SettingProfile05]
        public virtual double Weight14
        {
            get => weight14;
            set => weight14 = value;
        }

        [SettingProfile05]
        public virtual double Weight15
        {
            get => weight15;
            set => weight15 = value;
        }

        [SettingProfile05]
        public virtual double Weight16
        {
            get => weight16;
            set => weight16 = value;
        }

        [SettingProfile05]
        public virtual double Weight17
        {
            get => weight17;
            set => weight17 = value;
        }

        /// <summary>
        /// Weight18 and Weight19 keep RangeEntry. ParameterSet's Factor18 and Factor19 carry
        /// SettingProfile05 instead, so all three types agree on attributes only up to the
        /// seventeenth value.
        /// </summary>
        [RangeEntry]
        public virtual double Weight18
        {
            get => weight18;
            set => weight18 = value;
        }

        [RangeEntry]
        public virtual double Weight19
        {
            get => weight19;
            set => weight19 = value;
        }

        /// <summary>
        /// Starts null, so reading Curve before anything assigns it returns null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase curve = null;
        /// <summary>
        /// The explicit 0d initializers equal the default for double. An unset weight therefore
        /// reads as 0 and cannot be told apart from a weight deliberately set to 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight01 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight02 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight03 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight04 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight05 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight06 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight07 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight08 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight09 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight10 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight11 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight12 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight13 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight14 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight15 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight16 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight17 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight18 = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight19 = 0d;

        /// <summary>
        /// Takes no arguments and does no work of its own. All starting state comes from the field
        /// initializers, which run first, and the EntityBase parameterless constructor runs before
        /// this body.
        /// </summary>
        public ParameterBuffer()
        {
        }
    }
}
