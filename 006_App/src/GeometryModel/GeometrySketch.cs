using System.Collections.Generic;
using System.Linq;

namespace GeometryModel
{
    /// <summary>A polyline of the tagging engine: its points in order.</summary>
    public partial class GeometrySketch
    {
        private List<Candidate> points = new List<Candidate>();

        public void SetPoints(List<Candidate> points) => this.points = points;
        public List<Candidate> GetPoints() => points;
        public Candidate GetFirstPoint() => points.FirstOrDefault();
        public Candidate GetLastPoint() => points.LastOrDefault();
    }
}
