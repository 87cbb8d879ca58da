namespace LayoutModel
{
    /// <summary>
    /// The row's tag category as an id, as the review of a view's tags reads it to collect the view's
    /// tags of the rows.
    /// </summary>
    public partial class FilterElement
    {
        public Autodesk.Revit.DB.ElementId CategoryId => new Autodesk.Revit.DB.ElementId(tagCategoryId);
    }
}
