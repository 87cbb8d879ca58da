// SectionExtensions.FilterActiveLoads moved unchanged from SectionExtensions.7.Pending.cs (issue 5
// job 4); its hierarchy lookup joined to Diffing.EntityCollections.SelectFirstPerKey (as the part 003
// twin NormalizeSchedules drops duplicate lists by a compare config), and the list filter written.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using Diagnostics;
using Diffing;
using Forces;
using Geometry;
using Geometry.Sections;
using Loading;
using Measurement.Aggregation;
using Model;
using Models;
using Resources;
using Curve2 = Geometry.Curve2;
using Sample = Models.Sample;
namespace Valuation
{
	public static partial class SectionExtensions
    {
		public static List<EntryList> FilterActiveLoads(this List<EntryList> loads, bool excl = false)
		{
			// The cached tag is always included. The second tag is added only when excl is false,
			// so excl narrows the match set.
			var o = new DefaultQuery { IncludedTags = new List<string> { StringTable.GetCachedText432() }, Weight = 1e-06 };
			if (!excl)
				o.IncludedTags.Add(StringTable.Text117());

			// Lists without a value are dropped before the hierarchy lookup.
			List<EntryList> active = loads.Where(x => DelegateCache.Instance.HasValue(x)).ToList();
			List<EntryList> output = Diffing.EntityCollections.SelectFirstPerKey<EntryList>(active, o, true).ToList();
			return output;
		}

		private sealed partial class DelegateCache
		{
			// A load list "has a value" when it is there at all: the part 003 twin drops null lists
			// before the duplicate comparison.
			internal bool HasValue(EntryList k) => k != null;
		}
    }
}
