/*
 * Bundles header, footer, body and name strings with an optional IStroke style, exposed through
 * ITextStyle like TextStyle. Every setter stores its value as given, null included.
 */
using ModelBases;
using App.Resources;

namespace Drawing.Styles
{
    public class Template : ModelBase, ITextStyle, ComponentHost, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _header = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _footer = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _body = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _name = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IStroke _style = null;

        public virtual string Header { get => _header; set => _header = value; }
        public virtual string Footer { get => _footer; set => _footer = value; }
        public virtual string Body { get => _body; set => _body = value; }
        public virtual string Name { get => _name; set => _name = value; }
        public virtual IStroke Style { get => _style; set => _style = value; }
    }
}
