using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing {
	public static partial class GeometryExtensions {

		public static bool IsWithinLimits(this double value, Curve2 curve, LineOptions options) {
			Block2 block = curve.Block;
			if (options.IsEnabled && value < MinPositiveExtent(block)) return false;
			double tension = options.Tension;
			if (options.IsSmooth && value < tension) return false;
			return true;
		}

		/// <summary>
		/// Each style keeps only the directions strictly within 90 degrees of one table axis.
		/// Styles not listed accept any direction.
		/// </summary>
		public static bool IsDirectionAllowed(this Vector3 direction, LineOptions options, Table table) {
			double limit = Math.PI / 2;
			switch (options.Style) {
				case SharedKindM.Kind1:
					return GeometryExtensions3.VectorAngle(direction, -table.Header) < limit;
				case SharedKindM.Kind2:
					return GeometryExtensions3.VectorAngle(direction, table.Header) < limit;
				case SharedKindM.Kind3:
					return GeometryExtensions3.VectorAngle(direction, table.Footer) < limit;
				case SharedKindM.Kind4:
					return GeometryExtensions3.VectorAngle(direction, -table.Footer) < limit;
				default:
					return true;
			}
		}

		public static double ClampToMinimum(this Layer layer, double minimum) {
			return Math.Max(minimum, layer.Style.Offset);
		}
	}
}
