using RequestModel;

namespace LayoutModel
{
    public partial class FilterElement
    {
        private RequestSource request = new RequestSource();

        public RequestSource GetRequest() => request;
    }

    /// <summary>
    /// A setting row of dimension-like tags (its leader angle decides the leader end); the category
    /// calls of the callers reach the row itself (<see cref="FilterElement.GetCategoryInfo"/>).
    /// </summary>
    public class DimensionLayoutBase : FilterElement
    {
    }
}
