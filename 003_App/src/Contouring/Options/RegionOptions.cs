/*
 * Options entity with three double extents and a ComponentFlag, all starting at their type's zero
 * value and stored without checks; each extent carries IndexLabelTag while Component does not.
 */
using Annotations4;
using App.Core;
using Contouring.Model;

namespace Contouring.Options
{
    public class RegionOptions : EntityBase
    {
        private double extent01;
        private double extent02;
        private double extent03;
        private ComponentFlag component;

        [IndexLabelTag]
        public virtual double Extent01 { get => extent01; set => extent01 = value; }
        [IndexLabelTag]
        public virtual double Extent02 { get => extent02; set => extent02 = value; }
        [IndexLabelTag]
        public virtual double Extent03 { get => extent03; set => extent03 = value; }
        public virtual ComponentFlag Component { get => component; set => component = value; }
    }
}
