/*
 * Wraps a list of price quotes as an entity; the list starts null.
 */
using System.Collections.Generic;
using App.Contracts3;
using Loading;

namespace App.Operations
{
    public class OperationList : EntityBase
    {
        public virtual List<PriceQuote> Operations { get; set; } = null;
    }
}
