/*
 * Holds one display mode and five nested settings objects (theme, layout, navigation, statistics,
 * preferences). Each field is initialized when the object is constructed, so none starts null.
 * Each virtual property passes straight through to its private backing field.
 */
namespace App.Layout
{
    public class AppConfig : ModelBase
    {
        /// <summary>
        /// Each property reads and writes its backing field directly with no checks. Assigning null
        /// replaces the default instance, and later reads return null.
        /// </summary>
        public virtual DisplayMode Mode { get => mode; set => mode = value; }
        public virtual Theme ActiveTheme { get => activeTheme; set => activeTheme = value; }
        public virtual LayoutSettings Layout { get => layout; set => layout = value; }
        public virtual Navigation MainNavigation { get => mainNavigation; set => mainNavigation = value; }
        public virtual Statistics Stats { get => stats; set => stats = value; }
        public virtual Preferences UserPreferences { get => userPreferences; set => userPreferences = value; }

        /// <summary>
        /// DebuggerBrowsableState.Never hides the backing fields in the debugger, so each value
        /// appears only once, through its property.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private DisplayMode mode = DisplayMode.Default;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Theme activeTheme = new Theme();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private LayoutSettings layout = new LayoutSettings();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Navigation mainNavigation = new Navigation();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Statistics stats = new Statistics();

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Preferences userPreferences = new Preferences();
    }
}
