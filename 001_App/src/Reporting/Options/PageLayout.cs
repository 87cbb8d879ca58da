/*
 * Holds page layout settings: four texts seeded from the string table, a spacing curve, a minimum
 * and maximum, and a column count. Every setter stores its value as given.
 */
namespace Reporting.Options {
    public class PageLayout: App.Contracts3.EntityBase{
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.SampledCurve spacing = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minimum = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maximum = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int columns = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string caption = Resources.StringTable.Text010();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string footer = Resources.StringTable.Text010();
        /// <summary>
        /// Label, Caption, Footer and Hint all start from the same string table entry, Text010,
        /// until they are set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string hint = Resources.StringTable.Text010();

        public virtual string Label {
            get => label;
            set => label = value;
        }
        public virtual Geometry.SampledCurve Spacing {
            get => spacing;
            set => spacing = value;
        }
        public virtual double Minimum {
            get => minimum;
            set => minimum = value;
        }
        public virtual double Maximum {
            get => maximum;
            set => maximum = value;
        }
        public virtual int Columns {
            get => columns;
            set => columns = value;
        }
        public virtual string Caption {
            get => caption;
            set => caption = value;
        }
        public virtual string Footer {
            get => footer;
            set => footer = value;
        }
        public virtual string Hint {
            get => hint;
            set => hint = value;
        }
    }
}
