/*
 * Adds a CompareNetObjects type comparer for pairs of `DataColumn` objects. It compares fifteen
 * schema properties, one after another, and hands each pair back to the root comparer as a child
 * comparison with its own breadcrumb label. All of them write into the same result, and the work
 * stops early once that result reports the difference limit as exceeded.
 */
using System;
using System.Data;
using KellermanSoftware.CompareNetObjects;
using KellermanSoftware.CompareNetObjects.TypeComparers;
using Contouring.Text;
using Diagnostics2;

namespace ObjectComparison
{
    public class DataColumnComparer : BaseTypeComparer
    {
        public DataColumnComparer(RootComparer rootComparer) : base(rootComparer)
        {
        }

        /// <summary>
        /// Matches only when both types are exactly `DataColumn`, because `==` on `Type` does not
        /// accept subclasses.
        /// </summary>
        public override bool IsTypeMatch(Type type1, Type type2)
        {
            if (type1 == null || type2 == null)
                return false;

            if (type1 == typeof(DataColumn))
                return type2 == typeof(DataColumn);

            return false;
        }

        /// <summary>
        /// A null on either side records no difference. The order of the calls below sets the order
        /// of differences in the report, and so decides which ones are kept once the limit is
        /// reached.
        /// </summary>
        public override void CompareType(CompareParms parms)
        {
            if (parms.Object1 == null || parms.Object2 == null)
                return;

            DataColumn d1 = (DataColumn)parms.Object1;
            DataColumn d2 = (DataColumn)parms.Object2;

            // AllowDBNull
            CompareChildByType(parms, d1, d2, d1.AllowDBNull, d2.AllowDBNull, StringTable.AllowDBNullLabel());

            // AutoIncrement
            CompareChildByType(parms, d1, d2, d1.AutoIncrement, d2.AutoIncrement, StringTable.AutoIncrementLabel());

            // AutoIncrementSeed
            CompareChildByType(parms, d1, d2, d1.AutoIncrementSeed, d2.AutoIncrementSeed,StringTable.AutoIncrementSeedLabel());

            // AutoIncrementStep
            CompareChildByType(parms, d1, d2, d1.AutoIncrementStep, d2.AutoIncrementStep,StringTable.AutoIncrementStepLabel());

            // Caption
            CompareChildByType(parms, d1, d2, d1.Caption, d2.Caption,StringTable.CaptionLabel());

            // ColumnName
            CompareChildByType(parms, d1, d2, d1.ColumnName, d2.ColumnName,StringTable.ColumnNameLabel());

            // DataType
            CompareChildByType(parms, d1, d2, d1.DataType, d2.DataType,StringTable.DataTypeLabel());

            // DefaultValue
            CompareChildByType(parms, d1, d2, d1.DefaultValue, d2.DefaultValue,StringTable.DefaultValueLabel());

            // Expression
            CompareChildByType(parms, d1, d2, d1.Expression, d2.Expression,StringTable.ExpressionLabel());

            // MaxLength
            CompareChildByType(parms, d1, d2, d1.MaxLength, d2.MaxLength,StringTable.MaxLengthLabel());

            // Namespace
            CompareChildByType(parms, d1, d2, d1.Namespace, d2.Namespace, StringTable.NamespaceLabel());

            // Ordinal
            CompareChildByType(parms, d1, d2, d1.Ordinal, d2.Ordinal,StringTable.OrdinalLabel());

            // Prefix
            CompareChildByType(parms, d1, d2, d1.Prefix, d2.Prefix,StringTable.PrefixLabel());

            // ReadOnly
            CompareChildByType(parms, d1, d2, d1.ReadOnly, d2.ReadOnly,StringTable.ReadOnlyLabel());

            // Unique
            CompareChildByType(parms, d1, d2, d1.Unique, d2.Unique,StringTable.UniqueLabel());
        }

        /// <summary>
        /// The limit check comes first, so once the shared result is full every remaining property
        /// is skipped without a breadcrumb or a child comparison. The child shares the parent's
        /// `Result` and `Config`, so its differences land in the same list. Its parent objects are
        /// the two columns, and `p1`/`p2` are boxed as plain objects for the root comparer to
        /// dispatch.
        /// </summary>
        private void CompareChildByType<T>(CompareParms parms, DataColumn d1, DataColumn d2, T p1, T p2, string csName)
        {
            if (parms.Result.ExceededDifferences)
                return;

            string breadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, csName);
            CompareParms childParms = new CompareParms();
            childParms.Result = parms.Result;
            childParms.Config = parms.Config;
            childParms.BreadCrumb = breadCrumb;

            childParms.ParentObject1 = d1;
            childParms.ParentObject2 = d2;

            childParms.Object1 = p1;
            childParms.Object2 = p2;

            RootComparer.Compare(childParms);
        }
    }
}
