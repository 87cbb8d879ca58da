/*
 * Configuration record with caption and description strings and an Enabled flag.
 */
using App.Contracts3;
using Models5;
using Resources;

namespace Preferences {
    
    public class NamedFlags : ConfigBase, IRecord {

        public virtual string Caption {
            get { return this.caption; }
            set { this.caption = value; }
        }
        private string caption = StringTable.Text010();

        public virtual string Description {
            get { return this.description; }
            set { this.description = value; }
        }
        private string description = StringTable.Text010();

        public virtual bool Enabled {
            get { return this.enabled; }
            set { this.enabled = value; }
        }
        /// <summary>
        /// Enabled starts true, and both strings start with the value StringTable.Text010 returns.
        /// A new instance is therefore enabled without further setup.
        /// </summary>
        private bool enabled = true;

    }

}
