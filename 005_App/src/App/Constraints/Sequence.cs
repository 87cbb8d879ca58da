/*
 * Constraint source whose Nodes bag accepts any Core.RecordBase rather than only path records,
 * with a Label2 Header, a ConstraintMode Phase and an Active flag.
 */
namespace App.Constraints
{
    public class Sequence : Core.RecordBase, IConstraintSource<Core.RecordBase>, Core.IProperties, Core.IDescribable, IConstraintSettings
    {
        private Label2 header;

        public virtual Geometry.Vector3 Children
        {
            get { return children; }
            set { children = value; }
        }

        public virtual Label2 Header
        {
            get { return header; }
            set { header = value; }
        }

        public virtual Core.Bag<Core.RecordBase> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }

        public virtual ConstraintMode Phase
        {
            get { return phase; }
            set { phase = value; }
        }

        public virtual bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Children holds a Geometry.Vector3; a new Sequence sets it explicitly to X 0, Y 0, Z -1
        /// rather than using the bare constructor.
        /// </summary>
        private Geometry.Vector3 children = new Geometry.Vector3() { X = 0d, Y = 0d, Z = -1d };
        /// <summary>
        /// Nodes starts empty; only the setter can replace it or set it to null.
        /// </summary>
        private Core.Bag<Core.RecordBase> nodes = new Core.Bag<Core.RecordBase>();
        private ConstraintMode phase = ConstraintMode.Default2;
        private bool active = false;

    }
}
