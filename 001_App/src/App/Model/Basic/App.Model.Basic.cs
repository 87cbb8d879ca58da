#pragma warning disable CS1591

namespace App.Model.Basic
{
    public partial class WeightedItem
        : App.Contracts3.EntityBase,
            IWeighted,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        /// <summary>
        /// Weight is read straight from _weight, so a new WeightedItem reports 0 until something
        /// assigns it; because the property is virtual, a subclass may replace either accessor.
        /// </summary>
        [App.Settings2.RateEntry]
        public virtual double Weight { get => _weight; set => _weight = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _weight = 0;
    }

    public partial class ScaledItem
        : App.Contracts3.EntityBase,
            IScalable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord
    {
        /// <summary>
        /// ScaledItem lists IScalable as its only interface beyond the entity contracts, and Scale
        /// follows the same plain stored-value pattern.
        /// </summary>
        [App.Settings2.SettingProfile04]
        public virtual double Scale { get => _scale; set => _scale = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _scale = 0;
    }

    public partial class RatedItem
        : App.Contracts3.EntityBase,
            global::IScalable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile24]
        public virtual double Rate { get => _rate; set => _rate = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _rate = 0;
    }

    public partial class OffsetItem
        : App.Contracts3.EntityBase,
            IShiftable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        /// <summary>
        /// OffsetItem and BiasedItem differ only in the property name: both implement IShiftable
        /// and mark their value with SettingProfile25.
        /// </summary>
        [App.Settings2.SettingProfile25]
        public virtual double Offset { get => _offset; set => _offset = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _offset = 0;
    }

    public partial class BiasedItem
        : App.Contracts3.EntityBase,
            IShiftable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile25]
        public virtual double Bias { get => _bias; set => _bias = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _bias = 0;
    }

    public partial class TimedItem
        : App.Contracts3.EntityBase,
            ITimed,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        /// <summary>
        /// Duration has no unit or sign check, and TimedItem is the only type here that implements
        /// ITimed.
        /// </summary>
        [App.Settings2.SettingProfile30]
        public virtual double Duration { get => _duration; set => _duration = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _duration = 0;
    }

    public partial class ShiftedItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        /// <summary>
        /// ShiftedItem, CappedItem, FloorItem, LimitedItem, RangedItem, ThresholdItem and GainItem
        /// share one shape: IBoundable plus IScalable and a single value marked SettingProfile33.
        /// Nothing ties Floor, Cap, Limit or Threshold to one another, so no ordering between them
        /// is enforced.
        /// </summary>
        [App.Settings2.SettingProfile33]
        public virtual double Shift { get => _shift; set => _shift = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _shift = 0;
    }

    public partial class CappedItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile33]
        public virtual double Cap { get => _cap; set => _cap = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _cap = 0;
    }

    public partial class FloorItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile33]
        public virtual double Floor { get => _floor; set => _floor = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _floor = 0;
    }

    public partial class LimitedItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile33]
        public virtual double Limit { get => _limit; set => _limit = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _limit = 0;
    }

    public partial class RangedItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile33]
        public virtual double Range { get => _range; set => _range = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _range = 0;
    }

    public partial class ThresholdItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile33]
        public virtual double Threshold { get => _threshold; set => _threshold = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _threshold = 0;
    }

    public partial class GainItem
        : App.Contracts3.EntityBase,
            IBoundable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        [App.Settings2.SettingProfile33]
        public virtual double Gain { get => _gain; set => _gain = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _gain = 0;
    }

    public partial class ScoredItem
        : App.Contracts3.EntityBase,
            IScorable,
            App.Contracts3.IEntity,
            App.Contracts3.IRecord,
            IScalable
    {
        /// <summary>
        /// ScoredItem is the only type here implementing IScorable; Score starts at 0 and is stored
        /// without bounds.
        /// </summary>
        [App.Settings2.TriStateAttribute]
        public virtual double Score { get => _score; set => _score = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _score = 0;
    }

    public class ItemSet
        : App.Contracts3.EntityBase
    {
        public virtual Tick Kind { get => _kind; set => _kind = value; }

        /// <summary>
        /// Entries hands out the live list, so callers that add or remove Samples change this
        /// ItemSet directly. Assigning through the setter replaces the list, and null is accepted
        /// and then returned by the getter.
        /// </summary>
        public virtual System.Collections.Generic.List<Sample> Entries { get => _entries; set => _entries = value; }

        /// <summary>
        /// Kind starts at Tick.Default for every new ItemSet.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Tick _kind = Tick.Default;

        /// <summary>
        /// Each instance creates its own empty list, so Entries is non-null until null is assigned.
        /// Two ItemSets share a list only if the setter is given the same one.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Sample> _entries = new System.Collections.Generic.List<Sample>();
    }
}
