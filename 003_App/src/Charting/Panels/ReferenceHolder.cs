/*
 * Carries one settable Mesh2 Reference, left at its type's default until assigned. Nothing else is
 * stored.
 */
using App.Core;
using App.Shapes;
using App.Summary;
using Geometry.Model;

namespace Charting.Panels
{
    public class ReferenceHolder : EntityBase, IGeometryItem, IValued, SummaryInput, IResettable
    {
        private Mesh2 _mDimensionsOfPipes;
        public virtual Mesh2 Reference { get => _mDimensionsOfPipes; set => _mDimensionsOfPipes = value; }
    }
}
