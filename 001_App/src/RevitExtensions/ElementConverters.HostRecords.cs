// Members of ElementConverters that no file holds, written from their callers in the host-to-model
// conversions (ElementConverters.cs, .3, .7dbdbca4…): only the members those callers use.
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// The family instance's placement as an own frame: the origin and the three axes of its
        /// transform (ConvertFamilyInstance keeps it as the component node's body).
        /// </summary>
        public static Mechanics.Frame2 GetFrame(this FamilyInstance instance)
        {
            if (instance == null) return null;
            Transform transform = instance.GetTransform();
            return new Mechanics.Frame2(transform.Origin.XyzToPointData(), ToVector(transform.BasisX), ToVector(transform.BasisY), ToVector(transform.BasisZ));
        }
    }
}
