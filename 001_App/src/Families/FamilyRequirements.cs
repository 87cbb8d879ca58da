// Missing own types written from their callers (part 007's family loader, compiled in 001).
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Loading;

namespace Families
{
    /// <summary>The families each element type needs loaded in the project (by exact family name).</summary>
    public class FamilyRequirements : Dictionary<Type, List<string>> { }

    /// <summary>Answers the host's reload prompts from the library's two flags.</summary>
    public class FamilyLoadOptions : IFamilyLoadOptions
    {
        private readonly bool overwriteExisting;
        private readonly bool overwriteParameterValues;

        public FamilyLoadOptions(FamilyLibrary library)
        {
            overwriteExisting = library.OverwriteExisting;
            overwriteParameterValues = library.OverwriteParameterValues;
        }

        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameters)
        {
            overwriteParameters = overwriteParameterValues;
            return overwriteExisting;
        }

        public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameters)
        {
            overwriteParameters = overwriteParameterValues;
            source = FamilySource.Family;
            return overwriteExisting;
        }
    }
}
