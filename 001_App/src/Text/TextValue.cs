/*
 * Entity wrapping one text string, which starts empty rather than null.
 */
using App.Contracts3;

namespace Text {
    
    public class TextValue : EntityBase {

        public virtual string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        private string text = "";

    }

}
