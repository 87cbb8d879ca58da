/*
 * Four-component double vector whose X, Y, Z and W start at 0.0 and are stored unchecked; only Z
 * carries IndexLabelTag.
 */
using Annotations4;
using App.Core;

namespace App.Reporting
{
    public class Vector : EntityBase, IVector, Entity, IResettable, IValued
    {
        private double x;
        private double y;
        private double z;
        private double w;

        public virtual double X { get => x; set => x = value; }
        public virtual double Y { get => y; set => y = value; }
        [IndexLabelTag]
        public virtual double Z { get => z; set => z = value; }
        public virtual double W { get => w; set => w = value; }
    }
}
