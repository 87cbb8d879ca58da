/*
 * Holds two displayable records: axis scale options and a set of labels paired with values. Each
 * one implements IDisplayable by routing the interface's Caption to its own string property, so
 * display code can read or change the caption without knowing the concrete type.
 */
namespace App.Contracts
{
    public class ScaleOptions : IDisplayable,  App.Contracts3.IRecord
    {
        public ScaleOptions()
        {

        }
        public virtual Analytics.Interval XRange { get => _xRange; set => _xRange = value; }
        public virtual Analytics.Interval YRange { get => _yRange; set => _yRange = value; }
        public virtual      bool            IsLogarithmic { get => _isLogarithmic; set => _isLogarithmic = value; }
        public virtual      bool            IsReversed { get => _isReversed; set => _isReversed = value; }
        public virtual      string          Title { get => _title; set => _title = value; }
        /// <summary>
        /// Because this is an explicit implementation, it is reachable only through an IDisplayable
        /// reference. It forwards to the virtual Title property, so overrides of Title are
        /// honoured.
        /// </summary>
        string IDisplayable.Caption { get => Title; set => Title = value; }
        /// <summary>
        /// Both ranges start as an Interval constructed from 0 and 1, and each instance gets its
        /// own interval.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Analytics.Interval _xRange = new Analytics.Interval(0, 1);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Analytics.Interval _yRange = new Analytics.Interval(0, 1);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] bool _isLogarithmic = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] bool _isReversed = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _title = Resources.StringTable.Text010();
    }
    public class LabelSet : IDisplayable,  App.Contracts3.IRecord
    {
        #region Properties
        /// <summary>
        /// Labels and Values are separate lists, and nothing in this class keeps their lengths
        /// equal or pairs them by index.
        /// </summary>
        public virtual System.Collections.Generic.List<string> Labels { get => _labels;  set => _labels = value; }
        public virtual System.Collections.Generic.List<object> Values { get => _values;  set => _values = value; }
        public virtual string Caption2 { get => _caption2;  set => _caption2 = value; } 
        /// <summary>
        /// Forwards the interface's Caption to Caption2, so setting either one changes the same
        /// field.
        /// </summary>
        string IDisplayable.Caption { get => Caption2; set => Caption2 = value; }
        #endregion
        #region Constructors
        public LabelSet()
        {
        }
        #endregion
        #region Fields
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Collections.Generic.List<string> _labels = new System.Collections.Generic.List<string>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Collections.Generic.List<object> _values = new System.Collections.Generic.List<object>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _caption2 = Resources.StringTable.Text010();
        #endregion
    }
}
