using Autodesk.Revit.DB;

namespace App.Settings
{
    public abstract partial class SettingsBase
    {
        /// <summary>
        /// What the section stands for in the extraction: its host (with the host's level) and its
        /// category. The category is the section's
        /// (Detail.Category), the host has no level until one is given.
        /// </summary>
        public virtual SectionTarget Target
        {
            get { target.Category = (BuiltInCategory)Detail.Category; return target; }
            set { target = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SectionTarget target = new SectionTarget();
    }

    /// <summary>A section's host and category (SettingsBase.Target).</summary>
    public class SectionTarget
    {
        public virtual SectionHost Host { get; set; } = new SectionHost();

        public virtual BuiltInCategory Category { get; set; }
    }

    /// <summary>The level a section is hosted on; with none its level id is invalid (-1).</summary>
    public class SectionHost
    {
        public virtual Level Level { get; set; }

        public virtual ElementId LevelId => Level?.Id ?? ElementId.InvalidElementId;
    }
}
