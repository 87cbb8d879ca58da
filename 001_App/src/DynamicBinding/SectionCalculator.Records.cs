using System;
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Curves;
using App.Geometry;
using App.Quoting;
using App.Ranges;
using App.Models3;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Ledger.Scaling;
using Mechanics;
using Resources;
using Geometry4;

namespace DynamicBinding
{
    // The members of SectionCalculator that read the analysis and schedule records (App.Quoting,
    // App.Ranges, Annotations3).
    public static partial class SectionCalculator
    {

        /// <summary>
        /// Gives each interval of the sorted parameters the index of the nearest lookup key at or
        /// before it. Inserted points look back one or two positions, so index 0 must always be a
        /// lookup key.
        /// </summary>
        private static List<int> GetStoreyIndices(IndexedLookupSet lookupSet, List<double> variations)
        {
            List<int> result = new List<int>();
            List<double> keys = new List<double>(lookupSet.Lookup.Keys);

            for (int i = 0; i < variations.Count - 1; i++)
            {
                bool current = lookupSet.Lookup.ContainsKey(variations[i]);
                bool next = lookupSet.Lookup.ContainsKey(variations[i + 1]);

                if (current)
                {
                    result.Add(lookupSet.Indices[keys.IndexOf(variations[i])]);
                }
                else if (!current && !next)
                {
                    result.Add(lookupSet.Indices[keys.IndexOf(variations[i - 1])]);
                }
                else if (next)
                {
                    if (lookupSet.Lookup.ContainsKey(variations[i - 1]))
                    {
                        result.Add(lookupSet.Indices[keys.IndexOf(variations[i - 1])]);
                    }
                    else
                    {
                        result.Add(lookupSet.Indices[keys.IndexOf(variations[i - 2])]);
                    }
                }
            }

            return result;
        }

        public static ScalarFactors ResolveMemberResults(LabeledDetailedRecord member, List<IFilled> records, List<IAnalysisBase> loads)
        {
            return null;
        }

        public static double SumComponents(this LabeledRecord record)
        {
            return DynamicBindingHelpers.Validate(record, StringTable.SumComponentsName(), StringTable.Text010()) ? 0 : record.Alpha + record.Beta + record.Gamma + record.Delta + record.Epsilon;
        }

        public static double SumComponents(this LabeledDetailedRecord record)
        {
            return DynamicBindingHelpers.Validate(record, StringTable.SumComponentsName(), StringTable.Text010()) ? 0 : record.PrimaryGain + record.SecondaryGain + record.TertiaryGain + record.QuaternaryGain + record.QuinaryGain + record.SenaryGain;
        }
    }
}
