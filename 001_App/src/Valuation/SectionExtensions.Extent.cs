// Members of SectionExtensions on the extent records (IExtent) and the linked position: offsets,
// rates, discount factors and the scale factors by model kind.
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Forces;
using Models;
using Resources;

namespace Valuation
{
    public static partial class SectionExtensions
    {

        public static double GetOffset(this LinkedPosition k)
        {
            if(ReportMissing(k, StringTable.Text010(), StringTable.OffsetMethodText())){
                // A missing position yields an offset of 0 after ReportMissing has handled it.
                return 0;
            }
            return k.Exposure.GetOffset();
        }

        public static double GetOffset(this IExtent k)
        {
            if(ReportMissing(k, StringTable.Text010(), StringTable.OffsetMethodText())){
                return 0;
            }
            string n = GetModelKind(k);
            if(n == StringTable.ExtentKindText())
            {
                // The clearance is five times Upper, but never below 0.09, plus Upper itself and
                // the kind factor. For Upper = 0.01 that is max(0.05, 0.09) + 0.01 = 0.10; for
                // Upper = 0.03 it is 0.15 + 0.03 = 0.18, each before the factor is added.
                return Math.Max(5 * k.Upper, 0.09) + k.Upper + GetFactorForKind(k);
            }
            Logger.Error(StringTable.UnsupportedExtentText());
            // Extents of any other model kind log an error and yield 0.
            return 0;
        }

    /// <summary>
    /// The record is checked first, then its exposure is passed on. A missing record gives 0.
    /// </summary>
    public static double ComputeChainedValue(this LinkedPosition k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeRateValueName()) ? 0.0 : ComputeRateValue(k.Exposure);
    }

    public static double ComputeRateValue(this IExtent k)
    {
        if (ReportMissing(k, StringTable.Text010(), StringTable.ComputeRateValueName()))
        {
            return 0.0;
        }

        // Only the one rate kind is supported. Any other kind logs an error and gives 0.
        string text = GetModelKind(k);
        var text2 = text;
        if (text2 != StringTable.RateKindName())
        {
            Logger.Error(StringTable.UnknownRateKindMessage());
            return 0.0;
        }

        // 10·Upper is floored at 0.09 before Upper and the kind factor are added. For example,
        // Upper=0.005 gives max(0.05, 0.09)+0.005+factor = 0.095+factor.
        return Math.Max(10.0 * k.Upper, 0.09) + k.Upper + GetFactorForKind(k);
    }

    public static double ComputeDiscountChain(this LinkedPosition k)
    {
        return ReportMissing(k, StringTable.Text010(), StringTable.ComputeDiscountFactorName()) ? 0.0 : ComputeDiscountFactor(k.Exposure);
    }

    public static double ComputeDiscountFactor(this IExtent k)
    {
        if (ReportMissing(k, StringTable.Text010(), StringTable.ComputeDiscountFactorName()))
        {
            return 0.0;
        }

        string text = GetModelKind(k);
        var text2 = text;
        if (text2 != StringTable.RateKindName())
        {
            Logger.Error(StringTable.UnknownDiscountKindMessage());
            return 0.0;
        }

        return coefficientTable.InterpolateRate(k.Upper);
    }

    /// <summary>
    /// Linear lookup over a key-to-value table. The table must hold at least one entry, because its
    /// first and last keys set the allowed range. Its keys must enumerate in ascending order, since
    /// the scan treats neighbouring entries as an interval. For example, with entries 10→1.0 and
    /// 20→3.0, a query of 15 gives (3.0−1.0)/(20−10)·(15−10)+1.0 = 2.0.
    /// </summary>
    private static double InterpolateRate(this Dictionary<double, double> k, double botm)
    {
        double value = 0.0;
        // An exact key match is taken directly. If the key is absent, value stays 0 and the
        // interpolation below runs instead.
        k.TryGetValue(botm, out value);
        // Queries outside the first..last key range are logged and give 0 rather than being
        // extrapolated.
        if (botm < k.ElementAt(0).Key)
        {
            Logger.Error(StringTable.BelowTableMessage());
            return 0.0;
        }

        if (botm > k.ElementAt(k.Count - 1).Key)
        {
            Logger.Error(StringTable.AboveTableMessage());
            return 0.0;
        }

        // A stored value of exactly 0 also falls through to interpolation. At that key the offset
        // botm−key is 0, so the result is still that stored 0.
        if (value == 0.0)
        {
            for (var i = 0; i < k.Count - 1; i++)
            {
                double key = k.ElementAt(i + 1)
                              .Key;
                // This finds the first key strictly above the query, so the query lies in [key i,
                // key i+1).
                if (key - botm > 0.0)
                {
                    return (value = (k.ElementAt(i + 1)
                                      .Value
                                   - k.ElementAt(i)
                                      .Value) /
                                    (k.ElementAt(i + 1)
                                      .Key
                                   - k.ElementAt(i)
                                      .Key) *
                                    (botm - k.ElementAt(i)
                                             .Key) +
                                    k.ElementAt(i)
                                     .Value);
                }
            }
        }

        return value;
    }

