/*
 * Holds plain data records for text annotations: single labels, groups of text items, individual
 * items and multi-font text. Each class derives from TextBase and implements Attribute2 and
 * IRecord. Every member is a virtual property over a private field, with no validation or change
 * tracking. Collections and vectors are created when an instance is constructed, but font and
 * color fields are left at their default values. LabelGroup links the types by holding a list of
 * TextItem objects.
 */
namespace Annotations4
{
    /// <summary>
    /// A positioned text label whose placement is described by Location, Padding and Offset, and
    /// whose size is given by Size.
    /// </summary>
    public class TextLabel : TextBase,  App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        public virtual Geometry.Curve2 Font { get => _font;           set => _font = value; }
        public virtual string               Text { get => _text;           set => _text = value; }
        public virtual Geometry.Vector3D Location { get => _location;           set => _location = value; }
        /// <summary>
        /// Anchor has no storage of its own and reads and writes through the virtual Location
        /// property. A subclass that overrides Location therefore also changes what Anchor returns.
        /// </summary>
        public virtual Geometry.Vector3D Anchor { get => Location; set => Location = value; }
        /// <summary>
        /// Size is a Vector3, while Location, Padding and Offset are Vector3D.
        /// </summary>
        public virtual Geometry.Vector3 Size { get => _size;           set => _size = value; }
        public virtual Geometry.Vector3D Padding { get => _padding;           set => _padding = value; }
        public virtual Geometry.Vector3D Offset { get => _offset;           set => _offset = value; }
        public virtual System.Drawing.Color Color { get => _color;           set => _color = value; }
        /// <summary>
        /// No initializer, so _font stays null until Font is assigned, and readers of Font must
        /// allow for null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Curve2 _font;
        /// <summary>
        /// Text010() is called once per instance during construction to supply the starting text.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string               _text = Resources.StringTable.Text010();
        /// <summary>
        /// A new vector is built for each instance during construction, so a fresh label never
        /// starts without a location value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3D _location = new Geometry.Vector3D();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3 _size = new Geometry.Vector3();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3D _padding = new Geometry.Vector3D();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3D _offset = new Geometry.Vector3D();
        /// <summary>
        /// Left uninitialized, so _color is default(Color), which equals Color.Empty until a color
        /// is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Drawing.Color _color;
        public TextLabel() { }
    }
    /// <summary>
    /// Groups TextItem entries under a name, with a location, size and color that apply to the
    /// group as a whole.
    /// </summary>
    public class LabelGroup : TextBase,  App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        #region Properties
        /// <summary>
        /// The getter hands out the live list, so adding to Items changes this group directly. The
        /// setter swaps in the given list as it is, including null.
        /// </summary>
        public virtual System.Collections.Generic.List<TextItem> Items { get => _items;           set => _items = value; }
        public virtual string                              Name { get => _name;           set => _name = value; }
        public virtual Geometry.Vector3D                Location { get => _location;           set => _location = value; }
        public virtual Geometry.Vector3               Size { get => _size;           set => _size = value; }
        public virtual System.Drawing.Color                Color { get => _color;           set => _color = value; }
        #endregion

        #region Fields
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Collections.Generic.List<TextItem> _items = new System.Collections.Generic.List<TextItem>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string                              _name = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3D                _location = new Geometry.Vector3D();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3               _size = new Geometry.Vector3();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Drawing.Color                _color;
        #endregion

        public LabelGroup() { }
    }
    /// <summary>
    /// Has the same font, text, location, size and color members as TextLabel, but no Anchor,
    /// Padding or Offset.
    /// </summary>
    public class TextItem : TextBase,  App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        public virtual Geometry.Curve2 Font { get => _font;           set => _font = value; }
        public virtual string               Text { get => _text;           set => _text = value; }
        public virtual Geometry.Vector3D Location { get => _location;           set => _location = value; }
        public virtual Geometry.Vector3 Size { get => _size;           set => _size = value; }
        public virtual System.Drawing.Color Color { get => _color;           set => _color = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Curve2 _font;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string               _text = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3D _location = new Geometry.Vector3D();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3 _size = new Geometry.Vector3();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Drawing.Color _color;
        public TextItem() { }
    }
    /// <summary>
    /// Holds text with a list of fonts, where TextLabel and TextItem each hold a single Font.
    /// </summary>
    public class MultiLine : TextBase,  App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        public virtual System.Collections.Generic.List<Geometry.Curve2> Fonts { get => _fonts;           set => _fonts = value; }
        public virtual string                                                Text { get => _text;           set => _text = value; }
        public virtual Geometry.Vector3D                                  Location { get => _location;           set => _location = value; }
        public virtual Geometry.Vector3                                 Size { get => _size;           set => _size = value; }
        public virtual System.Drawing.Color                                  Color { get => _color;           set => _color = value; }
        /// <summary>
        /// Starts as an empty list rather than null, so Fonts can be enumerated or added to on a
        /// new instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Collections.Generic.List<Geometry.Curve2> _fonts = new System.Collections.Generic.List<Geometry.Curve2>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] string                                                _text = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3D                                  _location = new Geometry.Vector3D();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] Geometry.Vector3                                 _size = new Geometry.Vector3();
        /// <summary>
        /// new Color() gives the same value as the uninitialized _color fields in the other
        /// classes, Color.Empty.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] System.Drawing.Color                                  _color = new System.Drawing.Color();
        public MultiLine() { }
    }
}
