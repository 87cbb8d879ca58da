/*
 * Holds a label, a formula string and an array of layer entries as plain settable properties, on
 * top of what ItemVisibility provides. The backing fields are hidden from the debugger, so only
 * the properties appear there.
 */
using System.Diagnostics;

namespace ElementSelection {
    public class ParameterSettings : ItemVisibility {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string formula;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Model.Options.Layer[] entries;

        public string Label {
            get => label;
            set => label = value;
        }

        public string Formula {
            get => formula;
            set => formula = value;
        }

        public Model.Options.Layer[] Entries {
            get => entries;
            set => entries = value;
        }
    }
}
