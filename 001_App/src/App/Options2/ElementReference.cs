/*
 * Points at one filter item, and ILayoutHost.Layout reads and writes that same Target, which
 * starts null.
 */
using App.Graph;
using App.Contracts3;

namespace App.Options2
{
  public class ElementReference : ILayoutHost, ConfigOptions, IRecord
  {
    public virtual FilterItem Target { get; set; } = null;

    FilterItem ILayoutHost.Layout { get => Target; set => Target = value; }

    public ElementReference()
    {
    }
  }
}
