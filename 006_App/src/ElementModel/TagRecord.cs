using System.Collections.Generic;
using Autodesk.Revit.DB;
using GeometryModel;

namespace ElementModel
{
    /// <summary>
    /// What the 2-D export of a tag gathers: the tag's element id, its text
    /// and the points of its line geometry.
    /// </summary>
    public partial class TagRecord
    {
        private ElementId elementId;
        private string tagText;
        private List<Candidate> pathList = new List<Candidate>();

        public void SetElementIds(ElementId id) => elementId = id;
        public ElementId GetElementId() => elementId;

        public string GetTagText() => tagText;
        public void SetTagText(string text) => tagText = text;

        public List<Candidate> GetPathList() => pathList;
        public void SetPathList(List<Candidate> points) => pathList = points;
    }
}
