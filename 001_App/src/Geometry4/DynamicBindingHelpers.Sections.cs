using System;
using System.Collections.Generic;
using System.Linq;
using App.Curves;
using App.Geometry;
using App.Quoting;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Resources;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        public static double ComputeSectionInertia(this StepBandSet section)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            // Chains whose ends lie within 1e-6 are merged before summing, so split pieces of one
            // outline are counted once.
            List<CompositeCurve> chains = GeometryExtensions.MergeCloseChains(section.Points.ToList(), 0.000001);
            double InnerIy = chains.Sum(Af => Af.xdb2070f46320d06c);
            double B_P = section.End;
            double Bf = section.Floor - B_P;
            // The result is the summed area times (Floor−End)²/4, e.g. an area of 2 and a span of
            // 4 give 8. Reversing the span order gives the same value.
            double inertia = InnerIy * Bf * Bf / 4.0;
            return inertia;
        }
        public static double ComputeSectionInertiaY(this App.Curves.Curve2 section)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            List<CompositeCurve> chains = GeometryExtensions.MergeCloseChains(section.Levels.ToList(), 0.000001);
            double InnerIy = chains.Sum(Af => Af.xdb2070f46320d06c);
            double B_P = section.RateF;
            double Bf = section.RateA - B_P;
            double inertia = InnerIy * Bf * Bf / 4.0;
            return inertia;
        }

        public static double ComputeWarpingConstant(this FlaggedCalibration section)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            List<CompositeCurve> chains = GeometryExtensions.MergeCloseChains(section.Items.ToList(), 0.000001);
            // The copies keep only Bar and Ban, which is enough for the Ban sum below.
            var chainCopies = chains.Select(rg => new CompositeCurve() { Bar = rg.Bar, Ban = rg.Ban }).ToList();
            var iSP1 = chains.Sum(Af => Af.xdb2070f46320d06c);
            var iSP4 = chainCopies.Sum(tf => tf.Ban);
            var iSP5 = chains.Sum(Af => Af.xdb2070f46320d06c * Af.Ban);
            var iSP6 = section.Primary;
            var iSPP = section.Quaternary;
            var iSP7 = section.Tertiary;

            var iSP8 = Math.Abs(ShapeExtensions.GetBoundingBoxOfShapes(chains).Min.X);
            var iSP10 = (iSP6 - iSPP) * (iSP6 - iSPP);

            // Nothing guards iSP4 here, so a zero sum of Ban makes the inner ratio infinite or
            // NaN. The outer factor iSP10/4 is the squared (Primary - Quaternary) difference
            // divided by 4.
            return iSP10 / 4 * (iSP5 - iSP1 * Math.Pow(iSP8 - iSP7 / 2, 2) * (iSP10 * iSP1 / (4 * iSP4) - 1));
        }
        public static double ComputeShearCoefficient(this WeightedRangeSet section)
        {
            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            var chains = GeometryExtensions.MergeCloseChains(section.Points.ToList(), 0.000001);
            var SIW = chains.Sum(Af => Af.xdb2070f46320d06c);

            var SIW2 = section.Tolerance;
            var SIW3 = (section.Start - SIW2);

            return SIW * SIW3 * SIW3 / 4;
        }

        public static double ComputeShearArea(this WeightedBandSet section)
        {

            if (ShapeExtensions.CheckNullSection((INodeInfo)section, StringTable.Text010(), StringTable.SectionMethodName())) return 0;

            List<CompositeCurve> chains = GeometryExtensions.MergeCloseChains(section.Points.ToList(), 0.000001);
            var negatedChains = chains.Select(rg => new CompositeCurve() { Bar = -rg.Bar, Ban = rg.Ban }).ToList();
            double SIW = chains.Sum(Af => Af.xdb2070f46320d06c);
            double SIW3 = negatedChains.Sum(Af => Af.xdb2070f46320d06c * Af.Bar);
            double SIS = chains.Sum(Af => Af.xdb2070f46320d06c * Af.Ban);
            double SID = (section.Start - section.Tolerance);
            double SID2 = Math.Pow(SID, 2);
            // The half step is subtracted from the bounding box's absolute Dgx extent.
            double SID3 = Math.Abs(ShapeExtensions.GetBoundingBoxOfShapes(chains).Min.X) - section.Step * 0.5;


            // SIW3 sums area times the negated Bar, so its sign is opposite to a plain
            // area-weighted Bar sum. When that sum is zero, the inner ratio is infinite or NaN.
            return 0.25 * SID2 * (SIS - SIW * Math.Pow(SID3, 2) * (SID2 * SIW / (4 * SIW3) - 1));
        }

        public static double GetSectionValue(this INodeInfo section)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), nameof(GetSectionValue))) return 0;

            switch (section)
            {
                case SingleCalibration single: return ComputeZeroMoment(single);
                case TwoValueSet twoValues: return ComputeZeroMomentY(twoValues);
                case PartialCalibration partial: return ComputeZeroMomentQ(partial);
                case RangedCalibration ranged: return ComputeZeroMomentS(ranged);
                case ThreeValueSet threeValues: return ComputeZeroMomentV(threeValues);
                case ThreeValueIndexedSet threeIndexed: return ComputeZeroMomentv(threeIndexed);
                case FullCalibration full: return ComputeZeroMomentQuad(full);
                case StepBandSet stepBand: return ComputeSectionInertia(stepBand);
                case App.Curves.Curve2 curve: return ComputeSectionInertiaY(curve);
                case ExtendedCalibration extended: return ComputeTorsionalConstant(extended);
                case FlaggedCalibration flagged: return ComputeWarpingConstant(flagged);
                case WeightedRangeSet weightedRange: return ComputeShearCoefficient(weightedRange);
                case WeightedBandSet weightedBand: return ComputeShearArea(weightedBand);
                case ToleranceBandSet toleranceBand: return ComputePolarInertia(toleranceBand);
                default: return ReportUnsupportedSection(section);
            }
        }
    }
}
