using App.Contracts3;
using App.Graph;
using Resources;

namespace Model.Groups {
    
    /// <summary>
    /// A keyed flag with three states; null means no value has been set.
    /// </summary>
    public class OptionalFlag : DataItem, IRecord {

        public virtual string Key {
            get { return this.key; }
            set { this.key = value; }
        }
        private string key = StringTable.Text010();

        public virtual bool? Flag {
            get { return this.flag; }
            set { this.flag = value; }
        }
        /// <summary>
        /// Nullable, so it stays null until assigned rather than false.
        /// </summary>
        private bool? flag;

    }

}
