namespace Diagram.Model
{
    /// <summary>
    /// Whether the network's element comes from a linked model, as RemoveEmptyRoutes reads it: its
    /// paired link id is positive (as the 2-D export reads "a positive paired id marks an element
    /// from a linked model").
    /// </summary>
    public partial class Network2
    {
        public virtual bool IsLinked => global::App.RebarGeometry.ElementExtensions.GetPairedId(this) > 0;
    }
}
