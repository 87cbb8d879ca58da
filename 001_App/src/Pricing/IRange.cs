using App.Contracts3;

namespace Pricing
{
    /// <summary>
    /// The range records (RangeRecord, MeasurementRecord) that
    /// ChannelRecord.Range holds and that Geometry4's range valuation picks by runtime type.
    /// </summary>
    public interface IRange : IEntity, IRecord
    {
    }
}
