/*
 * Configuration record with a hint string and a Selected flag. The hint starts with the
 * StringTable.Text010 value and Selected starts true.
 */
using App.Contracts3;
using Models5;
using Resources;

namespace Preferences {
    
    public class LabelSetting : ConfigBase, IRecord {

        public virtual string Hint {
            get { return this.hint; }
            set { this.hint = value; }
        }
        private string hint = StringTable.Text010();

        public virtual bool Selected {
            get { return this.selected; }
            set { this.selected = value; }
        }
        private bool selected = true;

    }

}
