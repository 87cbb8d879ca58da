/*
 * Adds a CompareNetObjects type comparer for pairs of `DataRow` objects. Cells are paired by
 * column index and filtered by the include list, the ignore list and the read-only setting. A cell
 * that is `DBNull` on only one side, or a row that is deleted on only one side, is reported at
 * once and ends the row's comparison. Any other cell pair goes to the root comparer, which stops
 * when the shared result exceeds its difference limit.
 */
using KellermanSoftware.CompareNetObjects;
using KellermanSoftware.CompareNetObjects.TypeComparers;
using System;
using System.Data;
using System.Linq;
using Contouring.Text;
using Diagnostics2;

namespace ObjectComparison
{
    public class DataRowComparer : BaseTypeComparer
    {
        public DataRowComparer(RootComparer rootComparer) : base(rootComparer)
        {
        }

        /// <summary>
        /// Matches only when both types are exactly `DataRow`.
        /// </summary>
        public override bool IsTypeMatch(Type type1, Type type2)
        {
            if (type1 == null || type2 == null)
                return false;

            if (type1 == typeof(DataRow))
                return type2 == typeof(DataRow);

            return false;
        }

        /// <summary>
        /// Either value being null or not a `DataRow` ends the comparison with no difference.
        /// </summary>
        public override void CompareType(CompareParms parms)
        {
            var t1 = parms.Object1 as DataRow;
            var t2 = parms.Object2 as DataRow;

            if (t1 == null || t2 == null)
            {
                return;
            }

            // Two deleted rows share their state and neither has cells to read, so they do not
            // differ.
            if (t1.RowState == DataRowState.Deleted && t2.RowState == DataRowState.Deleted)
            {
                return;
            }

            // True exactly when one row is deleted and the other is not.
            bool oneDeleted = (t1.RowState == DataRowState.Deleted) ^ (t2.RowState == DataRowState.Deleted);
            // Only the shared leading columns are compared, so extra columns on the wider table
            // are ignored. Names come from the first row's table. The ignore list is consulted
            // only when the include list is empty. For example, include {"Id"} with ignore {"Id"}
            // still compares `Id`. Read-only columns are skipped unless `CompareReadOnly` is set.
            for (int i = 0; i < Math.Min(t2.Table.Columns.Count, t1.Table.Columns.Count); i++)
            {
                //just compare the members that we want to 
                if (parms.Config.MembersToInclude.Count <= 0 ||
                    parms.Config.MembersToInclude.Contains(t1.Table.Columns[i].ColumnName))
                {
                    //skip the members that we want to ignore 
                    if (parms.Config.MembersToInclude.Count != 0 ||
                        !parms.Config.MembersToIgnore.Contains(t1.Table.Columns[i].ColumnName))
                    {
                        //skip the ReadOnly properties
                        if (parms.Config.CompareReadOnly || !t1.Table.Columns[i].ReadOnly)
                        {
                            //simplistic condition to not compare to DBnull.Value values
                            if (oneDeleted || !(t1.IsNull(i) && t2.IsNull(i)))
                            {
                                // Cells that are null on both sides are skipped, unless one row is
                                // deleted. The `||` short-circuits, so `IsNull` is not evaluated
                                // on the rows in that case.
                                string breadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, string.Empty, string.Empty, t1.Table.Columns[i].ColumnName);

                                // Because both-null cells were filtered out above, reaching this
                                // branch means only the first cell is null. The `return` ends the
                                // whole row comparison, not just this column.
                                if (!oneDeleted && t1.IsNull(i))
                                {
                                    //Object 1 is DbNull
                                    Difference difference = new Difference();
                                    difference.ParentObject1 = parms.ParentObject1;
                                    difference.ParentObject2 = parms.ParentObject2;
                                    difference.PropertyName = breadCrumb;
                                    difference.Object1Value = StringTable.DbNullLabel();
                                    difference.Object2Value = NiceString(t2[i]);
                                    difference.Object1 = parms.Object1;
                                    difference.Object2 = parms.Object2;

                                    AddDifference(parms.Result, difference);
                                    return;
                                }
                                else if (!oneDeleted && t2.IsNull(i))
                                {
                                    //Object 2 is DbNull
                                    Difference difference = new Difference();
                                    // Mirror of the case above, with the second cell null and the
                                    // first shown through `NiceString`.
                                    difference.ParentObject1 = parms.ParentObject1;
                                    difference.ParentObject2 = parms.ParentObject2;
                                    difference.PropertyName = breadCrumb;
                                    difference.Object1Value = NiceString(t1[i]);
                                    difference.Object2Value = StringTable.DbNullLabel();
                                    difference.Object1 = parms.Object1;
                                    difference.Object2 = parms.Object2;
                                    AddDifference(parms.Result, difference);
                                    return;
                                }
                                else if ((t1.RowState == DataRowState.Deleted) ^ (t2.RowState == DataRowState.Deleted))
                                {
                                    // Reached only when exactly one row is deleted. It records the
                                    // two row states, such as "Deleted" against "Modified", under
                                    // the breadcrumb of the first column that passes the filters,
                                    // then stops the row.
                                    Difference difference = new Difference();
                                    difference.ParentObject1 = parms.ParentObject1;
                                    difference.ParentObject2 = parms.ParentObject2;
                                    difference.PropertyName = breadCrumb;
                                    difference.Object1Value = t1.RowState.ToString();
                                    difference.Object2Value = t2.RowState.ToString();
                                    difference.Object1 = parms.Object1;
                                    difference.Object2 = parms.Object2;
                                    AddDifference(parms.Result, difference);
                                    return;
                                }
                                else
                                {
                                    //here's the actual members comparison between then two DataRows
                                    CompareParms childParms = new CompareParms();
                                    // The child shares the result and the config, and takes the
                                    // two rows as its parents, so the cell's difference is
                                    // reported against this row.
                                    childParms.Result = parms.Result;
                                    childParms.Config = parms.Config;
                                    childParms.ParentObject1 = parms.Object1;
                                    childParms.ParentObject2 = parms.Object2;
                                    childParms.Object1 = t1[i];
                                    childParms.Object2 = t2[i];
                                    childParms.BreadCrumb = breadCrumb;

                                    RootComparer.Compare(childParms);

                                    // Stops checking further columns once the shared difference
                                    // limit is reached.
                                    if (parms.Result.ExceededDifferences)
                                        return; //stop the process
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
