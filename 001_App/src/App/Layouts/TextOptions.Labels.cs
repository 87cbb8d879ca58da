// ILayoutItem.Labels stands in TextOptions as its one list of strings (as in LayoutItems.Labels.cs).
using System.Collections.Generic;

namespace App.Layouts
{
    public partial class TextOptions
    {
        List<string> ILayoutItem.Labels { get => Captions; set => Captions = value; }
    }
}
