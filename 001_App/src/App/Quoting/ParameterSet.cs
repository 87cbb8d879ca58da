/*
 * Captures a fixed set of nineteen double factors and a basis node. All of them are passed once to
 * the constructor and exposed through getter-only virtual properties. Description, Source and
 * Curve stay settable after construction, so an instance mixes unchangeable numbers with
 * replaceable links to a group node and an analysis curve. The constructor takes every value by
 * position and assigns each one without checking. Argument order at the call site therefore
 * decides which factor lands in which property.
 */
using System.Diagnostics;
using Annotations3;
using App.Contracts3;
using App.Curves;
using App.Settings2;
using Drawing;

namespace App.Quoting
{
    public partial class ParameterSet : EntityBase, IAnalysisRecord, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Backing field for Description. It is not set by the constructor, so it is null until a
        /// caller assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;
        /// <summary>
        /// Source is assigned in the constructor through its property rather than directly. Because
        /// the property has a setter, a caller can also replace it later.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GroupNode source;
        /// <summary>
        /// Curve is not a constructor parameter. It holds the default null until a caller sets the
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase curve;
        /// <summary>
        /// Because these fields are readonly, the basis and all nineteen factors can be assigned
        /// only in the constructor. Their values then hold for the object's lifetime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INodeInfo basis;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor01;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor02;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor03;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor04;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor05;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor06;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor07;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor08;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor09;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor10;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor11;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor12;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor13;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor14;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor15;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor16;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor17;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor18;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double factor19;

        /// <summary>
        /// Overrides the base Description with plain storage. Null or empty text is kept as given.
        /// </summary>
        public override string Description
        {
            get => description;
            set => description = value;
        }

        public virtual GroupNode Source
        {
            get => source;
            set => source = value;
        }

        public virtual IAnalysisBase Curve
        {
            get => curve;
            set => curve = value;
        }

        /// <summary>
        /// Getter only. With no setter and a readonly field, the basis passed to the constructor
        /// cannot be replaced afterwards.
        /// </summary>
        public virtual INodeInfo Basis
        {
            get => basis;
        }

        /// <summary>
        /// The factor attributes follow the same order as Weight01 to Weight17 in ParameterBuffer.
        /// Keep them aligned if a factor is added or moved.
        /// </summary>
        [RangeEntry]
        public virtual double Factor01
        {
            get => factor01;
        }

        [SettingProfile05]
        public virtual double Factor02
        {
            get => factor02;
        }

        [SettingProfile05]
        public virtual double Factor03
        {
            get => factor03;
        }

        [QuadrantAttribute]
        public virtual double Factor04
        {
            get => factor04;
        }

        [SettingProfile26]
        public virtual double Factor05
        {
            get => factor05;
        }

        [SettingProfile26]
        public virtual double Factor06
        {
            get => factor06;
        }

        [SixAttribute]
        public virtual double Factor07
        {
            get => factor07;
        }

        [SettingProfile27]
        public virtual double Factor08
        {
            get => factor08;
        }

        [SettingProfile27]
        public virtual double Factor09
        {
            get => factor09;
        }

        [SettingProfile27]
        public virtual double Factor10
        {
            get => factor10;
        }

        [SettingProfile27]
        public virtual double Factor11
        {
            get => factor11;
        }

        [SettingProfile05]
        public virtual double Factor12
        {
            get => factor12;
        }

        [SettingProfile05]
        public virtual double Factor13
        {
            get => factor13;
        }

        [SettingProfile05]
        public virtual double Factor14
        {
            get => factor14;
        }

        [SettingProfile05]
        public virtual double Factor15
        {
            get => factor15;
        }

        [SettingProfile05]
        public virtual double Factor16
        {
            get => factor16;
        }

        [SettingProfile05]
        public virtual double Factor17
        {
            get => factor17;
        }

        /// <summary>
        /// Factor18 and Factor19 carry SettingProfile05. The matching Weight18/Weight19 and
        /// Rate18/Rate19 carry RangeEntry instead.
        /// </summary>
        [SettingProfile05]
        public virtual double Factor18
        {
            get => factor18;
        }

        [SettingProfile05]
        public virtual double Factor19
        {
            get => factor19;
        }

        /// <summary>
        /// Parameters map one to one onto fields: factorNN goes to FactorNN, and the source
        /// argument goes to Source. All factors are adjacent doubles, so swapping two arguments
        /// still compiles and shows up only as wrong values. NaN, infinity and a null basis or
        /// source are all stored unchanged.
        /// </summary>
        public ParameterSet(INodeInfo basis, double factor01, double factor02, double factor03, double factor04, double factor05, double factor06, double factor07, double factor08, double factor09, double factor10, double factor11, double factor12, double factor13, double factor14, double factor15, double factor16, double factor17, double factor18, double factor19, GroupNode source)
        {
            this.basis = basis;
            this.factor01 = factor01;
            this.factor02 = factor02;
            this.factor03 = factor03;
            this.factor04 = factor04;
            this.factor05 = factor05;
            this.factor06 = factor06;
            this.factor07 = factor07;
            this.factor08 = factor08;
            this.factor09 = factor09;
            this.factor10 = factor10;
            this.factor11 = factor11;
            this.factor12 = factor12;
            this.factor13 = factor13;
            this.factor14 = factor14;
            this.factor15 = factor15;
            this.factor16 = factor16;
            this.factor17 = factor17;
            this.factor18 = factor18;
            this.factor19 = factor19;
            // This goes through the virtual Source setter instead of the field. An override of
            // Source in a derived type would therefore run here, before that derived constructor's
            // own body has executed.
            Source = source;
        }
    }
}