		/// <summary>
		/// A missing extent is reported and yields the Text010 placeholder instead of a kind.
		/// </summary>
		public static string GetModelKind(this IExtent v)
		{
			if (ReportMissing(v, StringTable.Text010(), StringTable.MissingExtentText())) return StringTable.Text010();
			return GetNamespaceSegment(v.GetType());
		}

		/// <summary>
		/// Returns the text after the last separator in the type's namespace. If there is no
		/// separator, LastIndexOf gives -1, the index becomes 0, and the whole namespace is
		/// returned. A type with no namespace gives a null name, and LastIndexOf then throws.
		/// </summary>
		public static string GetNamespaceSegment(this Type v)
		{
			if (v == null) return StringTable.Text010();
			string name = v.Namespace;
			int index = name.LastIndexOf(StringTable.Text166()) + 1;
			string classWithoutNamespace = name.Substring(index, name.Length - index);
			return classWithoutNamespace;
		}

		public static double GetFactorForChain(this LinkedPosition position)
		{
			return ReportMissing(position, StringTable.Text010(), StringTable.MissingFactorSourceText()) ? 0 : GetFactorForKind(position.Exposure);
		}

		public static double GetFactorForKind(this IExtent extent)
		{
			if (ReportMissing(extent, StringTable.Text010(), StringTable.MissingFactorSourceText())) return 0;
			string model = GetModelKind(extent);
			return ScaleByCode(extent.Upper, model);
		}

		/// <summary>
		/// Scales a bare value using the namespace segment of T instead of a live extent, so it
		/// needs no instance.
		/// </summary>
		public static double GetScaledFactor<T>(this double inches) where T : IExtent
		{
			string model = GetNamespaceSegment(typeof(T));
			return ScaleByCode(inches, model);
		}

		/// <summary>
		/// Only the model key from StringTable has a rule: below 0.02 the factor is 2 × inches,
		/// otherwise 3.5 × inches. For example, 0.01 gives 0.02 and 0.04 gives 0.14. Any other
		/// model logs an error and returns 0.
		/// </summary>
		private static double ScaleByCode(this double inches, string model)
		{
			if (model == StringTable.FactorModelKey())
			{
				if (inches < 0.02)
				{
					return 2 * inches;
				}
				else
				{
					return 3.5 * inches;
				}
			}
			Logger.AddError(StringTable.UnknownFactorModelText());
			return 0;
		}

		public static double ConvertedValueToDouble(this ConvertedValue v)
		{
			object value = v;
			// A null value takes the EntryList branch and reaches SumLoadValues as null, which
			// logs the missing list and returns 0. Any other runtime type returns 0.
			if (value == null || value is EntryList) return SumLoadValues(value as EntryList);
			return SumUnknownValues(value);
		}

		/// <summary>
		/// Lookup keys are exact double values, so a key only matches if it is bit-for-bit equal to
		/// one of these entries.
		/// </summary>
		private static readonly Dictionary<double, double> coefficientTable = new Dictionary<double, double>
		{
			{ 0.006, 2.6 },
			{ 0.008, 2.75 },
			{ 0.01, 3.5 },
			{ 0.012, 4.25 },
			{ 0.016, 7.5 },
			{ 0.02, 14 },
			{ 0.025, 30 },
			{ 0.032, 43 },
			{ 0.04, 58 },
		};

		public static double SumLoadValues(this EntryList v)
		{
			if (v == null)
			{
				Logger.AddError(StringTable.MissingEntryListText());
				return 0;
			}
			double allOutputs = 0;
			// Adds the raw weights with no filtering, so zero and negative weights both count.
			foreach (Sample i in v.Entries)
			{
				allOutputs += i.Weight;
			}
			return allOutputs;
		}

		private static double SumUnknownValues(this object v)
		{
			return 0;
		}
    }
}
