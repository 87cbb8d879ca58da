namespace Data.Items;
public partial class BoundsRecord
{
    public virtual double Left
    {
        get => _left;
        set => _left = value;
    }
    public virtual double Top
    {
        get => _top;
        set => _top = value;
    }
    public virtual double Right
    {
        get => _right;
        set => _right = value;
    }
    public virtual double Bottom
    {
        get => _bottom;
        set => _bottom = value;
    }
    public virtual double Width
    {
        get => _width;
        set => _width = value;
    }
    public virtual double Height
    {
        get => _height;
        set => _height = value;
    }
    public virtual double Depth
    {
        get => _depth;
        set => _depth = value;
    }
    public virtual bool Visible
    {
        get => _visible;
        set => _visible = value;
    }
    public virtual bool Enabled
    {
        get => _enabled;
        set => _enabled = value;
    }
}
