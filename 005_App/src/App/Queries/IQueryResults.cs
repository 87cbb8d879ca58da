/*
 * Contract for query results: items derived from ElementInfo and a settable description.
 */
using System.Collections.Generic;

namespace App.Queries
{
    /// <summary>
    /// The out keyword makes TItem covariant, so an IQueryResults of a derived type can be used as
    /// IQueryResults&lt;ElementInfo&gt;.
    /// </summary>
    public interface IQueryResults<out TItem> where TItem : ElementInfo
    {
        System.Collections.Generic.IEnumerable<TItem> Items
        {
            get;
        }
        string Description
        {
            get;
            set;
        }
    }
}
