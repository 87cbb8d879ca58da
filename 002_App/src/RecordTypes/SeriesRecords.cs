namespace RecordTypes
{
    /// <summary>A tag record held by a channel or a profile series.</summary>
    public class TagRecord : DataEntityBase, IIdentified { }

    /// <summary>An item record held by a series.</summary>
    public class ItemRecord : DataEntityBase, IIdentified { }

    /// <summary>A node of a route map.</summary>
    public class RouteNode : DataEntityBase, IIdentified { }

    /// <summary>Marker of a member of a series.</summary>
    public interface ISeriesMember { }

    /// <summary>The category of a labelled item.</summary>
    public enum LabelCategory
    {
        Default
    }
}
