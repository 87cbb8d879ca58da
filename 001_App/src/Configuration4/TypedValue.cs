/*
 * Config record holding a name, a ProxySettings parent and a System.Type; as an IRecord it is
 * serialized without an ObjectHolder wrapper.
 */
namespace Configuration4
{
    public class TypedValue : Models5.ConfigBase, App.Contracts3.IRecord
    {
        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public virtual ProxySettings Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        public virtual System.Type ValueType
        {
            get
            {
                return this.valueType;
            }
            set
            {
                this.valueType = value;
            }
        }

        /// <summary>
        /// Name starts as StringTable.Text010 and Parent as null until set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProxySettings parent = null;

        /// <summary>
        /// ValueType defaults to DefaultEntity rather than null, so reading it before any
        /// assignment yields a usable Type.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Type valueType = typeof(App.Contracts3.DefaultEntity);
    }
}
