// ICursored.Cursor stands in LineItem as its one point, Origin2.
namespace Portfolio.Models
{
    public partial class LineItem
    {
        Geometry.Vector3D Model.Nodes.ICursored.Cursor { get => Origin2; set => Origin2 = value; }
    }
}
