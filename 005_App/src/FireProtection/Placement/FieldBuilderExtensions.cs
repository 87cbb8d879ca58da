/*
 * Adds a shortcut that tags an extensible-storage field with the length spec.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace FireProtection.Placement
{
    public static class FieldBuilderExtensions
    {
        public static void SetLengthSpec(this FieldBuilder fieldBuilder) =>
            fieldBuilder.SetSpec(SpecTypeId.Length);
    }
}
