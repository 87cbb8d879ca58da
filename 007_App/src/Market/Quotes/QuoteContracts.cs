// The contracts the quote records (Market/Quotes) implement, the instrument a snapshot refers to,
// the kinds and band modes, the curve of the pricing inputs (in the namespace PricingCurves that
// PricingInputs.cs imports), and the markers on the tertiary and quinary levels. Nothing reads a
// member of them.
using System;

namespace Market.Quotes
{
    public interface IRecord { }

    public interface IDescribed { }

    public interface IInstrument { }

    public class BandProfileB { }

    public enum InstrumentKind { Default }

    public enum BandModeKind { Default }

    public enum BandModeSetting { Default }
}

namespace PricingCurves
{
    public class PricingCurve { }
}

namespace App.Descriptors
{
    /// <summary>Marks a tertiary level value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TertiaryMarkerAttribute : Attribute { }

    /// <summary>Marks a quinary level value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class QuinaryMarkerAttribute : Attribute { }
}
