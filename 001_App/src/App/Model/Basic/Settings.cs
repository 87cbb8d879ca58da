/*
 * Plain settings and sample records built on EntityBase. Each class keeps its values in private
 * fields behind virtual get/set properties that read and write them directly, with no checks and
 * no change notice. The four single-value settings start at 0.0 and carry an App.Settings2
 * attribute on their value property. Types that hold lists start with an empty list of their own.
 */
using System;
using System.Diagnostics;
using App.Contracts3;

namespace App.Model.Basic {
    /// <summary>
    /// Pairs a Cue and a Rank with a list of doubles, starting at Cue.Default, Rank.Default and an
    /// empty list.
    /// </summary>
    public class Sample:EntityBase {
        public virtual Cue Cue { get => cue; set => cue = value; }
        public virtual Rank Style { get => style; set => style = value; }
        /// <summary>
        /// The setter keeps the very list passed in, so later edits by the caller show here. It can
        /// also become null, even though the field starts as an empty list.
        /// </summary>
        public virtual System.Collections.Generic.List<double> Values { get => values; set => values = value; }
        /// <summary>
        /// Hidden from debugger variable windows so that only the property shows; the same
        /// attribute on every field below works the same way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Cue cue = Cue.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Rank style = Rank.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
    }
    public partial class ToleranceSetting:EntityBase, ITolerance, IEntity, IRecord, IScalable {
        #region ITolerance Members
        /// <summary>
        /// Tolerance is the only value here marked TitleEntry; the other single-value settings use
        /// ShiftEntry.
        /// </summary>
        [App.Settings2.TitleEntry]
        public virtual double Tolerance { get => tolerance; set => tolerance = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double tolerance = 0.0d;
        #endregion ITolerance Members
    }
    public class Timeline:EntityBase {
        /// <summary>
        /// Each Timeline starts with its own empty list, and no order or uniqueness of timestamps
        /// is enforced.
        /// </summary>
        public virtual System.Collections.Generic.List<DateTime> Timestamps { get => timestamps; set => timestamps = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<DateTime> timestamps = new System.Collections.Generic.List<DateTime>();
    }
    public partial class PrecisionSetting:EntityBase, IPrecision, IEntity, IRecord, IScalable {
        #region IPrecision Members
        /// <summary>
        /// Like the other double settings in this file, the value starts at 0.0 and any value,
        /// including negative ones, is stored as given.
        /// </summary>
        [App.Settings2.ShiftEntry]
        public virtual double Precision { get => precision; set => precision = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double precision = 0.0d;
        #endregion IPrecision Members
    }
    public partial class ThresholdSetting:EntityBase, IPrecision, IEntity, IRecord, IScalable {
        #region IPrecision Members
        [App.Settings2.ShiftEntry]
        public virtual double Threshold { get => threshold; set => threshold = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double threshold = 0.0d;
        #endregion IPrecision Members
    }
    public partial class SensitivitySetting:EntityBase, IPrecision, IEntity, IRecord, IScalable {
        #region IPrecision Members
        [App.Settings2.ShiftEntry]
        public virtual double Sensitivity { get => sensitivity; set => sensitivity = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double sensitivity = 0.0d;
        #endregion IPrecision Members
    }
    public partial class LimitSetting:EntityBase, IPrecision, IEntity, IRecord, IScalable {
        #region IPrecision Members
        [App.Settings2.ShiftEntry]
        public virtual double Limit { get => limit; set => limit = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double limit = 0.0d;
        #endregion IPrecision Members
    }
}
