/*
 * Holds a profile's name, title, street, notes and a list of tags as mutable data on EntityBase.
 * The four text properties are virtual pass-throughs to fields whose starting values come from
 * Messages.Get. Tags is a plain list handed out directly, so callers change it in place.
 */
using Entities;
using System.Collections.Generic;

namespace Records
{
    public class Profile : EntityBase, IIdentified
    {
        public virtual string Name
        {
            get => name;
            set => name = value;
        }

        public virtual string Title
        {
            get => title;
            set => title = value;
        }

        public virtual string Street
        {
            get => street;
            set => street = value;
        }

        public virtual string Notes
        {
            get => notes;
            set => notes = value;
        }

        /// <summary>
        /// The getter returns the live list, so adding a tag changes this profile; duplicate tags
        /// are not filtered out.
        /// </summary>
        public virtual List<string> Tags
        {
            get => tags;
            set => tags = value;
        }

        #region Definición Variables

        /// <summary>
        /// Messages.Get runs once per text field for each new Profile, so a new instance makes four
        /// calls to it during construction.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = Messages.Get();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string title = Messages.Get();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string street = Messages.Get();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string notes = Messages.Get();

        /// <summary>
        /// Each profile gets its own empty list, so Tags is never shared between instances unless
        /// one list is assigned to both.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> tags = new List<string>();

        #endregion
    }
}
