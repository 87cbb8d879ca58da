namespace Configuration2
{
    public partial class Viewport2
    {
        // HasMatchingFace(ElementNode) tests the notes only when this is set.
        public virtual bool EnableFaceMatching { get; set; } = false;
    }
}
