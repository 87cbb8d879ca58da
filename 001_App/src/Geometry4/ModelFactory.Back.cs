using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Layouts;
using App.Models3;
using App.Portfolio;
using App.Profiles2;
using App.Quoting;
using App.Ranges;
using App.Rates;
using App.Styling;
using App.Graph2;
using Annotations3;
using Diagnostics;
using Drawing;
using Forces;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Ledger.Scaling;
using Loading;
using Mechanics;
using Model;
using Model.Nodes;
using Models;
using Models5;
using Pricing;
using Records4;
using Resources;
using Transforms;
using Valuation;
using Curve2 = Geometry.Curve2;
using Label2 = App.Profiles2.Label2;
using Region = App.Models3.Region;
using Node = App.Graph2.Node;
using Element2 = App.Graph2.Element2;
using RateSet = App.Quoting.RateSet;
using RangeRecord = Pricing.RangeRecord;
using Series = App.Profiles2.Series;
using FillStyle = App.Models3.FillStyle;
using Placement = Drawing.Placement;
namespace Geometry4
{
    public static partial class ModelFactory
    {
        public static ParameterSet CreateDiscreteSectionFromValue(double diameter, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateRoundBar(diameter), material, name, group);
        }

        public static ParameterSet CreateDiscreteSectionFromPoints(List<Curve2> curves, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            if (curves.Count != 0 && !curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString5014())))
                return CreateDiscreteSection(SectionFactory.AnalyzeProfile(curves, true), material, name, group);
            else
                return null;
        }

        public static ParameterSet CreateDiscreteSectionFromRange(double width, double height, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateRoundedRectangle(width, height, 0), material, name, group);
        }

        public static ParameterSet CreateDiscreteSectionFromParams(double width, double height, double thickness, double cap, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateCappedSection(width, thickness, height, cap, 0, 0, false), material, name, group);
        }


        public static StyledShape CreateCircularSection(double width, double height, double thickness, double wall, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRectangleSection(width, thickness, height, wall, radius, offset, false, false), material, name);
        }

        public static StyledShape CreateHollowSection(double width, double height, double thickness, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateChannelSection(width, height, thickness, offset, radius), material, name);
        }

        public static StyledShape CreateUniformSection(double diameter, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRoundBar(diameter), material, name);
        }

        public static StyledShape CreateTaperedSection(double height, double flangeWidth, double webThickness, double flangeThickness, double bottomWidth, double bottomThickness,
            double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateIBeamSection(height, webThickness, bottomWidth, flangeWidth, flangeThickness, bottomThickness, radius), material, name);
        }

        public static StyledShape CreateSectionFromPoints(List<Curve2> curves, ShapeSummary material = null, string name = null)
        {
            if (curves.Count != 0 && !curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString5015())))
                return CreateSectionCore(SectionFactory.AnalyzeProfile(curves, true), material, name);
            else
                return null;
        }

        public static StyledShape CreateChannelSection(double height, double width, double thickness, double lip, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateBoxTube(height, thickness, width, lip, radius, offset), material, name);
        }

        public static StyledShape CreateAngleSection(double width, double height, double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRoundedRectangle(width, height, radius), material, name);
        }

        public static StyledShape CreateIsoSectionCore(double width, double height, double thickness, double cap, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateCappedSection(width, thickness, height, cap, radius, offset, false), material, name);
        }

        public static StyledShape CreateAxialSection(double diameter, double thickness, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateHalfCircle(diameter, thickness), material, name);
        }

        public static PlainShape CreateBarSection(double width, double height, double radius = 0, IAnalysisWeighted material = null, string name = "")
        {
            return CreateTrussMemberSection(SectionFactory.CreateRoundedRectangle(width, height, radius), material, name);
        }
    }
}
