/*
 * Partial model class whose SecondaryItems holds prefixed row items. The list starts empty, and
 * ResolveSecondaryGroup fetches an instance by type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Models3
{
    public partial class SecondaryGroup : App.Contracts3.EntityBase, Model.Rows.IRowSet, Configuration.IValidatable, App.Contracts3.Command, App.Contracts3.IRecord {
        public virtual System.Collections.Generic.List<Model.Rows.IPrefixed> SecondaryItems { get; set; } = new System.Collections.Generic.List<Model.Rows.IPrefixed>();
}}
