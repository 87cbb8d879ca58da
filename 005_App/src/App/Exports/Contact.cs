/*
 * Stores contact details for export: a NameSetting address plus name, email and phone strings, all
 * exposed as plain virtual read-write properties with no checks on assignment.
 */
using Core;
using Settings;
namespace App.Exports;

    public class Contact : RecordBase, IExportHeader, IProperties, IDescribable
    {
        private NameSetting address = new NameSetting();
        /// <summary>
        /// Strings start empty rather than null, though the setters accept null unchanged.
        /// </summary>
        private string name = string.Empty;
        private string email = string.Empty;
        private string phone = string.Empty;

        public virtual NameSetting Address
        {
            get => this.address;
            set => this.address = value;
        }

        public virtual string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public virtual string Email
        {
            get => this.email;
            set => this.email = value;
        }

        public virtual string Phone
        {
            get => this.phone;
            set => this.phone = value;
        }
    }
