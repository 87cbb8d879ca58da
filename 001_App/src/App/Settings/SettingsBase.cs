/*
 * The abstract, partial root of the settings sections. Each subclass gets a Label that starts null
 * and its own ProjectSettings instance as Detail.
 */
using App.Contracts3;
using Diagram.Model;
using Configuration2;
using ElementTagExport;

namespace App.Settings
{
    public abstract partial class SettingsBase : EntityBase
    {
        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label = null;

        public virtual ProjectSettings Detail
        {
            get { return detail; }
            set { detail = value; }
        }

        /// <summary>
        /// Each instance creates its own ProjectSettings, so sections do not share one Detail
        /// unless a caller assigns the same object to several.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProjectSettings detail = new ProjectSettings();
    }
}
