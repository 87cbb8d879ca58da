namespace App.Contracts2
{
    /// <summary>
    /// A marker of the ordered measurement records (App.Ordering.OrderedRecord and
    /// App.Measurements.MeasurementRecord); nothing reads a member of it through this name.
    /// </summary>
    public interface IMeasureRecord : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed
    {
    }

    /// <summary>
    /// The base of the ordered record groups (App.Ordering.OrderedGroup); nothing reads a member
    /// of it.
    /// </summary>
    public abstract class MeasureCollectionBase<TMember> where TMember : IOrderable
    {
    }
}
