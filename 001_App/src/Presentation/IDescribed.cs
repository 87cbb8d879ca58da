namespace Presentation
{
    /// <summary>
    /// The described-record marker as the style, pricing and analysis records name it; it is
    /// App.Contracts3.IDescribed under the namespace those files import.
    /// </summary>
    public interface IDescribed : App.Contracts3.IDescribed
    {
    }
}
