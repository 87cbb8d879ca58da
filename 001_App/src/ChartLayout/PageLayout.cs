/*
 * Stores page width and height, defaulting to 800 and 600, together with a MarginSet that each new
 * layout creates for itself.
 */
namespace ChartLayout
{
    public class PageLayout : App.Contracts3.EntityBase,  IPageLayout, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual                double Width { get => _width;       set => _width = value; }
        public virtual                double Height { get => _height;       set => _height = value; }
        /// <summary>
        /// Inside this class, a bare Margins would refer to this property, so the global:: prefix
        /// is needed to name the Margins namespace.
        /// </summary>
        public virtual                global::Margins.MarginSet Margins { get => _margins;       set => _margins = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _width = 800;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _height = 600;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] global::Margins.MarginSet _margins = new global::Margins.MarginSet();
        public PageLayout() { }
    }
}
