/*
 * Configuration record with one long Capacity, which starts at -1 until a caller sets it.
 */
using App.Contracts3;
using Models5;

namespace Preferences {
    
    public class CountSetting : ConfigBase, IRecord {

        public virtual long Capacity {
            get { return this.capacity; }
            set { this.capacity = value; }
        }
        private long capacity = -1;

    }

}
