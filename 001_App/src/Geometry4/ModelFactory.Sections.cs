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
using DynamicBinding;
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
        public static IAnalysisRecord CreateSectionByKind(INodeInfo shape, IAnalysisBase material = null, string name = "")
        {
            if (ShapeExtensions.CheckNullSection(shape, StringTable.Text010(), StringTable.CachedString4195())) return null;

            // Without a material the generic role is used; roles without a case fall through to a
            // generic section with a warning.
            CoreRole role = material == null ? CoreRole.Role8 : DynamicBindingHelpers.DispatchGetRole(material);
            switch (role)
            {
                case CoreRole.Role1:
                    return CreateSectionCore(shape, material as ShapeSummary, name);
                case CoreRole.Role2:
                    return CreateDiscreteSection(shape, material as ScoreRecord, name, null);
                case CoreRole.Role0:
                    return CreateProfileSection(shape, material as Annotation, name);
                case CoreRole.Role3:
                    return CreateTrussMemberSection(shape, material as ShapeDetail, name);
            }

            Logger.Warning(StringTable.CachedString4196() + role.ToString() + StringTable.CachedString4197());
            return CreateGenericSection(shape, material, name);
        }

        private static TripleHolder<string, INodeInfo, Dictionary<string, double>> PrepareSection(string name, INodeInfo shape)
        {
            // A blank name takes the shape's name; if both are missing the name stays blank and
            // ApplyMaterial keeps it.
            if (string.IsNullOrWhiteSpace(name) && shape.Name != null) name = shape.Name;
            if (shape.Links.Count == 0)
            {
                Logger.Warning(StringTable.CachedString4198() + shape.Name + StringTable.CachedString4199() + name + StringTable.CachedString4200());
            }

            PairHolder<INodeInfo, Dictionary<string, double>> computed = SectionCalculator.ComputeSectionProperties(shape, 1e-09);
            shape = computed.First;
            Dictionary<string, double> properties = computed.Second;
            properties[StringTable.CachedString4190()] = DynamicBindingHelpers.GetTorsionConstantDynamic(shape);
            properties[StringTable.CachedString4191()] = DynamicBindingHelpers.GetSectionValue(shape);

            return new TripleHolder<string, INodeInfo, Dictionary<string, double>>()
            {
                First = name,
                Second = shape,
                Third = properties
            };
        }

        public static Sensitivities CreateProfileSection(INodeInfo shape, Annotation material = null, string name = "")
        {
            if (ShapeExtensions.CheckNullSection(shape, StringTable.Text010(), StringTable.CachedString4189())) return null;

            TripleHolder<string, INodeInfo, Dictionary<string, double>> prepared = PrepareSection(name, shape);
            name = prepared.First;
            shape = prepared.Second;
            Dictionary<string, double> properties = prepared.Third;

            Sensitivities section = new Sensitivities(shape,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()]);

            return ApplyMaterial(section, name, material, CoreRole.Role0);
        }

        public static ParameterSet CreateDiscreteSection(INodeInfo shape, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            if (ShapeExtensions.CheckNullSection(shape, StringTable.Text010(), StringTable.CachedString4193())) return null;

            TripleHolder<string, INodeInfo, Dictionary<string, double>> prepared = PrepareSection(name, shape);
            name = prepared.First;
            shape = prepared.Second;
            Dictionary<string, double> properties = prepared.Third;

            ParameterSet section = new ParameterSet(shape,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()], group);

            return ApplyMaterial(section, name, material, CoreRole.Role2);
        }

        public static RateSet CreateGenericSection(INodeInfo shape, IAnalysisBase material = null, string name = "")
        {
            if (ShapeExtensions.CheckNullSection(shape, StringTable.Text010(), StringTable.CachedString4194())) return null;

            TripleHolder<string, INodeInfo, Dictionary<string, double>> prepared = PrepareSection(name, shape);
            name = prepared.First;
            shape = prepared.Second;
            Dictionary<string, double> properties = prepared.Third;

            RateSet section = new RateSet(shape,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()]);

            return ApplyMaterial(section, name, material, CoreRole.Role8);
        }

        public static StyledShape CreateSectionCore(INodeInfo shape, ShapeSummary material = null, string name = "")
        {
            if (ShapeExtensions.CheckNullSection(shape, StringTable.Text010(), StringTable.CachedString4201())) return null;

            TripleHolder<string, INodeInfo, Dictionary<string, double>> prepared = PrepareSection(name, shape);
            name = prepared.First;
            shape = prepared.Second;
            Dictionary<string, double> properties = prepared.Third;

            StyledShape section = new StyledShape(shape,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()]);

            return ApplyMaterial(section, name, material, CoreRole.Role1);
        }

        public static PlainShape CreateTrussMemberSection(INodeInfo shape, IAnalysisWeighted material = null, string name = "")
        {
            if (ShapeExtensions.CheckNullSection(shape, StringTable.Text010(), StringTable.CachedString4202())) return null;

            TripleHolder<string, INodeInfo, Dictionary<string, double>> prepared = PrepareSection(name, shape);
            name = prepared.First;
            shape = prepared.Second;
            Dictionary<string, double> properties = prepared.Third;

            PlainShape section = new PlainShape(shape,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()]);

            return ApplyMaterial(section, name, material, CoreRole.Role3);
        }
    }
}
