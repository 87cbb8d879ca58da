namespace Data.Items;
public partial class CountedRecord
{
    public virtual string Name
    {
        get => _name;
        set => _name = value;
    }
    public virtual int Count
    {
        get => _count;
        set => _count = value;
    }
    public virtual double Rate
    {
        get => _rate;
        set => _rate = value;
    }
    public virtual double Cost
    {
        get => _cost;
        set => _cost = value;
    }
    public virtual double Price
    {
        get => _price;
        set => _price = value;
    }
}
