using App.Contracts3;

namespace Analytics;

/// <summary>
/// Holds one value of any type with an integer rank and an active flag, which start at 0 and false.
/// Nothing here ties the rank or the flag to the value.
/// </summary>
public class ValueHolder<A> : IRecord
{
    private A value;

    private int rank = 0;

    private bool isActive = false;

    public virtual A Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }

    public virtual int Rank
    {
        get
        {
            return rank;
        }
        set
        {
            rank = value;
        }
    }

    public virtual bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }
}
