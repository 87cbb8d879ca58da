/*
 * A sample group entity with a Bound header and a replaceable list of Entry records, which starts
 * empty.
 */
using System.Collections.Generic;

namespace App.Sampling
{
	public class SampleGroup : App.Core.EntityBase
	{
		public virtual Bound Header 
		{
			get => header;
			set => header = value;
		}
		private Bound header;
		public virtual List<Entry> Records
		{
			get => records;
			set => records = value;
		}
		private List<Entry> records = new List<Entry>();
	}
}
