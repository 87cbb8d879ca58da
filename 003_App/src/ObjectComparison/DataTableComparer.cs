/*
 * Adds a CompareNetObjects type comparer for pairs of `DataTable` objects. The check runs in
 * stages: table-name filtering through the include or ignore list, then row count, then columns
 * (count and then each column by index), then rows by index. Columns and rows are passed back to
 * the root comparer as child comparisons. Each stage checks the shared result's difference limit
 * and stops the later stages once it is exceeded.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using KellermanSoftware.CompareNetObjects;
using KellermanSoftware.CompareNetObjects.TypeComparers;
using Contouring.Text;

namespace ObjectComparison
{
    public class DataTableComparer : BaseTypeComparer
    {
        public DataTableComparer(RootComparer rootComparer) : base(rootComparer)
        {
        }

        /// <summary>
        /// Matches only when both types are exactly `DataTable`.
        /// </summary>
        public override bool IsTypeMatch(Type type1, Type type2)
        {
            if (type1 == null || type2 == null)
                return false;

            if (type1 == typeof(DataTable))
                return type2 == typeof(DataTable);

            return false;
        }

        /// <summary>
        /// Filtering uses only the first table's name. A non-empty include list without that name
        /// skips the table. The ignore list is consulted only when the include list is empty.
        /// </summary>
        public override void CompareType(CompareParms parms)
        {
            var d1 = parms.Object1 as DataTable;
            var d2 = parms.Object2 as DataTable;

            if (d1 == null || d2 == null)
                return;

            if (parms.Config.MembersToInclude.Count > 0 && !parms.Config.MembersToInclude.Contains(d1.TableName))
            {
                return;
            }

            if (parms.Config.MembersToInclude.Count == 0 && parms.Config.MembersToIgnore.Contains(d1.TableName))
            {
                return;
            }

            // A row-count mismatch is recorded but does not end the comparison. For example, 3
            // rows against 5 records "3" against "5", and rows 0 to 2 are still compared below.
            if (d1.Rows.Count != d2.Rows.Count)
            {
                Difference difference = new Difference();
                difference.ParentObject1 = parms.ParentObject1;
                difference.ParentObject2 = parms.ParentObject2;

                difference.PropertyName = parms.BreadCrumb;

                difference.Object1Value = d1.Rows.Count.ToString(CultureInfo.InvariantCulture);
                difference.Object2Value = d2.Rows.Count.ToString(CultureInfo.InvariantCulture);

                difference.ChildPropertyName = StringTable.RowsCountLabel();

                difference.Object1 = parms.Object1;
                difference.Object2 = parms.Object2;

                AddDifference(parms.Result, difference);
                if (parms.Result.ExceededDifferences)
                    return;
            }

            // Returns true only when the difference limit was hit, so the row stage is skipped.
            if (CompareDataTableColumnCollection(parms))
                return;

            CompareDataTableRowCollection(parms);
        }

        /// <summary>
        /// The argument checks matter only for direct calls, since `CompareType` has already ruled
        /// out non-tables. A column-count mismatch is recorded, then columns are compared pairwise
        /// up to the smaller count.
        /// </summary>
        bool CompareDataTableColumnCollection(CompareParms parms)
        {
            var table1 = parms.Object1 as DataTable;
            var table2 = parms.Object2 as DataTable;
            if (table1 == null)
                throw new ArgumentException(StringTable.FirstTableMessage());
            if (table2 == null)
                throw new ArgumentException(StringTable.SecondTableMessage());

            if (table1.Columns.Count != table2.Columns.Count)
            {
                Difference difference = new Difference();
                difference.ParentObject1 = parms.ParentObject1;
                difference.ParentObject2 = parms.ParentObject2;

                difference.PropertyName = parms.BreadCrumb;

                difference.Object1Value = table1.Columns.Count.ToString(CultureInfo.InvariantCulture);
                difference.Object2Value = table2.Columns.Count.ToString(CultureInfo.InvariantCulture);

                difference.ChildPropertyName = StringTable.ColumnsCountLabel();

                difference.Object1 = parms.Object1;
                difference.Object2 = parms.Object2;

                AddDifference(parms.Result, difference);
                if (parms.Result.ExceededDifferences)
                    return true;
            }
            foreach (int index in Enumerable.Range(0, Math.Min(table1.Columns.Count, table2.Columns.Count)))
            {
                // The breadcrumb is built from the columns label and the index, so nested
                // differences read as that column position.
                string breadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, StringTable.ColumnsLabel(), string.Empty, index);

                CompareParms childParms = new CompareParms()
                {
                    Result = parms.Result,
                    Config = parms.Config,

                    ParentObject1 = parms.Object1,
                    ParentObject2 = parms.Object2,

                    Object1 = table1.Columns[index],
                    Object2 = table2.Columns[index],

                    BreadCrumb = breadCrumb
                };
                RootComparer.Compare(childParms);

                if (parms.Result.ExceededDifferences)
                    return true;
            }

            // False means the limit was not reached and the row comparison should proceed.
            return false;
        }

        /// <summary>
        /// Rows are paired purely by position, with no key matching. A row inserted near the top of
        /// one table shifts every later pairing and shows up as differences in all of them.
        /// </summary>
        void CompareDataTableRowCollection(CompareParms parms)
        {
            var table1 = parms.Object1 as DataTable;
            var table2 = parms.Object2 as DataTable;
            if (table1 == null)
                throw new ArgumentException(StringTable.FirstTableMessage());
            if (table2 == null)
                throw new ArgumentException(StringTable.SecondTableMessage());

            // The shorter table bounds the loop. The extra rows were already reported through the
            // row-count difference.
            for (int index = 0; index < Math.Min(table1.Rows.Count, table2.Rows.Count); index++)
            {
                string breadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, StringTable.RowsLabel(), string.Empty, index);

                CompareParms childParms = new CompareParms()
                {
                    Result = parms.Result,
                    Config = parms.Config,

                    ParentObject1 = parms.Object1,
                    ParentObject2 = parms.Object2,

                    Object1 = table1.Rows[index],
                    Object2 = table2.Rows[index],

                    BreadCrumb = breadCrumb
                };
                RootComparer.Compare(childParms);

                // Stops at the first row pair that pushes the shared result past its limit.
                if (parms.Result.ExceededDifferences)
                    return;
            }
        }
    }
}
