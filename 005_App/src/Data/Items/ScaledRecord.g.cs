namespace Data.Items;
public partial class ScaledRecord
{
    public virtual double Minimum
    {
        get => _minimum;
        set => _minimum = value;
    }
    public virtual double Maximum
    {
        get => _maximum;
        set => _maximum = value;
    }
    public virtual double Opening
    {
        get => _opening;
        set => _opening = value;
    }
    public virtual double Closing
    {
        get => _closing;
        set => _closing = value;
    }
    public virtual double Peak
    {
        get => _peak;
        set => _peak = value;
    }
    public virtual double Trough
    {
        get => _trough;
        set => _trough = value;
    }
    public virtual int Steps
    {
        get => _steps;
        set => _steps = value;
    }
}
