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
			else if (!(fils.Series != null && fils.Series.Items != null) ||
					fils.Series.Items.Any(x => HasNoItems(x))) { Logger.Log(StringTable.MissingItemsMessage()); return false; }
			else if (handlerType == null) { Logger.Log(StringTable.MissingHandlerTypeMessage()); return false; }
			else if (!typeof(IValueHolder).IsAssignableFrom(handlerType))
			{ Logger.Log(StringTable.Text162() + handlerType.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164()); return false; }
			return fils.Series.Items.All(x => SupportsHandler(x, handlerType));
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
