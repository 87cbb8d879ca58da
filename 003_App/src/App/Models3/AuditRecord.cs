/*
 * Records an audit entry's owner and creation time. Token and Reference start from
 * StringTable.GetString1(), CreatedAt from the UTC clock, and Owner stays null until set.
 */
using System;
using xd53fd93f41e4aeae;

namespace App.Models3
{
    public class AuditRecord : xd53fd93f41e4aeae.IAuditable, App.Core.IValued
    {
        private string _token = Contouring.Text.StringTable.GetString1();
        public virtual string Token
        {
            get => _token;
            set => _token = value;
        }
        private IConfigOwner _owner;
        public virtual IConfigOwner Owner
        {
            get => _owner;
            set => _owner = value;
        }
        /// <summary>
        /// The time is read once per instance, as it is constructed, and comes from
        /// DateTime.UtcNow, so its Kind is Utc.
        /// </summary>
        private DateTime _createdAt = DateTime.UtcNow;
        public virtual DateTime CreatedAt
        {
            get => _createdAt;
            set => _createdAt = value;
        }
        private string _reference = Contouring.Text.StringTable.GetString1();
        public virtual string Reference
        {
            get => _reference;
            set => _reference = value;
        }
    }
}
