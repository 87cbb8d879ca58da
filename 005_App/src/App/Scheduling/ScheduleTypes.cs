/*
 * Schedule enums for field, sort, group and a two-state toggle, with six, nine, six and two
 * members.
 */
namespace App.Scheduling
{
    public enum ScheduleField
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5
    }
    public enum ScheduleSort
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8
    }
    public enum ScheduleGroup
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5
    }
    public enum ScheduleToggle
    {
        Value0,
        Value1
    }
}
