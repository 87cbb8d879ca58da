/*
 * Configuration record with a long Timeout that starts at -1 until set.
 */
using App.Contracts3;
using Models5;

namespace Preferences {
    
    public class IdSetting : ConfigBase, IRecord {

        public virtual long Timeout {
            get { return this.timeout; }
            set { this.timeout = value; }
        }
        private long timeout = -1;

    }

}
