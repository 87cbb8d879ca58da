using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Annotations3;
using App.Contracts3;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using App.Quoting;
using App.Ranges;
using App.Styling;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Ledger.Scaling;
using Pricing;
using Resources;
namespace Geometry4
{
	public static partial class DynamicBindingHelpers
    {
		public static Component ToComponent(this Track ad)
		{
			// Only a closed loop, within a tolerance of 1e-6, can be given a depth. An open track
			// returns null.
			if (ad.Validate(StringTable.Text358(), StringTable.Text010()) || !ShapeExtensions.IsClosedLoopOfRegion(ad, false, 1e-6)) return null;

			ConstraintGroup outline = GeometryFactory.DecomposeShape(ad.Origin20, null, 1e-6);
			var group = new ShapeGroup();
			// This call is made before GetScale reads the same details.
			ConvertToDouble(ad.Details);
			// The offset points away from the outline centroid and is scaled by the details'
			// scale. The copy is moved by it, and the sides are extruded by the same vector, so
			// they join the original outline to the copy.
			Vector3 offset = -GeometryExtensions3.GetOutlineCentroid(outline) * GetThicknessDynamic(ad.Details);
			ConstraintGroup shifted = GeometryExtensions2.TranslateVertex(outline, offset) as ConstraintGroup;
			var sides = GeometryExtensions3.ExpandInstrument(ad.Origin20).Select(x => GeometryFactory.CreateOrientedItem(x, offset, true));
			group.Members.Add(outline);
			group.Members.Add(shifted);
			group.Members.AddRange(sides);
			return group;
		}

		public static Component ToComponent(this Profile ad)
		{
			if (ad.Validate(StringTable.Text358(), StringTable.Text010())) return null;
			var group = new ShapeGroup();
			group.Members.Add(ToComponent(ad.Sensor));
			group.Members.Add(ToComponent(ad.Reading));
			return group;
		}

    
		public static Component ToComponent(this Catalog2 ad, bool outlineOnly = false)
		{
			if (ad.Validate(StringTable.Text010(), StringTable.Text358())) return null;

			// Anchors closer than 1e-6 are merged into chains, and only the first chain becomes
			// the outline. The children's curves are passed as the inner parts.
			ConstraintGroup outline = GeometryFactory.DecomposeShape(
				GeometryExtensions.MergeCloseChains(ad.Entries.Select<RecordLink, Curve2>(x => x.Anchor).ToList(), 1e-6).FirstOrDefault(),
				ad.Children.SelectMany(x => GetCurves(x)).Cast<Curve2>().ToList(), 1e-6);
			if (outlineOnly) return outline;

			var group = new ShapeGroup();
			Vector3 normal = GeometryExtensions2.Normalize(GeometryExtensions3.GetOutlineCentroid(outline));
			double width = GetThicknessDynamic(ad.Info);
			// Sides start at -width/2 along the normal and extend by width, so they end at
			// +width/2. With width 4, they run from -2 to +2 and meet the caps placed at -2 and +2
			// below.
			Vector3 leftOffset = normal * -width / 2d;
			Vector3 rightOffset = normal * width;
			Vector3 upShift = normal * width / 2d;
			Vector3 downShift = normal * -width / 2d;
			// The upper and lower caps sit half the width above and below the outline, which
			// matches the side extent.
			ConstraintGroup upper = GeometryExtensions2.TranslateVertex(outline, upShift) as ConstraintGroup;
			ConstraintGroup lower = GeometryExtensions2.TranslateVertex(outline, downShift) as ConstraintGroup;
			var shiftedSegments = ShapeExtensions.CollectDescendantSegments(ad, true).Select(x => GeometryExtensions2.TranslatePrimitive(x, leftOffset));
			var segmentSides = shiftedSegments.Select(x => GeometryFactory.CreateOrientedItem(x, rightOffset, true));
			var shiftedEntries = ad.Entries.Select(x => GeometryExtensions2.TranslatePrimitive(x.Anchor, leftOffset));
			var entrySides = shiftedEntries.Select(x => GeometryFactory.CreateOrientedItem(x, rightOffset, true));
			group.Members.Add(upper);
			group.Members.Add(lower);
			group.Members.AddRange(segmentSides);
			group.Members.AddRange(entrySides);
			return group;
		}

		/// <summary>
		/// Returns null when the record is incomplete.
		/// Returns the first sample of the built geometry, or all of it as a group.
		/// </summary>
		public static Component ToComponent(this DataRecord ad, bool firstOnly = true)
		{
			if (ad.Validate(StringTable.Text010(), StringTable.Text358())) return null;

			// All geometry is built even when only the first sample is wanted, because the sample
			// is chosen from the whole set.
			var las = BuildGeometry(ad, false);
			// First throws InvalidOperationException when the built geometry has no
			// ConstraintSample, so the record must produce at least one. The samples are ordered
			// by GetSortKey, and the lowest key is returned.
			var lst = las.OfType<ConstraintSample>().OrderBy(x => GetSortKey(x)).First();
			if (firstOnly) return lst;
			else return new ShapeGroup() { Members = las.ToList() };
		}

		/// <summary>
		/// Returns true if every item of the series accepts a handler of the given type.
		/// </summary>
		public static bool CanAttachHandler<A>(this ISeriesHolder<A> fils, Type handlerType) where A : IEntity
		{
			// The checks run in order: the holder is checked first, then the series and its items,
			// then the handler type. Each failure logs once and returns false before the next
			// check runs.
			if (((IDirected)fils).Validate(StringTable.Text010(), StringTable.HandlerCheckMethodName())) return false;
			else if (!(fils.Series != null && fils.Series.Entries != null) ||
					fils.Series.Entries.Any(x => HasNoItems(x))) { Logger.Log(StringTable.MissingItemsMessage()); return false; }
			else if (handlerType == null) { Logger.Log(StringTable.MissingHandlerTypeMessage()); return false; }
			else if (!typeof(IValueHolder).IsAssignableFrom(handlerType))
			{ Logger.Log(StringTable.Text162() + handlerType.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164()); return false; }
			return fils.Series.Entries.All(x => SupportsHandler(x, handlerType));
		}
    		public static Component ToComponent(this Plan ad)
		{
			// The result of ToGroup is cast to LineSegment, so the plan must produce a line
			// segment or the cast throws.
			return ToComponent(ModelFactory.CreateFrameMember((LineSegment)ToGroup(ad), ad.Config, ad.Ratio, null, FillKind.Solid, StringTable.Text010()), true);
		}

		public static Component ToComponent(this Region ad)
		{
			if (ad.Validate(StringTable.Text358(), StringTable.Text010())) return null;
			var group = new ShapeGroup();
			group.Members.Add(ToComponent(ad.Primary));
			// Each part is converted on its own. A part that fails validation adds a null member
			// rather than stopping the group.
			group.Members.AddRange(ad.Secondaries.Select(x => ToComponent(x)));
			return group;
		}
}
}
