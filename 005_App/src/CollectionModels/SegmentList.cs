/*
 * Holds a settings record's list of segment owner names. The constructor starts it empty, so the
 * getter returns null only after the setter is given null.
 */
using Autodesk.Revit.DB;
using Newtonsoft.Json;
using System.Collections.Generic;
using Geometry;
using CollectionModels;
using Core;
using App.Owners;
using ScriptDescriptors;


namespace CollectionModels
{
	public partial class SegmentList : RecordBase, InsulationSettings, CommandArgs, Ka, IStringSet, IDescribable
	{
		public virtual List<IOwnerName> Segments
		{
			get
			{
				return this.segments;
			}
			set
			{
				this.segments = value;
			}
		}

		public SegmentList()
		{
			this.segments = new List<IOwnerName>();
		}
	}
}
