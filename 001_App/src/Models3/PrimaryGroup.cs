/*
 * Partial model class whose PrimaryItems holds prefixed row items. The list starts empty, and
 * ResolvePrimaryGroup fetches an instance by type.
 */
using System.Collections.Generic;

namespace Models3
{
  public partial class PrimaryGroup : App.Contracts3.EntityBase, Model.Rows.IRowSet, Configuration.IValidatable, App.Contracts3.Command, App.Contracts3.IRecord
  {
    public virtual System.Collections.Generic.List<Model.Rows.IPrefixed> PrimaryItems { get; set; } = new System.Collections.Generic.List<Model.Rows.IPrefixed>();
  }
}
