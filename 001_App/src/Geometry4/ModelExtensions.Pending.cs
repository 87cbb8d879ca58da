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
                    (jReversed as Drawing.Placement).Anchor = (jReversed as Drawing.Placement).Anchor.MirrorGroup();
                    mirrored_geo_texts.Add(jReversed as Drawing.IDimensioned);
                }
                else if (jReversed as Drawing.ElementNode != null)
                {
                    (jReversed as Drawing.ElementNode).Style = (jReversed as Drawing.ElementNode).Style.MirrorSelection();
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
