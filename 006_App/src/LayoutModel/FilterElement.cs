namespace LayoutModel
{
    /// <summary>
    /// One tag setting row (the settings editor's rows derive from it): the
    /// category it tags, the tag category whose tag type it places, its name and whether it is on.
    /// The scope calls of the callers reach the row itself.
    /// </summary>
    public partial class FilterElement
    {
        private bool enabled;
        private long categoryId;
        private int tagCategoryId;
        private string name;

        public FilterElement GetScope() => this;

        public void SetEnabled(bool value) => enabled = value;

        public bool IsEnabled() => enabled;

        public void SetCategoryId(long value) => categoryId = value;

        public long GetCategoryId() => categoryId;

        public void SetTagCategoryId(int value) => tagCategoryId = value;

        public int GetTagCategoryId() => tagCategoryId;

        public void SetName(string value) => name = value;

        public string GetName() => name;
    }
}
