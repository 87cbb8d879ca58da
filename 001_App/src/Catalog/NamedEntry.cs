/*
 * A data object that carries a single string value, which is null until set.
 */
using App.Options2;
using App.Contracts3;
namespace Catalog;
public class NamedEntry : DataObject
{
    public virtual string Value { get; set; }
}
