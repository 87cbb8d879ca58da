/*
 * Holds a session's current Group2 profile and its entries source, typed as HostAttributeSource so
 * an EntryList, which implements it, can be stored there; both are plain virtual properties over
 * private fields.
 */
namespace App.Links
{
    using System.Diagnostics;
    using Geometry;
    using App.Entries;
    using Core;
    using DynamicInputs;
    using RecordContracts;
    
    public class Session : RecordBase, ILinkEndpoint, IProperties, IDescribable, IIdentified, IPersistable, IConfigurable, ICacheable
    {
        public virtual Group2 CurrentProfile
        {
            get
            {
                return this.currentProfile;
            }

            set
            {
                this.currentProfile = value;
            }
        }
        
        public virtual HostAttributeSource Entries
        {
            get
            {
                return this.entries;
            }

            set
            {
                this.entries = value;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Group2 currentProfile;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HostAttributeSource entries;

        /// <summary>
        /// Sets neither field, so CurrentProfile and Entries both read null until a caller assigns
        /// them.
        /// </summary>
        public Session()
        {
        }
    }
}
