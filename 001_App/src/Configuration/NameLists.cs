/*
 * Configuration entry that holds two separate string lists, both empty at first, which keep
 * duplicates and order.
 */
using Configuration;
using App.Graph;
using Rules;
using App.Contracts3;
using System.Collections.Generic;
namespace Configuration;
public class NameLists : EntityBase, IConfigEntry, Command, IRecord
{
    public virtual List<string> Names { get; set; } = new();
    public virtual List<string> Tags2 { get; set; } = new();
}
