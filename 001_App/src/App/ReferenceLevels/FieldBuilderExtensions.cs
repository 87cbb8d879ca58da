/*
 * Tags an extensible-storage field with Revit's length spec, as schema creation does for its XYZ
 * point field.
 */
using Autodesk.Revit.DB;

namespace App.ReferenceLevels
{
    public static class FieldBuilderExtensions
    {
        public static void SetLengthSpec(this Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder fb)
        {
            fb.SetSpec(SpecTypeId.Length);
        }
    }
}
