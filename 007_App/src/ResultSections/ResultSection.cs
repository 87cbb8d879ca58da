using System.Collections.Generic;
using Catalog;

namespace ResultSections
{
    /// <summary>A result section for the grid window: a heading and its rows.</summary>
    public class ResultSection<T> : ISection<T> where T : DataObject
    {
        public virtual string Heading { get; set; }
        public virtual List<T> Rows { get; set; } = new List<T>();
        public IEnumerable<T> Items => Rows;
    }
}
