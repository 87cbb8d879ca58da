/*
 * Builds altered copies of model, schedule and section objects by mirroring them, attaching scale
 * factors, setting endpoints, angles and lengths, applying transforms and writing view control
 * points. Many public methods first report a null argument through a ReportIfNull helper and
 * return null, then work on a deep clone so the caller's object keeps its values. Mirror sends the
 * placement through runtime dispatch over MirrorPlacementCore, which mirrors configs through
 * MirrorConfig and MirrorConfigCore and layout children through MirrorCollection, MirrorGroup and
 * MirrorSide. The styling path runs from ApplyStyle through ApplyEdgeStyle and a chain of
 * SetControlPoints overloads to SetScale, and it edits parameter objects in place instead of
 * cloning. The class holds no fields, so calls share no state.
 */
using System.Linq;

namespace Analysis.Extensions
{
    public static class GeometryExtensions2
    {
        /// <summary>
        /// Returns a clone of the terms whose model has the units in j appended after any existing
        /// children, leaving the input's model as it was. When the clone has no model, or a model
        /// without a children list, an empty group or list is created first so AddRange always has
        /// a target. A null sequence for j makes AddRange throw ArgumentNullException.
        /// </summary>
        public static App.Schedules.InstrumentTerms AppendSegments(this App.Schedules.InstrumentTerms i, System.Collections.Generic.IEnumerable<Layout.Unit> j)
        {
            // The terms are checked through the Placement overload of ReportIfNull; a null input
            // is reported and gives null instead of a clone.
            if (SectionProperties2.ReportIfNull((App.Schedules.Placement)i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.AppendSegmentsLabel()))
            {
                return null;
            }
            App.Schedules.InstrumentTerms k = Diagnostics2.Cloner.DeepClone<App.Schedules.InstrumentTerms>(i);
            // A missing model is replaced by a group node with an empty children list, and a model
            // without children gets an empty list, so both cases reach AddRange the same way.
            if (k.Model == null)
            {
                k.Model = new Layout.GroupNode
                {
                    Children = new System.Collections.Generic.List<Layout.Unit>(),
                };
            }
            else if (k.Model.Children == null)
            {
                k.Model.Children = new System.Collections.Generic.List<Layout.Unit>();
            }
            // Units keep the order in which j yields them; an empty sequence gives a clone whose
            // children match the input's.
            k.Model.Children.AddRange(j);
            return k;
        }

