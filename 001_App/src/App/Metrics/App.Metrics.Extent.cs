// Forces.IExtent's two bounds (Upper, Lower) have no counterpart in these records: Valuation reads
// Upper as the bar diameter and Lower as the head space (SectionExtensions.4.cs messages), checked
// against the records' own lengths, and none of the records' values is either (with Upper = the
// first value, the check "first length at least the head space, 2 or 3.5 times Upper" could never
// pass). Nothing
// in the first commit shows where they are held, so reading them through IExtent throws.
namespace App.Metrics
{
    public partial class Sextet
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class Octet
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetTwo
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class OctetTwo
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetThree
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class Quartet
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class Quintet
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetFour
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class LabeledTriple
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class QuintetRecord
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class OctetRecord
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class OctetSeries
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class OctetBlock
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetRecord
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetSeries
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class OctetPanel
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetRecord
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetSeries
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetBlock
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class FlaggedSextetValues
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class QuintetValues
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetBounds
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetOffsets
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetRange
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetSample
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetValues
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SeptetWindow
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetBounds
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetRange
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }

    public partial class SextetValues
    {
        double Forces.IExtent.Upper => throw new System.NotSupportedException();
        double Forces.IExtent.Lower => throw new System.NotSupportedException();
    }
}
