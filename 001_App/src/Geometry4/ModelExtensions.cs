/*
 * Extension methods that build changed copies of model records (appended or replaced children,
 * scale settings, mirrored shapes and sections, new endpoints, angles and rigid transforms), plus
 * layout helpers that write placement vectors onto annotation objects in place. Most
 * copy-producing methods follow the same order: validate the input and return null (or sometimes
 * the input itself) on failure, deep-clone, change only the clone, and return it. Mirroring,
 * layout and section handling use `dynamic` dispatch, so the runtime type of the argument picks
 * the matching private overload, and a base-type overload catches the remaining types and logs.
 * Composite transforms call the per-item `Transform` overloads, and the rotate methods reduce to
 * the offset and angle methods.
 */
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
        #region MemoryFiller

        //MemoryFiller
        public static App.Quoting.ParameterSet AppendSegments(this App.Quoting.ParameterSet i, IEnumerable<Drawing.IDimensioned> texts)
        {
            // `Validate` returns true when the input fails its check, so a failing record gives
            // null and nothing is cloned.
            if (DynamicBindingHelpers.Validate((App.Quoting.IAnalysisMetrics)i, StringTable.Text010(), StringTable.AppendSegmentsTitle())) return null;
            // The clone is the only object changed below, so the caller's record and its child
            // list stay as they were.
            App.Quoting.ParameterSet constructed = Diagnostics.Cloner.DeepClone(i);
            // A missing group node or child list is created on the clone, so `AddRange` always has
            // a list to append to.
            if (constructed.Source == null) constructed.Source = new Drawing.GroupNode() { Children = new List<Drawing.IDimensioned>() };
            else if (constructed.Source.Children == null) constructed.Source.Children = new List<Drawing.IDimensioned>();
            // The new items go after any children already present, in the order the sequence
            // yields them.
            constructed.Source.Children.AddRange(texts);
            return constructed;
        }

        /// <summary>
        /// Unlike `AppendSegments`, this also validates every incoming item, and a single failing
        /// item rejects the whole call with null.
        /// </summary>
        public static App.Quoting.ParameterSet AssignSegments(this App.Quoting.ParameterSet i, IEnumerable<Drawing.IDimensioned> texts)
        {
            // `Any` stops at the first item that fails validation, so the items after it are not
            // checked.
            if (DynamicBindingHelpers.Validate((App.Quoting.IAnalysisMetrics)i, StringTable.Text010(), StringTable.AssignSegmentsTitle()) || texts.Any(j => DynamicBindingHelpers.Validate(j, StringTable.Text010(), StringTable.AssignSegmentsTitle()))) return null;
            App.Quoting.ParameterSet constructed = Diagnostics.Cloner.DeepClone(i);
            // `ToList` copies the sequence into a new list, so the clone's children hold those
            // items in a list separate from the caller's sequence.
            if (constructed.Source == null) constructed.Source = new Drawing.GroupNode() { Children = texts.ToList() };
            else constructed.Source.Children = texts.ToList();
            return constructed;
        }

        /// <summary>
        /// Every factor defaults to 1. The ten arguments map in order onto the `TenFactors` fields
        /// (`tx` to `Eta` through `shz_yz` to `Pi`), and the setting is stored on a copy of the
        /// edge reference.
        /// </summary>
        public static Pricing.IEdgeReference ApplyDampers(this Pricing.IEdgeReference i, double tx = 1, double ry = 1, double rz = 1, double sx = 1, double sy = 1, double sz = 1, double shx_xy = 1, double shy_xy = 1, double shz_xy = 1, double shz_yz = 1)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.TransformSettingTitle())) return null;
            Pricing.IEdgeReference constructed = Diagnostics.Cloner.DeepClone(i);
            // Each argument is copied onto the field of the same position, for example `sx = 2`
            // gives `Kappa = 2`, and unnamed arguments keep 1.
            Ledger.Scaling.TenFactors setting = new Ledger.Scaling.TenFactors() { Eta = tx, Iota = ry, Theta = rz, Kappa = sx, Mu = sy, Lambda = sz, Nu = shx_xy, Xi = shy_xy, Omicron = shz_xy, Pi = shz_yz };
            // `Origin` is rebuilt as a new collection seeded from the clone's current `Origin`
            // before the setting is added, so the add does not act on the collection object the
            // clone came with.
            constructed.Origin = new App.Contracts3.TypeKeyedCollection(constructed.Origin);
            // `AddOrReplace` puts the new setting in, replacing any matching entry already held.
            constructed.Origin.AddOrReplace(setting);
            return constructed;
        }

        /// <summary>
        /// This is the six-factor version of `ApplyDampers`. It gives `tx`..`sz` to
        /// `Alpha`..`Zeta`, with all of them defaulting to 1, and stores them on a copy of the
        /// analysis record.
        /// </summary>
        public static App.Quoting.IAnalysisMetrics ApplySprings(this App.Quoting.IAnalysisMetrics i, double tx = 1, double ry = 1, double rz = 1, double sx = 1, double sy = 1, double sz = 1)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.TransformSettingTitle())) return null;
            App.Quoting.IAnalysisMetrics constructed = Diagnostics.Cloner.DeepClone(i);
            Ledger.Scaling.SixFactors setting = new Ledger.Scaling.SixFactors() { Alpha = tx, Beta = ry, Gamma = rz, Delta = sx, Epsilon = sy, Zeta = sz };
            // As in `ApplyDampers`, the setting goes into a new collection seeded from the cloned
            // `Origin`.
            constructed.Origin = new App.Contracts3.TypeKeyedCollection(constructed.Origin);
            constructed.Origin.AddOrReplace(setting);
            return constructed;
        }
        #endregion

        #region MGeometricalTransformation
        //MGeometricalTransformation
        public static App.Models3.DataRecord MirrorShape(this App.Models3.DataRecord i)
        {
            // The record is mirrored by swapping its two endpoint keys, flipping its weight,
            // swapping the rule ends, mirroring the analysis schedule, and mirroring the detail
            // pivots. Input that fails validation gives null.
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.GetCachedText813())) return null;
            App.Models3.DataRecord constructed = Diagnostics.Cloner.DeepClone(i);
            // The primary and secondary keys are exchanged through a temporary, so the clone runs
            // from the old second point to the old first.
            var curve0 = constructed.PrimaryKey;
            constructed.PrimaryKey = constructed.SecondaryKey;
            constructed.SecondaryKey = curve0;
            // The weight is negated and, when `IsConsistent` holds, also shifted by pi. For
            // example, a weight of 0.3 becomes -0.3, or pi - 0.3 ≈ 2.84 in the consistent case.
            // Both read `i.Weight` from the original record, not the clone.
            if (DynamicBindingHelpers.IsConsistent(i)) constructed.Weight = -i.Weight + Math.PI;
            else constructed.Weight = -i.Weight;
            // The rules are cloned again from the original so their start and end can be swapped
            // without relying on the clone's copy. Null rules leave the clone's rules as
            // deep-cloned.
            App.Styling.Label2 midway = i.Rules == null ? null : Diagnostics.Cloner.DeepClone(i.Rules);
            if (midway != null)
            {
                var midPoint0 = midway.Start2;
                midway.Start2 = midway.End;
                midway.End = midPoint0;
                constructed.Rules = midway;
            }
            // The schedule is mirrored through `MirrorAnalysis`, which picks the handler for its
            // runtime type.
            if (i.Schedule != null)
            {
                var geom = i.Schedule.MirrorAnalysis();
                constructed.Schedule = geom;
            }
            if (i.Detail != null)
            {
                // The two pivots change places, and each has X and Y negated while Z is kept. For
                // example, an old secondary of (1, 2, 3) becomes the new primary (-1, -2, 3).
                Transforms.PivotPair bp = new Transforms.PivotPair() { Primary = new Geometry.Vector3 { X = -i.Detail.Secondary.X, Y = -i.Detail.Secondary.Y, Z = i.Detail.Secondary.Z }, Secondary = new Geometry.Vector3 { X = -i.Detail.Primary.X, Y = -i.Detail.Primary.Y, Z = i.Detail.Primary.Z } };
                constructed.Detail = bp;
            }
            return constructed;
        }

        /// <summary>
        /// A level set gives a new set with each point transformed by `Pose.Reverse`. A charge
        /// comes back as the same object. Any other type is logged and returned as is.
        /// </summary>
        public static App.Portfolio.ILevelSource MirrorSelection(this App.Portfolio.ILevelSource i)
        {
            // `CheckNullLevel` reports and returns true for a missing source, which makes the
            // result null.
            if (ShapeExtensions.CheckNullLevel(i, StringTable.Text010(), StringTable.GetCachedText813())) return null;
            else if (i as App.Portfolio.LevelSet != null)
            {
                var geom_mC = i as App.Portfolio.LevelSet;
                // A new `LevelSet` is built from the transformed points, so the input set is not
                // altered.
                return new App.Portfolio.LevelSet(geom_mC.Items.Select(j => App.Geometry.GeometryExtensions2.TransformPoint(j, Geometry.Pose.Reverse)));
            }
            else if (i as App.Portfolio.Charge != null) return i;
            else
            {
                Logger.LogError(StringTable.UnsupportedLevelSourceMessage());
                return i;
            }
        }

        /// <summary>
        /// Only the anchor changes: it is replaced on a deep clone by its reversed segment.
        /// </summary>
        public static App.Models3.RecordLink MirrorMaterial(this App.Models3.RecordLink i)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.GetCachedText813())) return null;
            var transform = Diagnostics.Cloner.DeepClone(i);
            transform.Anchor = App.Geometry.GeometryExtensions2.ReverseAsSegment(transform.Anchor);
            return transform;
        }

        /// <summary>
        /// The sensor's `Kind` is sign-flipped on a copy, so a value of 2 becomes -2. A sensor that
        /// fails validation, or whose `Kind` is null, gives null.
        /// </summary>
        public static App.Models3.Sensor NegateValue(this App.Models3.Sensor i)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.GetCachedText813(), StringTable.Text010())) return null;
            if (App.Geometry.GeometryExtensions3.ReportIfNull(i.Kind, StringTable.SensorKindTitle(), StringTable.GetCachedText813())) return null;
            App.Models3.Sensor transform_9 = Diagnostics.Cloner.DeepClone(i);
            transform_9.Kind = transform_9.Kind * -1;
            return transform_9;
        }

        /// <summary>
        /// Casting to `dynamic` makes the runtime choose the `MirrorAnalysisCore` overload for the
        /// actual type. Any type without its own overload falls to the `IAnalysisMetrics` overload,
        /// which logs a warning and returns the input.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysis(this App.Quoting.IAnalysisMetrics i)
        {
            dynamic dynamicGeom = i as dynamic;
            return MirrorAnalysisCore(dynamicGeom);
        }

        /// <summary>
        /// The curve is mirrored and a new profile section is built from it, keeping the
        /// parameters, description and collection of the input.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.Sensitivities i)
        {
            var mirrored_word0 = MirrorSection(i.Curve);
            var mirrored_geo = ModelFactory.CreateProfileSection(mirrored_word0, (Annotations3.Annotation)i.Parameters, i.Description);
            mirrored_geo.Collection = i.Collection;
            return mirrored_geo;
        }

        /// <summary>
        /// Leg records are returned unchanged, with no copy made.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.Leg i)
        {
            return i;
        }

        /// <summary>
        /// Greeks snapshots are also returned as the same object.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.GreeksSnapshot i)
        {
            return i;
        }

        /// <summary>
        /// The basis is mirrored, and each child is cloned with its depth and scale reflected about
        /// 1 and its anchor or style mirrored. A discrete section is then rebuilt around a cloned
        /// source that holds the new child list.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.ParameterSet i)
        {
            var mirrored_word0 = MirrorSection(i.Basis);
            var mirrored_geo_texts = new List<Drawing.IDimensioned>();
            // This assumes `Source` and its `Children` are present; the loop keeps the children's
            // original order.
            foreach (var j in i.Source.Children)
            {
                var jReversed = Diagnostics.Cloner.DeepClone(j);
                // Both new values are read from the untouched original `j`, so the two assignments
                // do not feed into each other. For example, Depth 0.2 and Scale 0.5 give Depth 0.5
                // and Scale 0.8.
                jReversed.Depth = (1 - j.Scale);
                jReversed.Scale = (1 - j.Depth);
                // Placements have their anchor mirrored through `MirrorSelection`, and element
                // nodes have their style mirrored through `MirrorGroup`. Any other child is kept
                // with only its depth and scale changed.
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
            // The source node is cloned so that its other settings carry over while its children
            // are replaced by the mirrored list.
            var mirrored_geo_plainText = Diagnostics.Cloner.DeepClone(i.Source);
            mirrored_geo_plainText.Children = mirrored_geo_texts;
            // `Curve` is passed through unmirrored as the annotation argument, while the mirrored
            // basis becomes the section geometry.
            var mirrored_geo = ModelFactory.CreateDiscreteSection(mirrored_word0, (Annotations3.ScoreRecord)i.Curve, i.Description, mirrored_geo_plainText);
            mirrored_geo.Collection = i.Collection;
            return mirrored_geo;
        }

        /// <summary>
        /// This mirror does not rebuild the geometry. It swaps the two weights on a clone, so
        /// `Weight16` = 4 and `Weight17` = 7 come back as 7 and 4.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.ParameterBuffer i)
        {
            App.Quoting.ParameterBuffer i_fc = Diagnostics.Cloner.DeepClone(i);
            i_fc.Weight16 = i.Weight17;
            i_fc.Weight17 = i.Weight16;
            return i_fc;
        }

        /// <summary>
        /// The basis is mirrored and a generic section is rebuilt with the same curve, description
        /// and collection.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.RateSet i)
        {
            var word_mir_0 = MirrorSection(i.Basis);
            var geom_Mir = ModelFactory.CreateGenericSection(word_mir_0, i.Curve, i.Description);
            geom_Mir.Collection = i.Collection;
            return geom_Mir;
        }

        /// <summary>
        /// Besides the collection, this overload also copies `Style` and `LineStyle` onto the
        /// rebuilt section, since the factory is not given them.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.StyledShape i)
        {
            var mirrored_word = MirrorSection(i.Outline);
            var mirrored_geo = ModelFactory.CreateSectionCore(mirrored_word, (Annotations3.ShapeSummary)i.Transform, i.Description);
            mirrored_geo.Collection = i.Collection;
            mirrored_geo.Style = i.Style;
            mirrored_geo.LineStyle = i.LineStyle;
            return mirrored_geo;
        }

        /// <summary>
        /// A truss member section is rebuilt from the mirrored outline, with the transform passed
        /// through cast to `IAnalysisWeighted`.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.PlainShape i)
        {
            var word_mir_0 = MirrorSection(i.Outline);
            var geom_Mir = ModelFactory.CreateTrussMemberSection(word_mir_0, (Annotations3.IAnalysisWeighted)i.Transform, i.Description);
            geom_Mir.Collection = i.Collection;
            return geom_Mir;
        }

        /// <summary>
        /// This is the catch-all for analysis types without a dedicated overload. It logs the name
        /// and type and hands back the input unmirrored.
        /// </summary>
        static App.Quoting.IAnalysisMetrics MirrorAnalysisCore(App.Quoting.IAnalysisMetrics i)
        {
            Logger.LogWarning(string.Format(StringTable.InvalidAnalysisTypeFormat(), i.Name, i.GetType()) + StringTable.InvalidAnalysisTypeNote());
            return i;
        }

        /// <summary>
        /// Ledgers get a new ledger with every entry reflected by `Pose.Reverse`. Positions and
        /// orders are rebuilt with their side reflected by `Pose.Lateral` and their holder region
        /// swapped left for right, with every other argument passed through. Other types are
        /// returned as is.
        /// </summary>
        public static App.Portfolio.IPositionSource MirrorGroup(this App.Portfolio.IPositionSource i)
        {
            // A missing position source is reported by `CheckNullPosition`, and null is returned.
            if (ShapeExtensions.CheckNullPosition(i, StringTable.Text010(), StringTable.GetCachedText813())) return null;
            if (i as App.Portfolio.Ledger2 != null)
            {
                var geom_mc = i as App.Portfolio.Ledger2;
                return new App.Portfolio.Ledger2(geom_mc.Entries.Select(j => App.Geometry.GeometryExtensions2.Reflect(j, Geometry.Pose.Reverse)));
            }
            else
            {
                var geom_mD = i as App.Portfolio.Position2;
                if (geom_mD != null)
                {
                    // Quantity and price are copied as they are; only the side and the holder
                    // region change.
                    return new App.Portfolio.Position2(geom_mD.Quantity, App.Geometry.GeometryExtensions2.Reflect(geom_mD.Side, Geometry.Pose.Lateral), geom_mD.Price, geom_mD.Holder.MirrorRegion());
                }
                else
                {
                    var geom_md = i as App.Portfolio.Order;
                    if (geom_md != null)
                    {
                        // Quantity, limit, stop and fee carry over unchanged into the new order.
                        return new App.Portfolio.Order(geom_md.Quantity, geom_md.Limit, geom_md.Stop, App.Geometry.GeometryExtensions2.Reflect(geom_md.Side, Geometry.Pose.Lateral), geom_md.Fee, geom_md.Holder.MirrorRegion());
                    }
                    else return i;
                }
            }
        }

        /// <summary>
        /// Each left region maps to the right region on the same row, and each right region maps to
        /// the left one. Any value not listed, such as a centred one, is returned unchanged.
        /// </summary>
        static App.Portfolio.Region MirrorRegion(this App.Portfolio.Region i)
        {
            switch (i)
            {
                case App.Portfolio.Region.UpperLeft: return App.Portfolio.Region.UpperRight;
                case App.Portfolio.Region.UpperRight: return App.Portfolio.Region.UpperLeft;
                case App.Portfolio.Region.MiddleLeft: return App.Portfolio.Region.MiddleRight;
                case App.Portfolio.Region.MiddleRight: return App.Portfolio.Region.MiddleLeft;
                case App.Portfolio.Region.LowerLeft: return App.Portfolio.Region.LowerRight;
                case App.Portfolio.Region.LowerRight: return App.Portfolio.Region.LowerLeft;
            }
            return i;
        }

        /// <summary>
        /// A section that `ClassifyShape` finds symmetric within 1e-6 is returned as the same
        /// instance. Otherwise the overload for its runtime type builds the mirror, and the input's
        /// `Name` and `Origin` are copied onto the result.
        /// </summary>
        static App.Curves.INodeInfo MirrorSection(App.Curves.INodeInfo i)
        {
            if (ShapeExtensions.ClassifyShape(i, 1e-6) == App.Curves.NodeRole.Symmetric) return i;
            dynamic dynamicGeom = i as dynamic;
            App.Curves.INodeInfo constructed = MirrorSectionCore(dynamicGeom);
            // The factory-built sections carry no name or origin of their own, so both are
            // restored here. For overloads that return `i` itself, these two assignments just
            // rewrite the same values.
            constructed.Name = i.Name;
            constructed.Origin = i.Origin;
            return constructed;
        }

        /// <summary>
        /// Extended calibrations are passed through unchanged.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.ExtendedCalibration i)
        {
            return i;
        }

        /// <summary>
        /// Complex calibrations are also passed through unchanged.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.ComplexCalibration i)
        {
            return i;
        }

        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.BoundedRateSet i)
        {
            // A Z section is rebuilt from exactly the same seven values in the same order.
            return SectionFactory.CreateZSection(i.Minimum, i.Maximum, i.Floor, i.Cap, i.Lower, i.Upper, i.IsEnabled);
        }

        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.ThreeValueSet i)
        {
            // The arc is rebuilt with its first value scaled by tan(End / 2) and its angle
            // replaced by pi - End. For example, End = pi/2 and Start = 2 give 2·tan(pi/4) = 2 and
            // pi/2.
            return SectionFactory.CreateArcSection(Math.Tan(i.End / 2) * i.Start, Math.PI - i.End, i.Step);
        }
        /// <summary>
        /// Tolerance band sets are returned unchanged.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.ToleranceBandSet i) => i;
        /// <summary>
        /// Each station s is mapped to 1 - s and its sub-curve is mirrored. Both lists are then
        /// reversed so the stations rise again: keys 0, 0.3, 1 become 1, 0.7, 0 and, after
        /// reversal, 0, 0.7, 1.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.IndexedLookupSet i)
        {
            var subCurveList = new List<App.Curves.INodeInfo>();
            var stationList = new List<double>();
            var stationKeyList = i.Lookup.Keys.ToList();
            // The loop pairs each index of the key list with the value looked up by that key, so
            // keys and sub-curves stay matched.
            for (var v = 0; v < i.Lookup.Values.Count; v++)
            {
                double stationDouble = stationKeyList[v];
                stationList.Add(1 - stationDouble);
                i.Lookup.TryGetValue(stationDouble, out var subCurve);
                // Sub-curves go straight to `MirrorSectionCore` through `dynamic`, so they skip
                // the symmetry shortcut and the name/origin copy that `MirrorSection` applies.
                subCurveList.Add(MirrorSectionCore(subCurve as dynamic));
            }
            // Both lists must be reversed together to keep each station with its own mirrored
            // sub-curve.
            subCurveList.Reverse();
            stationList.Reverse();
            return SectionFactory.CreateInterpolatedSection(stationList, subCurveList, i.Indices);
        }
        /// <summary>
        /// A stiffened section is rebuilt with the same seven values and the `IsEnabled` flag
        /// inverted.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.WeightedBandSet i) => SectionFactory.CreateStiffenedSection(i.Start, i.End, i.Step, i.Tolerance, i.Weight, i.Ceiling, i.Floor, !i.IsEnabled);
        /// <summary>
        /// This is the fallback for section types without an overload. It logs the name and type
        /// and returns the input unmirrored.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.INodeInfo i)
        {
            Logger.LogWarning(string.Format(StringTable.InvalidSectionTypeFormat(), i.Name, i.GetType()) + StringTable.InvalidSectionTypeNote());
            return i;
        }
        #endregion
        #region MSetPolar

        /// <summary>
        /// A target point becomes a unit direction measured from the nearest point of the catalog's
        /// region, and that direction is handed to `OffsetWindow`.
        /// </summary>
        public static App.Models3.Catalog2 RotateWindow(this App.Models3.Catalog2 i, Geometry.Vector3D direction)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.RotateTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(direction, StringTable.Text010(), StringTable.RotateTitle())) return null;
            // The nearest point is found with tolerance 1e-6 and serves as the tail of the
            // direction vector.
            var baisStart = ShapeExtensions.NearestPointOfRegion((Records4.IPersistable)i, 1e-6);
            var validDirection = App.Geometry.GeometryExtensions2.Normalize(direction - baisStart);
            return i.OffsetWindow(validDirection);
        }

        /// <summary>
        /// `Scale` on a clone is set to the alignment factor between the catalog's current
        /// direction and the requested unit vector. When that factor is NaN the clone keeps its old
        /// `Scale`.
        /// </summary>
        public static App.Models3.Catalog2 OffsetWindow(this App.Models3.Catalog2 i, Geometry.Vector3 unitVector)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.OffsetTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(unitVector, StringTable.Text010(), StringTable.OffsetTitle())) return null;
            var constructed = Diagnostics.Cloner.DeepClone(i);
            Geometry.Vector3 preUnitVector = ShapeExtensions.GetDirection(i);
            var signedRadian = SectionCalculator.ComputeAlignmentFactor(preUnitVector, unitVector);
            // A NaN factor, which `ComputeAlignmentFactor` can return, is not written, so the
            // clone keeps its previous value.
            if (double.IsNaN(signedRadian) == false) constructed.Scale = signedRadian;
            return constructed;
        }
        #endregion

        #region MSetExternal
        //MSetExternal
        public static App.Models3.DataRecord AssignLoad(this App.Models3.DataRecord i, Annotations3.IAnalysisBase w = null)
        {
            // The analysis schedule is cloned and given `w` as its baseline. Passing the default
            // null clears the baseline on the copy.
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.AssignLoadTitle())) return null;
            var constructedCurve = Diagnostics.Cloner.DeepClone(i);
            // When there is no schedule, the error is logged but the unchanged clone is returned
            // rather than null.
            if (i.Schedule == null)
            {
                Logger.LogError(StringTable.MissingScheduleMessage());
                return constructedCurve;
            }
            // The schedule is cloned separately from the record so its baseline change stays off
            // the original schedule.
            App.Quoting.IAnalysisMetrics constructedGeom = Diagnostics.Cloner.DeepClone(i.Schedule);
            constructedGeom.Baseline = w;
            constructedCurve.Schedule = constructedGeom;
            return constructedCurve;
        }

        /// <summary>
        /// Exactly two points are required: the first sets the primary key and the second the
        /// secondary. Bare vectors are wrapped in a new route and also set a fix restraint on the
        /// matching rule end. Any other count logs an error and returns null.
        /// </summary>
        public static App.Models3.DataRecord SetEndpoints(this App.Models3.DataRecord i, List<Records4.IComponent> points)
        {
            if (points.Count != 2)
            {
                Logger.LogError(StringTable.EndpointCountMessage());
                return null;
            }
            // A deep clone is taken, so setting restraints on its Rules below leaves the original
            // record's rules as they were.
            App.Models3.DataRecord constructed = Diagnostics.Cloner.DeepClone(i);
            // A vector point creates a fresh route, while a route is used directly. An item that
            // is neither becomes null through the `as` cast.
            if (points[0] is Geometry.Vector3D)
            {
                constructed.PrimaryKey = new App.Models3.Route() { Source = points[0] as Geometry.Vector3D };
                // The restraint is set only when the record has rules; `Start2` pairs with the
                // primary key and `End` with the secondary.
                if (constructed.Rules != null) constructed.Rules.Start2 = ModelFactory.CreateFixRestraint(StringTable.FixRestraintName());
            }
            else constructed.PrimaryKey = points[0] as App.Models3.Route;
            if (points[1] is Geometry.Vector3D)
            {
                constructed.SecondaryKey = new App.Models3.Route() { Source = points[1] as Geometry.Vector3D };
                if (constructed.Rules != null) constructed.Rules.End = ModelFactory.CreateFixRestraint(StringTable.FixRestraintName());
            }
            else constructed.SecondaryKey = points[1] as App.Models3.Route;
            return constructed;
        }

        /// <summary>
        /// Empty, wrong-sized or partly null point lists are logged and give back the input plan
        /// unchanged, not null.
        /// </summary>
        public static App.Models3.Plan SetPairEndpoints(this App.Models3.Plan i, List<Records4.IComponent> points)
        {
            if (Diagnostics.Cloner.IsNullOrEmpty(points, StringTable.Text010(), StringTable.EndpointsTitle()))
            {
                Logger.LogError(StringTable.EndpointsMissingMessage());
                return i;
            }
            else if (points.Count != 2)
            {
                Logger.LogError(StringTable.PairEndpointCountMessage());
                return i;
            }
            else if (points.Any(j => j == null))
            {
                Logger.LogError(StringTable.EndpointItemNullMessage());
                return i;
            }
            // A shallow clone is enough here because only `Head` and `Tail` are replaced, not
            // changed in place. Other reference members stay shared with the input.
            App.Models3.Plan constructed = Diagnostics.Cloner.ShallowClone(i);
            // As in `SetEndpoints`, a vector is wrapped in a new route, and any other item goes
            // through an `as` cast to `Route`.
            if (points[0] is Geometry.Vector3D) constructed.Head = new App.Models3.Route() { Source = points[0] as Geometry.Vector3D };
            else constructed.Head = points[0] as App.Models3.Route;
            if (points[1] is Geometry.Vector3D) constructed.Tail = new App.Models3.Route() { Source = points[1] as Geometry.Vector3D };
            else constructed.Tail = points[1] as App.Models3.Route;
            return constructed;
        }

        public static App.Models3.Plan SetAngle(this App.Models3.Plan i, Geometry.Curve2 curve)
        {
            // A plan or curve that fails its check gives null.
            if (DynamicBindingHelpers.Validate(i, StringTable.SetAngleTitle(), StringTable.Text010()) || App.Geometry.GeometryExtensions3.ReportIfNull(curve, StringTable.Text010(), StringTable.SetAngleTitle())) return null;
            // An open curve only produces a warning, and the endpoints are still taken from it.
            if (!App.Geometry.GeometryExtensions3.IsClosedDynamic(curve, 1e-6)) Logger.LogWarning(StringTable.OpenCurveMessage());
            // Because this is a deep clone, Head and Tail are copies, so setting their Source leaves
            // the original plan in place. Head takes the curve's value point and Tail takes its end
            // point.
            App.Models3.Plan constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Head.Source = App.Geometry.GeometryExtensions3.GetValue(curve);
            constructed.Tail.Source = App.Geometry.GeometryExtensions3.EndPoint(curve);
            return constructed;
        }
        #endregion

        #region MStandardUISetting
        //MStandardUISetting - for App.Quoting.IAnalysisMetrics
        public static void ApplyStandardLayout(this App.Quoting.IAnalysisMetrics i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode1, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double marginAdjustRate = 0.4, double titleAdjustRate = 0.4)
        {
            // Only a baseline that is an `IAnalysisWeighted` is laid out. Any other baseline, or
            // none, leaves the call doing nothing.
            var isGeomHasCurveBoxBorderSetting = i.Baseline as Annotations3.IAnalysisWeighted;
            if (isGeomHasCurveBoxBorderSetting != null) ApplyPointLoad(isGeomHasCurveBoxBorderSetting, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
        }

        //MStandardUISetting - for Pricing.IEdgeReference

        public static void ApplyStandardLayout(this Pricing.IEdgeReference i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode2, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double marginAdjustRate = 0.4, double titleAdjustRate = 0.4)
        {
            // The edge reference is dispatched at runtime, so group records reach the overload
            // that walks their items, and other edge references reach the single-reference
            // overload.
            ApplyStandardLayoutCore(i as dynamic, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
        }

        //MStandardUISetting - for App.Models3.DataRecord
        public static void ApplyStandardLayout(this App.Models3.DataRecord i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode1, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double marginAdjustRate = 0.4, double titleAdjustRate = 0.4) => ApplyStandardLayout(i.Schedule, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
        //MStandardUISetting - for App.Models3.Catalog2
        public static void ApplyStandardLayout(this App.Models3.Catalog2 i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode2, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double marginAdjustRate = 0.4, double titleAdjustRate = 0.4) => ApplyStandardLayout(i.Info, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
        //MStandardUISetting - for App.Models3.RecordCollection
        public static void ApplyStandardLayout(this App.Models3.RecordCollection i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode2, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double marginAdjustRate = 0.4, double titleAdjustRate = 0.4) => ApplyStandardLayout(i.Summary, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);

        //MStandardUISetting - for App.Contracts3.EntityBase
        public static void ApplyStretchLoad(this App.Contracts3.EntityBase i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode0, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double marginAdjustRate = 0.4, double titleAdjustRate = 0.4)
        {
            ApplyStandardLayout(i as dynamic, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
        }

        //MStandardUISetting - for Pricing.IEdgeReference (2)
        static void ApplyStandardLayoutCore(this Pricing.IEdgeReference i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction, Annotations3.CoreKind overlap, double marginAdjustRate, double titleAdjustRate)
        {
            // Only a reference that is an `IAnalysisWeighted` is laid out; any other reference is
            // skipped.
            if (i.Reference as Annotations3.IAnalysisWeighted != null) ApplyPointLoad(i.Reference as Annotations3.IAnalysisWeighted, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
        }
        //MStandardUISetting - for Pricing.GroupRecord (2)
        static void ApplyStandardLayoutCore(this Pricing.GroupRecord i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction, Annotations3.CoreKind overlap, double marginAdjustRate, double titleAdjustRate)
        {
            // Each item whose pivot is a weighted annotation gets the same layout settings; other
            // items are skipped.
            foreach (var j in i.Items)
            {
                var isGeomHasCurveBoxBorderSetting = j.Pivot as Annotations3.IAnalysisWeighted;
                if (isGeomHasCurveBoxBorderSetting != null) ApplyPointLoad(isGeomHasCurveBoxBorderSetting, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
            }
        }
        //MStandardUISetting - for App.Contracts3.EntityBase (2)
        static void ApplyStandardLayout(this App.Contracts3.EntityBase i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction, Annotations3.CoreKind overlap, double marginAdjustRate, double titleAdjustRate)
        {
            // Weighted annotations go to `ApplyPointLoad`, and any other entity type only logs a
            // warning.
            if (i as Annotations3.IAnalysisWeighted != null) ApplyPointLoad(i as Annotations3.IAnalysisWeighted, canvas, direction, overlap, marginAdjustRate, titleAdjustRate);
            else Logger.LogWarning(string.Format(StringTable.StandardLayoutUnsupportedFormat(), i.GetType()));
        }
        #endregion
        #region MTransform

        /// <summary>
        /// Both endpoint routes are moved by the matrix, and the weight is recomputed as the angle
        /// between the moved offset axis and the moved endpoint line. A null record or a
        /// non-rotation matrix gives null, while missing endpoints return the record unchanged.
        /// </summary>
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
            // Only a matrix that `IsRotationMatrix` accepts within `rounder` is applied, which
            // keeps the transform limited to what that check allows.
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.DataRecord constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.PrimaryKey = constructed.PrimaryKey.Transform(translation, rounder);
            constructed.SecondaryKey = constructed.SecondaryKey.Transform(translation, rounder);
            // The reference axis is built from the original endpoints and weight, not the clone's,
            // so it describes the record before the move.
            var ori = new Geometry.LineSegment() { First = i.PrimaryKey.Source, Second = i.SecondaryKey.Source };
            var entityAxis = App.Geometry.GeometryExtensions3.OffsetCurve(ori, i.Weight);
            // The axis is moved by the same matrix as the endpoints, so the angle measured next
            // reflects the record's new orientation.
            var transformedAixs = App.Geometry.GeometryExtensions2.TransformBy(entityAxis, translation);
            var transformedAixs_end = new Geometry.LineSegment() { First = constructed.PrimaryKey.Source, Second = constructed.SecondaryKey.Source };
            // The new weight is the angle between the moved reference axis and the line through
            // the moved endpoints.
            constructed.Weight = ProfileExtensions.AngleBetween(transformedAixs, transformedAixs_end);
            return constructed;
        }

        /// <summary>
        /// Only the anchor is moved; a null link or a non-rotation matrix gives null.
        /// </summary>
        public static App.Models3.RecordLink Transform(this App.Models3.RecordLink i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullLinkMessage());
                return null;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.RecordLink constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Anchor = App.Geometry.GeometryExtensions2.TransformItem(constructed.Anchor, translation);
            return constructed;
        }

        /// <summary>
        /// Every item is moved through the `Route` transform into a new list on a clone. A null
        /// group or a non-rotation matrix gives null.
        /// </summary>
        public static App.Models3.Group2 Transform(this App.Models3.Group2 i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullGroupMessage());
                return null;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.Group2 constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Items = constructed.Items.Select(j => j.Transform(translation, rounder)).ToList();
            return constructed;
        }

        /// <summary>
        /// Invalid input or a null matrix returns the plan itself, while a matrix that fails the
        /// rotation check returns null. Otherwise both ends are moved and `Ratio` is recomputed the
        /// same way `Weight` is for a data record.
        /// </summary>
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
            // The offset axis is built from the original head, tail and ratio, then moved by the
            // matrix.
            var transformCarts = App.Geometry.GeometryExtensions2.TransformBy(App.Geometry.GeometryExtensions3.OffsetCurve(new Geometry.LineSegment() { First = i.Head.Source, Second = i.Tail.Source }, i.Ratio), translation);
            // The new ratio is the angle between that moved axis and the line through the moved
            // head and tail.
            constructed.Ratio = ProfileExtensions.AngleBetween(transformCarts, new Geometry.LineSegment() { First = constructed.Head.Source, Second = constructed.Tail.Source });
            return constructed;
        }

        /// <summary>
        /// The primary and every secondary are moved on a clone. Invalid input or a null matrix
        /// returns the region unchanged, and a non-rotation matrix gives null.
        /// </summary>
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
        #endregion

        #region Else

        //MSetExternalColoured
        public static App.Graph2.Node AddLoad(this App.Graph2.Node i, Annotations3.IAnalysisBase w)
        {

            if (i == null)
            {
                Logger.LogError(StringTable.NullNodeMessage());
                return null;
            }
            else
            {
                App.Graph2.Node geom = Diagnostics.Cloner.DeepClone(i);
                // A missing link list is created first so that the filter and the add below work
                // on any node.
                geom.Links = geom.Links ?? new List<App.Graph2.Element2>();
                geom.Links = geom.Links.Where(j => j as Annotations3.IAnalysisBase == null).ToList();
                // `w` is cast to `Element2`, so the load must be an element for it to be stored as
                // a link.
                geom.Links.Add((App.Graph2.Element2)w);
                return geom;
            }
        }

        //MUISetting

        public static void ApplyPointLoad(this Annotations3.IAnalysisWeighted i, Annotations3.CoreFlag canvas, Annotations3.CoreMode direction = Annotations3.CoreMode.Mode0, Annotations3.CoreKind overlap = Annotations3.CoreKind.Kind0, double margin = 0.4, double title = 0.4)
        {
            if (DynamicBindingHelpers.Validate(i, false, nameof(ApplyPointLoad), StringTable.Text010())) return;
            ApplyLayout(i as dynamic, canvas, direction, overlap, margin, title);
        }

        /// <summary>
        /// This changes the annotation in place. For `Flag1`, `Start` takes `Ratio` as X; otherwise
        /// it takes `Offset`. `Middle` becomes `Spread` on all three axes, and the margins are
        /// applied last and the chosen direction note logged.
        /// </summary>
        public static void ApplyLayout(this Annotations3.ShapeRecord i, Annotations3.CoreFlag canvas, double o_TextTextMargin = 0.4, double o_TitleMargin = 0.4)
        {
            if (DynamicBindingHelpers.Validate(i, false, StringTable.LayoutTitle(), StringTable.Text010())) return;
            var result_direction = StringTable.Text010();
            // `result_direction` is overwritten in both branches, so its starting value is only a
            // placeholder for the declaration.
            if (canvas == Annotations3.CoreFlag.Flag1)
            {
                i.Start = new Geometry.Vector3 { X = i.Ratio, Y = i.Scale, Z = i.Scale };
                i.Middle = new Geometry.Vector3 { X = i.Spread, Y = i.Spread, Z = i.Spread };
                result_direction = StringTable.LayoutVerticalMessage();
            }
            else
            {
                i.Start = new Geometry.Vector3 { X = i.Offset, Y = i.Scale, Z = i.Scale };
                i.Middle = new Geometry.Vector3 { X = i.Spread, Y = i.Spread, Z = i.Spread };
                // The horizontal case logs two lines, the message and a note, joined by a newline.
                result_direction = StringTable.LayoutHorizontalMessage() + Environment.NewLine;
                result_direction += StringTable.LayoutHorizontalNote();
            }
            i.SetMargins(o_TextTextMargin, o_TitleMargin);
            Logger.LogInfo(result_direction);
        }

        /// <summary>
        /// This changes the annotation in place. `Flag1` fills `Source` and `Target` from the
        /// even-numbered channels (04, 06, 08, 10), and any other canvas uses the odd ones (05, 07,
        /// 09, 11). Each vector repeats one value across two axes.
        /// </summary>
        public static void ApplyLayout(this Annotations3.DetailRecord i, Annotations3.CoreFlag canvas, double o_TextTextMargin = 0.4, double o_TitleMargin = 0.4)
        {
            if (DynamicBindingHelpers.Validate(i, false, StringTable.LayoutTitle(), StringTable.Text010())) return;
            if (canvas == Annotations3.CoreFlag.Flag1)
            {
                i.Source = new Geometry.Vector3 { X = i.Channel04, Y = i.Channel06, Z = i.Channel06 };
                i.Target = new Geometry.Vector3 { X = i.Channel08, Y = i.Channel10, Z = i.Channel08 };
            }
            else
            {
                i.Source = new Geometry.Vector3 { X = i.Channel05, Y = i.Channel07, Z = i.Channel07 };
                i.Target = new Geometry.Vector3 { X = i.Channel09, Y = i.Channel11, Z = i.Channel09 };
            }
            i.SetMargins(o_TextTextMargin, o_TitleMargin);
        }

        /// <summary>
        /// This lays out a metric set in place. `Mode0` and `Kind0` each only log an error and
        /// change nothing. Otherwise a length is picked by canvas, and `Mode2` puts it on the Y
        /// axis of `Flag01` while other modes put it on Z.
        /// </summary>
        public static void ApplyLayout(this Annotations3.MetricSet i, Annotations3.CoreFlag canvas, Annotations3.CoreMode lengthsDirection, Annotations3.CoreKind overlap, double o_TextTextMargin = 0.4, double o_TitleMargin = 0.4)
        {
            if (DynamicBindingHelpers.Validate(i, false, StringTable.LayoutTitle(), StringTable.Text010())) return;
            if (lengthsDirection == Annotations3.CoreMode.Mode0)
            {
                Logger.LogError(StringTable.MetricLayoutNoDirectionMessage());
            }
            else if (overlap == Annotations3.CoreKind.Kind0)
            {
                Logger.LogError(StringTable.MetricLayoutOverlapMessage());
            }
            else
            {
                double curveLengthDouble = 0;
                if (canvas == Annotations3.CoreFlag.Flag1)
                {
                    if (overlap == Annotations3.CoreKind.Kind0) curveLengthDouble = i.Metric10; else curveLengthDouble = i.Metric11;
                }
                else
                {
                    if (overlap == Annotations3.CoreKind.Kind0) curveLengthDouble = i.Metric06; else curveLengthDouble = i.Metric07;
                }
                // For `Mode2` on the `Flag1` canvas, `Flag01` = (`Metric08`, length, `Metric09`).
                // Any other mode gives (`Metric08`, `Metric09`, length), and `Flag02` reorders its
                // three metrics to match.
                if (lengthsDirection == Annotations3.CoreMode.Mode2)
                {
                    if (canvas == Annotations3.CoreFlag.Flag1)
                    {
                        i.Flag01 = new Geometry.Vector3 { X = i.Metric08, Y = curveLengthDouble, Z = i.Metric09 };
                        i.Flag02 = new Geometry.Vector3 { X = i.Metric15, Y = i.Metric17, Z = i.Metric16 };
                    }
                    else
                    {
                        i.Flag01 = new Geometry.Vector3 { X = i.Metric04, Y = curveLengthDouble, Z = i.Metric05 };
                        i.Flag02 = new Geometry.Vector3 { X = i.Metric12, Y = i.Metric14, Z = i.Metric13 };
                    }
                }
                else
                {
                    if (canvas == Annotations3.CoreFlag.Flag1)
                    {
                        i.Flag01 = new Geometry.Vector3 { X = i.Metric08, Y = i.Metric09, Z = curveLengthDouble };
                        i.Flag02 = new Geometry.Vector3 { X = i.Metric16, Y = i.Metric17, Z = i.Metric15 };
                    }
                    else
                    {
                        i.Flag01 = new Geometry.Vector3 { X = i.Metric04, Y = i.Metric05, Z = curveLengthDouble };
                        i.Flag02 = new Geometry.Vector3 { X = i.Metric13, Y = i.Metric14, Z = i.Metric12 };
                    }
                }
                // Margins are set only when a layout was actually written; the error branches skip
                // them.
                i.SetMargins(o_TextTextMargin, o_TitleMargin);
            }
        }

        /// <summary>
        /// This lays out the alternate metric set in place. `Mode0` only logs an error. `Mode2`
        /// orders each vector as (first, third, second) of its three metrics, and other modes as
        /// (first, second, third) for `AltFlag01`, with `AltFlag02` rotated accordingly.
        /// </summary>
        public static void ApplyLayout(this Annotations3.MetricSetAlt i, Annotations3.CoreFlag canvas, Annotations3.CoreMode lengthsDirection, double o_TextTextMargin = 0.4, double o_TitleMargin = 0.4)
        {
            if (DynamicBindingHelpers.Validate(i, false, StringTable.LayoutTitle(), StringTable.Text010())) return;
            if (lengthsDirection == Annotations3.CoreMode.Mode0)
            {
                Logger.LogError(StringTable.AltMetricLayoutNoDirectionMessage());
            }
            else
            {
                if (lengthsDirection == Annotations3.CoreMode.Mode2)
                {
                    if (canvas == Annotations3.CoreFlag.Flag1)
                    {
                        // `Flag1` reads metrics 07–09 and 13–15, while any other canvas reads
                        // 04–06 and 10–12.
                        i.AltFlag01 = new Geometry.Vector3 { X = i.AltMetric07, Y = i.AltMetric09, Z = i.AltMetric08 };
                        i.AltFlag02 = new Geometry.Vector3 { X = i.AltMetric13, Y = i.AltMetric15, Z = i.AltMetric14 };
                    }
                    else
                    {
                        i.AltFlag01 = new Geometry.Vector3 { X = i.AltMetric04, Y = i.AltMetric06, Z = i.AltMetric05 };
                        i.AltFlag02 = new Geometry.Vector3 { X = i.AltMetric10, Y = i.AltMetric12, Z = i.AltMetric11 };
                    }
                }
                else
                {
                    if (canvas == Annotations3.CoreFlag.Flag1)
                    {
                        i.AltFlag01 = new Geometry.Vector3 { X = i.AltMetric07, Y = i.AltMetric08, Z = i.AltMetric09 };
                        i.AltFlag02 = new Geometry.Vector3 { X = i.AltMetric14, Y = i.AltMetric15, Z = i.AltMetric13 };
                    }
                    else
                    {
                        i.AltFlag01 = new Geometry.Vector3 { X = i.AltMetric04, Y = i.AltMetric05, Z = i.AltMetric06 };
                        i.AltFlag02 = new Geometry.Vector3 { X = i.AltMetric11, Y = i.AltMetric12, Z = i.AltMetric10 };
                    }
                }
                i.SetMargins(o_TextTextMargin, o_TitleMargin);
            }
        }
        /// <summary>
        /// This is the second dispatch stage. It drops `overlap` and redispatches with five
        /// arguments, so the runtime chooses between the `MetricSetAlt` overload and the
        /// five-argument `IAnalysisWeighted` overload.
        /// </summary>
        static void ApplyLayout(this Annotations3.IAnalysisWeighted i, Annotations3.CoreFlag canvas, Annotations3.CoreMode lengthDirection, Annotations3.CoreKind overlap, double o_TextTextMargin, double o_TitleMargin)
        {
            dynamic dynamicGeom = i as dynamic;
            ApplyLayout(dynamicGeom, canvas, lengthDirection, o_TextTextMargin, o_TitleMargin);
        }
        /// <summary>
        /// This is the third dispatch stage. It drops the direction and redispatches with four
        /// arguments, which lets shape and detail records reach their overloads.
        /// </summary>
        static void ApplyLayout(this Annotations3.IAnalysisWeighted i, Annotations3.CoreFlag canvas, Annotations3.CoreMode lengthDirection, double o_TextTextMargin, double o_TitleMargin)
        {
            dynamic dynamicGeom = i as dynamic;
            ApplyLayout(dynamicGeom, canvas, o_TextTextMargin, o_TitleMargin);
        }
        /// <summary>
        /// This two-argument fallback only logs that the annotation's type has no supported layout.
        /// </summary>
        static void ApplyLayout(this Annotations3.IAnalysisWeighted i, Annotations3.CoreFlag canvas)
        {
            Logger.LogError(string.Format(StringTable.LayoutUnsupportedFormat(), StringTable.LayoutTitle(), i.GetType()));
        }
        /// <summary>
        /// The secondary link is built as (text margin, title margin, text margin × `PrimaryLink.Z`
        /// / `PrimaryLink.X`). For example, a 0.4 margin with a primary link Z = 3 and X = 6 gives
        /// Z = 0.2.
        /// </summary>
        static void SetMargins(this Annotations3.IAnalysisWeighted i, double o_TextTextMargin, double o_TitleMargin)
        {
            i.SecondaryLink = new Geometry.Vector3() { X = o_TextTextMargin, Y = o_TitleMargin, Z = o_TextTextMargin * i.PrimaryLink.Z / i.PrimaryLink.X };
        }
        #endregion

        /// <summary>
        /// A rectangle section is rebuilt from the same six values, with `IsEnabled` inverted and
        /// `IsLocked` kept.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.FullCalibration i)
        {
            return SectionFactory.CreateRectangleSection(i.Primary, i.Secondary, i.Tertiary, i.Quaternary, i.Quinary, i.Senary, !i.IsEnabled, i.IsLocked);
        }

        /// <summary>
        /// A box section is rebuilt from the same six values, with `IsEnabled` inverted.
        /// </summary>
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.FlaggedCalibration i)
        {
            return SectionFactory.CreateBoxSection(i.Primary, i.Secondary, i.Tertiary, i.Quaternary, i.Quinary, i.Senary, !i.IsEnabled);
        }
        static App.Curves.INodeInfo MirrorSectionCore(App.Curves.EmptyCalibration i)
        {
            // The points are listed once so they can be transformed by a plane ray at the origin
            // pointing along unit X. A profile is then analysed from them with the flag set to
            // true.
            var pointList = i.Items.ToList();
            return SectionFactory.AnalyzeProfile(pointList.Select(j => App.Geometry.GeometryExtensions2.TransformPoint(j, App.Geometry.GeometryFactory.CreatePlaneRay(new Geometry.Vector3D(), Geometry.Vector3.UnitX))), true);
        }

        /// <summary>
        /// `Weight` on a clone of the sample batch is set to the alignment factor between its
        /// current direction, derived from the batch and its collection, and the given unit vector.
        /// A NaN factor leaves the old weight.
        /// </summary>
        public static App.Models3.SampleBatch OffsetItem(this App.Models3.SampleBatch i, App.Models3.RecordCollection curve, Geometry.Vector3 unitVector)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.OffsetTitle()) || DynamicBindingHelpers.Validate(curve, true, true, null, StringTable.Text010(), StringTable.OffsetTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(unitVector, StringTable.Text010(), StringTable.OffsetTitle())) return null;
            var constructed = Diagnostics.Cloner.DeepClone(i);
            // `ToAngle` gets the batch's present direction from the batch together with the
            // collection it belongs to.
            Geometry.Vector3 preUnitVector = DynamicBindingHelpers.ToAngle(i, curve);
            double signedRadian = SectionCalculator.ComputeAlignmentFactor(preUnitVector, unitVector);
            if (double.IsNaN(signedRadian) == false) constructed.Weight = signedRadian;
            return constructed;
        }
        /// <summary>
        /// The target point is turned into a unit direction from the centroid of the batch's sample
        /// points, and the result is applied through `OffsetItem`.
        /// </summary>
        public static App.Models3.SampleBatch RotateItem(this App.Models3.SampleBatch i, App.Models3.RecordCollection curve, Geometry.Vector3D direction)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.RotateTitle()) || DynamicBindingHelpers.Validate(curve, true, true, null, StringTable.Text010(), StringTable.RotateTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(direction, StringTable.Text010(), StringTable.RotateTitle())) return null;
            // Each sample is used as an index into `curve.Entries`, and the centroid is taken over
            // those entries' source points.
            var directionStart = App.Geometry.GeometryExtensions3.PointCentroid(i.Samples.Select(j => curve.Entries[j].Source));
            var validDirection = App.Geometry.GeometryExtensions2.Normalize(direction - directionStart);
            return i.OffsetItem(curve, validDirection);
        }

        /// <summary>
        /// Every line is offset with the same unit vector, and each is given the original
        /// collection `i` as its context, not the clone.
        /// </summary>
        public static App.Models3.RecordCollection OffsetGroup(this App.Models3.RecordCollection i, Geometry.Vector3 unitVector)
        {
            if (DynamicBindingHelpers.Validate(i, true, true, null, StringTable.Text010(), StringTable.OffsetGroupTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(unitVector, StringTable.Text010(), StringTable.OffsetGroupTitle())) return null;
            var geom = Diagnostics.Cloner.DeepClone(i);
            geom.Lines = geom.Lines.Select(j => j.OffsetItem(i, unitVector)).ToList();
            return geom;
        }
        /// <summary>
        /// Every line is rotated toward the same target point, each measured from its own sample
        /// centroid in the original collection.
        /// </summary>
        public static App.Models3.RecordCollection RotateGroup(this App.Models3.RecordCollection i, Geometry.Vector3D direction)
        {
            if (DynamicBindingHelpers.Validate(i, true, true, null, StringTable.Text010(), StringTable.RotateTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(direction, StringTable.Text010(), StringTable.RotateTitle())) return null;
            var geom = Diagnostics.Cloner.DeepClone(i);
            geom.Lines = geom.Lines.Select(j => j.RotateItem(i, direction)).ToList();
            return geom;
        }

        /// <summary>
        /// The weight is set to the angle between the given vector and the record's endpoint pair.
        /// A NaN angle returns the original record itself, not a copy.
        /// </summary>
        public static App.Models3.DataRecord AdjustAngle(this App.Models3.DataRecord i, Geometry.Vector3 unitVector)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.AdjustAngleTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(unitVector, StringTable.Text010(), StringTable.AdjustAngleTitle())) return null;
            var signedRadian = ProfileExtensions.AngleBetween(unitVector, DynamicBindingHelpers.GetEndpointPair(i));
            if (double.IsNaN(signedRadian)) return i;
            var constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Weight = signedRadian;
            return constructed;
        }

        //MSetPolar
        public static App.Models3.DataRecord RotateAroundPoint(this App.Models3.DataRecord i, Geometry.Vector3D direction)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.Text010(), StringTable.RotateTitle()) || App.Geometry.GeometryExtensions3.ReportIfNull(direction, StringTable.Text010(), StringTable.RotateTitle())) return null;
            // The tail of the direction is the point on the endpoint pair closest to the target,
            // with the last flag set to false.
            var baisStart = App.Geometry.GeometryExtensions3.ClosestPoint(DynamicBindingHelpers.GetEndpointPair(i), direction, false);
            var validDirection = App.Geometry.GeometryExtensions2.Normalize(direction - baisStart);
            return i.AdjustAngle(validDirection);
        }

        //MTransform
        public static App.Models3.Route Transform(this App.Models3.Route i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullRouteMessage());
                return null;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.Route constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Source = App.Geometry.GeometryExtensions2.TransformBy(constructed.Source, translation);
            constructed.Target = constructed.Target == null ? null : App.Geometry.GeometryExtensions2.TransformBy(constructed.Target, translation);
            return constructed;
        }

        /// <summary>
        /// The entries are moved, then each line's direction is recomputed by moving its axis,
        /// taken from the original collection, and offsetting the line toward the moved axis's X
        /// direction against the moved collection.
        /// </summary>
        public static App.Models3.RecordCollection Transform(this App.Models3.RecordCollection i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullCollectionMessage());
                return null;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.RecordCollection constructed = Diagnostics.Cloner.DeepClone(i);
            // Each entry is moved through the `Route` transform into a new list, so the clone's
            // entries are the moved ones used by `OffsetItem` below.
            constructed.Entries = constructed.Entries.Select(j => j.Transform(translation, rounder)).ToList();
            // The axes come from the original, unmoved collection, so they are moved by the matrix
            // once inside the loop.
            var axis2plcsForDist = DynamicBindingHelpers.ToCashFlowList(i);
            // The lines are copied from the original into a new list, then replaced one by one.
            // `OffsetItem` clones each line, so the original lines are not changed.
            constructed.Lines = new List<App.Models3.SampleBatch>(i.Lines);
            // The loop indexes `Lines` by axis position, so the axis list must not be longer than
            // the line list.
            for (var v = 0; v < axis2plcsForDist.Count; v++)
            {
                var direction = App.Geometry.GeometryExtensions2.TransformBy(axis2plcsForDist[v], translation).AxisX;
                constructed.Lines[v] = constructed.Lines[v].OffsetItem(constructed, direction);
            }
            return constructed;
        }

        /// <summary>
        /// The focus and every candidate are moved through their own `Transform` on a clone. A null
        /// session or a non-rotation matrix gives null.
        /// </summary>
        public static App.Models3.Session Transform(this App.Models3.Session i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullSessionMessage());
                return null;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.Session constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Focus = constructed.Focus.Transform(translation, rounder);
            constructed.Candidates = constructed.Candidates.Select(j => j.Transform(translation, rounder)).ToList();
            return constructed;
        }

        /// <summary>
        /// The entries and children are moved, and `Scale` becomes the alignment factor between the
        /// moved axis set's Z and X directions. When no axis set is available, a warning is logged
        /// and the clone keeps its old scale.
        /// </summary>
        public static App.Models3.Catalog2 Transform(this App.Models3.Catalog2 i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (i == null)
            {
                Logger.LogError(StringTable.NullCatalogMessage());
                return null;
            }
            if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }
            App.Models3.Catalog2 constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Entries = constructed.Entries.Select(j => j.Transform(translation, rounder)).ToList();
            constructed.Children = constructed.Children.Select(j => j.Transform(translation, rounder)).ToList();
            // The axis set is read from the original catalog and moved by the matrix, matching how
            // the entries were moved.
            var axis2plcsForDist = DynamicBindingHelpers.ToAxisSet(i);
            var axis = axis2plcsForDist == null ? null : App.Geometry.GeometryExtensions2.TransformBy(axis2plcsForDist, translation);
            if (axis != null) constructed.Scale = SectionCalculator.ComputeAlignmentFactor(axis.AxisZ, axis.AxisX);
            else Logger.LogWarning(StringTable.CatalogAxisMessage());
            return constructed;
        }

        /// <summary>
        /// The origin is moved and `Length` is recomputed from the moved axis set's Z and X
        /// directions. Invalid input or a null matrix returns the track itself, and a non-rotation
        /// matrix gives null.
        /// </summary>
        public static App.Models3.Track Transform(this App.Models3.Track i, Geometry.Matrix4x4 translation, double rounder = 1e-6)
        {
            if (DynamicBindingHelpers.Validate(i, StringTable.TransformTitle(), StringTable.Text010())) return i;
            else if (App.Geometry.GeometryExtensions3.ReportIfNull(translation, StringTable.Text010(), StringTable.TransformTitle()) == true) return i;
            else if (App.Geometry.GeometryExtensions3.IsRotationMatrix(translation, rounder) == false)
            {
                Logger.LogError(StringTable.InvalidTransformMessage());
                return null;
            }

            App.Models3.Track constructed = Diagnostics.Cloner.DeepClone(i);
            constructed.Origin20 = App.Geometry.GeometryExtensions2.TransformItem(constructed.Origin20, translation);
            var axis2plcsForDist = DynamicBindingHelpers.ToAxisSet(i);
            var axis = axis2plcsForDist == null ? null : App.Geometry.GeometryExtensions2.TransformBy(axis2plcsForDist, translation);
            // As in the catalog overload, a missing axis set only logs a warning and leaves the
            // cloned `Length` as it was.
            if (axis != null) constructed.Length = SectionCalculator.ComputeAlignmentFactor(axis.AxisZ, axis.AxisX);
            else Logger.LogWarning(StringTable.TrackAxisMessage());
            return constructed;
        }
    }

}
