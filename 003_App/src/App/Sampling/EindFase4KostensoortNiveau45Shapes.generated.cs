/*
 * A batch entity with a replaceable item list. ItemCount is stored separately and is not kept in
 * step with Items.Count.
 */
using System.Collections.Generic;

namespace App.Sampling
{
	public class SampleBatch : App.Core.EntityBase
	{
		public virtual List<ISampleItem> Items 
		{
			get => items;
			set => items = value;
		}
		private List<ISampleItem> items = new List<ISampleItem>();
		public virtual int ItemCount
		{
			get => itemCount;
			set => itemCount = value;
		}
		private int itemCount;
	}
}
