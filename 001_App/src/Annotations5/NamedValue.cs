/*
 * Holds one string; the only constructor overwrites the StringTable default, so that default is
 * always replaced.
 */
using App.Attributes;
using App.Contracts3;
using Resources;

namespace Annotations5
{
  public class NamedValue : AttributeBase, IDescribed, IRecord
  {
    public string Value { get; } = StringTable.Text010();
    public NamedValue(string value) => Value = value;
  }
}
