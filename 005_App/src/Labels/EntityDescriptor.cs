/*
 * Pairs a runtime Type with its list of ILabeled fields; EntityType starts null and Fields starts
 * as an empty list.
 */
using System;
using System.Collections.Generic;
using Core;
namespace Labels
{
	public class EntityDescriptor : RecordBase
	{
		public virtual Type EntityType
		{
			get
			{
				return entityType;
			}
			set
			{
				entityType = value;
			}
		}
		public virtual List<ILabeled> Fields
		{
			get
			{
				return fields;
			}
			set
			{
				fields = value;
			}
		}
		private Type entityType;
		private List<ILabeled> fields = new List<ILabeled>();
	}
}
