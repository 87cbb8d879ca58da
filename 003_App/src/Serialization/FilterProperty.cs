/*
 * A Project gathers Assets from the Models namespace and three separate lists of Metric, each
 * created empty per instance, while Session has no default and starts null.
 */
using System.Collections.Generic;
using App.Core;
using Models;

namespace Serialization
{
    public class Record : EntityBase
    {
        public virtual int Id2 { get; set; }
        /// <summary>
        /// GetString1 is called on every construction, so each Record's Label comes from the string
        /// table at that moment rather than from a shared constant.
        /// </summary>
        public virtual string Label { get; set; } = Contouring.Text.StringTable.GetString1();
        public virtual List<int> Codes { get; set; } = new List<int>();
    }

    public class Metric : EntityBase
    {
        public virtual List<int> Samples { get; set; } = new List<int>();
        public virtual double Value { get; set; }
    }

    public class Project : EntityBase, IProjectItem, IValued
    {
        public virtual List<Asset> Assets { get; set; } = new List<Asset>();
        public virtual List<Metric> Pages { get; set; } = new List<Metric>();
        public virtual List<Metric> Tags5 { get; set; } = new List<Metric>();
        public virtual List<Metric> Notes { get; set; } = new List<Metric>();
        public virtual Session Session { get; set; }
    }
}
