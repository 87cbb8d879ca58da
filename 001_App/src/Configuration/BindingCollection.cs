/*
 * Configuration entry that holds an ordered list of handler bindings, empty on creation.
 */
using Configuration;
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Configuration;
public class BindingCollection : EntityBase, IConfigEntry, Command, IRecord
{
    public virtual List<HandlerBinding> Bindings { get; set; } = new();
}
