/*
 * Stores a basis node and nineteen double rates, all fixed at construction. Each is exposed
 * through a getter-only virtual property, alongside a settable description and analysis curve. It
 * has the same shape as ParameterSet but without the Source link. Its attributes match
 * ParameterBuffer's weights one for one, including RangeEntry on the last two values. The
 * constructor assigns its twenty arguments to readonly fields in parameter order with no
 * validation, so a null basis or a non-finite rate is kept as given.
 */
using System.Diagnostics;
using Annotations3;
using App.Contracts3;
using App.Curves;
using App.Settings2;

namespace App.Quoting
{
    public partial class RateSet : EntityBase, IAnalysisRecord, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Backing field for Description. The constructor does not set it, so it is null until
        /// assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;
        /// <summary>
        /// Readonly, like every rate field below, so it is assigned only in the constructor and
        /// never changes afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INodeInfo basis;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate01;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate02;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate03;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate04;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate05;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate06;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate07;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate08;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate09;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate10;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate11;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate12;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate13;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate14;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate15;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate16;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate17;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate18;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate19;

        /// <summary>
        /// Overrides the base Description with plain storage and no checks.
        /// </summary>
        public override string Description
        {
            get => description;
            set => description = value;
        }

        /// <summary>
        /// Reads and writes the curve field declared further down. Field position does not matter
        /// in C#, and that field's initializer runs before the constructor body.
        /// </summary>
        public virtual IAnalysisBase Curve
        {
            get => curve;
            set => curve = value;
        }

        public virtual INodeInfo Basis
        {
            get => basis;
        }

        /// <summary>
        /// The rate attributes follow the same sequence as ParameterBuffer's Weight01 to Weight19.
        /// Editing one here breaks that match.
        /// </summary>
        [RangeEntry]
        public virtual double Rate01
        {
            get => rate01;
        }

        [SettingProfile05]
        public virtual double Rate02
        {
            get => rate02;
        }

        [SettingProfile05]
        public virtual double Rate03
        {
            get => rate03;
        }

        [QuadrantAttribute]
        public virtual double Rate04
        {
            get => rate04;
        }

        [SettingProfile26]
        public virtual double Rate05
        {
            get => rate05;
        }

        [SettingProfile26]
        public virtual double Rate06
        {
            get => rate06;
        }

        [SixAttribute]
        public virtual double Rate07
        {
            get => rate07;
        }

        [SettingProfile27]
        public virtual double Rate08
        {
            get => rate08;
        }

        [SettingProfile27]
        public virtual double Rate09
        {
            get => rate09;
        }

        [SettingProfile27]
        public virtual double Rate10
        {
            get => rate10;
        }

        [SettingProfile27]
        public virtual double Rate11
        {
            get => rate11;
        }

        [SettingProfile05]
        public virtual double Rate12
        {
            get => rate12;
        }

        [SettingProfile05]
        public virtual double Rate13
        {
            get => rate13;
        }

        [SettingProfile05]
        public virtual double Rate14
        {
            get => rate14;
        }

        [SettingProfile05]
        public virtual double Rate15
        {
            get => rate15;
        }

        [SettingProfile05]
        public virtual double Rate16
        {
            get => rate16;
        }

        [SettingProfile05]
        public virtual double Rate17
        {
            get => rate17;
        }

        /// <summary>
        /// Rate18 and Rate19 use RangeEntry. This matches Weight18 and Weight19 but not
        /// ParameterSet's Factor18 and Factor19.
        /// </summary>
        [RangeEntry]
        public virtual double Rate18
        {
            get => rate18;
        }

        [RangeEntry]
        public virtual double Rate19
        {
            get => rate19;
        }

        /// <summary>
        /// The explicit null equals the default. Curve is not a constructor parameter, so it reads
        /// null until a caller sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase curve = null;

        /// <summary>
        /// Maps by position: rateNN becomes RateNN. For example, new RateSet(basis, 0.01, 0.02,
        /// ...) gives Rate01 = 0.01 and Rate02 = 0.02. With nineteen adjacent doubles, an argument
        /// shifted by one place still compiles. Unlike ParameterSet, there is no source argument.
        /// </summary>
        public RateSet(INodeInfo basis, double rate01, double rate02, double rate03, double rate04, double rate05, double rate06, double rate07, double rate08, double rate09, double rate10, double rate11, double rate12, double rate13, double rate14, double rate15, double rate16, double rate17, double rate18, double rate19)
        {
            this.basis = basis;
            this.rate01 = rate01;
            this.rate02 = rate02;
            this.rate03 = rate03;
            this.rate04 = rate04;
            this.rate05 = rate05;
            this.rate06 = rate06;
            this.rate07 = rate07;
            this.rate08 = rate08;
            this.rate09 = rate09;
            this.rate10 = rate10;
            this.rate11 = rate11;
            this.rate12 = rate12;
            this.rate13 = rate13;
            this.rate14 = rate14;
            this.rate15 = rate15;
            this.rate16 = rate16;
            this.rate17 = rate17;
            this.rate18 = rate18;
            this.rate19 = rate19;
        }
    }
}
