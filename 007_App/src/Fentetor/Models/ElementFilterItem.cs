namespace Fentetor.Lib
{
    /// <summary>Marker of a view model.</summary>
    public interface IViewModel { }
}

namespace Fentetor.Models.PropertyConstraint
{
    /// <summary>The element filter item under the name the item filters use.</summary>
    public interface ElementFilterItem : ModelBases.ElementFilterItem { }
}
