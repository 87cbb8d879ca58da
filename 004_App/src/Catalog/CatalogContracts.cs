namespace Catalog
{
    /// <summary>Base of the catalogue's options.</summary>
    public class OptionBase : ModelBase { }

    /// <summary>Marker of a product description.</summary>
    public interface IProductInfo { }

    /// <summary>Marker of a list that items are picked from.</summary>
    public interface IItemSource { }
}
