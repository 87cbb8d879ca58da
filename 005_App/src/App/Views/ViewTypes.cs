/*
 * View enums: a state with two members, a scale with three that INoteRecord also uses as its
 * priority, and a detail with nine.
 */
namespace App.Views
{
    public enum ViewState
    {
        Value0,
        Value1
    }

    public enum ViewScale
    {
        Value0,
        Value1,
        Value2
    }

    public enum ViewDetail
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
}
