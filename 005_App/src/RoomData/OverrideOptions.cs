/*
 * Holds one set of graphic override choices: a pattern, optional foreground and background
 * options, and four flags. Field initializers supply the defaults, because the class has no
 * constructor. Every property reads and writes its field directly.
 */
using Core;
using System.Diagnostics;
namespace RoomData
{
    public class OverrideOptions : IDescribable
    {
        /// <summary>
        /// A new instance starts with pattern Value1, both color options null, and all four flags
        /// false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Modes.CursorShape pattern = Modes.CursorShape.Value1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Sections.SelectOption foreground = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Sections.SelectOption background = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showHatch = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showFill = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool dimmed = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool highlighted = false;

        public virtual Modes.CursorShape Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }

        /// <summary>
        /// Foreground and Background stay null unless they are assigned, so any consumer must treat
        /// null as "not set" and check for it before use.
        /// </summary>
        public virtual App.Sections.SelectOption Foreground
        {
            get { return foreground; }
            set { foreground = value; }
        }

        public virtual App.Sections.SelectOption Background
        {
            get { return background; }
            set { background = value; }
        }

        /// <summary>
        /// The hatch, fill, dimmed and highlighted flags are independent of one another. Nothing in
        /// this class stops two of them from being true at the same time.
        /// </summary>
        public virtual bool ShowHatch
        {
            get { return showHatch; }
            set { showHatch = value; }
        }

        public virtual bool ShowFill
        {
            get { return showFill; }
            set { showFill = value; }
        }

        public virtual bool Dimmed
        {
            get { return dimmed; }
            set { dimmed = value; }
        }

        public virtual bool Highlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }

    }
}
