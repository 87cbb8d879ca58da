/*
 * Entity holding a list of IEntity items and a ConfigBase owner, both read and written through
 * virtual properties.
 */
namespace Configuration4
{
    public class ItemCollection : App.Contracts3.EntityBase
    {
        public virtual System.Collections.Generic.List<App.Contracts3.IEntity> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
            }
        }

        public virtual Models5.ConfigBase Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so Items is non-null until a caller sets it to null; the
        /// attribute keeps the raw fields out of debugger views.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<App.Contracts3.IEntity> items = new System.Collections.Generic.List<App.Contracts3.IEntity>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Models5.ConfigBase owner = null;
    }
}
