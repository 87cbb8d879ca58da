// Forces.IExtent's two bounds (Upper, Lower) have no counterpart in these records: Valuation reads
// Upper as the bar diameter and Lower as the head space (SectionExtensions.Depth.cs messages), checked
// against the records' own lengths, and none of the records' values is either (with Upper = the
// first value, the check "first length at least the head space, 2 or 3.5 times Upper" could never
// pass). So each record carries them as plain stored values, set by whoever builds the record;
// unset they are 0, which the checks reject
// ("diameter must be above 0.000001 m").
namespace App.Metrics
{
    public partial class Sextet
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class Octet
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetTwo
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class OctetTwo
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetThree
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class Quartet
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class Quintet
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetFour
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class LabeledTriple
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class QuintetRecord
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class OctetRecord
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class OctetSeries
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class OctetBlock
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetRecord
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetSeries
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class OctetPanel
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetRecord
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetSeries
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetBlock
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class FlaggedSextetValues
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class QuintetValues
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetBounds
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetOffsets
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetRange
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetSample
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetValues
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SeptetWindow
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetBounds
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetRange
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class SextetValues
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }
}
