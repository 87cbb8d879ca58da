namespace Geometry {
  // The axes under the names the dynamic dispatch reads them by (a line style's basis,
  // Geometry4.DynamicBindingHelpers.BuildMeshFromSamples).
  public partial class AxisSet {
    public virtual Vector3 BasisX => AxisX;

    public virtual Vector3 BasisY => AxisY;

    public virtual Vector3 BasisZ => AxisZ;
  }
}
