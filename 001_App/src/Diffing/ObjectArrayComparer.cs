using System;
using KellermanSoftware.CompareNetObjects;
using KellermanSoftware.CompareNetObjects.TypeComparers;

namespace Diffing
{
    /// <summary>
    /// Compares two object arrays item by item; a difference in length is one difference and the
    /// common items are still compared.
    /// </summary>
    public class ObjectArrayComparer : BaseTypeComparer
    {
        public ObjectArrayComparer(RootComparer rootComparer) : base(rootComparer)
        {
        }

        public override bool IsTypeMatch(Type type1, Type type2) => type1 == typeof(object[]) && type2 == typeof(object[]);

        public override void CompareType(CompareParms parms)
        {
            var array1 = parms.Object1 as object[];
            var array2 = parms.Object2 as object[];
            if (array1 == null || array2 == null) return;

            if (array1.Length != array2.Length)
            {
                AddDifference(parms.Result, new Difference
                {
                    ParentObject1 = parms.ParentObject1,
                    ParentObject2 = parms.ParentObject2,
                    PropertyName = AddBreadCrumb(parms.Config, parms.BreadCrumb, "Length", string.Empty, string.Empty),
                    Object1Value = array1.Length.ToString(),
                    Object2Value = array2.Length.ToString(),
                    Object1 = parms.Object1,
                    Object2 = parms.Object2,
                });
                if (parms.Result.ExceededDifferences) return;
            }

            for (int i = 0; i < Math.Min(array1.Length, array2.Length); i++)
            {
                var child = new CompareParms
                {
                    Result = parms.Result,
                    Config = parms.Config,
                    ParentObject1 = array1,
                    ParentObject2 = array2,
                    Object1 = array1[i],
                    Object2 = array2[i],
                    BreadCrumb = AddBreadCrumb(parms.Config, parms.BreadCrumb, string.Empty, string.Empty, i),
                };
                RootComparer.Compare(child);
                if (parms.Result.ExceededDifferences) return;
            }
        }
    }
}
