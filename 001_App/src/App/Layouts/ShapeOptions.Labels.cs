// ILayoutItem.Labels stands in ShapeOptions as its one list of strings (as in LayoutItems.Labels.cs).
using System.Collections.Generic;

namespace App.Layouts
{
    public partial class ShapeOptions
    {
        List<string> ILayoutItem.Labels { get => Keys; set => Keys = value; }
    }
}
