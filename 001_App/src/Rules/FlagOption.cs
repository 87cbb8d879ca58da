/*
 * Filter rule that carries one visibility flag, visible by default.
 */
using Rules;
using App.Graph;
using App.Contracts3;
namespace Rules;
public class FlagOption : FilterRule2, FilterItem, IRecord
{
    public virtual bool IsVisible { get; set; } = true;
}
