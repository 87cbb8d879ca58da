/*
 * Adds a format choice, a title, a description and an enabled flag to ElementOptions, which
 * supplies the FlagOptions payload.
 */
using Diagram.Model;
using ElementTagExport;
using Resources;

namespace App.Settings
{
    public class NamedOptions : ElementOptions
    {
        public virtual SharedKindH Format
        {
            get { return format; }
            set { format = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SharedKindH format = SharedKindH.Kind0;

        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string title = StringTable.Text010();

        public virtual string Description5
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Description starts null while Title starts with text, so code that displays it must
        /// handle a missing value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = null;

        public virtual bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled = true;
    }
}
