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
