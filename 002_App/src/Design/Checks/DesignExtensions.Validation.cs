/*
 * Checks track specifications against geometric limits and builds summary lists from design
 * inputs, logging every rejected value through Logger. IsSpanValid and ResolveSpan pass a Span's
 * Spec to IsLoadValid or GetRoundedLoad. IsLoadValid runs shared thickness and width checks, then
 * dispatches on the spec's concrete type to one private check per shape. Several shape checks use
 * GetRoundedLoad on the same spec as a lower bound, and most compare side values against
 * GetClearance. ConvertToSummaries routes an Assembly or a Group to its own builder, and each
 * builder maps details to PairGroup with a different MaintenanceScheduleElementKind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.ValueBlocks;
using Geometry.Binding;
using Geometry.Shapes;
using Fentetor.Lib2023.Extensions.Maintenance;

namespace Design.Checks
{
	public static partial class DesignExtensions
	{
		/// <summary>
		/// Returns 0.0 after logging when the component is null; otherwise Source is first
		/// unwrapped through DynamicBindingCache and then measured, so callers get 0.0 rather than
		/// an exception for a missing component.
		/// </summary>
		public static double GetDimension(this Component k)
		{
			if (k == null)
			{
				Logger.LogError(Messages.aKT());
				return 0.0;
			}
			return DynamicBindingCache.GetDimension(DynamicBindingCache.Unwrap(k.Source));
		}

		/// <summary>
		/// Calls GetType on the argument, so it must not be null; ConvertToSummaries checks for
		/// null before calling it. Always returns 0.0.
		/// </summary>
		private static double LogUnsupportedType(this object k)
		{
			Logger.LogError(string.Format(Messages.aKt(), k.GetType()));
			return 0.0;
		}

		/// <summary>
		/// A missing Span or Spec, as judged by IsMissing, yields 0.0; otherwise the result is
		/// whatever GetRoundedLoad computes for the Spec.
		/// </summary>
		public static double ResolveSpan(this Span k)
		{
			if (IsMissing(k, Messages.F(), Messages.aKU()))
			{
				return 0.0;
			}
			return k.Spec.GetRoundedLoad();
		}

		/// <summary>
		/// Only specs whose GetKind result equals Messages.aKk() get a computed value; every other
		/// kind logs an error and returns 0.0, so callers using this as a lower bound then compare
		/// against zero.
		/// </summary>
		public static double GetRoundedLoad(this BaseTrackSpec k)
		{
			if (IsMissing(k, Messages.F(), Messages.aKU()))
			{
				return 0.0;
			}
			string text = GetKind(k);
			if (text == Messages.aKk())
			{
				// A thickness above 0.05 only logs a warning; the value is still computed and
				// returned.
				if (k.Thickness > 0.05)
				{
					Logger.LogWarning(Messages.aKu());
				}
				// Rounds 3·Thickness + 2·Width up to the next multiple of 0.005. For example,
				// Thickness 0.021 and Width 0.1 give 0.263, and 0.263 / 0.005 = 52.6, which
				// becomes 53 and returns 0.265.
				return Math.Ceiling((3.0 * k.Thickness + 2.0 * k.Width) / 0.005) * 0.005;
			}
			Logger.LogError(Messages.aKL());
			return 0.0;
		}

		/// <summary>
		/// The Assembly argument is not read, so this returns a new EmptyResult even when k is
		/// null.
		/// </summary>
		public static Item CreateEmptyResult(this Assembly k)
		{
			Logger.LogInfo(Messages.aKV());
			return new EmptyResult();
		}

		/// <summary>
		/// Null logs an error and returns an empty list. Otherwise the items are copied into a new
		/// list, so adding or removing entries does not change k.Items.
		/// </summary>
		public static List<Item> ToItemList(this Assembly k)
		{
			if (k == null)
			{
				Logger.LogError(Messages.aKv());
				return new List<Item>();
			}
			return new List<Item>(k.Items);
		}

		/// <summary>
		/// Type patterns do not match null, so a null input reaches the default branch and returns
		/// an empty list without logging. Any other unsupported type is logged before the empty
		/// list is returned.
		/// </summary>
		public static List<PairGroup> ConvertToSummaries(this DynamicInput k)
		{
			switch (k)
			{
				case Assembly assembly:
					return assembly.SelectSummaries();
				case Group group:
					return group.SelectGroupSummaries();
				default:
					if (k != null)
					{
						LogUnsupportedType(k);
					}
					return new List<PairGroup>();
			}
		}

		/// <summary>
		/// Each detail is converted with MaintenanceScheduleElementKind.Maximumwater;
		/// SelectGroupSummaries does the same work for a Group with FdixtureDischarge. A null input
		/// logs and returns an empty list.
		/// </summary>
		public static List<PairGroup> SelectSummaries(this Assembly k)
		{
			if (k == null)
			{
				Logger.LogError(Messages.aKW());
				return new List<PairGroup>();
			}
			return (from x in DynamicBindingCache.ToDetails(k.Details)
				select x.ToPairGroup(MaintenanceScheduleElementKind.Maximumwater)).ToList();
		}

		public static List<PairGroup> SelectGroupSummaries(this Group k)
		{
			if (k == null)
			{
				Logger.LogError(Messages.aKw());
				return new List<PairGroup>();
			}
			return (from x in DynamicBindingCache.ToDetails(k.Details)
				select x.ToPairGroup(MaintenanceScheduleElementKind.FdixtureDischarge)).ToList();
		}

		/// <summary>
		/// Returns false without reaching the spec checks when IsMissing reports the span missing.
		/// </summary>
		public static bool IsSpanValid(this Span k)
		{
			if (!IsMissing(k, Messages.F(), Messages.aKX()))
			{
				return k.Spec.IsLoadValid();
			}
			return false;
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure: missing spec, thickness at or
		/// below 1E-06, width under GetMinimumWidth, then the shape-specific check. Only the final
		/// step depends on the concrete type.
		/// </summary>
		public static bool IsLoadValid(this BaseTrackSpec k)
		{
			if (IsMissing(k, Messages.F(), nameof(IsLoadValid)))
			{
				return false;
			}
			if (k.Thickness <= 1E-06)
			{
				Logger.LogError(Messages.aKx());
				return false;
			}
			if (k.Width < GetMinimumWidth(k))
			{
				Logger.LogError(Messages.aKY());
				return false;
			}
			// The first matching case wins, so if one listed type derives from another, the
			// derived type must stay above its base. A type with no case throws
			// NotSupportedException instead of returning false.
			switch (k)
			{
				case AreaInput area:
					return area.HasPositiveArea();
				case EdgeInput edge:
					return edge.IsWithinEdgeLimits();
				case MarginInput margin:
					return margin.IsWithinMargin();
				case RatioInput ratio:
					return ratio.IsWithinRatioLimit();
				case EdgeDistanceInput edgeDistance:
					return edgeDistance.IsWithinEdgeDistance();
				case InnerDistanceInput innerDistance:
					return innerDistance.IsWithinInnerDistance();
				case BoundaryInput boundary:
					return boundary.IsWithinBoundary();
				case DepthInput depth:
					return depth.IsWithinDepthRatio();
				case SpacingInput spacing:
					return spacing.IsWithinSpacing();
				case TriangleInput triangle:
					return triangle.IsTriangleValid();
				case AngleInput angle:
					return angle.IsAngleWithinLimit();
				case ClearanceInput clearance:
					return clearance.IsWithinClearance();
				case PythagoreanInput pythagorean:
					return pythagorean.IsPythagoreanValid();
				case RoundedEndSpecB roundedEnd:
					return roundedEnd.IsSecondPythagoreanValid();
				case ConsistencyInput consistency:
					return consistency.IsAngleConsistent();
				case StepProfileSpec stepProfile:
					return stepProfile.IsWithinThreeSides();
				case FourSidesInput fourSides:
					return fourSides.IsWithinFourSides();
				case FiveValues fiveValues:
					return fiveValues.IsWithinLimit();
				case EightValues eightValues:
					return eightValues.IsSymmetryValid();
				case EightSlots eightSlots:
					return eightSlots.IsOffsetValid();
				case EightLevels eightLevels:
					return eightLevels.IsProfileValid();
				case SevenValues sevenValues:
					return sevenValues.IsBracketValid();
				default:
					throw new NotSupportedException(k.GetType().FullName);
			}
		}

		private static bool HasPositiveArea(this AreaInput k)
		{
			// Zero counts as invalid, as does any negative area.
			if (k.Area <= 0.0)
			{
				Logger.LogError(Messages.aKy());
				return false;
			}
			return true;
		}

		private static bool IsWithinEdgeLimits(this EdgeInput k)
		{
			// Shared pattern for the clearance checks: the listed sides must each be at least the
			// clearance, and the trailing value must leave at least that clearance inside each
			// side. With clearance 0.05 and First 0.3, Fourth may be at most 0.25.
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Second < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.aKZ());
				return false;
			}
			if (k.Fourth > k.First - GetClearance((BaseTrackSpec)k) || k.Fourth > k.Second - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.aKz());
				return false;
			}
			return true;
		}

		private static bool IsWithinMargin(this MarginInput k)
		{
			// Each of First and Second must cover Third + Fourth plus a margin of max(5·Fourth,
			// 0.09). With Third 0.2 and Fourth 0.01, 5·Fourth is 0.05, so the 0.09 floor applies
			// and each side must be at least 0.3.
			if (k.First < k.Third + k.Fourth + Math.Max(5.0 * k.Fourth, 0.09) || k.Second < k.Third + k.Fourth + Math.Max(5.0 * k.Fourth, 0.09))
			{
				Logger.LogError(Messages.akA());
				return false;
			}
			return true;
		}

		private static bool IsWithinRatioLimit(this RatioInput k)
		{
			// The lower bound comes from GetRoundedLoad on this same spec, so a spec of another
			// kind gets a bound of 0.0 and an extra logged error.
			if (k.Third < ((BaseTrackSpec)k).GetRoundedLoad())
			{
				Logger.LogError(Messages.aka());
				return false;
			}
			// The upper bound grows with Fifth: Fifth 0.05 allows Third up to 0.5.
			if (k.Third > 0.4 + 2.0 * k.Fifth)
			{
				Logger.LogError(Messages.akB());
				return false;
			}
			if (k.Second < k.Third / 2.0 + Math.Max(5.0 * k.Fifth, 0.09) || k.Fourth < k.Third / 2.0 + Math.Max(5.0 * k.Fifth, 0.09))
			{
				Logger.LogError(Messages.akb());
			}
			return true;
		}

		private static bool IsWithinEdgeDistance(this EdgeDistanceInput k)
		{
			// Same two-step rule as EdgeInput, applied to First and Third with Sixth as the inset
			// value.
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akC());
				return false;
			}
			if (k.Sixth > k.First - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akc());
				return false;
			}
			return true;
		}

		private static bool IsWithinInnerDistance(this InnerDistanceInput k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akD());
				return false;
			}
			if (k.Sixth > k.First - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akd());
				return false;
			}
			return true;
		}

		private static bool IsWithinBoundary(this BoundaryInput k)
		{
			// The first step checks only First and Third, while the inset check on Fifth also
			// includes Second.
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akE());
				return false;
			}
			if (k.Fifth > k.First - GetClearance((BaseTrackSpec)k) || k.Fifth > k.Second - GetClearance((BaseTrackSpec)k) || k.Fifth > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.ake());
				return false;
			}
			return true;
		}

		private static bool IsWithinDepthRatio(this DepthInput k)
		{
			// Uses the same load bounds as RatioInput before any clearance checks run.
			if (k.Third < ((BaseTrackSpec)k).GetRoundedLoad())
			{
				Logger.LogError(Messages.akF());
				return false;
			}
			if (k.Third > 0.4 + 2.0 * k.Fifth)
			{
				Logger.LogError(Messages.akf());
				return false;
			}
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fourth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akG());
				return false;
			}
			// When Fourth fails the margin test, the error is only logged; the Sixth check below
			// still runs either way.
			if (k.Fourth < k.Third / 2.0 + Math.Max(5.0 * k.Fifth, 0.09))
			{
				Logger.LogError(Messages.akg());
			}
			// Runs whether or not the margin test above logged an error.
			if (k.Sixth > k.First - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Second - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akH());
				return false;
			}
			return true;
		}

		private static bool IsWithinSpacing(this SpacingInput k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akh());
				return false;
			}
			if (k.Sixth > k.First - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Second - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akI());
				return false;
			}
			return true;
		}

		private static bool IsTriangleValid(this TriangleInput k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.aki());
				return false;
			}
			// The tolerance applies to squared values, not to lengths. Second 0.5, Fourth 0.3 and
			// Fifth 0.4 give 0.25 − 0.09 − 0.16 = 0, which passes.
			if (Math.Abs(Math.Pow(k.Second, 2.0) - Math.Pow(k.Fourth, 2.0) - Math.Pow(k.Fifth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akJ());
				return false;
			}
			if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akj());
				return false;
			}
			return true;
		}

		private static bool IsAngleWithinLimit(this AngleInput k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Second < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akK());
				return false;
			}
			// Converts each arcsine from radians to degrees. A ratio of 1 gives 90°, which exceeds
			// 89. A ratio outside [−1, 1] makes Math.Asin return NaN, every comparison with NaN is
			// false, and so the else branch runs.
			if (Math.Asin((k.Third - k.Sixth) / k.First) / Math.PI * 180.0 > 89.0 || Math.Asin((k.Fourth - k.Sixth) / k.Second) / Math.PI * 180.0 > 89.0)
			{
				Logger.LogWarning(Messages.akk());
			}
			else if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Fifth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akL());
				return false;
			}
			return true;
		}

		private static bool IsWithinClearance(this ClearanceInput k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akl());
				return false;
			}
			if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akM());
				return false;
			}
			return true;
		}

		private static bool IsPythagoreanValid(this PythagoreanInput k)
		{
			// Requires First² ≈ (Fourth − Sixth)² + Fifth² within 0.001. With Fourth 0.7, Sixth
			// 0.3 and Fifth 0.3, First must be about 0.5.
			if (Math.Abs(Math.Pow(k.First, 2.0) - Math.Pow(k.Fourth - k.Sixth, 2.0) - Math.Pow(k.Fifth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akm());
				return false;
			}
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akN());
				return false;
			}
			if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akn());
				return false;
			}
			return true;
		}

		private static bool IsSecondPythagoreanValid(this RoundedEndSpecB k)
		{
			// Unlike PythagoreanInput, Sixth is not subtracted from Fourth here.
			if (Math.Abs(Math.Pow(k.First, 2.0) - Math.Pow(k.Fourth, 2.0) - Math.Pow(k.Fifth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akO());
				return false;
			}
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.ako());
				return false;
			}
			if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akP());
				return false;
			}
			return true;
		}

		private static bool IsAngleConsistent(this ConsistencyInput k)
		{
			// The difference is taken as an absolute value, so a difference above 0.001 in either
			// direction fails this step.
			if (Math.Abs(Math.Pow(k.Second - k.Seventh - k.Sixth, 2.0) - Math.Pow(k.Fifth, 2.0) - Math.Pow(k.Fourth - 2.0 * k.Seventh - k.Sixth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akp());
				return false;
			}
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Third < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akQ());
				return false;
			}
			if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Third - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akq());
				return false;
			}
			return true;
		}

		private static bool IsWithinThreeSides(this StepProfileSpec k)
		{
			// The minimum-clearance step covers First and Fourth, while the inset check on Sixth
			// covers all four sides.
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fourth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akR());
				return false;
			}
			if (k.Sixth > k.First - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Second - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Third - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Fourth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akr());
				return false;
			}
			return true;
		}

		private static bool IsWithinFourSides(this FourSidesInput k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fourth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akS());
				return false;
			}
			if (k.Sixth > k.First - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Second - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Third - GetClearance((BaseTrackSpec)k) || k.Sixth > k.Fourth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.aks());
				return false;
			}
			return true;
		}

		private static bool IsWithinLimit(this FiveValues k)
		{
			// On this type the load bounds apply to Second, and Fourth sets the upper bound:
			// Fourth 0.05 allows Second up to 0.5.
			if (k.Second < ((BaseTrackSpec)k).GetRoundedLoad())
			{
				Logger.LogError(Messages.akT());
				return false;
			}
			if (k.Second > 0.4 + 2.0 * k.Fourth)
			{
				Logger.LogError(Messages.akt());
				return false;
			}
			// Third must exceed Second by max(5·Fourth, 0.09). With Second 0.3 and Fourth 0.01,
			// Third must be at least 0.39.
			if (k.Third < k.Second + Math.Max(5.0 * k.Fourth, 0.09))
			{
				Logger.LogError(Messages.akU());
				return false;
			}
			return true;
		}

		private static bool IsSymmetryValid(this EightValues k)
		{
			// EightValues and EightSlots are checked by the same three steps in the same order;
			// only their logged messages differ.
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fifth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.aku());
				return false;
			}
			if (Math.Abs(Math.Pow(k.Second, 2.0) - Math.Pow(k.Fourth, 2.0) - Math.Pow(k.Sixth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akV());
				return false;
			}
			if (k.Eighth > k.First - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Second - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Third - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Fifth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akv());
				return false;
			}
			return true;
		}

		private static bool IsOffsetValid(this EightSlots k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fifth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akW());
				return false;
			}
			if (Math.Abs(Math.Pow(k.Second, 2.0) - Math.Pow(k.Fourth, 2.0) - Math.Pow(k.Sixth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akw());
				return false;
			}
			if (k.Eighth > k.First - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Second - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Third - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Fifth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akX());
				return false;
			}
			return true;
		}

		private static bool IsProfileValid(this EightLevels k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fourth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akx());
				return false;
			}
			// Here the right-triangle test uses First as the hypotenuse, whereas EightValues and
			// EightSlots use Second.
			if (Math.Abs(Math.Pow(k.First, 2.0) - Math.Pow(k.Fifth, 2.0) - Math.Pow(k.Sixth, 2.0)) > 0.001)
			{
				Logger.LogError(Messages.akY());
				return false;
			}
			if (k.Eighth > k.First - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Second - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Third - GetClearance((BaseTrackSpec)k) || k.Eighth > k.Fourth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.aky());
				return false;
			}
			return true;
		}

		private static bool IsBracketValid(this SevenValues k)
		{
			if (k.First < GetClearance((BaseTrackSpec)k) || k.Fifth < GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akZ());
				return false;
			}
			// Seventh must leave the clearance inside all five sides, so the smallest of them
			// minus the clearance sets its limit.
			if (k.Seventh > k.First - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Second - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Third - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Fourth - GetClearance((BaseTrackSpec)k) || k.Seventh > k.Fifth - GetClearance((BaseTrackSpec)k))
			{
				Logger.LogError(Messages.akz());
				return false;
			}
			return true;
		}
	}
}
