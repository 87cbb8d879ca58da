/*
 * Keeps a list of names, a list of untyped items and a text string on a ControlBase.
 */
using System.Collections.Generic;
using ModelBases;
using App.Resources;

namespace Ui.Options
{
    public class ItemCollection : ControlBase, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> _names = new List<string>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<object> _items = new List<object>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _text = StringResources.e();

        public virtual List<string> Names { get => _names; set => _names = value; }
        public virtual List<object> Items { get => _items; set => _items = value; }
        public virtual string Text { get => _text; set => _text = value; }
    }
}
