namespace SharedModels
{
    // The base of the tag filter's element links (App.Codes.ElementLink); no built code calls a member
    // of it yet.
    public interface IModelItem
    {
    }

    public class ModelItem : IModelItem
    {
        /// <summary>What kind of item this is (a tagging run tells its items' categories apart by it).</summary>
        public virtual string GetDiagnosticCategorySignature() => GetType().Name;
    }
}
