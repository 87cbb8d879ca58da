// Used by part 007's content and header records (compiled in 001 for its family loader): the record
// contracts and the placement and display settings the records hold.
using ModelBases;

namespace Models
{
    /// <summary>Marker of a content record.</summary>
    public interface IContentModel { }

    /// <summary>Marker of a header record.</summary>
    public interface IHeaderModel { }

    /// <summary>The level a content record is placed on.</summary>
    public class PlacementLevelSource : ModelBase { }

    /// <summary>The display style of a content record.</summary>
    public class DisplayStyle : ModelBase { }
}

// Part 007's header record imports this namespace (its filter records stay in 007).
namespace Filters { }
