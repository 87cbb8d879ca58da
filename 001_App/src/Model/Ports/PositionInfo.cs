/*
 * Entity placing a TextValue caption at a Vector3D position, with text and hint strings.
 */
using App.Contracts3;
using Text;
using Geometry;

namespace Model.Ports {
    public class PositionInfo : EntityBase {

        public virtual TextValue Caption {
            get => this.caption;
            set => this.caption = value;
        }
        private TextValue caption = new TextValue();

        public virtual Vector3D Position {
            get => this.position;
            set => this.position = value;
        }
        /// <summary>
        /// The position starts at the origin (0, 0, 0), and Caption starts as a new TextValue. Text
        /// and Hint have no initializer and start null.
        /// </summary>
        private Vector3D position = new Vector3D() {
            X = 0.0,
            Y = 0.0,
            Z = 0.0
        };

        public virtual string Text {
            get => this.text;
            set => this.text = value;
        }
        private string text;

        public virtual string Hint {
            get => this.hint;
            set => this.hint = value;
        }
        private string hint;
    }
}
