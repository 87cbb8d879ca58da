/*
 * Holds a caption with font, scale, offset and alignment settings. Font starts as null and Scale
 * and Offset start as NaN, so a Title created without setup carries no usable values for them.
 */
using TextFormats;
using ModelBases;
using ItemRecords;
using App.Resources;

namespace Drawing.Items
{
    public class Title : ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _caption = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FontInfo _font = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _scale = double.NaN;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _offset = double.NaN;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TextAlignment _alignment = TextAlignment.Zq;

        /// <summary>
        /// Overrides the Caption member inherited from ModelBase, so reads and writes through a
        /// ModelBase reference also reach _caption.
        /// </summary>
        public override string Caption { get => _caption; set => _caption = value; }
        public virtual FontInfo Font { get => _font; set => _font = value; }
        public virtual double Scale { get => _scale; set => _scale = value; }
        public virtual double Offset { get => _offset; set => _offset = value; }
        public virtual TextAlignment Alignment { get => _alignment; set => _alignment = value; }
    }
}
