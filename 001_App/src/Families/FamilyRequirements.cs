// Used by part 007's family loader (compiled in 001).
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Loading;

namespace Families
{
    /// <summary>The families each element type needs loaded in the project (by exact family name).</summary>
    public class FamilyRequirements : Dictionary<Type, List<string>> { }
}
