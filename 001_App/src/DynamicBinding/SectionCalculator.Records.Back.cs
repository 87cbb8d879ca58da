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
    public static partial class SectionCalculator
    {
        /// <summary>
        /// Builds a factor per member as (sum of components × load strength) / schedule Metric0.
        /// Labels and keys must all resolve, and any mismatch returns null for the whole call.
        /// </summary>
        public static List<ScalarFactors> ResolveMemberResults(List<LabeledRecord> members, List<DataRecord> records, List<IAnalysisBase> loads, Type keyType = null)
        {
            if (Cloner.ReportIfNullOrEmpty(members, StringTable.Text010(), StringTable.MemberResultsName())
                || members.Any(item => DynamicBindingHelpers.Validate(item, StringTable.MemberResultsName(), StringTable.Text010()))
                || Cloner.ReportIfNullOrEmpty(loads, StringTable.Text010(), StringTable.MemberResultsName())
                || loads.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.MemberResultsName()))
                || Cloner.ReportIfNullOrEmpty(records, StringTable.Text010(), StringTable.MemberResultsName())
                || records.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.MemberResultsName())))
            {
                return null;
            }

            Dictionary<string, IAnalysisBase> loadsByName = loads.ToDictionary(item => item.Name);
            keyType = Cloner.ResolveKeyType((IEntity)records.First(), keyType);

            if (keyType == null) return null;

            // Record keys must be unique when converted to string, or ToDictionary throws. The
            // same applies to load names above.
            Dictionary<string, DataRecord> recordsByKey = records.ToDictionary(item => ((IValueHolder)item.Collection[keyType]).Value.ToString());

            List<ScalarFactors> result = new List<ScalarFactors>();

            foreach (LabeledRecord member in members)
            {
                if (loadsByName.TryGetValue(member.Label2, out IAnalysisBase load) && recordsByKey.TryGetValue(member.PrimaryKey.ToString(), out DataRecord record))
                {
                    if (DynamicBindingHelpers.Validate(record.Schedule, StringTable.Text010(), StringTable.MemberResultsName())) return null;

                    double metric = record.Schedule.Metric0;

                    double componentSum = SumComponents(member);

                    double strength = load.Strength;

                    double factor = componentSum * strength / metric;

                    result.Add(new ScalarFactors()
                    {
                        Factor = factor,
                        Source = load
                    });
                }
                else
                {
                    Logger.Error(StringTable.IdMismatchMessage());
                    return null;
                }
            }

            return result;
        }
    }
}
