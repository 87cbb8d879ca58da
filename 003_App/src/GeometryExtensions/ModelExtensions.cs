/*
 * Extension methods that return altered copies of chart panel objects. Each setter or transform
 * clones its receiver with Cloner.Clone and changes members on the copy rather than on the
 * receiver. Failures are logged through Logger and signalled by a null return. AddUniqueElement is
 * the exception: it adds to the holding's own Entries and returns the same holding. The constraint
 * setters turn coordinates into curves, merge them into chains at a 1E-06 tolerance and build a
 * surface from the one resulting chain.
 */
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Chains;
using Charting.Panels;

namespace GeometryExtensions
{
	public static class ModelExtensions
	{
		/// <summary>
		/// Adds c only when no existing entry has the same runtime type, so a second candidate of
		/// an already present type logs an error and leaves Entries unchanged; a null c skips the
		/// check and is added.
		/// </summary>
		public static App.Portfolio.Holding AddUniqueElement(this App.Portfolio.Holding b, App.Portfolio.Candidate c)
		{
            // A null holding is returned as null without logging.
            if (b == null)
            {
                return b;
            }

            if (c != null && b.Entries.Where((App.Portfolio.Candidate existing) => existing.GetType() == c.GetType()).FirstOrDefault() != null)
            {
                Logger.LogError(StringTable.DuplicateCandidateTypeMessage());
            }
            else
            {
                b.Entries.Add(c);
            }

            return b;
		}

		public static Charting.Panels.BodyBase SetSource(this Charting.Panels.BodyBase b, Curve3 c)
		{
			if (b == null)
			{
				Logger.LogError(StringTable.NullBodyMessage());
				return null;
			}

			Charting.Panels.BodyBase copy = Cloner.Clone(b);
			copy.Curve = Cloner.DeepClone(c);
			return copy;
		}

		public static Charting.Panels.CompositeBody SetChildren(this Charting.Panels.CompositeBody b, List<Shape> c)
		{
			if (b == null)
			{
				Logger.LogError(StringTable.NullCompositeForChildrenMessage());
				return null;
			}

			Charting.Panels.CompositeBody ph = Cloner.Clone(b);
			// Every shape in c must be a Leaf, or Cast throws when ToList enumerates it.
			ph.Children = c.Cast<Charting.Panels.Leaf>().ToList().ToList();
			return ph;
		}

		public static Charting.Panels.CompositeBody SetConstraints(this Charting.Panels.CompositeBody b, List<Coordinate> c)
		{
			if (b == null)
			{
				Logger.LogError(StringTable.NullCompositeForConstraintsMessage());
				return null;
			}

			Charting.Panels.CompositeBody ph = Cloner.Clone(b);
			// Single throws if merging yields zero or several chains, whereas the OwnedFilter
			// overload logs and returns null in that case.
			Curve3 curve = c.Select((Coordinate coordinate) => Chains.NodeAccess.ToCurve(coordinate)).ToList().MergeChains(1E-06)
				.Single();
			ph.Outline = curve.CreateSurface(null, 1E-06);
			return ph;
		}

		public static Charting.Panels.Leaf SetConstraints(this Charting.Panels.Leaf b, List<Coordinate> c)
		{
			if (b == null)
			{
				Logger.LogError(StringTable.NullLeafMessage());
				return null;
			}

			Charting.Panels.Leaf pg = Cloner.Clone(b);
			Curve3 curve = c.Select((Coordinate coordinate) => Chains.NodeAccess.ToCurve(coordinate)).ToList().MergeChains(1E-06)
				.Single();
			pg.Region = curve.CreateSurface(null, 1E-06);
			return pg;
		}

		public static Charting.Panels.OwnedFilter SetConstraints(this Charting.Panels.OwnedFilter b, List<Coordinate> c)
		{
			// When ReportIfNull returns true, nothing is cloned and null is returned.
			if (FlowCalculations.ReportIfNull(b, StringTable.GetString1(), StringTable.FilterArgumentName()))
			{
				return null;
			}

			Charting.Panels.OwnedFilter pi = Cloner.Clone(b);
			List<Path2> list = c.Select((Coordinate coordinate) => Chains.NodeAccess.ToCurve(coordinate)).ToList().MergeChains(1E-06);
			// Exactly one merged chain is accepted; for example, coordinates forming two disjoint
			// loops give a Count of 2, an error and a null result.
			if (list.Count == 1)
			{
				pi.Owner = ((Curve3)list.Single()).CreateSurface(null, 1E-06);
			}
			else
			{
				Logger.LogError(StringTable.ChainCountMismatchMessage());
				return null;
			}

			return pi;
		}

		public static Charting.Panels.BodyBase Transform(this Charting.Panels.BodyBase b, Geometry.Model.Transform2 c, double d = 1E-06)
		{
			// The transform is checked with tolerance d before anything is cloned.
			if (!c.IsValid(d))
			{
				Logger.LogError(StringTable.InvalidTransformMessage());
				return null;
			}

			Charting.Panels.BodyBase copy = Cloner.Clone(b);
			copy.Curve = copy.Curve.ApplyTransform(c);
			// Without a PlacementInfo the copy is still returned, with its curve transformed and
			// only a warning logged.
			if (!(copy.Placement is Charting.Layout.PlacementInfo placement))
			{
				Logger.LogWarning(string.Format(StringTable.MissingPlacementWarning(), b.Name));
			}
			else if (b.Curve is Geometry.Model.Segment)
			{
				// For a segment, the placed point is found on the original segment from the old
				// offset and moved by c. ComputeRate then re-expresses that point along the
				// transformed segment, so the new offset follows the moved point.
				Charting.Layout.PlacementInfo movedPlacement = Cloner.Clone(placement);
				Vector item = Geometry.CurveExtensions2.Transform(((Geometry.Model.Segment)b.Curve).ComputeOffsetPoint(placement.Offset), c);
				movedPlacement.Offset = Chains.ChainClustering.ComputeRate(item, (Geometry.Model.Segment)copy.Curve);
				copy.Placement = movedPlacement;
			}
			else if (!b.Curve.IsDegenerate(d))
			{
				Logger.LogWarning(string.Format(StringTable.UnsupportedCurveWarning(), b.Name));
			}

			return copy;
		}

		public static Charting.Panels.Leaf Transform(this Charting.Panels.Leaf b, Geometry.Model.Transform2 c, double d = 1E-06)
		{
			if (!c.IsValid(d))
			{
				Logger.LogError(StringTable.InvalidTransformMessage());
				return null;
			}

			Charting.Panels.Leaf pg = Cloner.Clone(b);
			// A null Region stays null.
			pg.Region = pg.Region?.ApplyTransform(c);
			return pg;
		}

		public static Charting.Panels.CompositeBody Transform(this Charting.Panels.CompositeBody b, Geometry.Model.Transform2 c, double d = 1E-06)
		{
			if (!c.IsValid(d))
			{
				Logger.LogError(StringTable.InvalidTransformMessage());
				return null;
			}

			Charting.Panels.CompositeBody ph = Cloner.Clone(b);
			ph.Outline = ph.Outline?.ApplyTransform(c);
			// Children are transformed with the same c and d, so their own validity checks pass;
			// null children stay null.
			ph.Children = ph.Children?.Select((Charting.Panels.Leaf g) => g?.Transform(c, d)).ToList().ToList();
			return ph;
		}
	}
}
