/*
 * Configuration record with a tooltip string and an Active flag. The tooltip starts with the
 * StringTable.Text010 value and Active starts true, so new toggles are on.
 */
using App.Contracts3;
using Models5;
using Resources;

namespace Preferences {
    
    public class ToggleSetting : ConfigBase, IRecord {

        public virtual string Tooltip {
            get { return this.tooltip; }
            set { this.tooltip = value; }
        }
        private string tooltip = StringTable.Text010();

        public virtual bool Active {
            get { return this.active; }
            set { this.active = value; }
        }
        private bool active = true;

    }

}
