/*
 * Config record pairing a Label string with a ProxySettings value; as an IRecord it is serialized
 * by FileUtils.ToJsonArray directly, without an ObjectHolder wrapper.
 */
namespace Configuration4
{
    public class LabeledValue : Models5.ConfigBase, App.Contracts3.IRecord
    {
        public virtual string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        public virtual ProxySettings Value
        {
            get
            {
                return this.settings;
            }
            set
            {
                this.settings = value;
            }
        }

        /// <summary>
        /// Label starts as StringTable.Text010 and Value as null until set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProxySettings settings = null;
    }
}
