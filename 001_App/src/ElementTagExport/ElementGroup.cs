using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementTagExport
{
    /// <summary>
    /// Elements of one export step that share their settings (ChangeSets' Inputs/Outputs/…,
    /// GroupByKey, ToGroupEntry).
    /// </summary>
    public class ElementGroup
    {
        public List<Element> Elements { get; set; } = new List<Element>();

        public App.Settings.SettingsBase Settings { get; set; }

        /// <summary>One block per element, index for index with Elements (Extensions.Elements).</summary>
        public List<Diagram.Model.Block2> Blocks { get; set; } = new List<Diagram.Model.Block2>();
    }
}
