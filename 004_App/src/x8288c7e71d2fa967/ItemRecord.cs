namespace x8288c7e71d2fa967
{
    /// <summary>An item of an item set.</summary>
    public class ItemRecord : ModelBase, IIdentified { }
}
