/*
 * Holds one selected element together with a lock flag and a display mode, all as plain read-write
 * state with no validation.
 */
using Autodesk.Revit.DB;
using System.Diagnostics;
using Materials;

namespace Projects
{
    public class ElementSelection
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element sourceElement;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = false;
        /// <summary>
        /// A new selection starts unlocked and in DisplayMode.po until a caller sets otherwise.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DisplayMode mode = DisplayMode.po;
        public virtual Element SourceElement
        {
            get => sourceElement;
            set => sourceElement = value;
        }

        public virtual bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }

        public virtual DisplayMode Mode
        {
            get => mode;
            set => mode = value;
        }
    }
}
