using System;
using System.Collections.Generic;

namespace x25be1a95238f2a26
{
    /// <summary>An event of the tag placement: a progress step or the results.</summary>
    public class OptionsBase : EventArgs
    {
        /// <summary>The progress value of the event.</summary>
        public virtual object DcE { get; set; }
    }

    /// <summary>The tagging report of one view: its name and id and the placement nodes.</summary>
    public class Qz
    {
        public virtual string DyI { get; set; }
        public virtual int Dyh { get; set; }
        public virtual List<Model.Node> DIT { get; set; } = new List<Model.Node>();
    }

    /// <summary>The results of a tagging run, added to by the placement's result events:
    /// placed and not placed nodes of points, curves and regions.</summary>
    public class CC
    {
        public List<Model.Node> cMm { get; } = new List<Model.Node>();
        public List<Model.Node> cMN { get; } = new List<Model.Node>();
        public List<Model.Node> cMn { get; } = new List<Model.Node>();
        public List<Model.Node> cMO { get; } = new List<Model.Node>();
        public List<Model.Node> cMo { get; } = new List<Model.Node>();
        public List<Model.Node> cMP { get; } = new List<Model.Node>();
    }
}
