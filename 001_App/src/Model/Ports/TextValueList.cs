/*
 * Entity holding a mutable list of TextValue objects. The list starts empty, and the setter
 * replaces it as a whole.
 */
using App.Contracts3;
using Text;

namespace Model.Ports {
using System.Collections.Generic;
    
    public class TextValueList : EntityBase {

        public virtual List<TextValue> Values
        {
            get { return this.values; }
            set { this.values = value; }
        }
        private List<TextValue> values = new List<TextValue>();

    }

}
