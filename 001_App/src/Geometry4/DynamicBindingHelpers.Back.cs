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
using GraphExtensions = GraphBuilding.GraphExtensions;
namespace Geometry4
{
	public static partial class DynamicBindingHelpers
    {
		/// <summary>
		/// Validate returns true when the input is unusable, and in that case every measure here
		/// returns 0.
		/// </summary>
		public static double GetSurfaceArea(this RecordCollection ad)
		{
			return Validate(ad, true, true, null, StringTable.Text010(), StringTable.AreaMethodName()) ? 0.0 : GeometryExtensions3.Area(GraphExtensions.ToSurface<Route, SampleBatch>(ad), 1E-06);
		}

		public static Frame2 GetBoundsFor(this SampleBatch ad, RecordCollection ae)
		{
			AxisSet axes = (ad != null) ? ToAxisSet(ad, ae) : null;
			// The origin is the centroid of the batch's vertices, each looked up through the
			// owning collection.
			return (axes != null) ? new Frame2(GeometryExtensions3.PointCentroid(ad.Samples.Select(index => GetVertex(ae, index))), axes.AxisX, axes.AxisY, axes.AxisZ) : null;
		}
		/// <summary>
		/// Dispatches on the runtime type, so the more specific types must be tested before the
		/// fallback region area.
		/// </summary>
		public static double ToDouble(this IFilled ad)
		{
			if (IsMissingAndReport(ad, StringTable.Text010(), nameof(ToDouble)))
			{
				return 0.0;
			}
			if (ad is ElementNode element)
			{
				return GetCylinderVolume(element);
			}
			if (ad is RecordCollection collection)
			{
				return GetSurfaceArea(collection);
			}
			if (ad is Link link)
			{
				return GetVolume(link);
			}
			return GetDefaultMeasure((IPersistable)ad);
		}

		public static List<Frame2> GetAllBounds(this RecordCollection ad)
		{
			return Validate(ad, true, true, null, StringTable.Text010(), StringTable.FrameMethodName()) ? null : ad.Lines.Select(batch => GetBoundsFor(batch, ad)).ToList();
		}
    }
}
