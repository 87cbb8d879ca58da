/*
 * A data object that holds named values of any type in a string-keyed dictionary.
 */
using App.Options2;
using App.Contracts3;
using System.Collections.Generic;
namespace Catalog;
public class PropertyBag : DataObject
{
    public virtual Dictionary<string, object> Properties { get; set; } = new();
}
