/*
 * Maps one target Type to a list of names; the list starts empty and, unlike the HashSet in the
 * tagged records, keeps duplicates.
 */
using System;
using System.Collections.Generic;
using Core;
namespace Labels
{
	public class TypeNames : RecordBase
	{
		public virtual Type TargetType
		{
			get
			{
				return targetType;
			}
			set
			{
				targetType = value;
			}
		}
		public virtual List<string> Names
		{
			get
			{
				return names;
			}
			set
			{
				names = value;
			}
		}
		private Type targetType;
		private List<string> names = new List<string>();
	}
}
