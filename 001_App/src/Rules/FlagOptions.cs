/*
 * Filter rule with enabled and hidden flags, starting enabled and not hidden.
 */
using Rules;
using App.Graph;
using App.Contracts3;
namespace Rules;
public class FlagOptions : FilterRule2, FilterItem, IRecord
{
    public virtual bool IsEnabled { get; set; } = true;
    public virtual bool IsHidden { get; set; } = false;
}
