using Annotations3;
using App.Catalog;
using App.Geometry;
using App.Graph2;
using App.Models3;
using App.Quoting;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Ledger.Scaling;
using Loading;
using Mechanics;
using Model;
using Models;
using Pricing;
using Records4;
using Resources;
using Valuation;
using System;
using System.Collections.Generic;
using System.Linq;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;
using Sample = Models.Sample;
namespace Geometry4
{
	public static partial class DynamicBindingHelpers
    {
		public static EntryList BuildPolyhedron(this GroupRecord ad)
		{
			if (Validate((IEdgeReference)ad, StringTable.Text010(), StringTable.BuildMethodName()))
			{
				return null;
			}
			// A warning is logged when every item matches, but the polygon list is still built
			// from all items.
			if (ad.Items.All(ScaleRecordMatches))
			{
				Logger.Warning(StringTable.UniformItemsWarning());
			}
			List<Sample> list = ad.Items.Select<ScaleRecord, Sample>(ScaleRecordToSample).ToList();
			return ShapeFactory.CreateEntryList(ad.Description, list);
		}

		public static EntryList BuildShape(this IEdgeReference ad)
		{
			if (Validate(ad, StringTable.Text010(), StringTable.BuildMethodName()))
			{
				return null;
			}
			NodeSet nodes = GetNodeSet(ad, (ScalarFactors)null);
			double num = ConvertToDouble(ad);
			if (num == 0.0)
			{
				Logger.Warning(StringTable.ZeroValueWarning());
			}
			double num2 = GetTotal(ad);
			if (num2 == 0.0)
			{
				Logger.Warning(StringTable.ZeroTotalWarning());
			}
			List<Sample> list = new List<Sample>();
			// Each element's weight is scaled by the overall value. Weights is indexed in step
			// with Elements, so it must be at least as long.
			for (int i = 0; i < nodes.Elements.Count(); i++)
			{
				list.Add(new Sample
				{
					Details = nodes.Elements[i],
					Weight = num * nodes.Weights[i],
					Description = nodes.Elements[i].Description
				});
			}
			// Any shortfall below the total is added as a remainder entry with no details. For
			// example, a value of 0.3 and a total of 0.5 add a remainder of 0.2. No entry is added
			// when the value meets or exceeds the total.
			if (num < num2)
			{
				list.Add(new Sample
				{
					Details = null,
					Weight = num2 - num,
					Description = StringTable.RemainderName()
				});
				Logger.Info(StringTable.RemainderMessage());
			}
			return ShapeFactory.CreateEntryList(ad.Name, list);
		}

		public static EntryList ToBoundary(this IEdgeReference ad)
		{
			if (Validate(ad, StringTable.Text010(), nameof(ToBoundary)))
			{
				return null;
			}
			if (ad is MarkerStyle marker)
			{
				return BuildPolygon(marker);
			}
			if (ad is GroupRecord group)
			{
				return BuildPolyhedron(group);
			}
			return BuildShape(ad);
		}

}
}
