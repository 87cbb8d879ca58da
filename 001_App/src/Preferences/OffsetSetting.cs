/*
 * Configuration record with a long Offset that starts at -1 until set.
 */
using App.Contracts3;
using Models5;

namespace Preferences {
    
    public class OffsetSetting : ConfigBase, IRecord {

        public virtual long Offset {
            get { return this.offset; }
            set { this.offset = value; }
        }
        private long offset = -1;

    }

}
