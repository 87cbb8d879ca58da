namespace Data.Items;
public partial class ExtendedRecord
{
    public virtual double Weight
    {
        get => _weight;
        set => _weight = value;
    }
    public virtual double Score
    {
        get => _score;
        set => _score = value;
    }
    public virtual double Rank
    {
        get => _rank;
        set => _rank = value;
    }
    public virtual double Offset
    {
        get => _offset;
        set => _offset = value;
    }
    public virtual double Scale
    {
        get => _scale;
        set => _scale = value;
    }
    public virtual double Margin
    {
        get => _margin;
        set => _margin = value;
    }
    public virtual double Padding
    {
        get => _padding;
        set => _padding = value;
    }
    public virtual double Tolerance
    {
        get => _tolerance;
        set => _tolerance = value;
    }
    public virtual double Threshold
    {
        get => _threshold;
        set => _threshold = value;
    }
    public virtual double Limit
    {
        get => _limit;
        set => _limit = value;
    }
    public virtual double Capacity
    {
        get => _capacity;
        set => _capacity = value;
    }
    public virtual double Ratio
    {
        get => _ratio;
        set => _ratio = value;
    }
    public virtual double Factor
    {
        get => _factor;
        set => _factor = value;
    }
    public virtual double Amount
    {
        get => _amount;
        set => _amount = value;
    }
    public virtual double Total
    {
        get => _total;
        set => _total = value;
    }
    public virtual double Balance
    {
        get => _balance;
        set => _balance = value;
    }
    public virtual double Reserve
    {
        get => _reserve;
        set => _reserve = value;
    }
    public virtual double Discount
    {
        get => _discount;
        set => _discount = value;
    }
    public virtual double Surcharge
    {
        get => _surcharge;
        set => _surcharge = value;
    }
    public virtual double Fee
    {
        get => _fee;
        set => _fee = value;
    }
    public virtual string Label
    {
        get => _label;
        set => _label = value;
    }
    public virtual string Code
    {
        get => _code;
        set => _code = value;
    }
}
