/*
 * Option set for dimensions whose defaults come from the field initializers: ShowPrimary and
 * ShowSecondary on, IsTagged and IsHidden off, no Prefix, a Spacing of 200 and the EdgesToGrid
 * style.
 */
using System.Management;

namespace SettingsModels
{
    public class DimensionOptions
    {
        public bool ShowPrimary { get => showPrimary; set => showPrimary = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showPrimary = true;
        public bool ShowSecondary { get => showSecondary; set => showSecondary = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showSecondary = true;
        public bool IsTagged { get => isTagged; set => isTagged = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isTagged = false;
        public bool IsHidden { get => isHidden; set => isHidden = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isHidden = false;
        /// <summary>
        /// Prefix starts as null, so code that measures, trims or joins it must check for null
        /// first.
        /// </summary>
        public string Prefix { get => prefix; set => prefix = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string prefix = null;
        /// <summary>
        /// Spacing accepts any double without a range check, so zero, negative or NaN values are
        /// stored as given.
        /// </summary>
        public double Spacing { get => spacing; set => spacing = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double spacing = 200;
        public Fentetor.Data.ColumnDimensionStyle Style { get => style; set => style = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Fentetor.Data.ColumnDimensionStyle style = Fentetor.Data.ColumnDimensionStyle.EdgesToGrid;
    }
}
