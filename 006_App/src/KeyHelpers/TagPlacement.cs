using System.Collections.Generic;
using LayoutModel;

namespace KeyHelpers
{
    /// <summary>
    /// The tag settings of a run: the setting rows that apply, each for
    /// one category of elements.
    /// </summary>
    public partial class TagPlacement
    {
        private readonly List<FilterElement> filters = new List<FilterElement>();

        public List<FilterElement> GetFilters() => filters;
    }
}
