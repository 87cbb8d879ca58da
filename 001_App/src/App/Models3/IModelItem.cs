namespace App.Models3
{
    /// <summary>
    /// Written from its implementers (Plan, Region, Track name it in their base lists; nothing
    /// reads a member of it): a marker of the model items.
    /// </summary>
    public interface IModelItem
    {
    }
}
