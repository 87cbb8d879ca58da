/*
 * Extends ScaledSettings, so it keeps the LineOptions payload and a Weight of 0.5. It adds a
 * tolerance of 0.1 and two flags: annotations on, linked exclusion off.
 */
using Diagram.Model;
using ElementTagExport;

namespace App.Settings
{
    public class GeometrySettings : ScaledSettings
    {
        public virtual double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double tolerance = 0.1;

        public virtual bool ShowAnnotations
        {
            get { return showAnnotations; }
            set { showAnnotations = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool showAnnotations = true;

        public virtual bool ExcludeLinked
        {
            get { return excludeLinked; }
            set { excludeLinked = value; }
        }

        /// <summary>
        /// False by default, so a caller must set this explicitly to turn the exclusion on.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool excludeLinked = false;
    }
}
