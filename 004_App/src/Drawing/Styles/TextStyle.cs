/*
 * Describes text formatting as font family, alignment, prefix, suffix, font size, a bold flag and
 * a list of tags. All of these are stored exactly as set, with no parsing or range checks.
 */
using System.Collections.Generic;
using ModelBases;
using App.Resources;

namespace Drawing.Styles
{
    public class TextStyle : ModelBase, ITextStyle, ComponentHost, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _fontFamily = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _alignment = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _prefix = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _suffix = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _fontSize = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isBold = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> _tags = new List<string>();

        public virtual string FontFamily { get => _fontFamily; set => _fontFamily = value; }
        public virtual string Alignment { get => _alignment; set => _alignment = value; }
        public virtual string Prefix { get => _prefix; set => _prefix = value; }
        public virtual string Suffix { get => _suffix; set => _suffix = value; }
        public virtual double FontSize { get => _fontSize; set => _fontSize = value; }
        public virtual bool IsBold { get => _isBold; set => _isBold = value; }
        public virtual List<string> Tags { get => _tags; set => _tags = value; }
    }
}
