/*
 * Compares two DataTable objects and is where table diffs begin. It filters by table name, reports
 * differing row and column counts, then hands each column pair and each row pair, matched by
 * position, back to RootComparer so the column and row comparers handle them. Columns are compared
 * before rows; when the difference limit is reached during the column pass, rows are skipped.
 * Every level writes into the same parms.Result.
 */
using KellermanSoftware.CompareNetObjects;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using KellermanSoftware.CompareNetObjects.TypeComparers;

namespace Diffing
{
    public class DataTableComparer : BaseTypeComparer
    {
        public DataTableComparer(RootComparer rootComparer) : base(rootComparer)
        {
        }

        public override bool IsTypeMatch(Type type1, Type type2)
        {
            if (type1 == null || type2 == null) return false;

            return type1 == typeof(DataTable) && type2 == typeof(DataTable);
        }

        public override void CompareType(CompareParms parms)
        {
            //Expecting parms.Object1 == DataTable
            DataTable table1 = (parms.Object1 as DataTable);
            DataTable table2 = (parms.Object2 as DataTable);

            // A null on either side returns with no difference recorded.
            if (table1 == null || table2 == null)
                return;

            // Table names are checked against the same MembersToInclude and MembersToIgnore lists
            // that the row comparer uses for column names. A non-empty include list must therefore
            // name the table as well as its columns for any cell to be compared.
            if (parms.Config.MembersToInclude.Count > 0 && !parms.Config.MembersToInclude.Contains(table1.TableName))
                return;

            if (parms.Config.MembersToInclude.Count == 0 && parms.Config.MembersToIgnore.Contains(table1.TableName))
                return;

            // A row count mismatch is recorded but does not stop the comparison. With 3 rows
            // against 5, the difference shows 3 and 5 under the row-count label, and rows 0 to 2
            // are still compared.
            if (table1.Rows.Count != table2.Rows.Count)
            {
                Difference difference = new Difference
                {
                    ParentObject1 = parms.ParentObject1,
                    ParentObject2 = parms.ParentObject2,
                    PropertyName = parms.BreadCrumb,
                    Object1Value = table1.Rows.Count.ToString(CultureInfo.InvariantCulture),
                    Object2Value = table2.Rows.Count.ToString(CultureInfo.InvariantCulture),
                    ChildPropertyName = Resources.StringTable.RowCountLabel(),
                    Object1 = parms.Object1,
                    Object2 = parms.Object2,
                };

                AddDifference(parms.Result, difference);

                if (parms.Result.ExceededDifferences)
                    return;
            }

            // A true result means the difference limit was reached inside the column pass, so rows
            // are not compared.
            if (CompareColumns(parms)) return;

            CompareRows(parms);
        }

        /// <summary>
        /// Returns true only when the limit was exceeded. A column count mismatch alone is
        /// recorded, the overlapping columns are still compared, and the method returns false.
        /// </summary>
        private bool CompareColumns(CompareParms parms)
        {
            var t1 = parms.Object1 as DataTable;
            var t2 = parms.Object2 as DataTable;
            // CompareType already returns on a non-table, so these throws do not fire on that
            // path.
            if (t1 == null) throw new ArgumentException(Resources.StringTable.FirstTableMissing());
            if (t2 == null) throw new ArgumentException(Resources.StringTable.SecondTableMissing());
            if (t1.Columns.Count != t2.Columns.Count) {
                Difference difference = new Difference {
                    ParentObject1 = parms.ParentObject1,
                    ParentObject2 = parms.ParentObject2,
                    PropertyName = parms.BreadCrumb,
                    Object1Value = t1.Columns.Count.ToString(CultureInfo.InvariantCulture),
                    Object2Value = t2.Columns.Count.ToString(CultureInfo.InvariantCulture),
                    ChildPropertyName = Resources.StringTable.ColumnCountLabel(),
                    Object1 = parms.Object1,
                    Object2 = parms.Object2,
                };
                AddDifference(parms.Result, difference);
                if (parms.Result.ExceededDifferences) return true;
            }

            // Columns are paired by ordinal, not by name, so a column moved to another position
            // shows up as property differences at each affected position.
            foreach (var i in Enumerable.Range(0, Math.Min(t1.Columns.Count, t2.Columns.Count))) {
                // The breadcrumb carries the columns label and the zero-based index; for example,
                // the second column gets index 1.
                var localBreadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, Resources.StringTable.ColumnsLabel(), string.Empty, i);

                var param = new CompareParms {
                    Result = parms.Result,
                    Config = parms.Config,
                    ParentObject1 = parms.Object1,
                    ParentObject2 = parms.Object2,
                    Object1 = t1.Columns[i],
                    Object2 = t2.Columns[i],
                    BreadCrumb = localBreadCrumb
                };

                RootComparer.Compare(param);
                if (parms.Result.ExceededDifferences) return true;
            }

            return false;
        }

        private void CompareRows(CompareParms parms)
        {
            var t1 = parms.Object1 as DataTable;
            var t2 = parms.Object2 as DataTable;
            if (t1 == null) throw new ArgumentException(Resources.StringTable.FirstTableMissing());
            if (t2 == null) throw new ArgumentException(Resources.StringTable.SecondTableMissing());
            // Rows are paired by index. Rows beyond the shorter table appear only in the row count
            // difference recorded earlier.
            for (var i = 0; i < Math.Min(t1.Rows.Count, t2.Rows.Count); i++) {
                var localBreadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, Resources.StringTable.RowsLabel(), string.Empty, i);

                var param = new CompareParms {
                    Result = parms.Result,
                    Config = parms.Config,
                    ParentObject1 = parms.Object1,
                    ParentObject2 = parms.Object2,
                    Object1 = t1.Rows[i],
                    Object2 = t2.Rows[i],
                    BreadCrumb = localBreadCrumb
                };

                RootComparer.Compare(param);
                // Stops after the first row pair that pushes the result past the limit.
                if (parms.Result.ExceededDifferences) return;
            }
        }
    }
}
