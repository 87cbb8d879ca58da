namespace SettingsModels
{
    /// <summary>
    /// Grid display options. Labels and ticks start on, snapping and locking start off, all four
    /// offsets start at zero and the label starts null.
    /// </summary>
    public class GridOptions
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showLabels = true;
        public bool ShowLabels
        {
            get => showLabels;
            set => showLabels = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showTicks = true;
        public bool ShowTicks
        {
            get => showTicks;
            set => showTicks = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool snapToGrid = false;
        public bool SnapToGrid
        {
            get => snapToGrid;
            set => snapToGrid = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool lockGrid = false;
        public bool LockGrid
        {
            get => lockGrid;
            set => lockGrid = value;
        }

        /// <summary>
        /// The four offsets have no range check, so negative values are stored as given.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double leftOffset = 0;
        public double LeftOffset
        {
            get => leftOffset;
            set => leftOffset = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double topOffset = 0;
        public double TopOffset
        {
            get => topOffset;
            set => topOffset = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double rightOffset = 0;
        public double RightOffset
        {
            get => rightOffset;
            set => rightOffset = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double bottomOffset = 0;
        public double BottomOffset
        {
            get => bottomOffset;
            set => bottomOffset = value;
        }
        /// <summary>
        /// Stays null until a caller sets it, so readers must handle a missing label.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string gridLabel = null;
        public string GridLabel
        {
            get => gridLabel;
            set => gridLabel = value;
        }

        /// <summary>
        /// Defaults to LongestGrid when nothing else is chosen.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Fentetor.Data.GridDimensionAnchor anchor = Fentetor.Data.GridDimensionAnchor.LongestGrid;
        public Fentetor.Data.GridDimensionAnchor Anchor
        {
            get => anchor;
            set => anchor = value;
        }
    }
}
