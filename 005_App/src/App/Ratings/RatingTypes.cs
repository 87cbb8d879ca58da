/*
 * Rating enums (sixteen scores, five tiers, seven bands), plus a rating record contract with low,
 * high, average and spread values, a label and a band.
 */
namespace App.Ratings
{
    public enum RatingScore
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        Value10,
        Value11,
        Value12,
        Value13,
        Value14,
        Value15
    }

    public enum RatingTier
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum RatingBand
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6
    }

    /// <summary>
    /// The record is also an IBoundsLimit, so it carries the key-tagged Limit, and IBoundsLimit
    /// already brings IDisplayable, IProperties and IDescribable.
    /// </summary>
    public interface IRatingRecord : Core.IProperties, Core.IDescribable, App.Bounds.IDisplayable, Core.IHasKey, App.Bounds.IBoundsLimit
    {
        double Low
        {
            get;
            set;
        }
        double High
        {
            get;
            set;
        }
        double Average
        {
            get;
            set;
        }
        string Label
        {
            get;
            set;
        }
        RatingBand Band
        {
            get;
            set;
        }
        /// <summary>
        /// Nothing here ties Spread or Average to Low and High, so each is set on its own.
        /// </summary>
        double Spread
        {
            get;
            set;
        }
    }
}
