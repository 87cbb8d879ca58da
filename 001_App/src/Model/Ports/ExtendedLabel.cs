/*
 * Entity carrying a TextValue caption plus text, hint and footer strings. IStartable.Start reads
 * and writes Caption, so both names refer to the same object.
 */
using App.Contracts3;
using Text;

namespace Model.Ports
{
    
    public class ExtendedLabel : EntityBase, IStartable, IEntity, IRecord {
        TextValue IStartable.Start { get => Caption; set => Caption = value; }


        public virtual TextValue Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
        private TextValue caption = new TextValue();

        public virtual string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        /// <summary>
        /// Text, Hint and Footer start empty rather than null, and Caption starts as a new
        /// TextValue. A fresh label needs no null checks.
        /// </summary>
        private string text = "";

        public virtual string Hint
        {
            get { return this.hint; }
            set { this.hint = value; }
        }
        private string hint = "";

        public virtual string Footer
        {
            get { return this.footer; }
            set { this.footer = value; }
        }
        private string footer = "";
    }

}
