namespace Valuation
{
    public static partial class ShapeFactory
    {
        // Geometry4/DynamicBinding/Valuation name CreateNode(Element2) so: the node of one linked element.
        public static App.Graph2.Node ToNode(App.Graph2.Element2 a) => CreateNode(a);
    }
}
