// Used by part 007's family loader (compiled in 001).
namespace Loading
{
    /// <summary>
    /// The family library: a folder of family files, one subfolder per category, and how a family that
    /// is already in the project is treated when it is loaded again. It is 001's Options.DeviceState
    /// with a folder; its reload flags are DeviceState's IsOnline ("overwrite the family") and IsReady
    /// ("overwrite parameter values"), which RevitExtensions.FamilyLoadOptions reads.
    /// </summary>
    public class FamilyLibrary : Options.DeviceState
    {
        public virtual string Folder { get; set; }
    }
}
