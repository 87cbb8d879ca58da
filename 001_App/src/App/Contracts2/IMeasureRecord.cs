namespace App.Contracts2
{
    /// <summary>
    /// Written from its implementers (App.Ordering.OrderedRecord and App.Measurements.MeasurementRecord
    /// name it in their base lists; nothing reads a member of it through this name): a marker of the
    /// ordered measurement records.
    /// </summary>
    public interface IMeasureRecord : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed
    {
    }

    /// <summary>
    /// Written from its one caller (App.Ordering.OrderedGroup names it as its base class; nothing
    /// reads a member of it): the base of the ordered record groups.
    /// </summary>
    public abstract class MeasureCollectionBase<TMember> where TMember : IOrderable
    {
    }
}
