// Written from their callers (Market/Quotes/*): the contracts the quote records implement, the
// instrument a snapshot refers to, the kinds and band modes (only Default is named), the curve of the
// pricing inputs (in the namespace x70f355593ee948a0 that PricingInputs.cs imports), and the markers
// on the tertiary and quinary levels. Which namespace holds which type is not in the source. No caller
// reads a member of them.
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

namespace x70f355593ee948a0
{
    public class oV { }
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
