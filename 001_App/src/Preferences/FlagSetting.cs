/*
 * Configuration record with a label string and a Visible flag. The label starts with the
 * StringTable.Text010 value and Visible starts true.
 */
using App.Contracts3;
using Models5;
using Resources;

namespace Preferences {
    
    public class FlagSetting : ConfigBase, IRecord {

        public virtual string Label {
            get { return this.label; }
            set { this.label = value; }
        }
        private string label = StringTable.Text010();

        public virtual bool Visible {
            get { return this.visible; }
            set { this.visible = value; }
        }
        private bool visible = true;

    }

}
