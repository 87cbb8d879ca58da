/*
 * Holds one element's display settings as a plain bag of values: a Modes.CursorShape kind, a
 * target ElementId, a Revit Parameter, four strings, a WPF colour and a visibility flag. Each
 * property reads and writes its field directly, with no checks or derived values.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace RoomData {
    public class ElementStyle {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable windows,
        /// so only the matching virtual property shows there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Modes.CursorShape kind = Modes.CursorShape.Value1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId targetId = ElementId.InvalidElementId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Parameter source = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string prefix = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string suffix = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Media.Color tint = System.Windows.Media.Color.FromRgb(220, 220, 220);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;

        public virtual Modes.CursorShape Kind {
            get => kind;
            set => kind = value;
        }

        public virtual ElementId TargetId {
            get =>  targetId;
            set =>  targetId = value;
        }

        public virtual Parameter Source {
            get =>  source;
            set =>  source = value;
        }

        public virtual string Title {
            get =>  title;
            set =>  title = value;
        }

        public virtual string Label {
            get =>  label;
            set =>  label = value;
        }

        public virtual string Prefix {
            get =>  prefix;
            set =>  prefix = value;
        }

        public virtual string Suffix {
            get =>  suffix;
            set =>  suffix = value;
        }

        public virtual System.Windows.Media.Color Tint {
            get =>  tint;
            set =>  tint = value;
        }

        public virtual bool IsVisible {
            get =>  isVisible;
            set =>  isVisible = value;
        }
    }
}
