using System;
using System.Collections.Generic;

namespace TaggingReports
{
    /// <summary>An event of the tag placement: a progress step or the results.</summary>
    public class PlacementEventArgs : EventArgs
    {
        /// <summary>The progress value of the event.</summary>
        public virtual object Progress { get; set; }
    }

    /// <summary>The tagging report of one view: its name and id and the placement nodes.</summary>
    public class ViewTagReport
    {
        public virtual string ViewName { get; set; }
        public virtual int ViewId { get; set; }
        public virtual List<Model.Node> Nodes { get; set; } = new List<Model.Node>();
    }

    /// <summary>The results of a tagging run, added to by the placement's result events:
    /// placed and not placed nodes of points, curves and regions.</summary>
    public class TaggingResults
    {
        public List<Model.Node> PlacedPoints { get; } = new List<Model.Node>();
        public List<Model.Node> FailedPoints { get; } = new List<Model.Node>();
        public List<Model.Node> PlacedCurves { get; } = new List<Model.Node>();
        public List<Model.Node> FailedCurves { get; } = new List<Model.Node>();
        public List<Model.Node> PlacedRegions { get; } = new List<Model.Node>();
        public List<Model.Node> FailedRegions { get; } = new List<Model.Node>();
    }
}
