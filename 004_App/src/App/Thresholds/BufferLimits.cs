/*
 * Holds three integer bounds over ModelBase. The defaults put UpperBound one above LowerBound,
 * 14129 against 14128, with a Step of 10, and the setters store any int as given.
 */
namespace App.Thresholds;

using System.ComponentModel.DataAnnotations;
using ModelBases;

public class BufferLimits : ModelBase
{
    public virtual int LowerBound
    {
        get => lowerBound;
        set => lowerBound = value;
    }

    private int lowerBound = 14128;

    public virtual int UpperBound
    {
        get => upperBound;
        set => upperBound = value;
    }

    private int upperBound = 14129;

    public virtual int Step
    {
        get => step;
        set => step = value;
    }

    private int step = 10;

}
