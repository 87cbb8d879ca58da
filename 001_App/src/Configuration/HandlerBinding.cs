/*
 * Ties a reflected method to a key and a label, and all three start null.
 */
using Configuration;
using App.Graph;
using Rules;
using App.Contracts3;
using System.Reflection;
namespace Configuration;
public class HandlerBinding : EntityBase
{
    public virtual MethodInfo Target { get; set; }
    public virtual string Key { get; set; }
    public virtual string Label { get; set; }
}
