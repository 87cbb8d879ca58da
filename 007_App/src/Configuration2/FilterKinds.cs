namespace Configuration2
{
    /// <summary>Tagging settings of a region category (rooms, spaces, areas).</summary>
    public class x3b6d9877433b160f : Annotations2.ExportFilter { }

    /// <summary>Tagging settings of a curve category (ducts, pipes, trays, conduits).</summary>
    public class x2e07438f2e5a134b : Annotations2.ExportFilter { }

    /// <summary>Tagging settings of a point category (equipment, fittings, terminals).</summary>
    public class x3797fe908a30e1e3 : Annotations2.ExportFilter { }

    /// <summary>Tagging settings of a category the tagging does not handle.</summary>
    public class x9336cf30928095f9 : Annotations2.ExportFilter { }
}
