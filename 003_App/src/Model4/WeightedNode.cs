/*
 * An entity node that refers to a parent collection both by Guid and by object reference, and that
 * carries a weight and an optional target curve.
 */
using App.Core;
using Geometry.Model;

namespace Model4
{
    public class WeightedNode : EntityBase, Connection, IResettable, IValued
    {
        public virtual System.Guid Id3
        {
            get => id;
            set => id = value;
        }

        public virtual System.Guid ParentId
        {
            get => parentId;
            set => parentId = value;
        }

        public virtual NodeCollection Parent
        {
            get => parent;
            set => parent = value;
        }

        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        public virtual Curve3 Target
        {
            get => target;
            set => target = value;
        }

        private System.Guid id = System.Guid.Empty;
        private System.Guid parentId = System.Guid.Empty;
        /// <summary>
        /// Each node gets its own new, empty parent collection. ParentId stays Guid.Empty, and this
        /// class does not keep it in step with Parent.
        /// </summary>
        private NodeCollection parent = new NodeCollection();
        /// <summary>
        /// The weight defaults to 1.
        /// </summary>
        private double weight = 1;
        private Curve3 target;
    }
}
