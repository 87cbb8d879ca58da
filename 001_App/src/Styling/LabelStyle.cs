/*
 * Holds style records for charts. ScaleSettings implements IStyle, while LabelStyle and TitleStyle
 * implement ILabelStyle. TitleStyle can hold any IStyle, such as a ScaleSettings, in its Style
 * property. All state lives in fields behind virtual properties, with no logic linking one record
 * to another.
 */
namespace Styling
{
    /// <summary>
    /// Stores separate X and Y scale factors together with a linked flag.
    /// </summary>
    public class ScaleSettings : App.Contracts3.EntityBase,  IStyle, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual                double ScaleX { get => _scaleX;       set => _scaleX = value; }
        public virtual                double ScaleY { get => _scaleY;       set => _scaleY = value; }
        /// <summary>
        /// IsLinked is only stored here. Setting ScaleX does not change ScaleY, or the reverse,
        /// within this class.
        /// </summary>
        public virtual                 bool IsLinked { get => _isLinked;       set => _isLinked = value; }
        /// <summary>
        /// Both factors start at 1, so an unchanged instance holds the same scale on both axes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _scaleX = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _scaleY = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] bool _isLinked = false;
        public ScaleSettings() { }
    }
    public partial class LabelStyle : App.Contracts3.EntityBase,  ILabelStyle, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        /// <summary>
        /// Prefix, Suffix, Format and Pattern are stored as separate strings, and nothing here
        /// combines them into output text.
        /// </summary>
        public virtual string Prefix { get => _prefix;           set => _prefix = value; }
        public virtual string Suffix { get => _suffix;           set => _suffix = value; }
        public virtual string Format { get => _format;           set => _format = value; }
        public virtual string Pattern { get => _pattern;           set => _pattern = value; }
        /// <summary>
        /// Rotation is an unbounded double that starts at 0, and no unit or range is enforced.
        /// </summary>
        public virtual double Rotation { get => _rotation;           set => _rotation = value; }
        public virtual  bool  IsVisible { get => _isVisible;           set => _isVisible = value; }
        /// <summary>
        /// Starts as an empty list, and the setter replaces it with whatever list is passed in,
        /// including null.
        /// </summary>
        public virtual System.Collections.Generic.List<string> Tags9 { get => _tags9;           set => _tags9 = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _prefix = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _suffix = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _format = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _pattern = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _rotation = 0;
        /// <summary>
        /// A new LabelStyle starts with IsVisible set to false until it is set to true.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] bool   _isVisible = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Collections.Generic.List<string> _tags9 = new System.Collections.Generic.List<string>();
        public LabelStyle() { }
    }
    /// <summary>
    /// Implements ILabelStyle like LabelStyle, so either class can be used where an ILabelStyle is
    /// expected, even though the two have different members.
    /// </summary>
    public class TitleStyle : App.Contracts3.EntityBase,  ILabelStyle, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual      string Heading { get => _heading;        set => _heading = value; }
        public virtual      string Subheading { get => _subheading;        set => _subheading = value; }
        public virtual      string Footer { get => _footer;        set => _footer = value; }
        public virtual      string Caption { get => _caption;        set => _caption = value; }
        /// <summary>
        /// Style is null until assigned and accepts any IStyle, for example a ScaleSettings
        /// instance.
        /// </summary>
        public virtual           IStyle Style { get => _style;        set => _style = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _heading = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _subheading = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _footer = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string _caption = Resources.StringTable.Text010();
        /// <summary>
        /// The null default means a new TitleStyle carries no nested style.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] IStyle _style = null;
        public TitleStyle() { }
    }
}
