namespace Fentetor.Lib
{
    /// <summary>Marker of a view model.</summary>
    public interface IViewModel { }
}

namespace Fentetor.Models.PropertyConstraint
{
    /// <summary>The element filter item under the name the item filters use.</summary>
    public interface ElementFilterItem : x6a2cd1f8a574f009.ElementFilterItem { }
}
