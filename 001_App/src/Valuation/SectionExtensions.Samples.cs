// The sample lambdas of SectionExtensions (ToWeighted(EntryList), ComputeLoadTotal,
// ComputeWeightedSum): a Models.Sample holds one node (Details) and one number (Weight); the cache
// fields of DelegateCache (LoadFlagA-C, LoadToSection, LoadToValue, LoadNotZero, LoadPositive,
// LoadMagnitude, SectionValueFunc) are typed so. The hidden "Dun" is the node, "DuO" the weight; a
// node scaled by a weight is its Factor times it.
using App.Graph2;
using Sample = Models.Sample;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        private static bool HasDun(this Sample sample) => sample?.Details != null;

        private static bool HasNoDun(this Sample sample) => !HasDun(sample);

        private static bool IsDunEmpty(this Sample sample) => !HasDun(sample);

        private static Node GetDun(this Sample sample) => sample.Details;

        private static double GetDuO(this Sample sample) => sample.Weight;

        private static double ScaleByCurve(this Node node, double weight) => node.Weight * weight;

        /// <summary>
        /// The pivot curve of a binding: the pivot itself, null when there is none, which GetShape
        /// skips with a warning (GetShape of an entry group collects its entries' sections through
        /// DelegateCache.GetSectionFromItem).
        /// </summary>
        private static Geometry.Curve2 GetPivotCurve(Model.IPivotBinding k) => k?.Pivot;

        private sealed partial class DelegateCache
        {
            internal bool LacksDun(Sample sample) => HasNoDun(sample);

            internal bool HasDunPresent(Sample sample) => HasDun(sample);

            internal double GetDuOValue(Sample sample) => GetDuO(sample);

            // ComputeSumOfItems' value of a batch record (its cache field SetValueSelector is a
            // Func<Element3, double>): the record's measure, the one number the library reads off
            // an Element3.
            internal double ComputeQuoteValue(Geometry.Element3 record) => App.Geometry.GeometryExtensions3.GetMeasure(record);
        }
    }
}
