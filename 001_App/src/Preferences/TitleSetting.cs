/*
 * Configuration record with a single Title string, which starts with the value StringTable.Text010
 * returns.
 */
using App.Contracts3;
using Models5;
using Resources;

namespace Preferences {
    
    public class TitleSetting : ConfigBase, IRecord {

        public virtual string Title {
            get { return this.title; }
            set { this.title = value; }
        }
        private string title = StringTable.Text010();

    }

}
