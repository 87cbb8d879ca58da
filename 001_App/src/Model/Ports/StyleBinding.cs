/*
 * Entity bundling a TextValue caption with a Component style and an AxisSet shape so it can serve
 * as an ISpan. StyleInfo does the same with an added name.
 */
using Geometry;
using App.Contracts3;
using Text;

namespace Model.Ports {

    public class StyleBinding : EntityBase, ISpan, IEntity, IRecord {
        // ISpan's members are this record's caption, style and shape under other names.
        TextValue ISpan.Begin { get => Caption; set => Caption = value; }
        Component ISpan.Finish { get => Style; set => Style = value; }
        AxisSet ISpan.Hold { get => Shape; set => Shape = value; }


        public virtual TextValue Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
        private TextValue caption = new TextValue();

        public virtual Component Style
        {
            get { return this.style; }
            set { this.style = value; }
        }
        /// <summary>
        /// Style and Shape have no initializer and start null, so Finish and Hold return null until
        /// set. Caption starts as a new TextValue.
        /// </summary>
        private Component style;

        public virtual AxisSet Shape
        {
            get { return this.shape; }
            set { this.shape = value; }
        }
        private AxisSet shape;}

}
