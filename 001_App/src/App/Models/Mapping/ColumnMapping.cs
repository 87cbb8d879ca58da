/*
 * Links a Key to an Alias along with its value's Type; ValueType stays null until set.
 */
using System;
using App.Contracts3;
using Resources;

namespace App.Models.Mapping
{
    public class ColumnMapping : IRecord
    {
        public virtual string Key { get; set; } = StringTable.Text010();
        public virtual Type ValueType { get; set; } = null;
        public virtual string Alias { get; set; } = StringTable.Text010();
    }
}
