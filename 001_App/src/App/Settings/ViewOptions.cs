/*
 * Adds one visibility flag to SettingsBase. The flag starts true, so a new instance is visible
 * until it is set false.
 */
namespace App.Settings
{
    public class ViewOptions : SettingsBase
    {
        public virtual bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool isVisible = true;
    }
}
