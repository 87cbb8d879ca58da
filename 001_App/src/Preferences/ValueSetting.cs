/*
 * Configuration record with a code string and a Locked flag. The code starts with the
 * StringTable.Text010 value and Locked starts true.
 */
using App.Contracts3;
using Models5;
using Resources;

namespace Preferences {
    
    public class ValueSetting : ConfigBase, IRecord {

        public virtual string Code {
            get { return this.code; }
            set { this.code = value; }
        }
        private string code = StringTable.Text010();

        public virtual bool Locked {
            get { return this.locked; }
            set { this.locked = value; }
        }
        private bool locked = true;

    }

}
