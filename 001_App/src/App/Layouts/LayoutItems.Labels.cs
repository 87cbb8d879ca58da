// ILayoutItem.Labels stands in each layout record as its one list of strings, under another name.
using System.Collections.Generic;

namespace App.Layouts
{
    public partial class RenderSettings
    {
        List<string> ILayoutItem.Labels { get => Labels3; set => Labels3 = value; }
    }

    public partial class StyleOptions
    {
        List<string> ILayoutItem.Labels { get => Names; set => Names = value; }
    }
}
