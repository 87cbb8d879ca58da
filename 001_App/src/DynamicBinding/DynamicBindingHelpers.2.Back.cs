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
			Vector3 offset = -GeometryExtensions3.GetOutlineCentroid(outline) * GetScale(ad.Details);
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

    }
}
