/*
 * Orders two objects. When both implement IComparable, their own CompareTo decides. Otherwise each
 * object is reduced to one int, read by reflection from its public non-indexed int properties, and
 * those two ints are compared as -1, 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace App.Comparison;

public class PropertyValueComparer : IComparer<object>
{
	public int Compare(object a, object b)
	{
		if (typeof(IComparable).IsAssignableFrom(a.GetType()) && typeof(IComparable).IsAssignableFrom(b.GetType()))
		{
			return (a as IComparable).CompareTo(b as IComparable);
		}
		int firstValue = 0;
		Type firstType = a.GetType();
		PropertyInfo[] firstProperties = firstType.GetProperties();
		// The loop keeps overwriting firstValue, so the value used comes from the last matching
		// property enumerated. An object with no such property counts as 0.
		foreach (PropertyInfo propertyInfo in firstProperties)
		{
			if (propertyInfo.PropertyType == typeof(int) && propertyInfo.GetIndexParameters().Length == 0)
			{
				firstValue = (int)propertyInfo.GetValue(a, null);
			}
		}
		int secondValue = 0;
		Type secondType = b.GetType();
		PropertyInfo[] secondProperties = secondType.GetProperties();
		foreach (PropertyInfo propertyInfo2 in secondProperties)
		{
			if (propertyInfo2.PropertyType == typeof(int) && propertyInfo2.GetIndexParameters().Length == 0)
			{
				secondValue = (int)propertyInfo2.GetValue(b, null);
			}
		}
		if (firstValue > secondValue)
		{
			return 1;
		}
		if (firstValue < secondValue)
		{
			return -1;
		}
		return 0;
	}
}
