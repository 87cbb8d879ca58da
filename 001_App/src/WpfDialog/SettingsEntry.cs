/*
 * Editable copy of an IPrefixed source's Prefix and Suffix, held as Name and Description and each
 * set through ObservableBase.SetProperty with a property name from the string table.
 */
using App.Models;
using Model.Rows;

namespace WpfDialog
{
    public class SettingsEntry : ObservableBase
    {
        private string name;
        private string description;
        private readonly IPrefixed source;

        public string Name
        {
            get => name;
            set => this.SetProperty(ref name, value, Resources.StringTable.Text117());
        }

        public string Description
        {
            get => description;
            set => this.SetProperty(ref description, value, Resources.StringTable.DescriptionPropertyName());
        }

        public IPrefixed Source => source;

        public SettingsEntry(IPrefixed source)
        {
            this.source = source;
            Name = source.Prefix;
            Description = source.Suffix;
        }

        /// <summary>
        /// Overwrites any edits with the source's current Prefix and Suffix; nothing here writes
        /// Name or Description back to Source.
        /// </summary>
        public void ReloadFromSource()
        {
            Name = Source.Prefix;
            Description = Source.Suffix;
        }
    }
}
