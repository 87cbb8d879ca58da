/*
 * Compares two DataRow objects cell by cell. Columns are walked by ordinal up to the smaller
 * column count and filtered by the configuration's include, ignore and read-only rules. Each
 * remaining cell is either reported directly (null against a value, or a deleted row against a
 * live one) or passed back to RootComparer as a nested comparison. All findings go into the shared
 * parms.Result, and its ExceededDifferences flag ends the loop early.
 */
using System;
using System.Data;
using KellermanSoftware.CompareNetObjects.TypeComparers;

namespace Diffing
{
    public class DataRowComparer : BaseTypeComparer
    {
        public DataRowComparer(KellermanSoftware.CompareNetObjects.RootComparer rootComparer) : base(rootComparer)
        {
        }

        /// <summary>
        /// Exact type equality, so only instances whose runtime type is DataRow itself are handled
        /// here. Rows of a class derived from DataRow do not match.
        /// </summary>
        public override bool IsTypeMatch(Type type1, Type type2)
        {
            if (type1 == null || type2 == null) return false;

            return type1 == typeof(DataRow) &&
                   type2 == typeof(DataRow);
        }

        public override void CompareType(KellermanSoftware.CompareNetObjects.CompareParms parms)
        {
            //Expecting parms.object1 == DataRow
            DataRow row1 = (parms.Object1 as DataRow);
            DataRow row2 = (parms.Object2 as DataRow);

            // A null on either side is skipped without recording a difference.
            if (row1 == null || row2 == null)
                return;

            // Two deleted rows share their state and neither has cells to read, so they do not
            // differ.
            if (row1.RowState == DataRowState.Deleted && row2.RowState == DataRowState.Deleted)
                return;

            // The include list wins when non-empty. The ignore list is consulted only when the
            // include list is empty. Read-only columns are skipped unless CompareReadOnly is set.
            // A deleted row's cells cannot be read, so with one row deleted only the states are
            // compared.
            bool oneDeleted = (row1.RowState == DataRowState.Deleted) ^ (row2.RowState == DataRowState.Deleted);
            // Only ordinals present in both tables are visited. With 5 columns against 3, ordinals
            // 0 to 2 are compared and the two extra columns are not reported here. The filters
            // read column names from row1's table only.
            for (int i = 0; i < Math.Min(row2.Table.Columns.Count, row1.Table.Columns.Count); i++)
            {
                //Make sure I am suppose to compare this property
                if (parms.Config.MembersToInclude.Count > 0 && !parms.Config.MembersToInclude.Contains(row1.Table.Columns[i].ColumnName))
                {
                    continue;
                }
                else if (parms.Config.MembersToInclude.Count == 0 && parms.Config.MembersToIgnore.Contains(row1.Table.Columns[i].ColumnName))
                {
                    continue;
                }
                else if (!parms.Config.CompareReadOnly && row1.Table.Columns[i].ReadOnly)
                {
                    continue;
                }

                // Two null cells count as equal and are skipped. The oneDeleted guard keeps IsNull
                // from being called while one row is deleted.
                if (!oneDeleted && row1.IsNull(i) && row2.IsNull(i))
                {
                    continue;
                }


                // The breadcrumb ends with the column name, so a cell difference is reported
                // against the column name rather than its ordinal.
                string breadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, string.Empty, string.Empty, row1.Table.Columns[i].ColumnName);

                // A null in row1 against a value in row2 is reported with the null label on one
                // side and the row2 value, formatted by NiceString, on the other.
                if (!oneDeleted && row1.IsNull(i))
                {
                    KellermanSoftware.CompareNetObjects.Difference difference = new KellermanSoftware.CompareNetObjects.Difference
                    {
                        ParentObject1 = parms.ParentObject1,
                        ParentObject2 = parms.ParentObject2,
                        PropertyName = breadCrumb,
                        Object1Value = Resources.StringTable.NullValueText(),
                        Object2Value = NiceString(row2[i]),
                        Object1 = parms.Object1,
                        Object2 = parms.Object2,
                    };

                    AddDifference(parms.Result, difference);
                    // Returning here ends the whole row, so columns after the first null mismatch
                    // are not compared.
                    return;
                }


                // Mirror case: a value in row1 against a null in row2. It likewise ends the row
                // after recording one difference.
                if (!oneDeleted && row2.IsNull(i))
                {
                    KellermanSoftware.CompareNetObjects.Difference difference = new KellermanSoftware.CompareNetObjects.Difference
                    {
                        ParentObject1 = parms.ParentObject1,
                        ParentObject2 = parms.ParentObject2,
                        PropertyName = breadCrumb,
                        Object1Value = NiceString(row1[i]),
                        Object2Value = Resources.StringTable.NullValueText(),
                        Object1 = parms.Object1,
                        Object2 = parms.Object2,
                    };

                    AddDifference(parms.Result, difference);
                    return;
                }



                // Rows that are both deleted returned earlier, so reaching this test means exactly
                // one row is deleted and the two states always differ. The state mismatch, for
                // example Deleted against Modified, is reported once, under the first column that
                // passes the filters. If every column is filtered out, a deleted row produces no
                // difference at all.
                if (row1.RowState == DataRowState.Deleted || row2.RowState == DataRowState.Deleted)
                {
                    if (row1.RowState != row2.RowState)
                    {
                        KellermanSoftware.CompareNetObjects.Difference difference = new KellermanSoftware.CompareNetObjects.Difference
                        {
                            ParentObject1 = parms.ParentObject1,
                            ParentObject2 = parms.ParentObject2,
                            PropertyName = breadCrumb,
                            Object1Value = row1.RowState.ToString(),
                            Object2Value = row2.RowState.ToString(),
                            Object1 = parms.Object1,
                            Object2 = parms.Object2,
                        };

                        AddDifference(parms.Result, difference);
                        return;
                    }
                }


                // Cells of live rows are compared through RootComparer with the rows as parents,
                // so the comparer for each cell value's type handles it.
                var localParms = new KellermanSoftware.CompareNetObjects.CompareParms();
                localParms.Result = parms.Result;
                localParms.Config = parms.Config;
                localParms.ParentObject1 = parms.Object1;
                localParms.ParentObject2 = parms.Object2;
                //Compare the two objects.
                localParms.Object1 = row1[i];
                localParms.Object2 = row2[i];
                localParms.BreadCrumb = breadCrumb;
                RootComparer.Compare(localParms);
                // Stops the column loop as soon as the nested comparison pushes the result past
                // the configured limit.
                if (parms.Result.ExceededDifferences)
                    return;
            }//End for each column

        }
    }
}
