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






        public static IPivotBinding CreateMemberModel(DataRecord member, FillRole role = FillRole.Auto)
        {
            if (DynamicBindingHelpers.Validate(member, StringTable.Text010(), StringTable.CachedString4172())) return null;

            IAnalysisMetrics section = member.Schedule;
            PriceQuote model = null;
            if (section == null) Logger.Warning(StringTable.CachedString4173());
            else model = CreateAnalysisModel(member.Schedule, member.Weight, StringTable.Text010());

            LineSegment line = DynamicBindingHelpers.GetEndpointPair(member);
            string name = member.Description ?? StringTable.Text010();

            IPivotBinding element;
            switch (role)
            {
                case FillRole.Bar:
                    element = ShapeFactory.CreateBar((Curve2)line, (AbstractTypeRule)model, name);
                    break;
                case FillRole.Cable:
                    element = ShapeFactory.CreateCable(line, model, name);
                    break;
                case FillRole.Column:
                    element = ShapeFactory.CreateColumn(line, model, name);
                    break;
                case FillRole.Tie:
                    element = ShapeFactory.CreateTie(line, model, name);
                    break;
                case FillRole.Beam:
                default:
                    element = ShapeFactory.CreateBeam(line, model, name);
                    break;
            }

            // Loads are attached only when at least one entry is built; an empty list adds no
            // group.
            if (DynamicBindingHelpers.HasLoads(member))
            {
                List<IShaped> loads = DynamicBindingHelpers.BuildLoadEntries(member);
                if (loads.Count != 0)
                {
                    element.Origin.Add(new PositionGroup() { Holdings = loads });
                }
            }

            return element;
        }

















}
}
