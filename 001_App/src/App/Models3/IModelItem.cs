namespace App.Models3
{
    /// <summary>
    /// A marker of the model items (Plan, Region, Track); nothing reads a member of it.
    /// </summary>
    public interface IModelItem
    {
    }
}
