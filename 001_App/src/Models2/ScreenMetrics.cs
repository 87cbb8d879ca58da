/*
 * Holds layout measures with fixed defaults plus two screen-size limits computed when an instance
 * is created. The limits come from the smallest working area among all attached screens, so a size
 * within them is no larger than the working area of any attached screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using App.Contracts3;

namespace Models2
{
    public class ScreenMetrics : IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int spacing = 10;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int padding = 10;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int gap = 10;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int inset = 5;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int minWidth = 100;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int iconSize = 23;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int maxWidth = 250;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int maxHeight = 250;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Int32 screenWidthLimit = (Int32)(Screen.AllScreens.Select(a => a.WorkingArea.Width).Min() * 0.8);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Int32 screenHeightLimit = (Int32)(Screen.AllScreens.Select(a => a.WorkingArea.Height).Min() * 0.9);

        public virtual int Spacing
        {
            get => spacing;
            set => spacing = value;
        }

        public virtual int Padding
        {
            get => padding;
            set => padding = value;
        }

        public virtual int Gap
        {
            get => gap;
            set => gap = value;
        }

        public virtual int Inset
        {
            get => inset;
            set => inset = value;
        }

        public virtual int MinWidth
        {
            get => minWidth;
            set => minWidth = value;
        }

        public virtual int IconSize
        {
            get => iconSize;
            set => iconSize = value;
        }

        public virtual int MaxWidth
        {
            get => maxWidth;
            set => maxWidth = value;
        }

        public virtual int MaxHeight
        {
            get => maxHeight;
            set => maxHeight = value;
        }

        /// <summary>
        /// The setter overwrites the computed limit with any value, including one larger than a
        /// screen.
        /// </summary>
        public virtual int ScreenWidthLimit
        {
            get => screenWidthLimit;
            set => screenWidthLimit = value;
        }

        public virtual int ScreenHeightLimit
        {
            get => screenHeightLimit;
            set => screenHeightLimit = value;
        }
    }
}
