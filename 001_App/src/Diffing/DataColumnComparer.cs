/*
 * Compares two DataColumn objects field by field for the Compare-NET-Objects library. Once
 * RootComparer hands this comparer a pair of columns, CompareType walks a fixed list of column
 * properties and passes each pair of values back to RootComparer through CompareProperty, labelled
 * with a localized breadcrumb. Differences collect in the shared parms.Result, and each step
 * checks its ExceededDifferences flag, so comparison stops once the configured limit is reached.
 */
using System;
using System.Data;
using KellermanSoftware.CompareNetObjects.TypeComparers;

namespace Diffing
{
    public class DataColumnComparer : BaseTypeComparer
    {
        public DataColumnComparer(KellermanSoftware.CompareNetObjects.RootComparer rootComparer) : base(rootComparer)
        {
        }

        /// <summary>
        /// Matches only when both runtime types are exactly DataColumn. A class derived from
        /// DataColumn does not match, because the test is type equality rather than assignability.
        /// </summary>
        public override bool IsTypeMatch(Type type1, Type type2)
        {
            if (type1 == null || type2 == null) return false;

            return type1 == typeof(DataColumn) &&
                   type2 == typeof(DataColumn);
        }
        
        public override void CompareType(KellermanSoftware.CompareNetObjects.CompareParms parms)
        {
            // A null on either side returns without recording anything, so a column compared
            // against null yields no difference from this comparer.
            if (parms.Object1 == null || parms.Object2 == null)
                return;

            // These casts run only after IsTypeMatch has accepted both types, so they do not meet
            // a non-column here.
            var obj1Column = (DataColumn) parms.Object1;
            var obj2Column = (DataColumn) parms.Object2;

            // The order of the calls below is the order in which differences are reported and cut
            // off. For example, if the limit is reached at Caption, ColumnName and every later
            // property are not compared.
            CompareProperty(parms, obj1Column, obj2Column, obj1Column.AllowDBNull, obj2Column.AllowDBNull,
                Resources.StringTable.ColumnAllowDbNull());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.AutoIncrement, obj2Column.AutoIncrement,
                Resources.StringTable.ColumnAutoIncrement());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.AutoIncrementSeed,
                obj2Column.AutoIncrementSeed,
                Resources.StringTable.ColumnAutoIncrementSeed());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.AutoIncrementStep,
                obj2Column.AutoIncrementStep, Resources.StringTable.ColumnAutoIncrementStep());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.Caption, obj2Column.Caption, Resources.StringTable.ColumnCaption());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.ColumnName, obj2Column.ColumnName,
                Resources.StringTable.ColumnNameLabel());

            // DataType and DefaultValue go through the same generic path as the scalar properties,
            // so RootComparer decides how a Type or a default value is compared.
            CompareProperty(parms, obj1Column, obj2Column, obj1Column.DataType, obj2Column.DataType,
                Resources.StringTable.ColumnDataType());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.DefaultValue, obj2Column.DefaultValue,
                Resources.StringTable.ColumnDefaultValue());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.Expression, obj2Column.Expression,
                Resources.StringTable.ColumnExpression());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.MaxLength, obj2Column.MaxLength,
                Resources.StringTable.ColumnMaxLength());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.Namespace, obj2Column.Namespace,
                Resources.StringTable.NamespaceLabel());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.Ordinal, obj2Column.Ordinal, Resources.StringTable.ColumnOrdinal());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.Prefix, obj2Column.Prefix, Resources.StringTable.ColumnPrefix());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.ReadOnly, obj2Column.ReadOnly,
                Resources.StringTable.ColumnReadOnly());

            CompareProperty(parms, obj1Column, obj2Column, obj1Column.Unique, obj2Column.Unique, Resources.StringTable.ColumnUnique());
        }
        
        /// <summary>
        /// Wraps one property pair in a fresh CompareParms that shares the caller's Result and
        /// Config. Differences found by the nested comparison therefore land in the same result and
        /// follow the same settings.
        /// </summary>
        private void CompareProperty<A>(KellermanSoftware.CompareNetObjects.CompareParms parms, DataColumn dataColumn1, DataColumn dataColumn2, A value1, A value2, string breadCrumb) {
            // Checked before each property, so no further work is done once the result already
            // holds the maximum number of differences.
            if (parms.Result.ExceededDifferences)
                return;

            // Extends the caller's breadcrumb with the property label, so a reported difference
            // names the path down to this column property.
            var localBreadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, breadCrumb);

            var param = new KellermanSoftware.CompareNetObjects.CompareParms();
            param.Result = parms.Result;
            param.Config = parms.Config;
            param.BreadCrumb = localBreadCrumb;
            // The two columns become the parents, so a difference reports the owning column pair
            // alongside the property values.
            param.ParentObject1 = dataColumn1;
            param.ParentObject2 = dataColumn2;
            param.Object1 = value1;
            param.Object2 = value2;

            RootComparer.Compare(param);
        }
    }
}
