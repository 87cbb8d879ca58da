namespace ReportBlocks
{
    /// <summary>The header block of an export.</summary>
    public class HeaderBlock : ModelBase, IIdentified { }

    /// <summary>The footer block of an export.</summary>
    public class FooterBlock : ModelBase, IIdentified { }

    /// <summary>The detail block of a metadata record.</summary>
    public class DetailBlock : ModelBase, IIdentified { }

    /// <summary>The source an export reports on.</summary>
    public class ReportSource : ModelBase, IIdentified { }
}
