namespace Models2
{
    /// <summary>Marker of a layout or shape record.</summary>
    public interface IShapeRecord { }

    /// <summary>An entry of a profile.</summary>
    public class ProfileEntry : DataEntityBase, IIdentified { }

    public enum EO
    {
        wA
    }

    public enum Eq
    {
        wR
    }

    public enum Ep
    {
        wi
    }
}

namespace x3d03648e77019a9a
{
    /// <summary>Marker of a profile or batch record.</summary>
    public interface Kb { }
}
