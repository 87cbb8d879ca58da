/*
 * Entity holding a TextValue caption with hint and text strings.
 */
using App.Contracts3;
using Text;

namespace Model.Ports {
    
    public class LabelInfo : EntityBase {

        public virtual TextValue Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
        private TextValue caption = new TextValue();

        public virtual string Hint
        {
            get { return this.hint; }
            set { this.hint = value; }
        }
        /// <summary>
        /// Unlike in ExtendedLabel, Hint and Text have no initializer and start null. Only Caption
        /// starts with an object, a new TextValue.
        /// </summary>
        private string hint;

        public virtual string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        private string text;
    }

}
