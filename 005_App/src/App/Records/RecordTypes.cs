/*
 * Declares two record enums, RecordState with values 0 to 2 and RecordType with values 0 to 11.
 */
namespace App.Records
{
    public enum RecordState
    {
        Value0, Value1, Value2,
    }

    public enum RecordType
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9,
        Value10, Value11,
    }
}
