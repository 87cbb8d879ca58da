namespace Configuration2
{
    /// <summary>Tagging settings of a region category (rooms, spaces, areas).</summary>
    public class RegionTagSettings : Annotations2.ExportFilter { }

    /// <summary>Tagging settings of a curve category (ducts, pipes, trays, conduits).</summary>
    public class CurveTagSettings : Annotations2.ExportFilter { }

    /// <summary>Tagging settings of a point category (equipment, fittings, terminals).</summary>
    public class PointTagSettings : Annotations2.ExportFilter { }

    /// <summary>Tagging settings of a category the tagging does not handle.</summary>
    public class OtherTagSettings : Annotations2.ExportFilter { }
}
