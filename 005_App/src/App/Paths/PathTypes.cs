/*
 * A cacheable host whose Path is a Records.IViewSource, plus three path enums with six, four and
 * five members.
 */
namespace App.Paths
{
    public interface IPathHost : Core.IProperties, Core.IDescribable, RecordContracts.ICacheable
    {
        Records.IViewSource Path
        {
            get;
            set;
        }
    }

    public enum PathKind
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5
    }

    public enum PathStyle
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum PathRole
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }
}
