using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace App.Commands
{
    /// <summary>What a command runs on: its document and the elements it offers.</summary>
    public class CommandContext
    {
        public CommandContext(Document document, List<Element> elements)
        {
            Document = document;
            Elements = elements ?? new List<Element>();
        }

        public Document Document { get; }
        public List<Element> Elements { get; }
    }
}
