namespace Models5
{
    /// <summary>
    /// Marker of the configuration and filter nodes (settings, named nodes, groups); run-time
    /// dispatch and type checks pick the behaviour of each node type.
    /// </summary>
    public interface ConfigBase { }

    /// <summary>
    /// Marker of the configuration nodes that hold other nodes (item groups, child groups,
    /// references); their children are read by GetNestedChildren.
    /// </summary>
    public interface CompositeFilterNode : ConfigBase { }
}

namespace Models5
{
    /// <summary>
    /// Configuration nodes that carry two tag lists (layout and style options); a repository
    /// hands them to its sub-element extraction. App.Data.Lists.ITagCollections is this interface
    /// with its lists; ModelFactory.CreateOptionsForType fills them through this one, so they
    /// stand here (each layout record's two object lists, in their order).
    /// </summary>
    public interface ITagCollections : ConfigBase
    {
        System.Collections.Generic.List<object> TagsA { get; set; }

        System.Collections.Generic.List<object> TagsB { get; set; }
    }
}
