/*
 * Entity with the same caption, style and shape fields and ISpan mapping as StyleBinding, plus a
 * Name10 string.
 */
using Geometry;
using App.Contracts3;
using Text;

namespace Model.Ports {
    
    public class StyleInfo : EntityBase, ISpan, IEntity, IRecord {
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
        /// Style and Shape start null, so ISpan's Finish and Hold return null until assigned. Only
        /// Caption starts with an object.
        /// </summary>
        private Component style;

        public virtual AxisSet Shape
        {
            get { return this.shape; }
            set { this.shape = value; }
        }
        private AxisSet shape;

        public virtual string Name10
        {
            get { return this.name; }
            set { this.name = value; }
        }
        /// <summary>
        /// Name10 starts empty rather than null, and it has no place in the ISpan mapping.
        /// </summary>
        private string name = "";

    }

}
