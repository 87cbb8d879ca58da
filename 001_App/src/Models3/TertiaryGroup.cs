/*
 * Partial model class with insulation settings whose TertiaryItems list of prefixed rows starts
 * empty. ResolveTertiaryGroup fetches an instance by type.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Models3
{
    public partial class TertiaryGroup : App.Contracts3.EntityBase, InsulationSettingsBase, Model.Rows.IRowSet, Configuration.IValidatable, App.Contracts3.Command, App.Contracts3.IRecord {
        public virtual System.Collections.Generic.List<Model.Rows.IPrefixed> TertiaryItems { get; set; } = new System.Collections.Generic.List<Model.Rows.IPrefixed>();
}}
