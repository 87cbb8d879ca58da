namespace Drawing.Annotations
{
    /// <summary>Base of the annotations.</summary>
    public class ShapeBase : ModelBase { }
}
