/*
 * Preferences pairs a Vector header with a Timestamp, both created fresh for every instance.
 */
using App.Core;

namespace App.Reporting
{
  public class Preferences : EntityBase
  {
    public virtual Vector Header { get; set; } = new Vector();

    public virtual Timestamp Timestamp { get; set; } = new Timestamp();

    public Preferences()
    {

    }
  }
}
