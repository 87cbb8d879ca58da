// Which grid bubbles the grid bubble tool shows.
namespace SettingsModels
{
    /// <summary>
    /// Plain holder of display toggles. Headers and footers start off, while resize and move start
    /// on, so a new instance permits both edits.
    /// </summary>
    public class DisplayFlags
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showHeaders = false;
        public bool ShowHeaders
        {
            get => showHeaders;
            set => showHeaders = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showFooters = false;
        public bool ShowFooters
        {
            get => showFooters;
            set => showFooters = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool allowResize = true;
        public bool AllowResize
        {
            get => allowResize;
            set => allowResize = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool allowMove = true;
        public bool AllowMove
        {
            get => allowMove;
            set => allowMove = value;
        }
    }
}
