using System.Windows.Controls;

namespace ElementSelection
{
    // Controls the windows' markup places: each an empty panel the window's own code fills through
    // its DataContext.

    /// <summary>The element list of ElementSelectionDialog.</summary>
    public class ElementListView : UserControl
    {
    }

    /// <summary>The type list beside the filter tree of TypeTreePage.</summary>
    public class TypeListPanel : UserControl
    {
    }

    /// <summary>The search results beside the system tree of TypeTreePage.</summary>
    public class SearchPanel : UserControl
    {
    }
}
