namespace ElementTagExport
{
    // The view state (Profile) under the names the tag grouping callers give it: MergeAdjacentGroups
    // reads the view plane (Left) and direction (Border) of Layout, FilterElementsByLinkScope the
    // element links and active view of ViewContext.
    public partial class BundleContext
    {
        public ViewExportContext Layout { get => Profile; set => Profile = value; }

        public ViewExportContext ViewContext { get => Profile; set => Profile = value; }
    }
}
