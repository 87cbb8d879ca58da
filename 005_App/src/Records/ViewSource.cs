/*
 * Declares record enums and IViewSource, which holds a settable IBeam Template. PriceMode's
 * Default shares the value 0 with Value0, so either name may appear when that value is printed.
 */
using App.Models;
using Comparison;
using Core;

namespace Records
{
    public enum RecordFlag
    {
        Value0, Value1,
    }

    public enum RecordCategory
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6,
    }

    public enum PriceMode
    {
        Value0, Value1, Value2, Value3, Value4,
        Default = Value0,
    }

    public interface IViewSource : IProperties, IDescribable, IComparableRecord
    {
        IBeam Template { get; set; }
    }
}
