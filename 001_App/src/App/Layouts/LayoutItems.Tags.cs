// Models5.ITagCollections.TagsA/TagsB (ModelFactory.CreateOptionsForType fills them) stand in each
// layout record as its two object lists, in their order.
using System.Collections.Generic;

namespace App.Layouts
{
    public partial class RenderSettings
    {
        List<object> Models5.ITagCollections.TagsA { get => Items; set => Items = value; }
        List<object> Models5.ITagCollections.TagsB { get => Extras; set => Extras = value; }
    }

    public partial class StyleOptions
    {
        List<object> Models5.ITagCollections.TagsA { get => Tags; set => Tags = value; }
        List<object> Models5.ITagCollections.TagsB { get => Notes; set => Notes = value; }
    }

    public partial class ShapeOptions
    {
        List<object> Models5.ITagCollections.TagsA { get => Points; set => Points = value; }
        List<object> Models5.ITagCollections.TagsB { get => Hints; set => Hints = value; }
    }

    public partial class TextOptions
    {
        List<object> Models5.ITagCollections.TagsA { get => Runs; set => Runs = value; }
        List<object> Models5.ITagCollections.TagsB { get => Spans; set => Spans = value; }
    }
}
