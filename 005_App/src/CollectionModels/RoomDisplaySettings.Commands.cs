/*
 * Holds the display options for rooms as a flat set of doubles, on/off flags and colors. Each
 * option is a virtual property that reads and writes its own private field with no checks. The
 * constructor gives every option a fixed starting value by going through those properties, not the
 * fields. The fields are marked DebuggerBrowsable Never, so a debugger shows only the properties.
 */
using Core;
using ScriptDescriptors;
using RoomData;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
namespace CollectionModels
{
    public partial class RoomDisplaySettings : RecordBase, IScriptDescriptor, IStringSet, IDescribable
    {
        /// <summary>
        /// The numeric options (opacity, tolerance, line weight, scale) are stored exactly as
        /// assigned. Nothing in this class clamps or rejects negative, zero or NaN values, so any
        /// code that needs a range must check it before setting.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double opacity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double tolerance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lineWeight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scale;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showLabels;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showOutline;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showArea;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showNumbers;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showBorders;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showGrid;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showHeaders;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showTotals;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showSubtotals;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showHidden;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showLegend;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showSymbols;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool showCaptions;

        /// <summary>
        /// Bands is null after construction, not an empty list. Code that reads it must test for
        /// null before it iterates or adds.
        /// </summary>
        public virtual List<OverrideOptions> Bands
        {
            get { return bands; }
            set { bands = value; }
        }

        public virtual double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        public virtual double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        public virtual double LineWeight
        {
            get { return lineWeight; }
            set { lineWeight = value; }
        }

        public virtual double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public virtual bool ShowLabels
        {
            get { return showLabels; }
            set { showLabels = value; }
        }

        public virtual bool ShowOutline
        {
            get { return showOutline; }
            set { showOutline = value; }
        }

        public virtual bool ShowArea
        {
            get { return showArea; }
            set { showArea = value; }
        }

        public virtual bool ShowNumbers
        {
            get { return showNumbers; }
            set { showNumbers = value; }
        }

        public virtual bool ShowBorders
        {
            get { return showBorders; }
            set { showBorders = value; }
        }

        /// <summary>
        /// The colors are System.Drawing.Color structs, stored as given, alpha channel included.
        /// Reading a color returns a copy of the struct, so changing the returned value does not
        /// change the setting.
        /// </summary>
        public virtual Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public virtual Color HatchColor
        {
            get { return hatchColor; }
            set { hatchColor = value; }
        }

        public virtual Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        public virtual Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        public virtual Color PatternColor
        {
            get { return patternColor; }
            set { patternColor = value; }
        }

        public virtual Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        public virtual Color WarningColor
        {
            get { return warningColor; }
            set { warningColor = value; }
        }

        public virtual Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public virtual bool ShowGrid
        {
            get { return showGrid; }
            set { showGrid = value; }
        }

        public virtual bool ShowHeaders
        {
            get { return showHeaders; }
            set { showHeaders = value; }
        }

        public virtual bool ShowTotals
        {
            get { return showTotals; }
            set { showTotals = value; }
        }

        public virtual bool ShowSubtotals
        {
            get { return showSubtotals; }
            set { showSubtotals = value; }
        }

        public virtual bool ShowHidden
        {
            get { return showHidden; }
            set { showHidden = value; }
        }

        public virtual bool ShowLegend
        {
            get { return showLegend; }
            set { showLegend = value; }
        }

        public virtual bool ShowSymbols
        {
            get { return showSymbols; }
            set { showSymbols = value; }
        }

        public virtual bool ShowCaptions
        {
            get { return showCaptions; }
            set { showCaptions = value; }
        }

        /// <summary>
        /// Because the defaults are assigned through the virtual properties, a derived type that
        /// overrides a setter sees each default applied, in the order written here. This happens
        /// during base construction, before the derived constructor body runs.
        /// </summary>
        public RoomDisplaySettings()
        {
            // Bands is the only option left without a concrete default; every other option gets a
            // value below.
            Bands = null;
            // Opacity starts at 0 and Scale at 1. No unit is attached to these or to Tolerance
            // (10) and LineWeight (0.3) anywhere in this class.
            Opacity = 0d;
            Tolerance = 10d;
            LineWeight = 0.3;
            Scale = 1d;
            // Of the ten flags set in this block and the eight set after the colors, only
            // ShowLabels and ShowArea start false; all the others start true.
            ShowLabels = false;
            ShowOutline = true;
            ShowArea = false;
            ShowNumbers = true;
            ShowBorders = true;
            // The three-argument FromArgb overload sets alpha to 255, so every default color is
            // fully opaque. PatternColor and WarningColor start with the same RGB triple (255,
            // 128, 64), so they compare equal until one of them is changed.
            FillColor = System.Drawing.Color.FromArgb(150, 255, 0);
            HatchColor = System.Drawing.Color.FromArgb(0, 128, 255);
            TextColor = System.Drawing.Color.FromArgb(0, 255, 255);
            LineColor = System.Drawing.Color.FromArgb(255, 0, 0);
            PatternColor = System.Drawing.Color.FromArgb(255, 128, 64);
            HighlightColor = System.Drawing.Color.FromArgb(255, 255, 255);
            WarningColor = System.Drawing.Color.FromArgb(255, 128, 64);
            BackgroundColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // The grid, header, totals, subtotals, hidden, legend, symbol and caption flags all
            // start true. A new instance therefore shows all of these until a caller turns them
            // off.
            ShowGrid = true;
            ShowHeaders = true;
            ShowTotals = true;
            ShowSubtotals = true;
            ShowHidden = true;
            ShowLegend = true;
            ShowSymbols = true;
            ShowCaptions = true;
        }
    }
}
