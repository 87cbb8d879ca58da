using System.Collections.ObjectModel;

namespace App.Curves
{
    // ModelFactory.CreateSection(width, height, ...) names the outline curves of a rounded
    // rectangle its Edges: they are its Points (the curves SectionFactory.CreateRoundedRectangle
    // gives it).
    public partial class ThreeValueIndexedSet
    {
        public virtual ReadOnlyCollection<global::Geometry.Curve2> Edges => Points;
    }
}
