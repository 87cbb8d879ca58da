/*
 * Two enums: a side with two members and an edge with four.
 */
namespace App.Levels
{
    public enum LevelSide
    {
        Value0,
        Value1
    }

    public enum LevelEdge
    {
        Value0,
        Value1,
        Value2,
        Value3
    }
}
