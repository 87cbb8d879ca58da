namespace Data.Items;
public partial class LabelledRecord
{
    public virtual double Start
    {
        get => _start;
        set => _start = value;
    }
    public virtual double End
    {
        get => _end;
        set => _end = value;
    }
    public virtual double Step
    {
        get => _step;
        set => _step = value;
    }
    public virtual string Title
    {
        get => _title;
        set => _title = value;
    }
    public virtual string Note
    {
        get => _note;
        set => _note = value;
    }
    public virtual double Low
    {
        get => _low;
        set => _low = value;
    }
    public virtual double High
    {
        get => _high;
        set => _high = value;
    }
    public virtual double Mid
    {
        get => _mid;
        set => _mid = value;
    }
}
