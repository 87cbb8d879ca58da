/*
 * Holds report settings: a header vector, a title, an axis set and a page layout. Every setter
 * stores its value as given.
 */
namespace Reporting.Options {
    public class ReportOptions: App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Vector3D header = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string title = Resources.StringTable.Text010();
        /// <summary>
        /// The window starts from the unit X, Y and Z axes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.AxisSet window = new Geometry.AxisSet(Geometry.Vector3.UnitX, Geometry.Vector3.UnitY, Geometry.Vector3.UnitZ);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private PageLayout layout = new PageLayout();

        public virtual Geometry.Vector3D Header {
            get => header;
            set => header = value;
        }
        public virtual string Title {
            get => title;
            set => title = value;
        }
        public virtual Geometry.AxisSet Window {
            get => window;
            set => window = value;
        }
        public virtual PageLayout Layout {
            get => layout;
            set => layout = value;
        }
    }
}
