/*
 * Record that pairs a number with a text.
 */
using App.Contracts3;
using FilterModel;
namespace FilterModel;
public class ValueRecord : IRecord
{
    /// <summary>
    /// Starts as NaN, which never equals itself, so test it with double.IsNaN.
    /// </summary>
    public virtual double Amount { get; set; } = double.NaN;
    public virtual string Text { get; set; } = Resources.StringTable.Text010();
}
