namespace ElementTagExport
{
    /// <summary>
    /// Dictionary key of one element: its id value and the id of the link instance that holds it
    /// (-1 for the host document), for ToIdPair and the IExportSettings maps.
    /// </summary>
    public partial class ElementKey2
    {
        public long ElementIdValue { get; set; } = -1;

        public long LinkId { get; set; } = -1;

        public override bool Equals(object obj)
        {
            return obj is ElementKey2 other && other.ElementIdValue == ElementIdValue && other.LinkId == LinkId;
        }

        public override int GetHashCode()
        {
            return (ElementIdValue.GetHashCode() * 397) ^ LinkId.GetHashCode();
        }
    }

    /// <summary>
    /// Key of a hosting space: the space id, the link instance id (-1 for the host document) and
    /// the region (route) of the space's outline (-1: none), for ElementExtensions.Rebar GroupByHost.
    /// </summary>
    public class ElementKey
    {
        public long HostId { get; set; } = -1;

        public long LinkId { get; set; } = -1;

        public int RegionIndex { get; set; } = -1;

        public override bool Equals(object obj)
        {
            return obj is ElementKey other && other.HostId == HostId && other.LinkId == LinkId && other.RegionIndex == RegionIndex;
        }

        public override int GetHashCode()
        {
            return (((HostId.GetHashCode() * 397) ^ LinkId.GetHashCode()) * 397) ^ RegionIndex;
        }
    }

    /// <summary>
    /// Cached sizes of an element, kept per element key in IExportSettings.Overrides.
    /// </summary>
    public partial class CachedDimensions
    {
        public double Width { get; set; }

        public double Height { get; set; }
    }
}
