/*
 * Configuration entry with an active flag that starts false and a list of layers that starts
 * empty.
 */
using Configuration;
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Configuration;
public class ItemCollection : EntityBase, IConfigEntry, Command, IRecord
{
    public virtual bool IsActive { get; set; } = false;
    public virtual List<Model.Options.Layer> Items { get; set; } = new();
}
