/*
 * Orders two non-null objects. If both implement IComparable, x.CompareTo(y) decides. Otherwise
 * each object is reduced to an int read from a public non-indexed int property, and the two ints
 * are compared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace App.Sorting
{
    public class PropertyValueComparer : IComparer<object>
    {
        public int Compare(object x, object y)
        {
            if (typeof(IComparable).IsAssignableFrom(x.GetType())
                && typeof(IComparable).IsAssignableFrom(y.GetType())) {
                return (x as IComparable).CompareTo(y as IComparable);
            }

            int xInt = 0;
            // When several int properties exist, the last one enumerated wins, and GetProperties
            // has no guaranteed order. With no int property the value stays 0, so two such objects
            // compare equal.
            foreach (var xPropInfo in x.GetType().GetProperties()) {
                if (xPropInfo.PropertyType == typeof(int) && xPropInfo.GetIndexParameters().Length == 0)
                    xInt = (int)xPropInfo.GetValue(x, null);
            }

            int yInt = 0;
            foreach (var yPropInfo in y.GetType().GetProperties()) {
                if (yPropInfo.PropertyType == typeof(int) && yPropInfo.GetIndexParameters().Length == 0)
                    yInt = (int)yPropInfo.GetValue(y, null);
            }

            if (xInt > yInt)
                return 1;
            else if (xInt < yInt)
                return -1;
            else
                return 0;
        }
    }
}
