using System;
using System.Collections.Generic;
using System.Linq;
using Resources;
using Diagnostics;
using Geometry.Sections;
using DynamicBinding;
namespace Geometry4
{
    public static partial class ModelExtensions
    {
        static App.Curves.INodeInfo MirrorSection(App.Curves.INodeInfo i)
        {
            // Sections that classify as symmetric within 1e-6 are returned as the same instance,
            // so no new object is built and Name and Origin are not reassigned.
            if (ShapeExtensions.ClassifyShape(i, 1e-6) == App.Curves.NodeRole.Symmetric) return i;
            // The dynamic call picks the MirrorSectionCore overload from the runtime type. A type
            // with no specific overload falls through to the INodeInfo overload, which logs a
            // warning and returns the input unchanged.
            dynamic dynamicGeom = i as dynamic;
            App.Curves.INodeInfo constructed = MirrorSectionCore(dynamicGeom);
            // Name and Origin are copied after dispatch because the factory-built sections do not
            // receive them.
            constructed.Name = i.Name;
            constructed.Origin = i.Origin;
            return constructed;
        }

            static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.Sensitivities i)
        {
            var mirrored_word0 = MirrorSection(i.Curve);
            var mirrored_geo = ModelFactory.CreateProfileSection(mirrored_word0, (Annotations3.Annotation)i.Parameters, i.Description);
            mirrored_geo.Collection = i.Collection;
            return mirrored_geo;
        }

        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.RateSet i)
        {
            var word_mir_0 = MirrorSection(i.Basis);
            var geom_Mir = ModelFactory.CreateGenericSection(word_mir_0, i.Curve, i.Description);
            geom_Mir.Collection = i.Collection;
            return geom_Mir;
        }

        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.StyledShape i)
        {
            var mirrored_word = MirrorSection(i.Outline);
            var mirrored_geo = ModelFactory.CreateSectionCore(mirrored_word, (Annotations3.ShapeSummary)i.Transform, i.Description);
            mirrored_geo.Collection = i.Collection;
            mirrored_geo.Style = i.Style;
            mirrored_geo.LineStyle = i.LineStyle;
            return mirrored_geo;
        }

        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.PlainShape i)
        {
            var word_mir_0 = MirrorSection(i.Outline);
            var geom_Mir = ModelFactory.CreateTrussMemberSection(word_mir_0, (Annotations3.IAnalysisWeighted)i.Transform, i.Description);
            geom_Mir.Collection = i.Collection;
            return geom_Mir;
        }


        public static App.Models3.DataRecord Transform(this App.Models3.DataRecord i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullRecordMessage());
                return null;
            }
            else if ((i.PrimaryKey?.Source == null) || (i.SecondaryKey?.Source == null))
            {
                Logger.LogWarning(StringTable.MissingEndpointMessage());
                return i;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.DataRecord constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.PrimaryKey = constructed.PrimaryKey.Transform(translation, rounder);
            constructed.SecondaryKey = constructed.SecondaryKey.Transform(translation, rounder);
            // The original axis is offset by the old weight and then transformed. The new weight
            // is its angle against the transformed end line, so the orientation is carried through
            // the matrix.
            var ori = new Geometry.LineSegment() { First = i.PrimaryKey.Source, Second = i.SecondaryKey.Source };
            var entityAxis = App.Geometry.GeometryExtensions3.OffsetCurve(ori, i.Weight);
            var transformedAixs = App.Geometry.GeometryExtensions2.TransformBy(entityAxis, translation);
            var transformedAixs_end = new Geometry.LineSegment() { First = constructed.PrimaryKey.Source, Second = constructed.SecondaryKey.Source };
            constructed.Weight = ProfileExtensions.AngleBetween(transformedAixs, transformedAixs_end);
            return constructed;
        }

        public static App.Models3.Plan Transform(this App.Models3.Plan i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.TransformTitle(), StringTable.Text010())) return i;
            else if (App.Geometry.GeometryExtensions3.ReportIfNull(translation, StringTable.Text010(), StringTable.TransformTitle()) == true) return i;
            else if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }

            App.Models3.Plan constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Head = constructed.Head.Transform(translation, rounder);
            constructed.Tail = constructed.Tail.Transform(translation, rounder);
            // This applies the same angle carry-over as the DataRecord overload. Ratio plays the
            // role of the weight and is measured against the transformed head-to-tail line.
            var transformCarts = App.Geometry.GeometryExtensions2.TransformBy(App.Geometry.GeometryExtensions3.OffsetCurve(new Geometry.LineSegment() { First = i.Head.Source, Second = i.Tail.Source }, i.Ratio), translation);
            constructed.Ratio = ProfileExtensions.AngleBetween(transformCarts, new Geometry.LineSegment() { First = constructed.Head.Source, Second = constructed.Tail.Source });
            return constructed;
        }

        public static App.Models3.Region Transform(this App.Models3.Region i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.TransformTitle(), StringTable.Text010())) return i;
            else if (App.Geometry.GeometryExtensions3.ReportIfNull(translation, StringTable.Text010(), StringTable.TransformTitle()) == true) return i;
            else if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }

            App.Models3.Region constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Primary = constructed.Primary.Transform(translation, rounder);
            constructed.Secondaries = constructed.Secondaries.Select(j => j.Transform(translation, rounder)).ToList();
            return constructed;
        }

        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.ParameterSet i)
        {
            var mirrored_word0 = MirrorSection(i.Basis);
            var mirrored_geo_texts = new List<Drawing.IDimensioned>();
            foreach (var j in i.Source.Children)
            {
                var jReversed = Diagnostics.Cloner.DeepClone(j);
                // Depth and Scale are each replaced by 1 minus the other, so the span between them
                // flips end-to-end. For example, Depth 0.2 and Scale 0.5 become Depth 0.5 and
                // Scale 0.8. Both values are read from the unmodified original j.
                jReversed.Depth = (1 - j.Scale);
                jReversed.Scale = (1 - j.Depth);
                if (jReversed as Drawing.Placement != null)
                {
                    (jReversed as Drawing.Placement).Anchor = (jReversed as Drawing.Placement).Anchor.MirrorSelection();
                    mirrored_geo_texts.Add(jReversed as Drawing.IDimensioned);
                }
                else if (jReversed as Drawing.ElementNode != null)
                {
                    (jReversed as Drawing.ElementNode).Style = (jReversed as Drawing.ElementNode).Style.MirrorGroup();
                    mirrored_geo_texts.Add(jReversed as Drawing.IDimensioned);
                }
                else mirrored_geo_texts.Add(jReversed as Drawing.IDimensioned);
            }
            // The source group is deep-cloned first so that only its Children list is swapped out.
            // The original group's other settings are kept on the new section.
            var mirrored_geo_plainText = Diagnostics.Cloner.DeepClone(i.Source);
            mirrored_geo_plainText.Children = mirrored_geo_texts;
            var mirrored_geo = ModelFactory.CreateDiscreteSection(mirrored_word0, (Annotations3.ScoreRecord)i.Curve, i.Description, mirrored_geo_plainText);
            mirrored_geo.Collection = i.Collection;
            return mirrored_geo;
        }

        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.BoundedRateSet i)
        {
            return SectionFactory.CreateZSection(i.Minimum, i.Maximum, i.Floor, i.Cap, i.Lower, i.Upper, i.IsEnabled);
        }

        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.ThreeValueSet i)
        {
            // The first argument is Start multiplied by tan(End/2), and the angle becomes its
            // supplement. For example, with End = PI/2 and Start = 2, the call gets 2 * tan(PI/4)
            // = 2 and an angle of PI/2.
            return SectionFactory.CreateArcSection(Math.Tan(i.End / 2) * i.Start, Math.PI - i.End, i.Step);
        }
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.WeightedBandSet i) => SectionFactory.CreateStiffenedSection(i.Start, i.End, i.Step, i.Tolerance, i.Weight, i.Ceiling, i.Floor, !i.IsEnabled);
    }
}
