using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementTagExport
{
    /// <summary>
    /// Elements of one export step that share their settings (ChangeSets' Inputs/Outputs/…,
    /// GroupByKey, ToGroupEntry). Written from its callers.
    /// </summary>
    public class ElementGroup
    {
        public List<Element> Elements { get; set; } = new List<Element>();

        public App.Settings.SettingsBase Settings { get; set; }

        /// <summary>One block per element, index for index with Elements (Extensions.Elements).</summary>
        public List<Diagram.Model.Block2> Blocks { get; set; } = new List<Diagram.Model.Block2>();

        // The names other callers give the members above.

        public List<Element> cPD { get => Elements; set => Elements = value; }

        public App.Settings.SettingsBase cPE { get => Settings; set => Settings = value; }

        public App.Settings.SettingsBase Source { get => Settings; set => Settings = value; }

        public List<Diagram.Model.Block2> cPd { get => Blocks; set => Blocks = value; }

        public List<Diagram.Model.Block2> TagGroups { get => Blocks; set => Blocks = value; }

        public App.Settings.SettingsBase InstallationReference { get => Settings; set => Settings = value; }
    }
}
