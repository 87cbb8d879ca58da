/*
 * Config record with a single Text property that starts as null; as an IRecord it is serialized
 * without an ObjectHolder wrapper.
 */
namespace Configuration4
{
    public class NamedItem : Models5.ConfigBase, App.Contracts3.IRecord
    {
        public virtual string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string text = null;
    }
}
