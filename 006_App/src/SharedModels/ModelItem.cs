namespace SharedModels
{
    // The base of the tag filter's element links (App.Codes.ElementLink); no built code calls a member
    // of it yet.
    public interface IModelItem
    {
    }

    public class ModelItem : IModelItem
    {
    }
}
