/*
 * A named item with a category and a count. Several classes in this namespace reference it, and
 * WeightedSeries can hold it as a sample through ISeriesMember.
 */
using System.Diagnostics;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class LabelledItem : DataEntityBase, ISeriesMember, IDescribed, IIdentified
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		public override string Name { get => _name; set => _name = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LabelCategory _category = LabelCategory.Default;

		public virtual LabelCategory Category { get => _category; set => _category = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _count = 0;

		public virtual int Count { get => _count; set => _count = value; }
	}
}
