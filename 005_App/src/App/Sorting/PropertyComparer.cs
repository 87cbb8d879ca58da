/*
 * Orders arbitrary objects: two IComparable values are compared directly, and anything else is
 * ranked by one public Int32 property read through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace App.Sorting
{
    public class PropertyComparer : IComparer<object>
    {
        public int Compare(object a, object b)
        {
            // Both objects must be IComparable for this path; if only one is, both are ranked by
            // property instead.
            if ((typeof(IComparable).IsAssignableFrom(a.GetType())) && (typeof(IComparable).IsAssignableFrom(b.GetType())))
            {
                return (a as IComparable).CompareTo(b as IComparable);
            }
            else
            {
                int number_a = 0;
                // Every public non-indexed Int32 property is read and each one overwrites the
                // last, so the one GetProperties lists last wins. An object with none counts as 0.
                foreach (PropertyInfo property in a.GetType().GetProperties())
                {
                    if (property.PropertyType != typeof(Int32) || property.GetIndexParameters().Length > 0) continue;
                    number_a = (Int32)property.GetValue(a, null);
                }

                int number_b = 0;
                foreach (PropertyInfo property in b.GetType().GetProperties())
                {
                    if (property.PropertyType != typeof(Int32) || property.GetIndexParameters().Length > 0) continue;
                    number_b = (Int32)property.GetValue(b, null);
                }

                if (number_a > number_b) return 1;
                else if (number_a < number_b) return -1;
                else return 0;

            }
        }
    }


}
