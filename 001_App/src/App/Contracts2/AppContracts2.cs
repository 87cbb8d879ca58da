/*
 * Declares read-only measure contracts that all share IOrderable, IRecord, IDescribed and
 * IComparable<IOrderable>, so any of them can be compared against any other orderable. The
 * variants add a double value, a ratio and count, one or two comparable labels, or a member list.
 */
namespace App.Contracts2
{
    public interface IMeasure : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed
    {
        [PropertyFlag]
        double MeasureValue
        {
            get;
        }
    }

    /// <summary>
    /// Because it also extends IMeasureTagged, an IMeasureExtended exposes TagLabel besides Ratio
    /// and Count.
    /// </summary>
    public interface IMeasureExtended : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed, IMeasureTagged
    {
        [PropertyTag]
        double Ratio
        {
            get;
        }

        int Count
        {
            get;
        }
    }

    public interface IMeasureLabeled : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed
    {
        [PropertyFlag]
        System.IComparable Label
        {
            get;
        }
    }

    public interface IMeasureTagged : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed
    {
        [PropertyTag]
        System.IComparable TagLabel
        {
            get;
        }
    }

    public interface IMeasureDual : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed
    {
        [PropertyTag]
        System.IComparable FirstLabel
        {
            get;
        }

        [PropertyTag]
        System.IComparable SecondLabel
        {
            get;
        }
    }

    /// <summary>
    /// TMember is covariant (out), so an IMeasureCollection of a derived orderable type converts by
    /// reference to IMeasureCollection&lt;IOrderable&gt;, and Members cannot be replaced through
    /// this interface.
    /// </summary>
    public interface IMeasureCollection<out TMember> : IOrderable, App.Contracts3.IRecord, System.IComparable<IOrderable>, App.Contracts3.IDescribed where TMember : IOrderable
    {
        System.Collections.Generic.IReadOnlyList<TMember> Members
        {
            get;
        }
    }
}
