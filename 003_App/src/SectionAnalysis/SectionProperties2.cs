/*
 * Computes cross-section area and warping constants as extension methods over many section types,
 * plus a response value taken from a section's outline. The public entry points cast their
 * argument to dynamic, so the overload is chosen by the runtime type. Types with no specific
 * overload fall to a base-type overload that logs, returning NaN for elements and 0 for Config2
 * sections. Nearly every method first calls ReportIfNull and returns 0 on null input. Several
 * warping formulas merge the section's chains with a 1E-06 tolerance and then sum per-chain
 * properties.
 */
using System.Linq;
using System;
using Contouring.Text;
using UnitsNet;
using Diagnostics2;
using static Diagnostics2.Logger; 

namespace SectionAnalysis
{
public static partial class SectionProperties2
{

/// <summary>
/// Returns 0 when the section is null, while an unsupported runtime type yields NaN from the
/// fallback below, so callers can tell the two cases apart.
/// </summary>
public static double x89fce4b51ab15071( this App.Instruments2.Element2 section ) { return ReportIfNull( section, StringTable.GetString1( ), "x89fce4b51ab15071" ) ? 0 : x731c720d3b678c6c( ( dynamic )section ); }

/// <summary>
/// Fallback for the dynamic call above, reached when the runtime type matches no more specific
/// overload; NaN lets the result flow on without being taken for a real area.
/// </summary>
private static double x731c720d3b678c6c( this App.Instruments2.Element2 section )
    {
            LogError( section.GetType().Name + StringTable.UnsupportedTypeText( ) );
            return double.NaN;
        }

/// <summary>
/// Gross area minus a deduction, where the deduction is the Compounding measure averaged over its
/// length and scaled by DayCount.Value3.
/// </summary>
public static double ComputeSectionArea( this App.Schedules.ScheduleRecord section )
    {
            if ( ReportIfNull( ( App.Schedules.Placement )section, StringTable.GetString1( ), StringTable.AreaMemberText( ) ) ) return 0;
            var grossArea = Chains.NodeAccess.Area( ( App.Contracts.Config2 )section.DayCount );
            // For example, a measure of 12 over a length of 4 with Value3 = 2 gives 12 / 4 * 2 =
            // 6, which is then subtracted from the gross area.
            var deduction = Chains.NodeAccess.Measure( section.Compounding ) / section.Compounding.Length * section.DayCount.Value3;
            if ( deduction != 0 ) Logger.LogInfo( StringTable.AreaDeductionText( ) );
            return grossArea - deduction;
        }

/// <summary>
/// Total area is the sum of the Details and Schedule parts, each routed through the IBondLike
/// overload by the explicit casts.
/// </summary>
public static double ComputeSectionArea( this App.Schedules.PricedInstrument section ) { return ReportIfNull( ( App.Schedules.Placement )section, StringTable.GetString1( ), StringTable.AreaMemberText( ) ) ? 0 : ComputeSectionArea( ( App.Schedules.IBondLike )section.Details ) + ComputeSectionArea( ( App.Schedules.IBondLike )section.Schedule ); }

	
/// <summary>
/// The dynamic argument makes the runtime type pick among the ScheduleRecord, PricedInstrument,
/// Placement and IBondLike overloads, with the Placement overload serving as the general case.
/// </summary>
public static double xd5d78d1d8b79e12f( this App.Schedules.Placement section ) { return ReportIfNull( section, StringTable.GetString1( ), "xd5d78d1d8b79e12f" ) ? 0 : ComputeSectionArea( ( dynamic )section ); }

private	static double ComputeSectionArea( this App.Schedules.Placement section ) { return ReportIfNull( section, StringTable.GetString1( ), StringTable.AreaMemberText( ) ) ? 0 : section.Area; }

/// <summary>
/// A MarketSnapshot contract supplies its own area through NodeAccess.Area, which takes precedence
/// over the stored Area.
/// </summary>
private static double ComputeSectionArea( this App.Schedules.IBondLike section ) { if ( ReportIfNull( ( App.Schedules.Placement )section, StringTable.GetString1( ), StringTable.AreaMemberText( ) ) ) return 0; if ( section.Contract is App.Contracts.MarketSnapshot ) return Chains.NodeAccess.Area( ( App.Contracts.Config2 )( section.Contract as App.Contracts.MarketSnapshot ) ); return section.Area; }


/// <summary>
/// The result is 0 whether or not the null check reports.
/// </summary>
public static double ComputeWarpingConstant( this App.Contracts.SingleValueSeries section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }

public static double ComputeWarpingConstant( this App.Contracts.SimpleOption section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }

public static double ComputeWarpingConstant( this App.Contracts.FivePointSeries section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }

public static double ComputeWarpingConstant( this App.Contracts.SixValueSeries section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }

public static double ComputeWarpingConstant( this App.Contracts.ThreeValueSeries section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }

public static double ComputeWarpingConstant( this App.Contracts.ThreeValueTaggedSeries section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }

public static double ComputeWarpingConstant( this App.Contracts.BoundedFlaggedSeries section ) { return Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ? 0 : 0; }
		
public static double ComputeWarpingConstant( this App.Contracts.SixValueOffsetSeries section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0;
            // Inertia here is 0.275 times each merged chain's area, summed over all chains.
            // Warping is inertia·h²/4 with h = Value1 − Value4. For example, inertia 8, Value1 10
            // and Value4 2 give 8·64/4 = 128.
            var inertia = Geometry.GeometryExtensions2.MergeChains( section.Items.ToList( ), 1E-06 ).Sum( s => 0.275 * s.Area );
            var flangeThickness = section.Value4;
            var leverArm = section.Value1 - flangeThickness;
            var warping = inertia * leverArm * leverArm / 4;
            return warping;
	}

public static double ComputeWarpingConstant( this App.Contracts.AsianOption section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0;
            // Uses the same scheme as the SixValueOffsetSeries overload, but sums the chains'
            // Inertia instead of Area, with Strike − Volatility as the lever arm.
            var inertia = Geometry.GeometryExtensions2.MergeChains( section.Legs.ToList( ), 1E-06 ).Sum( s => 0.275 * s.Inertia );
            var flangeThickness = section.Volatility;
            var leverArm = section.Strike - flangeThickness;
            var warping = inertia * leverArm * leverArm / 4;
            return warping;
        }

public static double ComputeWarpingConstant( this App.Contracts.SevenValueSeries section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0;
            var topWidth = section.Value2;
            var bottomWidth = section.Value3;
            var depth = section.Value1;
            var topThickness = section.Value5;
            var bottomThickness = section.Value6;
            // When both thicknesses and both widths match, the short form t(d−t)²b³/24 applies.
            // For example, t = 1, d = 11, b = 2 gives 100·8/24 ≈ 33.3. The general branch reduces
            // to this same value when the flanges match, because b⁶/(2b³) = b³/2.
            if ( topThickness == bottomThickness &&
                 topWidth == bottomWidth )
                return topThickness * System.Math.Pow( ( depth - topThickness ), 2 ) * System.Math.Pow( topWidth, 3 ) / 24;
            else
                return topThickness * System.Math.Pow( ( depth - ( topThickness + bottomThickness ) / 2 ), 2 ) / 12 *
                       ( System.Math.Pow( topWidth, 3 ) * System.Math.Pow( bottomWidth, 3 ) /
                         ( System.Math.Pow( topWidth, 3 ) + System.Math.Pow( bottomWidth, 3 ) ) );
        }
public static double ComputeWarpingConstant( this App.Contracts.FlaggedSeries section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0; 
            // Area, flange area and second moment are all summed over the same merged chain list,
            // so the three stay consistent with one another.
            var chains = Geometry.GeometryExtensions2.MergeChains( section.Items.ToList( ), 1E-06 );
            var flanges = chains.Select( s => s.Flange ).ToList( );
            var area = chains.Sum( s => s.Area );
            var flangeArea = flanges.Sum( s => s.Area );
            var inertia = chains.Sum( s => s.SecondMoment );
            var WidthOf = section.Value1;
            var heightOf = section.Value4;
            var thickness = section.Value3;
            var distance = System.Math.Abs( Chains.NodeAccess.BoundingBox( chains ).Center.Y ); //shortest distance between CG and Dir 
			var difference = WidthOf - heightOf;
            // B is the squared difference of Value1 and Value4. For example, 10 and 2 give B = 64.
            double B = difference * difference;
            // The centroid distance is reduced by half the thickness inside the square.
            return B / 4 * ( inertia - area * System.Math.Pow( distance - thickness / 2, 2 ) * ( B * area / ( 4 * flangeArea ) - 1 ) );
        }
public static double ComputeWarpingConstant( this App.Contracts.VanillaOption section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0;
            // Uses the same lever-arm formula as the other option overloads, with a coefficient of
            // 0.0055 on each chain's area and Strike − Dividend as the arm.
            var inertia = Geometry.GeometryExtensions2.MergeChains( section.Legs.ToList( ), 1E-06 ).Sum( s => 0.0055 * s.Area );
            var flangeThickness = section.Dividend;
            var leverArm = section.Strike - flangeThickness;
            var warping = inertia * leverArm * leverArm / 4;
            return warping;
	}

public static double ComputeWarpingConstant( this App.Contracts.RangeOption section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0;
            var chains = Geometry.GeometryExtensions2.MergeChains( section.Legs.ToList( ), 1E-06 );
            var flanges = chains.Select( s => s.Flange ).ToList( );
            var area = chains.Sum( s => s.Area );
            var flangeArea = flanges.Sum( s => s.Area );
            var inertia = chains.Sum( s => s.SecondMoment );
            var WidthOf = section.Strike;
            var heightOf = section.Dividend;
            var thickness = section.Rate;
            // Unlike the FlaggedSeries overload, half the thickness is subtracted here rather than
            // inside the square on the next line. The squared value is the same.
            var distance = System.Math.Abs( Chains.NodeAccess.BoundingBox( chains ).Center.Y ) - thickness * 0.5; //shortest distance between end of flange and Dir 
            double B = ( WidthOf - heightOf ) * ( WidthOf - heightOf );
            return B / 4 * ( inertia - area * System.Math.Pow( distance, 2 ) * ( B * area / ( 4 * flangeArea ) - 1 ) );
        }

public static double ComputeWarpingConstant( this App.Contracts.DigitalOption section )
    {
            if ( Chains.NodeAccess.ReportIfNull( ( App.Contracts.Config2 )section, StringTable.GetString1( ), StringTable.WarpingMemberText( ) ) ) return 0;
            var WidthOf = section.Dividend;
            var thickOf = section.Rate;
            var heightOf = section.Barrier;
            // The stem depth excludes half the flange thickness. For example, Strike = 5 and Barrier
            // = 2 give 4.
            var stemDepth = section.Strike - heightOf / 2;
            // Sums a flange term W³H³/144 and a stem term s³t³/36, with stemDepth defined above.
            return WidthOf * WidthOf * WidthOf * heightOf * heightOf * heightOf / 144 + stemDepth * stemDepth * stemDepth * thickOf * thickOf * thickOf / 36;
        }


/// <summary>
/// Dispatches on the runtime type to the ComputeWarpingConstant overloads above. Types without one
/// reach the Config2 fallback, which logs a warning and returns 0.
/// </summary>
public static double x59cfee14bc9c1d44( this App.Contracts.Config2 section ) { return Chains.NodeAccess.ReportIfNull( section, StringTable.GetString1( ), "x59cfee14bc9c1d44" ) ? 0 : ComputeWarpingConstant( ( dynamic )section ); }

private static double ComputeWarpingConstant( this App.Contracts.Config2 section ) { Logger.LogWarning( StringTable.WarningPrefixText( ) + section.GetType().Name + StringTable.WarningSuffixText( ) ); return 0; }

/// <summary>
/// Intersects the section outline using ForceDirectionVector, a length of 1, the Line2.Axis
/// reference and a 1E-06 tolerance, and returns only the scalar value.
/// </summary>
public static double EvaluateResponse( this App.Contracts.Config2 section, double ForceDirectionVector )
        {
            if ( Chains.NodeAccess.ReportIfNull( section, StringTable.GetString1( ), StringTable.ResponseMemberText( ) ) ) return 0; 
            return Geometry.GeometryExtensions3.Intersect( section.Outline, ForceDirectionVector, 1D, Geometry.Model.Line2.Axis, 1E-06 ).Value;
        }

/// <summary>
/// Same computation as the overload above, but the caller's array is replaced with the intersection
/// points found. On null input it returns 0 and leaves Intersections as it was.
/// </summary>
public static double EvaluateResponse( this App.Contracts.Config2 section, double ForceDirectionVector, ref double[] Intersections )
        {
            if ( Chains.NodeAccess.ReportIfNull( section, StringTable.GetString1( ), StringTable.ResponseMemberText( ) ) ) return 0; 
            var recollection = Geometry.GeometryExtensions3.Intersect( section.Outline, ForceDirectionVector, 1D, Geometry.Model.Line2.Axis, 1E-06 );
            Intersections = recollection.Intersections;
            return recollection.Value;
        }
}
}
