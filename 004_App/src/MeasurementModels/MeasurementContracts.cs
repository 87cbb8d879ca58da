using System.Collections.Generic;

namespace MeasurementModels
{
    public interface KP { }

    public class SampleEntry : ModelBase, IIdentified { }

    public enum EO
    {
        wi
    }

    public enum Em
    {
        wA
    }

    public enum EP
    {
        wR
    }
}

namespace x3d03648e77019a9a
{
    /// <summary>Marker of a sample container or a branch node.</summary>
    public interface Ko { }
}