        /// <summary>
        /// Returns a clone of the element carrying a ScaleFactors2 component built from ten
        /// arguments that each default to 1. The parameters map as j to GainA, k to GainB, l to
        /// GainAInverse, m to GainBInverse, n to GainCInverse, o to GainC, p to GainD, q to
        /// GainDInverse, r to GainE and s to GainEInverse, so the C pair takes its inverse first
        /// while the A and B gains take their plain values first.
        /// </summary>
        public static App.Instruments2.Element2 ApplyMatrix(this App.Instruments2.Element2 i, double j = 1, double k = 1, double l = 1, double m = 1, double n = 1, double o = 1, double p = 1, double q = 1, double r = 1, double s = 1)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.ApplyTransformLabel()))
            {
                return null;
            }
            // The factors are attached to the clone, so the element passed in keeps its own
            // attributes.
            App.Instruments2.Element2 u = Diagnostics2.Cloner.DeepClone<App.Instruments2.Element2>(i);
            var t = new Finance.Core.ScaleFactors2
            {
                GainA = j,
                GainB = k,
                GainAInverse = l,
                GainBInverse = m,
                GainCInverse = n,
                GainC = o,
                GainD = p,
                GainDInverse = q,
                GainE = r,
                GainEInverse = s,
            };
            // A new ComponentCollection is built from the clone's attributes and the factors go in
            // through AddOrReplace, instead of adding to the collection the clone arrived with.
            u.Attributes = new App.Core.ComponentCollection(u.Attributes);
            u.Attributes.AddOrReplace(t);
            return u;
        }

        /// <summary>
        /// Placement version of ApplyMatrix: a clone receives a ScaleFactors1 component whose
        /// values come from j through o in the order X, X mirror, Y, Y mirror, Z, Z mirror. Called
        /// with no scale arguments, every factor is 1.
        /// </summary>
        public static App.Schedules.Placement ApplyTransform(this App.Schedules.Placement i, double j = 1, double k = 1, double l = 1, double m = 1, double n = 1, double o = 1)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.ApplyTransformLabel()))
            {
                return null;
            }
            App.Schedules.Placement p = Diagnostics2.Cloner.DeepClone<App.Schedules.Placement>(i);
            var q = new Finance.Core.ScaleFactors1
            {
                ScaleX = j,
                ScaleXMirror = k,
                ScaleY = l,
                ScaleYMirror = m,
                ScaleZ = n,
                ScaleZMirror = o,
            };
            p.Attributes = new App.Core.ComponentCollection(p.Attributes);
            p.Attributes.AddOrReplace(q);
            return p;
        }

        /// <summary>
        /// Returns a mirrored clone of the asset: the two end nodes trade places, the weight
        /// changes sign, and the header, placement and layout are each mirrored when the input has
        /// them. Every mirrored value is read from the input, so the clone's own fields serve only
        /// as targets and the order of these steps does not matter.
        /// </summary>
        public static Models.Asset Mirror(this Models.Asset i)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.Text761()))
            {
                return null;
            }
            Models.Asset j = Diagnostics2.Cloner.DeepClone<Models.Asset>(i);
            // Root and Parent are exchanged through a temporary so each end node of the clone
            // moves to the other end.
            Models.Node k = j.Root;
            j.Root = j.Parent;
            j.Parent = k;
            // The weight is negated, and when IsUnresolvable holds for the input PI is added as
            // well; a weight of 0.5 becomes -0.5 in the ordinary case and about 2.64 in the other.
            j.Weight = SectionProperties2.IsUnresolvable(i) ? -i.Weight + System.Math.PI : -i.Weight;
            // The header is cloned on its own and its Primary and Secondary transforms are swapped
            // to follow the swapped ends; with no header on the input the clone's Category stays
            // as cloned.
            App.Model2.ReportHeader l = i.Category == null ? null : Diagnostics2.Cloner.DeepClone(i.Category);
            if (l != null)
            {
                App.Model2.Transform3D m = l.Primary;
                l.Primary = l.Secondary;
                l.Secondary = m;
                j.Category = l;
            }
            // Placement mirroring reads the input's placement, not the clone's; overloads that
            // return their argument leave the result referring to the same placement object as the
            // input.
            if (i.Placement != null)
            {
                App.Schedules.Placement n = MirrorPlacement(i.Placement);
                j.Placement = n;
            }
            // The two layout ranges trade places and each has X and Y negated while Z is kept, so
            // a secondary range of (2, 3, 5) becomes a primary range of (-2, -3, 5).
            if (i.Layout != null)
            {
                Annotations3.DimensionPair o = new Annotations3.DimensionPair
                {
                    PrimaryRange = new Geometry.Model.Vector { X = -i.Layout.SecondaryRange.X, Y = -i.Layout.SecondaryRange.Y, Z = i.Layout.SecondaryRange.Z },
                    SecondaryRange = new Geometry.Model.Vector { X = -i.Layout.PrimaryRange.X, Y = -i.Layout.PrimaryRange.Y, Z = i.Layout.PrimaryRange.Z }
                };
                j.Layout = o;
            }
            return j;
        }

        /// <summary>
        /// Mirrors a style collection by runtime type. A PositionList is rebuilt with every leg
        /// reflected about Line2.PrimaryAxis, a FixedAmount comes back as the same instance, and
        /// any other kind is logged as an error and also returned unchanged. A null input is
        /// reported and gives null.
        /// </summary>
        public static App.Portfolios.StyleKind MirrorCollection(this App.Portfolios.StyleKind i)
        {
            if (Chains.NodeAccess.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.Text761()))
            {
                return null;
            }
            // PositionList is tested first, so a type matching both checks is handled as a
            // position list.
            if (i is App.Portfolios.PositionList)
            {
                return new App.Portfolios.PositionList((i as App.Portfolios.PositionList).Legs.Select(x => Geometry.CurveExtensions2.ReflectCurve(x, Geometry.Model.Line2.PrimaryAxis)));
            }
            else if (i is App.Portfolios.FixedAmount)
            {
                // A FixedAmount is returned as the same instance rather than a copy.
                return i;
            }
            else
            {
                // The error is only a log entry; callers still receive the unmirrored collection.
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.UnsupportedCollectionWarning());
                return i;
            }
        }

        /// <summary>
        /// Returns a clone of the link whose Vector is negated to point the opposite way; the input
        /// link keeps its vector.
        /// </summary>
        public static Models.Link MirrorPoint(this Models.Link i)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.Text761()))
            {
                return null;
            }
            Models.Link j = Diagnostics2.Cloner.DeepClone<Models.Link>(i);
            // The clone's vector is negated through CurveExtensions2.Negate, so a vector of (1,
            // -2, 0) becomes (-1, 2, 0).
            j.Vector = Geometry.CurveExtensions2.Negate(j.Vector);
            return j;
        }

        /// <summary>
        /// Returns a clone of the pin with its Angle sign flipped. A null pin and a null Angle are
        /// each reported and give null before any cloning happens.
        /// </summary>
        public static Models.Pin NegateValue(this Models.Pin i)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.Text761(), Contouring.Text.StringTable.GetString1()))
            {
                return null;
            }
            if (Geometry.GeometryExtensions3.ReportIfNull(i.Angle, Contouring.Text.StringTable.AngleLabel(), Contouring.Text.StringTable.Text761()))
            {
                return null;
            }
            Models.Pin j = Diagnostics2.Cloner.DeepClone<Models.Pin>(i);
            // Multiplying by -1 flips the sign, so an angle of 30 becomes -30 and zero stays zero.
            j.Angle = j.Angle * -1;
            return j;
        }

        /// <summary>
        /// Routes a placement to the MirrorPlacementCore overload that matches its runtime type,
        /// chosen at run time through dynamic. Types with no specific overload reach the Placement
        /// fallback, which logs a warning and returns the input.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacement(this App.Schedules.Placement i)
        {
            dynamic j = i;
            return MirrorPlacementCore(j);
        }

        /// <summary>
        /// A cash flow record is rebuilt through the factory from its mirrored denomination, its
        /// BaseDate cast to ValueSetA and its name, then given the input's Components. The cast
        /// throws InvalidCastException when BaseDate holds an object that cannot be converted to
        /// ValueSetA.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.CashFlowRecord i)
        {
            // The denomination goes through MirrorConfig, so a symmetric config comes back as the
            // same instance.
            App.Contracts.Config2 j = MirrorConfig(i.Denomination);
            App.Parameters.BaseShape k = i.BaseDate;
            App.Schedules.CashFlowRecord l = FaceFactory.CreateCashFlowRecord(j, (App.Parameters.ValueSetA)k, i.Name);
            l.Components = i.Components;
            return l;
        }

        /// <summary>
        /// Payment schedules come back as the same instance, with no mirroring.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.PaymentSchedule i)
        {
            return i;
        }

        /// <summary>
        /// Schedule records are likewise returned as the same instance, unmirrored.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.ScheduleRecord i)
        {
            return i;
        }

        /// <summary>
        /// Mirrors instrument terms by rebuilding them through the factory from the mirrored
        /// conventions, the calendar cast to ValueSetB, the name and a new model group. The model
        /// and its Children are read without a null check, so both must be present when this
        /// overload is reached.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.InstrumentTerms i)
        {
            // Conventions are mirrored before the children so the factory receives the mirrored
            // config together with the rebuilt group.
            App.Contracts.Config2 j = MirrorConfig(i.Conventions);
            App.Parameters.BaseShape k = i.Calendar;

            App.Schedules.InstrumentTerms l = i;
            System.Collections.Generic.List<Layout.Unit> m = new System.Collections.Generic.List<Layout.Unit>();
            // Each child is cloned and its ratio span reflected about 0.5: a child spanning 0.2 to
            // 0.5 becomes 0.5 to 0.8. The start and end trade roles so a span whose start lies
            // below its end keeps that order, while the list order of children is kept.
            foreach (var p in l.Model.Children)
            {
                Layout.Unit q = Diagnostics2.Cloner.DeepClone(p);
                // Both new ratios are computed from the original child p, not from q, so writing
                // EndRatio first does not affect the StartRatio value.
                q.EndRatio = 1 - p.StartRatio;
                q.StartRatio = 1 - p.EndRatio;
                // Projection nodes also get their mode mirrored through MirrorCollection and scale
                // nodes their anchor through MirrorGroup; other units receive only the flipped
                // ratios.
                if (q is Layout.ProjectionNode)
                {
                    var pq = (Layout.ProjectionNode)q;
                    // A null mode is reported by MirrorCollection and stored as null on the cloned
                    // child.
                    pq.Mode = MirrorCollection(pq.Mode);
                    m.Add(pq);
                }
                else if (q is Layout.ScaleNode)
                {
                    var pq = (Layout.ScaleNode)q;
                    // The anchor goes through MirrorGroup, which swaps trade sides and reflects
                    // instruments; unrecognised anchor kinds come back unchanged.
                    pq.Anchor = MirrorGroup(pq.Anchor);
                    m.Add(pq);
                }
                else m.Add(q);
            }
            // The group node is cloned for its other settings and then given the new children
            // list, leaving the input model's children as they were.
            Layout.GroupNode n = Diagnostics2.Cloner.DeepClone<Layout.GroupNode>(l.Model);
            n.Children = m;
            // The calendar is cast to ValueSetB for the factory; an object that cannot be
            // converted makes the cast throw InvalidCastException.
            App.Schedules.InstrumentTerms o = FaceFactory.CreateInstrumentTerms(j, (App.Parameters.ValueSetB)k, i.Name, n);
            o.Components = i.Components;
            return o;
        }

        /// <summary>
        /// A market quote is mirrored by cloning it and swapping Cap and Barrier; no config is
        /// mirrored for this type.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.MarketQuote i)
        {
            App.Schedules.MarketQuote j = Diagnostics2.Cloner.DeepClone<App.Schedules.MarketQuote>(i);
            // Both values are read from the input i, so the swap needs no temporary.
            j.Cap = i.Barrier;
            j.Barrier = i.Cap;
            return j;
        }

        /// <summary>
        /// Instrument summaries are rebuilt from mirrored conventions and the unchanged calendar,
        /// which is passed without a cast, and they keep the input's Components.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.InstrumentSummary i)
        {
            App.Schedules.InstrumentSummary j = FaceFactory.CreateInstrumentSummary(MirrorConfig(i.Conventions), i.Calendar, i.Name);
            j.Components = i.Components;
            return j;
        }

        /// <summary>
        /// Quote snapshots mirror their Calendar config, cast Session to ValueSetC for the factory
        /// and carry over Components, Instrument and Market from the input.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.QuoteSnapshot i)
        {
            App.Contracts.Config2 j = MirrorConfig(i.Calendar);
            App.Parameters.BaseShape k = i.Session;
            App.Schedules.QuoteSnapshot l = FaceFactory.CreateQuoteSnapshot(j, (App.Parameters.ValueSetC)k, i.Name);
            l.Components = i.Components;
            l.Instrument = i.Instrument;
            l.Market = i.Market;
            return l;
        }

        /// <summary>
        /// Quote summaries mirror their Calendar config and pass Session cast to IndexedItem to the
        /// factory, keeping the input's Components.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.QuoteSummary i)
        {
            App.Contracts.Config2 j = MirrorConfig(i.Calendar);
            App.Parameters.BaseShape k = i.Session;
            App.Schedules.QuoteSummary l = FaceFactory.CreateQuoteSummary(j, (App.Parameters.IndexedItem)k, i.Name);
            l.Components = i.Components;
            return l;
        }

        /// <summary>
        /// Fallback for any placement type without its own overload: the warning names the
        /// placement's Id and runtime type, and the input is returned as it is.
        /// </summary>
        private static App.Schedules.Placement MirrorPlacementCore(App.Schedules.Placement i)
        {
            Diagnostics.Logger.LogWarning(string.Format(Contouring.Text.StringTable.UnsupportedPlacementFormat(), i.Id, i.GetType()) + Contouring.Text.StringTable.UnsupportedPlacementSuffix());
            return i;
        }

        /// <summary>
        /// Mirrors a style spec by runtime type. Sample lists are reflected about
        /// Line2.PrimaryAxis; trade legs and trade records are rebuilt with their instrument
        /// reflected about Line2.SecondaryAxis and their side swapped by MirrorSide, keeping
        /// quantity and price and, for records, fee and multiplier. Any other spec is returned
        /// unchanged with no log entry, which differs from MirrorCollection.
        /// </summary>
        public static App.Portfolios.StyleSpec MirrorGroup(this App.Portfolios.StyleSpec i)
        {
            if (Chains.NodeAccess.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.Text761()))
            {
                return null;
            }
            if (i is App.Portfolios.SampleList)
            {
                return new App.Portfolios.SampleList((i as App.Portfolios.SampleList).Samples.Select(x => Geometry.CurveExtensions2.Reflect(x, Geometry.Model.Line2.PrimaryAxis)));
            }
            else if (i is App.Portfolios.TradeLeg)
            {
                // The leg's instrument is reflected about the secondary axis, while sample lists
                // above use the primary axis.
                return new App.Portfolios.TradeLeg((i as App.Portfolios.TradeLeg).Quantity, Geometry.CurveExtensions2.Reflect((i as App.Portfolios.TradeLeg).Instrument, Geometry.Model.Line2.SecondaryAxis), (i as App.Portfolios.TradeLeg).Price, MirrorSide((i as App.Portfolios.TradeLeg).Side));
            }
            else if (i is App.Portfolios.TradeRecord)
            {
                return new App.Portfolios.TradeRecord((i as App.Portfolios.TradeRecord).Quantity, (i as App.Portfolios.TradeRecord).Price, (i as App.Portfolios.TradeRecord).Fee, Geometry.CurveExtensions2.Reflect((i as App.Portfolios.TradeRecord).Instrument, Geometry.Model.Line2.SecondaryAxis), (i as App.Portfolios.TradeRecord).Multiplier, MirrorSide((i as App.Portfolios.TradeRecord).Side));
            }
            else
            {
                return i;
            }
        }

        /// <summary>
        /// Swaps each paired side with its counterpart, so applying it twice gives back the
        /// original value; enum values outside the three pairs pass through unchanged.
        /// </summary>
        private static App.Portfolios.TradeSide MirrorSide(this App.Portfolios.TradeSide i)
        {
            switch (i)
            {
                case App.Portfolios.TradeSide.Buy:
                    return App.Portfolios.TradeSide.Sell;
                case App.Portfolios.TradeSide.Sell:
                    return App.Portfolios.TradeSide.Buy;
                case App.Portfolios.TradeSide.Long:
                    return App.Portfolios.TradeSide.Short;
                case App.Portfolios.TradeSide.Short:
                    return App.Portfolios.TradeSide.Long;
                case App.Portfolios.TradeSide.Bid:
                    return App.Portfolios.TradeSide.Ask;
                case App.Portfolios.TradeSide.Ask:
                    return App.Portfolios.TradeSide.Bid;
                default:
                    return i;
            }
        }

        /// <summary>
        /// Mirrors a config unless Classify, with a tolerance of 1e-6, reports it as Symmetric, in
        /// which case the same instance is returned. Otherwise dynamic dispatch picks the
        /// MirrorConfigCore overload for the runtime type, and the result takes the input's Id and
        /// Attributes so a rebuilt config keeps its identity.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfig(App.Contracts.Config2 i)
        {
            // A symmetric config is returned before any rebuilding, so its Id and Attributes are
            // left as they are.
            if (Chains.NodeAccess.Classify(i, 1e-6) == App.Contracts.SymmetryKind.Symmetric)
            {
                return i;
            }
            else
            {
                dynamic j = i;
                App.Contracts.Config2 k = MirrorConfigCore(j);
                // For overloads that return their argument, these two assignments write each value
                // back onto the object it came from.
                k.Id = i.Id;
                k.Attributes = i.Attributes;
                return k;
            }
        }

        /// <summary>
        /// Rebuilt through CreateBoxSection with the same six values in the same order, IsEnabled
        /// inverted and IsLocked kept.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.BoundedFlaggedSeries i)
        {
            return Chains.SectionFactory.CreateBoxSection(i.Value1, i.Value2, i.Value3, i.Value4, i.Value5, i.Value6, !i.IsEnabled, i.IsLocked);
        }

        /// <summary>
        /// Rebuilt through CreateHatSection with the same six values and IsEnabled inverted.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.FlaggedSeries i)
        {
            return Chains.SectionFactory.CreateHatSection(i.Value1, i.Value2, i.Value3, i.Value4, i.Value5, i.Value6, !i.IsEnabled);
        }

        /// <summary>
        /// Returned as the same instance, unmirrored.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.SevenValueSeries i)
        {
            return i;
        }

        /// <summary>
        /// Each item is reflected about a line through the default Point2 with direction
        /// Vector.UnitZ, and the reflected curves are passed to ComputeSectionProperties with true
        /// to build the new config.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.EmptySeries i)
        {
            return Chains.SectionFactory.ComputeSectionProperties(i.Items.ToList().Select(x => Geometry.CurveExtensions2.ReflectCurve(x, Geometry.CurveFactory.CreateLine(new Geometry.Model.Point2(), Geometry.Model.Vector.UnitZ))), true);
        }

        /// <summary>
        /// Returned as the same instance, like the SevenValueSeries and DigitalOption overloads.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.NineValueSeries i)
        {
            return i;
        }

        /// <summary>
        /// Rebuilt through CreateZSection with the Value3 and Value4 pair exchanged with the Value5
        /// and Value6 pair in the argument list, while Value1, Value2 and IsEnabled keep their
        /// places.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.AltFlaggedSeries i)
        {
            return Chains.SectionFactory.CreateZSection(i.Value1, i.Value2, i.Value5, i.Value6, i.Value3, i.Value4, i.IsEnabled);
        }

        /// <summary>
        /// Rebuilt through CreateArcSection: the first argument is Value1 times tan(Value2 / 2) and
        /// the angle becomes PI minus Value2. With Value1 = 2 and Value2 = PI / 3 that gives about
        /// 1.155 and 2PI / 3, and Value3 passes through unchanged.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.ThreeValueSeries i)
        {
            return Chains.SectionFactory.CreateArcSection(i.Value1 * System.Math.Tan(i.Value2 / 2), System.Math.PI - i.Value2, i.Value3);
        }

        /// <summary>
        /// Digital options are returned as the same instance.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.DigitalOption i)
        {
            return i;
        }

        /// <summary>
        /// Mirrors a set of configs keyed by position: each key n becomes 1 - n and each inner
        /// config is mirrored through recursive dynamic dispatch. The inner calls go straight to
        /// MirrorConfigCore, so they skip the symmetry check and the Id and Attributes copy that
        /// MirrorConfig performs.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.MarketSnapshot i)
        {
            System.Collections.Generic.List<App.Contracts.Config2> j = new System.Collections.Generic.List<App.Contracts.Config2>();
            System.Collections.Generic.List<double> k = new System.Collections.Generic.List<double>();
            // Keys are copied to a list once so the loop can index them by position while
            // TryGetValue fetches the matching config.
            System.Collections.Generic.List<double> l = i.Quotes.Keys.ToList();
            for (int m = 0; m < i.Quotes.Values.Count; m++)
            {
                double n = l[m];
                k.Add(1 - n);
                App.Contracts.Config2 o;
                // The key comes from the same dictionary, so the lookup finds the config stored
                // under it.
                i.Quotes.TryGetValue(n, out o);
                dynamic oo = o;
                j.Add(MirrorConfigCore(oo));
            }
            // Both lists are reversed together so each position still pairs with its config: keys
            // 0, 0.3 and 1 become 1, 0.7 and 0 in the loop and 0, 0.7 and 1 after reversal, with
            // the config that sat at 0.3 now at 0.7.
            j.Reverse();
            k.Reverse();
            return Chains.SectionFactory.CreateTaperedSection(k, j, i.Levels);
        }

        /// <summary>
        /// Rebuilt through CreateChannelWithLips with all seven values in their places and IsActive
        /// inverted.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.RangeOption i)
        {
            return Chains.SectionFactory.CreateChannelWithLips(i.Strike, i.Barrier, i.Rate, i.Dividend, i.Maturity, i.Volatility, i.Spot, !i.IsActive);
        }

        /// <summary>
        /// Fallback for configs with no specific overload: logs the Id and runtime type and returns
        /// the input, which MirrorConfig then stamps with its own Id and Attributes.
        /// </summary>
        private static App.Contracts.Config2 MirrorConfigCore(App.Contracts.Config2 i)
        {
            Diagnostics.Logger.LogWarning(string.Format(Contouring.Text.StringTable.UnsupportedConfigFormat(), i.Id, i.GetType()) + Contouring.Text.StringTable.UnsupportedConfigSuffix());
            return i;
        }

        /// <summary>
        /// Sets the asset's weight from point j: the closest point to j on the member range is
        /// found, the vector from that point to j is formed, and SetAngle turns it into the weight.
        /// A null asset or point is reported and gives null.
        /// </summary>
        public static Models.Asset SetRotation(this Models.Asset i, Geometry.Model.Point2 j)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()))
            {
                return null;
            }
            // The final false argument is passed to ClosestPoint as given; the point it returns is
            // the start of the direction vector.
            Geometry.Model.Point2 k = Geometry.GeometryExtensions3.ClosestPoint(SectionProperties2.GetMemberRange(i), j, false);
            Geometry.Model.Vector l = Geometry.CurveExtensions2.ToVector(j - k);
            return SetAngle(i, l);
        }

        /// <summary>
        /// Sets the section's weight from point j: the vector runs from the section's centroid,
        /// found with tolerance 1e-6, to j, and SetLength turns it into a neutral axis distance.
        /// The explicit cast to Primitives.Shape throws InvalidCastException if the section cannot
        /// be converted.
        /// </summary>
        public static Models.Section SetRotationAngle(this Models.Section i, Geometry.Model.Point2 j)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()))
            {
                return null;
            }
            Geometry.Model.Point2 k = Chains.NodeAccess.Centroid((Primitives.Shape)i, 1e-6);
            Geometry.Model.Vector l = Geometry.CurveExtensions2.ToVector(j - k);
            return SetLength(i, l);
        }

        /// <summary>
        /// Returns a group clone whose samples are each recomputed by SetExtensionItem against
        /// point j. Items are measured against the input group i rather than the clone, and a
        /// sample that fails its null checks becomes a null entry in the new list.
        /// </summary>
        public static Models.Group SetExtension(this Models.Group i, Geometry.Model.Point2 j)
        {
            if (SectionProperties2.ReportIfNull(i, true, true, null, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()))
            {
                return null;
            }
            Models.Group k = Diagnostics2.Cloner.DeepClone<Models.Group>(i);
            // ToList runs the projection immediately, so every sample is recomputed before the
            // clone is returned.
            k.Samples = k.Samples.Select(l => SetExtensionItem(l, i, j)).ToList();
            return k;
        }

        /// <summary>
        /// Sets a sample's value from point k: the mean of the points of the group nodes listed in
        /// the sample's Indices is taken, and the vector from that mean to k goes through
        /// SetLength. Each index must be a valid position in j.Nodes; for node points (0, 0) and
        /// (4, 2) the mean is (2, 1).
        /// </summary>
        public static Models.Sample SetExtensionItem(this Models.Sample i, Models.Group j, Geometry.Model.Point2 k)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()) || SectionProperties2.ReportIfNull(j, true, true, null, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()) || Geometry.GeometryExtensions3.ReportIfNull(k, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetRotationLabel()))
            {
                return null;
            }
            Geometry.Model.Point2 l = Geometry.GeometryExtensions3.Mean(i.Indices.Select(m => j.Nodes[m].Point));
            Geometry.Model.Vector n = Geometry.CurveExtensions2.ToVector(k - l);
            return SetLength(i, j, n);
        }

        /// <summary>
        /// Entry point for writing view control points onto a parameter set. A null item is
        /// reported and nothing happens; otherwise the matching overload changes the item in place
        /// and nothing is returned.
        /// </summary>
        public static void ApplyEdgeStyle(this App.Parameters.IndexedItem i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.None, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            if (SectionProperties2.ReportIfNull<App.Parameters.IndexedItem>(i, false, nameof(ApplyEdgeStyle), Contouring.Text.StringTable.GetString1()))
            {
                return;
            }
            // Dynamic dispatch picks the SetControlPoints overload for the runtime parameter set;
            // types that are not matched reach the four-argument fallback, which logs an error.
            dynamic o = i;
            SetControlPoints(o, j, k, l, m, n);
        }

        /// <summary>
        /// Writes Origin and Anchor onto a ParameterSetD in place: the front view takes Left for
        /// the X of Origin and other views take Right, both use Bottom for Y and Z, and Depth fills
        /// all three anchor components. Scale is then set from k and l, and a note chosen by view
        /// side is logged at info level.
        /// </summary>
        public static void SetControlPoints(this App.Parameters.ParameterSetD i, App.Parameters.ViewSide j, double k = 0.4, double l = 0.4)
        {
            if (SectionProperties2.ReportIfNull<App.Parameters.ParameterSetD>(i, false, Contouring.Text.StringTable.SetControlPointsLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return;
            }
            string m = Contouring.Text.StringTable.GetString1();
            // Any view side other than Front, including values not named here, takes the second
            // branch.
            if (j == App.Parameters.ViewSide.Front)
            {
                i.Origin = new Geometry.Model.Vector { X = i.Left, Y = i.Bottom, Z = i.Bottom };
                i.Anchor = new Geometry.Model.Vector { X = i.Depth, Y = i.Depth, Z = i.Depth };
                m = Contouring.Text.StringTable.ControlPointsNote();
            }
            else
            {
                i.Origin = new Geometry.Model.Vector { X = i.Right, Y = i.Bottom, Z = i.Bottom };
                i.Anchor = new Geometry.Model.Vector { X = i.Depth, Y = i.Depth, Z = i.Depth };
                // The note for non-front views is a header and a body joined by the platform's
                // line break.
                m = Contouring.Text.StringTable.ControlPointsNoteHeader() + System.Environment.NewLine;
                m = m + Contouring.Text.StringTable.ControlPointsNoteBody();
            }
            SetScale(i, k, l);
            Diagnostics.Logger.LogInfo(m);
        }

        /// <summary>
        /// ParameterSetA variant: the front view uses MinX and MinY with OffsetX and ScaleX, other
        /// views use MaxX and MaxY with OffsetY and ScaleY. The Y value fills both Y and Z of
        /// Origin, and no note is logged.
        /// </summary>
        public static void SetControlPoints(this App.Parameters.ParameterSetA i, App.Parameters.ViewSide j, double k = 0.4, double l = 0.4)
        {
            if (SectionProperties2.ReportIfNull<App.Parameters.ParameterSetA>(i, false, Contouring.Text.StringTable.SetControlPointsLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return;
            }
            if (j == App.Parameters.ViewSide.Front)
            {
                i.Origin = new Geometry.Model.Vector { X = i.MinX, Y = i.MinY, Z = i.MinY };
                i.Anchor = new Geometry.Model.Vector { X = i.OffsetX, Y = i.ScaleX, Z = i.OffsetX };
            }
            else
            {
                i.Origin = new Geometry.Model.Vector { X = i.MaxX, Y = i.MaxY, Z = i.MaxY };
                i.Anchor = new Geometry.Model.Vector { X = i.OffsetY, Y = i.ScaleY, Z = i.OffsetY };
            }
            SetScale(i, k, l);
        }

        /// <summary>
        /// ParameterSetB variant, the only SetControlPoints overload that uses the edge kind. A
        /// None plane or None edge is logged as an error and leaves the item unchanged. A value o
        /// is chosen per view side and written into Start, as Y for horizontal planes and as Z
        /// otherwise, while End takes the remaining fields in an order that reverses between the
        /// two plane kinds.
        /// </summary>
        public static void SetControlPoints(this App.Parameters.ParameterSetB i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, App.Parameters.EdgeKind l, double m = 0.4, double n = 0.4)
        {
            if (SectionProperties2.ReportIfNull<App.Parameters.ParameterSetB>(i, false, Contouring.Text.StringTable.SetControlPointsLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return;
            }
            // These checks come before any field is written, so a rejected call leaves Start, End
            // and Scale as they were.
            if (k == App.Parameters.PlaneKind.None)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.MissingStyleError());
                return;
            }
            if (l == App.Parameters.EdgeKind.None)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.MissingEdgeError());
                return;
            }
            double o = 0;
            if (j == App.Parameters.ViewSide.Front)
            {
                o = l == App.Parameters.EdgeKind.None ? i.Front : i.Back;
            }
            else
            {
                o = l == App.Parameters.EdgeKind.None ? i.Top : i.Bottom;
            }
            // For a horizontal plane in front view with Near 1, o 2 and Far 3, Start becomes (1,
            // 2, 3); the other plane branch writes the same inputs as (1, 3, 2).
            if (k == App.Parameters.PlaneKind.Horizontal)
            {
                if (j == App.Parameters.ViewSide.Front)
                {
                    i.Start = new Geometry.Model.Vector { X = i.Near, Y = o, Z = i.Far };
                    i.End = new Geometry.Model.Vector { X = i.Padding, Y = i.Gap, Z = i.Spacing };
                }
                else
                {
                    i.Start = new Geometry.Model.Vector { X = i.Left, Y = o, Z = i.Right };
                    i.End = new Geometry.Model.Vector { X = i.Inset, Y = i.Margin, Z = i.Outset };
                }
            }
            else
            {
                if (j == App.Parameters.ViewSide.Front)
                {
                    i.Start = new Geometry.Model.Vector { X = i.Near, Y = i.Far, Z = o };
                    i.End = new Geometry.Model.Vector { X = i.Spacing, Y = i.Gap, Z = i.Padding };
                }
                else
                {
                    i.Start = new Geometry.Model.Vector { X = i.Left, Y = i.Right, Z = o };
                    i.End = new Geometry.Model.Vector { X = i.Outset, Y = i.Margin, Z = i.Inset };
                }
            }
            // Scale is set only when both plane and edge passed their checks.
            SetScale(i, m, n);
        }

        /// <summary>
        /// ParameterSetC variant: a None plane is logged and leaves the item unchanged. Heading and
        /// Course are filled from the front-view fields or from the latitude, altitude, longitude
        /// and diameter, arc, circumference fields; the non-horizontal plane swaps the second and
        /// third Heading components and the first and third Course components.
        /// </summary>
        public static void SetControlPoints(this App.Parameters.ParameterSetC i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, double l = 0.4, double m = 0.4)
        {
            if (SectionProperties2.ReportIfNull<App.Parameters.ParameterSetC>(i, false, Contouring.Text.StringTable.SetControlPointsLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return;
            }
            if (k == App.Parameters.PlaneKind.None)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.MissingArcStyleError());
                return;
            }
            // Only Horizontal is tested here, so any plane kind other than None and Horizontal
            // takes the second branch.
            if (k == App.Parameters.PlaneKind.Horizontal)
            {
                if (j == App.Parameters.ViewSide.Front)
                {
                    i.Heading = new Geometry.Model.Vector { X = i.Speed, Y = i.Radius, Z = i.Range };
                    i.Course = new Geometry.Model.Vector { X = i.Sweep, Y = i.Period, Z = i.Phase };
                }
                else
                {
                    i.Heading = new Geometry.Model.Vector { X = i.Latitude, Y = i.Altitude, Z = i.Longitude };
                    i.Course = new Geometry.Model.Vector { X = i.Diameter, Y = i.Arc, Z = i.Circumference };
                }
            }
            else
            {
                if (j == App.Parameters.ViewSide.Front)
                {
                    i.Heading = new Geometry.Model.Vector { X = i.Speed, Y = i.Range, Z = i.Radius };
                    i.Course = new Geometry.Model.Vector { X = i.Phase, Y = i.Period, Z = i.Sweep };
                }
                else
                {
                    i.Heading = new Geometry.Model.Vector { X = i.Latitude, Y = i.Longitude, Z = i.Altitude };
                    i.Course = new Geometry.Model.Vector { X = i.Circumference, Y = i.Arc, Z = i.Diameter };
                }
            }
            SetScale(i, l, m);
        }

        /// <summary>
        /// First link of the runtime dispatch chain for items that no public six-argument overload
        /// matched: the edge kind is dropped and the call is rebound with a plane kind and two
        /// scale values, a shape the ParameterSetC overload accepts.
        /// </summary>
        private static void SetControlPoints(this App.Parameters.IndexedItem i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, App.Parameters.EdgeKind l, double m, double n)
        {
            dynamic o = i;
            SetControlPoints(o, j, k, m, n);
        }

        /// <summary>
        /// Second link: the plane kind is dropped as well and the call is rebound with the view
        /// side and two scale values, the shape the ParameterSetD and ParameterSetA overloads
        /// accept.
        /// </summary>
        private static void SetControlPoints(this App.Parameters.IndexedItem i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, double l, double m)
        {
            dynamic n = i;
            SetControlPoints(n, j, l, m);
        }

        /// <summary>
        /// Last link, reached when the runtime type fits no overload: logs an error naming the
        /// operation label and the type, and changes nothing.
        /// </summary>
        private static void SetControlPoints(this App.Parameters.IndexedItem i, App.Parameters.ViewSide j, double k, double l)
        {
            Diagnostics.Logger.LogError(string.Format(Contouring.Text.StringTable.UnsupportedShapeFormat(), Contouring.Text.StringTable.SetControlPointsLabel(), i.GetType()));
        }

        /// <summary>
        /// Sets Scale to (j, k, j * Extent.Z / Extent.X), tying the third component to the extent's
        /// Z to X ratio; with j = 0.4 and an extent of X 4 and Z 2, Scale.Z is 0.2. An Extent.X of
        /// zero makes the double division give infinity or NaN.
        /// </summary>
        private static void SetScale(this App.Parameters.IndexedItem i, double j, double k)
        {
            i.Scale = new Geometry.Model.Vector { X = j, Y = k, Z = j * i.Extent.Z / i.Extent.X };
        }

        /// <summary>
        /// 设置垂直分布荷载的起终点
        /// 本方法只能设置绝对的坐标
        /// </summary>
        public static Models.Asset SetEndpoints(this Models.Asset i, System.Collections.Generic.List<Primitives.Curve2> j)
        {
            // The list must hold exactly two entries, the first for Root and the second for
            // Parent; any other count is logged as an error and gives null.
            if (j.Count != 2)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.EndpointCountError());
                return null;
            }
            // A deep clone has its own Category, so the header transforms reset below leave the
            // original as it was.
            Models.Asset k = Diagnostics2.Cloner.DeepClone<Models.Asset>(i);
            // A bare Point2 is wrapped in a new Node, and the header transform for that end,
            // Primary for the first and Secondary for the second, is reset to one built from
            // DefaultHeaderKey. An entry that is neither a Point2 nor a Node makes the as cast
            // give null, so that end becomes null.
            if (j[0] is Geometry.Model.Point2)
            {
                k.Root = new Models.Node
                {
                    Point = j[0] as Geometry.Model.Point2
                };
                if (k.Category != null)
                {
                    k.Category.Primary = FaceFactory.CreateTransform(Contouring.Text.StringTable.DefaultHeaderKey());
                }
            }
            else
            {
                // An entry passed as a Node is stored by reference, and the header transform for
                // this end is left as cloned.
                k.Root = j[0] as Models.Node;
            }
            if (j[1] is Geometry.Model.Point2)
            {
                k.Parent = new Models.Node
                {
                    Point = j[1] as Geometry.Model.Point2
                };
                if (k.Category != null)
                {
                    k.Category.Secondary = FaceFactory.CreateTransform(Contouring.Text.StringTable.DefaultHeaderKey());
                }
            }
            else
            {
                k.Parent = j[1] as Models.Node;
            }
            return k;
        }

        /// <summary>
        /// 设置水平分布的起点和终点
        /// 本方法只能设置绝对坐标
        /// </summary>
        public static Models.Segment SetEndpointPair(this Models.Segment i, System.Collections.Generic.List<Primitives.Curve2> j)
        {
            // Every failure here returns the input segment unchanged instead of null: a null or
            // empty list, a count other than two and a null entry are each logged as an error
            // first.
            if (Diagnostics2.Cloner.ReportIfNullOrEmpty(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.EndpointListLabel()))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullEndpointListError());
                return i;
            }
            if (j.Count != 2)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.EndpointPairCountError());
                return i;
            }
            // Null entries are rejected before cloning, so neither endpoint can be set to null
            // from a null entry.
            if (j.Any(x => x == null))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullEndpointError());
                return i;
            }
            // Start and End on the shallow clone are replaced with new references below rather
            // than written into, so the input's Start and End references are not reassigned.
            Models.Segment k = Diagnostics2.Cloner.ShallowClone<Models.Segment>(i);
            // A Point2 is wrapped in a new Node; any other entry goes through an as cast to Node,
            // which gives null for a type that cannot be converted.
            if (j[0] is Geometry.Model.Point2)
            {
                k.Start = new Models.Node
                {
                    Point = j[0] as Geometry.Model.Point2
                };
            }
            else
            {
                k.Start = j[0] as Models.Node;
            }
            if (j[1] is Geometry.Model.Point2)
            {
                k.End = new Models.Node
                {
                    Point = j[1] as Geometry.Model.Point2
                };
            }
            else
            {
                k.End = j[1] as Models.Node;
            }
            return k;
        }

        /// <summary>
        /// Returns a clone whose Start and End points become the first and last points of curve j.
        /// The clone's Start and End nodes must be present, since their Point fields are written
        /// directly.
        /// </summary>
        public static Models.Segment SetDirection(this Models.Segment i, Geometry.Model.Curve3 j)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.SetDirectionLabel(), Contouring.Text.StringTable.GetString1()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetDirectionLabel()))
            {
                return null;
            }
            // An open curve, judged with tolerance 1e-6, only produces a warning; its end points
            // are still used.
            if (!Geometry.GeometryExtensions3.DynamicIsClosed(j, 1e-6))
            {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.OpenCurveWarning());
            }
            // The clone is deep, so writing to Start.Point and End.Point leaves the input
            // segment's nodes as they were.
            Models.Segment k = Diagnostics2.Cloner.DeepClone<Models.Segment>(i);
            k.Start.Point = Geometry.GeometryExtensions3.GetFirstPoint(j);
            k.End.Point = Geometry.GeometryExtensions3.GetLastPoint(j);
            return k;
        }

        /// <summary>
        /// Returns a clone of the section whose Weight is the neutral axis distance between the
        /// section's axis and vector j. When that distance is NaN the clone keeps the input's
        /// weight, so apart from a null argument the result is always a clone.
        /// </summary>
        public static Models.Section SetLength(this Models.Section i, Geometry.Model.Vector j)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetLengthLabel()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetLengthLabel()))
            {
                return null;
            }
            Models.Section k = Diagnostics2.Cloner.DeepClone<Models.Section>(i);
            // The axis is read from the input i; the clone has the same values, so either would
            // give the same distance.
            double l = SectionProperties.NeutralAxisDistance(Chains.NodeAccess.GetAxis(i), j);
            if (!double.IsNaN(l))
            {
                k.Weight = l;
            }
            return k;
        }

        /// <summary>
        /// Returns a group clone with every sample recomputed by SetLength against vector j and the
        /// input group i; the clone's nodes are left as cloned.
        /// </summary>
        public static Models.Group Translate(this Models.Group i, Geometry.Model.Vector j)
        {
            if (SectionProperties2.ReportIfNull(i, true, true, null, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.TranslateLabel()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.TranslateLabel()))
            {
                return null;
            }
            Models.Group k = Diagnostics2.Cloner.DeepClone<Models.Group>(i);
            k.Samples = k.Samples.Select(l => SetLength(l, i, j)).ToList();
            return k;
        }

        /// <summary>
        /// Returns a sample clone whose Value is the neutral axis distance between the angle
        /// measured at the sample in group j and vector k; a NaN result keeps the old Value.
        /// </summary>
        public static Models.Sample SetLength(this Models.Sample i, Models.Group j, Geometry.Model.Vector k)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetLengthLabel()) || SectionProperties2.ReportIfNull(j, true, true, null, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetLengthLabel()) || Geometry.GeometryExtensions3.ReportIfNull(k, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetLengthLabel()))
            {
                return null;
            }
            Models.Sample l = Diagnostics2.Cloner.DeepClone<Models.Sample>(i);
            double m = SectionProperties.NeutralAxisDistance(SectionProperties2.MeasureAngleAt(i, j), k);
            if (!double.IsNaN(m))
            {
                l.Value = m;
            }
            return l;
        }

        /// <summary>
        /// Returns an asset clone whose placement is a fresh clone with Context set to j; leaving j
        /// out sets Context to null. A missing placement is logged as an error but still returns
        /// the asset clone rather than null.
        /// </summary>
        public static Models.Asset SetContext(this Models.Asset i, App.Parameters.BaseShape j = null)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetContextLabel()))
            {
                return null;
            }
            Models.Asset k = Diagnostics2.Cloner.DeepClone<Models.Asset>(i);
            if (i.Placement == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.MissingPlacementError());
                return k;
            }
            // The placement is cloned a second time from the input instead of being edited on the
            // asset clone, and the result replaces the clone's placement.
            App.Schedules.Placement l = Diagnostics2.Cloner.DeepClone<App.Schedules.Placement>(i.Placement);
            l.Context = j;
            k.Placement = l;
            return k;
        }

        /// <summary>
        /// Returns an asset clone whose Weight is the rate ComputeRate finds for vector j over the
        /// member range. When that rate is NaN the input itself is returned, not a clone, so
        /// callers get the same instance back.
        /// </summary>
        public static Models.Asset SetAngle(this Models.Asset i, Geometry.Model.Vector j)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetAngleLabel()) || Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetAngleLabel()))
            {
                return null;
            }
            double k = Chains.ChainClustering.ComputeRate(j, SectionProperties2.GetMemberRange(i));
            if (double.IsNaN(k))
            {
                return i;
            }
            Models.Asset l = Diagnostics2.Cloner.DeepClone<Models.Asset>(i);
            l.Weight = k;
            return l;
        }

        /// <summary>
        /// Returns a clone whose model children are replaced by the units in j, creating the model
        /// when it is absent. Each unit is checked through ReportIfNull; Any stops at the first
        /// null unit and the method returns null. j is enumerated twice, once for the check and
        /// once for ToList.
        /// </summary>
        public static App.Schedules.InstrumentTerms SetSegments(this App.Schedules.InstrumentTerms i, System.Collections.Generic.IEnumerable<Layout.Unit> j)
        {
            if (SectionProperties2.ReportIfNull((App.Schedules.Placement)i, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetSegmentsLabel()) || j.Any(k => SectionProperties2.ReportIfNull(k, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.SetSegmentsLabel())))
            {
                return null;
            }
            App.Schedules.InstrumentTerms k = Diagnostics2.Cloner.DeepClone<App.Schedules.InstrumentTerms>(i);
            if (k.Model == null)
            {
                // A missing model is created around the new children; an existing model keeps its
                // other settings and only its children list is replaced.
                k.Model = new Layout.GroupNode
                {
                    Children = j.ToList()
                };
            }
            else
            {
                k.Model.Children = j.ToList();
            }
            return k;
        }

        /// <summary>
        /// Returns a holding clone whose entries have every BaseShape removed and j added at the
        /// end, so j is the only BaseShape left. A null holding is logged and gives null, and a
        /// null entry list becomes an empty one first.
        /// </summary>
        public static App.Portfolio.Holding AppendMember(this App.Portfolio.Holding i, App.Parameters.BaseShape j)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullHoldingError());
                return null;
            }
            App.Portfolio.Holding k = Diagnostics2.Cloner.DeepClone<App.Portfolio.Holding>(i);
            k.Entries = k.Entries ?? new System.Collections.Generic.List<App.Portfolio.Candidate>();
            k.Entries = k.Entries.Where(l => !(l is App.Parameters.BaseShape)).ToList();
            // Casting a null reference succeeds, so a null j is added as a null entry.
            k.Entries.Add((App.Portfolio.Candidate)j);
            return k;
        }

        #region 数据的视图显示 3D视图

        /// <summary>
        /// Applies edge style when the placement's Context is an IndexedItem and does nothing
        /// otherwise; the placement itself is read without a null check.
        /// </summary>
        public static void ApplyStyle(this App.Schedules.Placement i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.Vertical, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            if (i.Context is App.Parameters.IndexedItem o)
            {
                o.ApplyEdgeStyle(j, k, l, m, n);
            }
        }

        /// <summary>
        /// Hands the element to ApplyStyleToMembers by runtime dispatch: a runtime
        /// Instruments2.Group styles the Start of each of its segments, while any other element
        /// styles its Profile.
        /// </summary>
        public static void ApplyStyle(this App.Instruments2.Element2 i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.Horizontal, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            dynamic o = i;
            ApplyStyleToMembers(o, j, k, l, m, n);
        }

        /// <summary>
        /// Forwards to the asset's placement, which must be present; the default plane here is
        /// Vertical, while the section, group and element versions default to Horizontal.
        /// </summary>
        public static void ApplyStyle(this Models.Asset i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.Vertical, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            i.Placement.ApplyStyle(j, k, l, m, n);
        }

        /// <summary>
        /// Forwards to the section's Tag with the same view, plane, edge and scale settings.
        /// </summary>
        public static void ApplyStyle(this Models.Section i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.Horizontal, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            i.Tag.ApplyStyle(j, k, l, m, n);
        }

        /// <summary>
        /// Group version, forwarding to its Tag in the same way as the section version.
        /// </summary>
        public static void ApplyStyle(this Models.Group i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.Horizontal, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            i.Tag.ApplyStyle(j, k, l, m, n);
        }

        /// <summary>
        /// Styles any entity through runtime dispatch over the ApplyStyle overloads. The plane
        /// defaults to None here, which the ParameterSetB and ParameterSetC paths reject with an
        /// error; types matching no specific overload reach the EntityBase fallback.
        /// </summary>
        public static void ApplyStyleToTarget(this App.Core.EntityBase i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k = App.Parameters.PlaneKind.None, App.Parameters.EdgeKind l = App.Parameters.EdgeKind.Top, double m = 0.4, double n = 0.4)
        {
            dynamic o = i;
            ApplyStyle(o, j, k, l, m, n);
        }

        private static void ApplyStyleToMembers(this App.Instruments2.Element2 i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, App.Parameters.EdgeKind l, double m, double n)
        {
            // A Profile that is not an IndexedItem is skipped without a log entry.
            if (i.Profile is App.Parameters.IndexedItem o)
            {
                o.ApplyEdgeStyle(j, k, l, m, n);
            }
        }

        /// <summary>
        /// Only segment Starts that are IndexedItem instances are styled; other starts are skipped
        /// without a log entry.
        /// </summary>
        private static void ApplyStyleToMembers(this App.Instruments2.Group i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, App.Parameters.EdgeKind l, double m, double n)
        {
            foreach (App.Instruments2.Segment v in i.Segments)
            {
                if (v.Start is App.Parameters.IndexedItem w)
                {
                    w.ApplyEdgeStyle(j, k, l, m, n);
                }
            }
        }

        /// <summary>
        /// Fallback for ApplyStyleToTarget: an IndexedItem goes straight to ApplyEdgeStyle, and
        /// anything else is logged as a warning with its runtime type.
        /// </summary>
        private static void ApplyStyle(this App.Core.EntityBase i, App.Parameters.ViewSide j, App.Parameters.PlaneKind k, App.Parameters.EdgeKind l, double m, double n)
        {
            if (i is App.Parameters.IndexedItem)
            {
                (i as App.Parameters.IndexedItem).ApplyEdgeStyle(j, k, l, m, n);
            }
            else
            {
                Diagnostics.Logger.LogWarning(string.Format(Contouring.Text.StringTable.UnsupportedTargetFormat(), i.GetType()));
            }
        }

        #endregion 数据的视图显示 3D视图

        /// <summary>
        /// Returns a node clone with Point and, when present, Size transformed by j. A null node,
        /// or a transform that fails IsValidTransform with tolerance k, is logged as an error and
        /// gives null.
        /// </summary>
        public static Models.Node TransformPoint(this Models.Node i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullNodeError());
                return null;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Node l = Diagnostics2.Cloner.DeepClone<Models.Node>(i);
            l.Point = Geometry.CurveExtensions2.Transform(l.Point, j);
            // A null Size stays null instead of being passed to Transform.
            l.Size = l.Size == null ? null : Geometry.CurveExtensions2.Transform(l.Size, j);
            return l;
        }

        /// <summary>
        /// Transforms an asset's end nodes and recomputes its weight against the moved segment. A
        /// null asset or an invalid transform gives null, but an asset missing either end point
        /// only logs a warning and returns the input itself.
        /// </summary>
        public static Models.Asset TransformBy(this Models.Asset i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullAssetError());
                return null;
            }
            // The end-point check runs before the transform check, so an asset without both points
            // comes back unchanged even with an invalid transform.
            if (i.Root?.Point == null || i.Parent?.Point == null)
            {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.MissingAssetEndpointsWarning());
                return i;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Asset l = Diagnostics2.Cloner.DeepClone<Models.Asset>(i);
            l.Root = TransformPoint(l.Root, j, k);
            l.Parent = TransformPoint(l.Parent, j, k);
            // The offset point is found from the input's untransformed endpoints and weight, moved
            // by j, and then turned back into a rate along the transformed segment, so the new
            // weight is measured against the moved ends.
            Geometry.Model.Vector m = Geometry.CurveExtensions2.Transform(Geometry.GeometryExtensions3.ComputeOffsetPoint(new Geometry.Model.Segment { Start = i.Root.Point, End = i.Parent.Point }, i.Weight), j);
            l.Weight = Chains.ChainClustering.ComputeRate(m, new Geometry.Model.Segment { Start = l.Root.Point, End = l.Parent.Point });
            return l;
        }

        /// <summary>
        /// Transforms a holder's Item and each of its Items through the node overload; the Items
        /// list must be present for Select to run.
        /// </summary>
        public static Models.Holder TransformPoint(this Models.Holder i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullHolderError());
                return null;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Holder l = Diagnostics2.Cloner.DeepClone<Models.Holder>(i);
            l.Item = TransformPoint(l.Item, j, k);
            l.Items = l.Items.Select(m => TransformPoint(m, j, k)).ToList();
            return l;
        }

        /// <summary>
        /// Link vectors go through ApplyTransform rather than the Transform used for node points.
        /// </summary>
        public static Models.Link TransformPoint(this Models.Link i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullLinkError());
                return null;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Link l = Diagnostics2.Cloner.DeepClone<Models.Link>(i);
            l.Vector = Geometry.CurveExtensions2.ApplyTransform(l.Vector, j);
            return l;
        }

        /// <summary>
        /// Transforms each link of a branch; the validity check runs here and again inside the call
        /// for every link.
        /// </summary>
        public static Models.Branch TransformPoint(this Models.Branch i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullBranchError());
                return null;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Branch l = Diagnostics2.Cloner.DeepClone<Models.Branch>(i);
            l.Links = l.Links.Select(m => TransformPoint(m, j, k)).ToList();
            return l;
        }

        /// <summary>
        /// Transforms a section's links and child sections, then rebuilds its Weight from the
        /// input's rate bracket moved by j. When the input yields no bracket, a warning is logged
        /// and the clone keeps its old weight.
        /// </summary>
        public static Models.Section TransformPoint(this Models.Section i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullSectionError());
                return null;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Section l = Diagnostics2.Cloner.DeepClone<Models.Section>(i);
            l.Links = l.Links.Select(m => TransformPoint(m, j, k)).ToList();
            l.Sections = l.Sections.Select(m => TransformPoint(m, j, k)).ToList();
            // The bracket is resolved on the input, before the transform, and only then moved, so
            // origin and direction both follow j.
            Geometry.Model.Bounds o = SectionProperties2.ResolveRateBracket(i);
            Geometry.Model.Bounds n = o == null ? null : Geometry.CurveExtensions2.Transform(o, j);
            if (n != null)
            {
                l.Weight = SectionProperties.NeutralAxisDistance(n.Origin, n.Direction);
            }
            else
            {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.MissingSectionBoundsWarning());
            }
            return l;
        }

        /// <summary>
        /// Transforms every node, then recomputes each sample's value from the matching risk point
        /// collected on the input group, moved by j and measured against the transformed group l.
        /// Samples past the number of collected points keep the input's own sample objects in a new
        /// list.
        /// </summary>
        public static Models.Group TransformList(this Models.Group i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (i == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullGroupError());
                return null;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Group l = Diagnostics2.Cloner.DeepClone<Models.Group>(i);
            l.Nodes = l.Nodes.Select(m => TransformPoint(m, j, k)).ToList();
            System.Collections.Generic.List<Geometry.Model.Bounds> n = SectionProperties2.CollectRiskPoints(i);
            // The samples list is rebuilt from the input's samples, replacing the clone's list;
            // SetLength below returns clones, and the collected points must not outnumber the
            // samples.
            l.Samples = new System.Collections.Generic.List<Models.Sample>(i.Samples);
            for (int o = 0; o < n.Count; o++)
            {
                l.Samples[o] = SetLength(l.Samples[o], l, Geometry.CurveExtensions2.Transform(n[o], j).Direction);
            }
            return l;
        }

        /// <summary>
        /// Connector version: a null connector or null transform is reported and returns the input
        /// unchanged, while an invalid transform gives null. The offset is moved with
        /// ApplyTransform and the weight rebuilt from the input's rate bracket as in the section
        /// overload.
        /// </summary>
        public static Models.Connector2 TransformPoint(this Models.Connector2 i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.TransformLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return i;
            }
            if (Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.TransformLabel()))
            {
                return i;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Connector2 l = Diagnostics2.Cloner.DeepClone<Models.Connector2>(i);
            l.Offset = Geometry.CurveExtensions2.ApplyTransform(l.Offset, j);
            Geometry.Model.Bounds o = SectionProperties2.ResolveRateBracket(i);
            Geometry.Model.Bounds m = o == null ? null : Geometry.CurveExtensions2.Transform(o, j);
            if (m != null)
            {
                l.Weight = SectionProperties.NeutralAxisDistance(m.Origin, m.Direction);
            }
            else
            {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.MissingConnectorBoundsWarning());
            }
            return l;
        }

        /// <summary>
        /// Segment version of the asset logic: Start and End nodes are transformed and Duration is
        /// recomputed from the input's offset point moved by j. Null arguments return the input, an
        /// invalid transform gives null, and the input's Start and End must be present.
        /// </summary>
        public static Models.Segment TransformPoint(this Models.Segment i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.TransformLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return i;
            }
            if (Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.TransformLabel()))
            {
                return i;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Segment l = Diagnostics2.Cloner.DeepClone<Models.Segment>(i);
            l.Start = TransformPoint(l.Start, j, k);
            l.End = TransformPoint(l.End, j, k);
            Geometry.Model.Vector m = Geometry.CurveExtensions2.Transform(Geometry.GeometryExtensions3.ComputeOffsetPoint(new Geometry.Model.Segment { Start = i.Start.Point, End = i.End.Point }, i.Duration), j);
            l.Duration = Chains.ChainClustering.ComputeRate(m, new Geometry.Model.Segment { Start = l.Start.Point, End = l.End.Point });
            return l;
        }

        /// <summary>
        /// Transforms a frame's Header and each of its Segments, each through its own overload that
        /// repeats the null and validity checks.
        /// </summary>
        public static Models.Frame TransformPoint(this Models.Frame i, Geometry.Model.Transform2 j, double k = 1e-6)
        {
            if (SectionProperties2.ReportIfNull(i, Contouring.Text.StringTable.TransformLabel(), Contouring.Text.StringTable.GetString1()))
            {
                return i;
            }
            if (Geometry.GeometryExtensions3.ReportIfNull(j, Contouring.Text.StringTable.GetString1(), Contouring.Text.StringTable.TransformLabel()))
            {
                return i;
            }
            if (!Geometry.GeometryExtensions3.IsValidTransform(j, k))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformError());
                return null;
            }
            Models.Frame l = Diagnostics2.Cloner.DeepClone<Models.Frame>(i);
            l.Header = TransformPoint(l.Header, j, k);
            l.Segments = l.Segments.Select(m => TransformPoint(m, j, k)).ToList();
            return l;
        }
    }
}
