namespace ItemRecords
{
    /// <summary>An item of an item set.</summary>
    public class ItemRecord : ModelBase, IIdentified { }
}
