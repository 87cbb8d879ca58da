/*
 * Partial model class with insulation settings whose RecordItems list of prefixed rows starts
 * empty. ResolveRecordGroup fetches it by type.
 */
using System.Windows;

namespace Models3
{
    public partial class RecordGroup : App.Contracts3.EntityBase, InsulationSettingsBase, Model.Rows.IRowSet, Configuration.IValidatable, App.Contracts3.Command, App.Contracts3.IRecord {
        public virtual System.Collections.Generic.List<Model.Rows.IPrefixed> RecordItems { get; set; } = new System.Collections.Generic.List<Model.Rows.IPrefixed>();
    }
}
