// Missing own type written from its callers (part 007's family loader, compiled in 001).
using x6a2cd1f8a574f009;

namespace Loading
{
    /// <summary>
    /// The family library: a folder of family files, one subfolder per category, and how a family that
    /// is already in the project is treated when it is loaded again.
    /// </summary>
    public class FamilyLibrary : ModelBase
    {
        public virtual string Folder { get; set; }

        public virtual bool OverwriteExisting { get; set; } = true;

        public virtual bool OverwriteParameterValues { get; set; } = true;
    }
}
