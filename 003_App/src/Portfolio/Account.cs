using App.Core;
using Contouring.Text;
using Geometry.Model;
using RecordContracts;

namespace Portfolio
{
    /// <summary>
    /// An account with a category point, a label, a range and a child holding.
    /// </summary>
    public class Account : EntityBase, Curve2, IGeometryItem, IValued
    {
        private Point2 _category;
        public virtual Point2 Category { get => _category; set => _category = value; }

        public virtual string Label { get => _label; set => _label = value; }

        public virtual Bounds Range { get => _range; set => _range = value; }

        public virtual Holding Child { get => _child; set => _child = value; }

        private string _label = StringTable.GetString1();
        /// <summary>
        /// Each account starts with its own Bounds built from the three Vector values.
        /// </summary>
        private Bounds _range = new Bounds(Vector.bUp, Vector.bUQ, Vector.bUq);
        /// <summary>
        /// Each account starts with its own holding, so Child is non-null until it is set to null.
        /// </summary>
        private Holding _child = new Holding();
    }
}
