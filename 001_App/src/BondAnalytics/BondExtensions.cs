/*
 * Computes area-weighted scalar results for Edge and Group2 records and finds coinciding geometry
 * between persistable elements, all as static methods with no shared state. Matching converts
 * elements to contour curves or leaf Contact nodes and compares them at a fixed tolerance of 1e-6.
 * BuildPathGroups feeds every element's faces and sub-path curves through MatchingPairsWithin to
 * bucket coinciding pairs under string keys. For edges, ComputeBondYield picks ComputeGlazedYield
 * with one of two strip depths according to Priority. CompositeYield and CompositeSpread blend a
 * group's own value from ComputeAirSpaceValue with its Links by area, and the Weighted methods
 * average lists by region area. Failed checks are logged and reported through null, NaN or default
 * holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Network;
using App.Ranges2;
using App.Values;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Model.Nodes;
using Models;
using Records4;
using Resources;

namespace BondAnalytics
{
    using Records = App.Records; // the network records' Records.IRecord (named inside App.Network)
    /// <summary>
    /// Holds no fields; results pass between methods only through return values, for example
    /// ExcessValueAndAccrued feeding SummarizeByKey and ComputeDurationYield.
    /// </summary>
    public static class BondExtensions
    {

        /// <summary>
        /// Returns the elements of c whose region contour coincides with b's contour within 1e-6,
        /// in c's order and keeping any duplicates from c. A null b or c logs a warning and yields
        /// null, not an empty list, so callers must test for null.
        /// </summary>
        public static List<IPersistable> MatchingPoints(this IPersistable b, IEnumerable<IPersistable> c)
        {
            List<IPersistable> d = new List<IPersistable>();

            if (b == null || c == null)
            {
                Logger.Warn(StringTable.NullInputWarning());
                return null;
            }

            // b's contour is built once and reused for every candidate, so only each candidate's
            // contour is computed inside the loop.
            CompositeCurve e = ShapeExtensions.ToContourOfRegion(b);
            foreach (var i in c)
            {
                CompositeCurve f = ShapeExtensions.ToContourOfRegion(i);
                if (GeometryExtensions2.SegmentsCoincide(f, e, 1e-6))
                    d.Add(i);
            }

            return d;
        }

        /// <summary>
        /// Same search as the IPersistable overload, but b is a Contact, so its reference curve is
        /// assembled from its own segments instead of from a region contour. Null inputs log a
        /// warning and return null.
        /// </summary>
        public static List<IPersistable> MatchingPositions(this Contact b, IEnumerable<IPersistable> c)
        {
            List<IPersistable> d = new List<IPersistable>();

            if (b == null || c == null)
            {
                Logger.Warn(StringTable.NullInputWarning());
                return null;
            }

            // The segments are merged into chains with a 1e-6 closing tolerance, and only the
            // first chain is compared. The merge must return at least one chain for the [0] index
            // to succeed.
            CompositeCurve e = App.Geometry.GeometryExtensions.MergeCloseChains(ShapeExtensions.CollectSelfSegment(b, true), 1e-6)[0];

            foreach (var i in c)
            {
                CompositeCurve f = ShapeExtensions.ToContourOfRegion(i);
                if (GeometryExtensions2.SegmentsCoincide(f, e, 1e-6))
                    d.Add(i);
            }

            return d;
        }


        /// <summary>
        /// Contact-to-Contact overload that keeps each element of c that ElementsCoincide reports
        /// as matching b within 1e-6. ToList evaluates the filter at once, so the result does not
        /// follow later changes to c. Null inputs log and return null.
        /// </summary>
        public static List<Contact> MatchingPositions(this Contact b, IEnumerable<Contact> c)
        {
            if (b == null || c == null)
            {
                Logger.Warn(StringTable.NullInputWarning());
                return null;
            }

            return c.Where(a => GeometryExtensions2.ElementsCoincide(a, b, 1e-6)).ToList();
        }

        /// <summary>
        /// Splits b's region area into two parts. Second is the area of the solved equilibrium
        /// component when it is a ConstraintGroup, and First is the rest of the region area. For
        /// example, a region area of 10 with a ConstraintGroup of area 3 gives First 7 and Second
        /// 3. A null edge yields a pair of NaN values.
        /// </summary>
        public static PairHolder<double, double> ExcessValueAndAccrued(this Edge b)
        {

            if (b == null)
            {
                Logger.Warn(StringTable.NullEdgeWarning());
                return new PairHolder<double, double>() { First = double.NaN, Second = double.NaN };

            }
            Component c = GeometryExtensions2.SolveEquilibrium(b);
            // d stays 0 when SolveEquilibrium returns anything other than a ConstraintGroup, null
            // included, since the is test fails. First is then the whole region area and Second is
            // 0.
            double d = 0;
            if (c is ConstraintGroup)
            {
                var e = c as ConstraintGroup;
                d = GeometryExtensions3.Area(e, 1e-6);
            }
            double f = ShapeExtensions.ComputeRegionArea(b) - d;
            return new PairHolder<double, double>() { First = f, Second = d };

        }

        /// <summary>
        /// Tests each leaf Contact node of every element in c against b and returns two parallel
        /// lists. First holds the matching contacts and Second the element each came from, so an
        /// element with two matching faces appears twice in Second. The comparison uses 1e-6 as
        /// written in the call. Null inputs log and return null.
        /// </summary>
        public static PairHolder<List<Contact>, List<IPersistable>> MatchingPairsWithin(this Contact b, IEnumerable<IPersistable> c, double d = 1E-06)
        {

            if (b == null || c == null)
            {
                Logger.Warn(StringTable.NullInputWarning());
                return null;
            }

            List<Contact> e = new List<Contact>();
            List<IPersistable> f = new List<IPersistable>();


            foreach (var i in c)
            {

                // Leaf nodes are the comparison units, so a match reports the leaf that coincided,
                // not the whole element.
                List<Contact> g = ShapeExtensions.GetLeafNodes(i);

                foreach (var x in g)
                {
                    if (GeometryExtensions2.ElementsCoincide(x, b, 1e-6))
                    {
                        // Adding to e and f together keeps index k of both lists on the same
                        // match, which BuildPathGroups relies on when it reads First[i1] with
                        // Second[i1].
                        e.Add(x);
                        f.Add(i);
                    }
                }

            }


            return new PairHolder<List<Contact>, List<IPersistable>>() { First = e, Second = f };


        }

        /// <summary>
        /// Totals values per edge key. Group2 records contribute their full region area, Edge
        /// records contribute the First part of ExcessValueAndAccrued, and the Second parts of all
        /// edges are summed into Third. NetworkModel and Group2 inputs also pull in their edges.
        /// First and Second of the result are the dictionary's values and keys, which .NET
        /// enumerates in matching order, so values[k] belongs to keys[k]. A null input logs an
        /// error and returns a default-constructed holder.
        /// </summary>
        public static TripleHolder<List<double>, List<string>, double> SummarizeByKey(this IEnumerable<Records.IRecord> b)
        {

            if (b == null)
            {
                Logger.Error(StringTable.NullRecordsError());
                return new TripleHolder<List<double>, List<string>, double>();
            }

            // c is a copy, so the expansion below grows it without changing b.
            List<Records.IRecord> c = b.ToList();

            // Records of other types only trigger this warning. They stay in the list, but neither
            // branch of the summing loop handles them, so they add nothing.
            bool contains_compound_catepgory_params = b.Any(d => (!(d is Group2) && !(d is Edge) && !(d is NetworkModel)));

            if (contains_compound_catepgory_params)
                Logger.Warn(StringTable.UnsupportedRecordTypesWarning());

            Dictionary<string, double> a = new Dictionary<string, double>();
            double nonPuncturedArea = 0;

            IEnumerable<NetworkModel> faces = b.OfType<NetworkModel>();

            // A NetworkModel contributes only its Edges; the model itself is not summed by the
            // loop below.
            foreach (NetworkModel i in faces.ToList())
            {
                List<Edge> foundOpenings = i.Edges;
                c.AddRange(foundOpenings);
            }



            // A Group2 contributes its Links here and is also summed itself in the Group2 branch
            // below.
            IEnumerable<Group2> groups = b.OfType<Group2>();
            foreach (Group2 i in groups.ToList())
            {
                List<Edge> foundOpenings = i.Links;
                c.AddRange(foundOpenings);

            }

            // Distinct drops a record reached twice, for example an edge passed directly and also
            // listed in a group's Links, so it is counted once under the records' default
            // equality.
            List<Records.IRecord> distinctItems = c.Distinct().ToList();



            foreach (Records.IRecord j in distinctItems)
            {

                if (j is Group2)
                {
                    Group2 k = j as Group2;
                    double area = ShapeExtensions.ComputeRegionArea(k);
                    // The first record with a given key creates the entry, and later records with
                    // the same key add to it.
                    if (a.Keys.Contains(GeometryExtensions2.GetEdgeKey(k)))
                    {
                        double sum = a[GeometryExtensions2.GetEdgeKey(k)];
                        sum = sum + area;
                        a[GeometryExtensions2.GetEdgeKey(k)] = sum;
                    }
                    else
                    {
                        a.Add(GeometryExtensions2.GetEdgeKey(k), area);
                    }
                }
                else if (j is Edge)
                {
                    Edge x = j as Edge;
                    // ExcessValueAndAccrued is evaluated here and again on the next line. Second
                    // goes into the overall total and First into the key's sum. With edges A
                    // (First 7, Second 3) and B (First 2, Second 0) sharing key k, a[k] becomes 9
                    // and Third becomes 3.
                    nonPuncturedArea = nonPuncturedArea + ExcessValueAndAccrued(x).Second;
                    double rExterior = ExcessValueAndAccrued(x).First;

                    if (a.Keys.Contains(GeometryExtensions2.GetEdgeKey(x)))
                    {
                        //Key exists
                        double sum = a[GeometryExtensions2.GetEdgeKey(x)];
                        sum = sum + rExterior;
                        a[GeometryExtensions2.GetEdgeKey(x)] = sum;
                    }
                    else
                    {
                        a.Add(GeometryExtensions2.GetEdgeKey(x), rExterior);
                    }
                }

            }

            List<string> keys = a.Keys.ToList();
            List<double> values = a.Values.ToList();
            return new TripleHolder<List<double>, List<string>, double>()
            {
                First = values,
                Second = keys,
                Third = nonPuncturedArea
            };

        }

        /// <summary>
        /// Groups pairs of coinciding faces across all elements. The input plus every Group2's
        /// Links are deduplicated. Then each element's leaf faces, and the flattened curves of its
        /// sub-path regions, are matched against the other elements with MatchingPairsWithin. Each
        /// match appends four records (own face, matched face, own element, matched element) to the
        /// bucket for its key. The result lists are parallel by bucket index: First keys, Second
        /// own faces, Third own elements, Fourth matched faces, Fifth matched elements. A null
        /// input logs and returns a default holder.
        /// </summary>
        public static QuintHolder<List<string>, List<List<Contact>>, List<List<IPersistable>>, List<List<Contact>>, List<List<IPersistable>>> BuildPathGroups(IEnumerable<IPersistable> b, bool verbose = false)
        {
            if (b == null)
            {
                Logger.Error(StringTable.NullElementsError());
                return new QuintHolder<List<string>, List<List<Contact>>, List<List<IPersistable>>, List<List<Contact>>, List<List<IPersistable>>>();

            }
            // Copy of the input, so opening edges can be appended without altering b.
            List<IPersistable> elementsIncludingPuncturingElements = b.ToList();

            List<string> uniqueWallTypeNames = new List<string>();
            List<List<Contact>> includingHoleThicknesses = new List<List<Contact>>();
            List<List<IPersistable>> includingHoleElements = new List<List<IPersistable>>();
            List<List<IRecord>> includingHoleTypes = new List<List<IRecord>>();
            List<List<Contact>> excludingHoleThicknesses = new List<List<Contact>>();
            List<List<Contact>> excludingHoleFaceFragments = new List<List<Contact>>();
            List<List<IPersistable>> excludingHoleElements = new List<List<IPersistable>>();
            List<List<IPersistable>> excludingHoleHoleElements = new List<List<IPersistable>>();


            IEnumerable<Group2> groups = b.OfType<Group2>();
            foreach (Group2 i in groups.ToList())
            {
                List<Edge> foundOpenings = i.Links;
                elementsIncludingPuncturingElements.AddRange(foundOpenings);

            }



            // Deduplicating stops an edge that is both passed in and linked from a group from
            // being processed twice.
            List<IPersistable> distinctItems = elementsIncludingPuncturingElements.Distinct().ToList();




            foreach (IPersistable i in distinctItems)
            {
                // Excluding i stops an element's faces from matching themselves. Every element
                // takes a turn as i, so a coinciding pair is found once from each side.
                List<IPersistable> otherElements = distinctItems.Except(new List<IPersistable>() { i }).ToList();
                List<Contact> faces = ShapeExtensions.GetLeafNodes(i);
                foreach (IOriginated j in faces)
                {
                    // First[i1] and Second[i1] are the matched face and its owning element for the
                    // same match.
                    PairHolder<List<Contact>, List<IPersistable>> inLayerThicknessAndHole = j.MatchingPairsWithin(otherElements);

                    for (int i1 = 0; i1 < inLayerThicknessAndHole.First.Count; i1++)
                    {
                        // The default prefix is used unless verbose is set. With verbose, the
                        // prefix depends on the tangent's Z component: an absolute Z of 0.8
                        // selects the vertical prefix and 0.5 the horizontal one.
                        string val = StringTable.Text010();
                        List<Contact> val1 = new List<Contact>() { j, inLayerThicknessAndHole.First[i1] };
                        List<IPersistable> val2 = new List<IPersistable>() { i, inLayerThicknessAndHole.Second[i1] };
                        if (verbose)
                        {
                            val = Math.Abs(GeometryExtensions3.TangentDynamic(j.Origin11).Z) > 0.707 ? StringTable.VerticalPrefix() : StringTable.HorizontalPrefix();
                        }

                        // The key joins the prefix with JoinSortedPairKeys over both faces and
                        // both elements, so matches that produce the same text land in one bucket.
                        string index = val + GeometryExtensions2.JoinSortedPairKeys(val1, val2);
                        List<IRecord> zz = new List<IRecord>() { j, inLayerThicknessAndHole.First[i1], i, inLayerThicknessAndHole.Second[i1] };
                        // A new key appends a name and an empty bucket at the same position, so
                        // uniqueWallTypeNames[ix] and includingHoleTypes[ix] stay aligned.
                        if (!uniqueWallTypeNames.Contains(index))
                        {
                            uniqueWallTypeNames.Add(index);
                            includingHoleTypes.Add(new List<IRecord>());
                        }



                        int ix = uniqueWallTypeNames.IndexOf(index);

                        // Each match adds exactly four records in this fixed order, and the
                        // modulo-4 split below depends on that.
                        includingHoleTypes[ix].AddRange(zz);

                    }



                }

                // Elements with sub paths are matched a second time using the boundary curves of
                // the regions built from those paths, so coincidences along those boundaries are
                // also collected.
                if (ShapeExtensions.GetSubPaths(i).Count > 0)
                {
                    // The sub paths are joined into regions at 1e-6, and each region is then
                    // flattened into Curve2 pieces that are matched one by one.
                    List<CompositeCurve> cuves = App.Geometry.GeometryExtensions.BuildRegions(ShapeExtensions.GetSubPaths(i), 1e-6);
                    List<Curve2> curveLoopOriginal = new List<Curve2>();

                    foreach (var k in cuves)
                    {
                        List<Curve2> outercurves = GeometryExtensions3.FlattenInstruments(k);
                        curveLoopOriginal.AddRange(outercurves);

                    }


                    foreach (Curve2 k in curveLoopOriginal)
                    {

                        PairHolder<List<Contact>, List<IPersistable>> inLayerThicknessAndHole = k.MatchingPairsWithin(otherElements);


                        for (int i1 = 0; i1 < inLayerThicknessAndHole.First.Count; i1++)
                        {
                            string val = StringTable.Text010();
                            List<Contact> val1 = new List<Contact>() { k, inLayerThicknessAndHole.First[i1] };
                            List<IPersistable> val2 = new List<IPersistable>() { i, inLayerThicknessAndHole.Second[i1] };
                            if (verbose)
                            {
                                // In this branch the tangent comes from the curve piece itself
                                // instead of from an Origin11 property.
                                val = Math.Abs(GeometryExtensions3.TangentDynamic(k).Z) > 0.707 ? StringTable.VerticalPrefix() : StringTable.HorizontalPrefix();
                            }

                            string index = val + GeometryExtensions2.JoinSortedPairKeys(val1, val2);
                            // Same four-record layout as the face branch, with the curve piece in
                            // the own-face slot.
                            List<IRecord> zz = new List<IRecord>() { k, inLayerThicknessAndHole.First[i1], i, inLayerThicknessAndHole.Second[i1] };
                            if (!uniqueWallTypeNames.Contains(index))
                            {
                                uniqueWallTypeNames.Add(index);
                                includingHoleTypes.Add(new List<IRecord>());
                            }



                            int ix = uniqueWallTypeNames.IndexOf(index);

                            includingHoleTypes[ix].AddRange(zz);

                        }

                    }

                }

            }





            // Each bucket is a flat run of four-record groups, and picking indices by remainder 0,
            // 1, 2 and 3 recovers the four columns. A bucket with two matches has eight records,
            // and indices 0 and 4 give its two own faces.
            foreach (List<IRecord> i in includingHoleTypes)
            {

                List<IRecord> filteredItems = i.Where((item, index) => index % 4 == 0).ToList();
                List<IRecord> filteredItems2 = i.Where((item, index) => index % 4 == 1).ToList();
                List<IRecord> filteredItems3 = i.Where((item, index) => index % 4 == 2).ToList();
                List<IRecord> filteredItems4 = i.Where((item, index) => index % 4 == 3).ToList();

                // Cast<Contact> and Cast<IPersistable> throw InvalidCastException if a slot holds
                // a record of another type, so the slot order must not change.
                includingHoleThicknesses.Add(filteredItems.Cast<Contact>().ToList());
                excludingHoleThicknesses.Add(filteredItems2.Cast<Contact>().ToList());
                includingHoleElements.Add(filteredItems3.Cast<IPersistable>().ToList());
                excludingHoleHoleElements.Add(filteredItems4.Cast<IPersistable>().ToList());



            }


            // Third receives the own elements and Fifth the matched elements, while Second and
            // Fourth carry the corresponding faces.
            return new QuintHolder<List<string>, List<List<Contact>>, List<List<IPersistable>>, List<List<Contact>>, List<List<IPersistable>>>()
            {
                First = uniqueWallTypeNames,
                Second = includingHoleThicknesses,
                Third = includingHoleElements,
                Fourth = excludingHoleThicknesses,
                Fifth = excludingHoleHoleElements


            };
        }

        /// <summary>
        /// Computes an area-weighted mean over mixed records. A Group2 is scored by CompositeYield
        /// and an Edge by ComputeBondYield, each weighted by its region area. Records of other
        /// types, or with a null score, are skipped with a warning. For a group of area 10 scoring
        /// 2 and an edge of area 5 scoring 4, the result is (20 + 20) / 15, about 2.67.
        /// </summary>
        public static ComparableSeries WeightedAverageYield(this List<Records.IRecord> b)
        {

            double weightedSumV = 0;//V
            double a = 0;//A

            foreach (var i in b)
            {
                double area_value = 0;
                // Starts non-null. Each handled branch overwrites it with the score, which becomes
                // null when the called method returns null.
                double? thicknessResistance = 0;

                if(i is Group2)
                {
                    area_value = ShapeExtensions.ComputeRegionArea(i as Group2);
                    thicknessResistance = (i as Group2).CompositeYield()?.Score;
                }
                else if (i is Edge)
                {
                    area_value = ShapeExtensions.ComputeRegionArea(i as Edge);
                    thicknessResistance = (i as Edge).ComputeBondYield()?.Score;
                }
                else
                {
                    Logger.Warn(string.Format(StringTable.UnsupportedRecordFormat(), i.Id));
                    continue;
                }
                if (!thicknessResistance.HasValue)
                {
                    Logger.Warn(string.Format(StringTable.MissingValueFormat(), i.Id));
                    continue;
                }

                // Only records that produced a score add their area to the denominator, so skipped
                // records do not dilute the mean.
                weightedSumV = weightedSumV + ((double)thicknessResistance* area_value);
                a = a + area_value;
            }

            // A zero weighted sum also returns null, so a set whose scores are all zero gives null
            // instead of 0.
            if (a == 0 || weightedSumV == 0)
            {
                Logger.Error(StringTable.ZeroTotalError());
                return null;
            }

            double outputValue = weightedSumV / a;

            // The id list covers every record in b, including those skipped above.
            ComparableSeries output = new ComparableSeries(outputValue, b.Select(c => (IComparable)c.Id).ToList());
            return output;
        }

        /// <summary>
        /// Chooses the calculation by Priority. Unsupported returns null, Tagged goes to
        /// ComputeTaggedYield, and every other priority uses ComputeGlazedYield with 0.0635.
        /// Priorities other than Standard and Alternate still compute but log a warning first. A
        /// null edge logs and returns null.
        /// </summary>
        public static ComparableSeries ComputeBondYield(this Edge b)
        {

            if (b == null)
            {
                Logger.Error(StringTable.NullEdgeError());
                return null;
            }

            if (b.Priority == Grade.Unsupported)
            {
                Logger.Error(StringTable.UnsupportedPriorityError());
                return null;
            }

            if (b.Priority == Grade.Tagged)
            {
                return b.ComputeTaggedYield();
            }

            if (b.Priority != Grade.Standard && b.Priority != Grade.Alternate)
            {
                Logger.Warn(StringTable.UnexpectedPriorityWarning());
            }

            return b.ComputeGlazedYield(0.0635);
        }

        /// <summary>
        /// Same calculation as ComputeGlazedYield, with 0.254 as the inner strip depth. It is
        /// reached from ComputeBondYield for Tagged edges or called directly.
        /// </summary>
        public static ComparableSeries ComputeTaggedYield(this Edge b)
        {

            if (b == null)
            {
                Logger.Error(StringTable.NullEdgeError());
                return null;
            }

            return b.ComputeGlazedYield(0.254);
        }

        /// <summary>
        /// Computes an area-weighted result over the edge's region. The glass area carries a value
        /// from the Lower, Upper and Scale attributes on Axis, and each Sources node contributes a
        /// trapezoidal strip weighted by its Maximum attribute. A Minimum attribute is finally
        /// combined as a reciprocal sum. polyExposureLengthToSubtract is the depth of a second,
        /// inner strip per node. Any failed attribute check logs and returns null.
        /// </summary>
        private static ComparableSeries ComputeGlazedYield(this Edge b, double polyExposureLengthToSubtract)
        {

            List<Attribute2> foundGlazing = Cloner.FindAttributes(b.Axis, typeof(LowerHolder));
            List<Attribute2> foundCoating = Cloner.FindAttributes(b.Axis, typeof(UpperHolder));
            List<Attribute2> foundExtAirSpace = Cloner.FindAttributes(b.Axis, typeof(MinimumHolder));
            List<Attribute2> foundIntAirSpace = Cloner.FindAttributes(b.Axis, typeof(ScaleHolder));

            double extAirSpaceResistance = 0;
            double intAirSpaceResistance = 0;
            double glazingConductivity = 0;
            double coatingConductivity = 0;

            // With no Lower, Upper, Minimum or Scale attribute at all, there is nothing to
            // compute.
            if (foundGlazing.Count <= 0 && foundCoating.Count <= 0 && foundExtAirSpace.Count <= 0 && !(foundIntAirSpace.Count > 0))
            {
                Logger.Error(string.Format(StringTable.NoAttributesFormat(), b.UniqueId));
                return null;
            }

            // Lower and Upper must come together, so one without the other fails here or on the
            // next check. Counts above one are rejected further down: two Lowers and no Upper pass
            // this check and fail at the multiple-Lower test.
            if (foundGlazing.Count == 1 && !(foundCoating.Count > 0))
            {
                Logger.Error(string.Format(StringTable.LowerWithoutUpperFormat(), b.UniqueId));
                return null;
            }

            if (foundGlazing.Count <= 0 && foundCoating.Count == 1)
            {
                Logger.Error(string.Format(StringTable.UpperWithoutLowerFormat(), b.UniqueId));
                return null;
            }

            if (foundExtAirSpace.Count > 1)
            {
                Logger.Error(string.Format(StringTable.MultipleMinimumFormat(), b.UniqueId));
                return null;
            }

            if (foundIntAirSpace.Count > 1)
            {

                Logger.Error(string.Format(StringTable.MultipleScaleFormat(), b.UniqueId));
                return null;
            }

            if (foundGlazing.Count > 1)
            {
                Logger.Error(string.Format(StringTable.MultipleLowerFormat(), b.UniqueId));
                return null;
            }

            if (foundCoating.Count > 1)
            {
                Logger.Error(string.Format(StringTable.MultipleUpperFormat(), b.UniqueId));
                return null;
            }

            // Past the checks, each attribute kind appears at most once, and Lower and Upper are
            // either both absent or both present once.
            if (foundExtAirSpace.Count == 1)
            {
                extAirSpaceResistance = (foundExtAirSpace[0] as MinimumHolder).Minimum;
            }

            if (foundIntAirSpace.Count == 1)
            {
                intAirSpaceResistance = (foundIntAirSpace[0] as ScaleHolder).Scale;
            }

            // Because of that pairing rule, a count of one on either side means both lists hold
            // one element, so indexing [0] on both is valid.
            if (foundGlazing.Count == 1 || foundCoating.Count == 1)
            {
                glazingConductivity = (foundGlazing[0] as LowerHolder).Lower;
                coatingConductivity = (foundCoating[0] as UpperHolder).Upper;
            }

            List<Node> npoly = b.Sources;
            List<double> polyResistances = new List<double>();
            List<double> polyLengths = new List<double>();
            List<double> polyExposedLengths = new List<double>();


            double totalExposedSpacerLength = 0;
            double totalSpacerArea = 0;
            // Sources are treated as a closed ring: node 0's previous neighbour is the last node,
            // and the last node's next is node 0. With a single node, both neighbours are the node
            // itself. With no nodes the loop is skipped and every sum stays 0.
            for (int i = 0; i < npoly.Count; i++)
            {

                int prevIndex;
                int nextIndex;
                if (i == 0)
                {
                    prevIndex = npoly.Count - 1;
                    nextIndex = (i + 1) % npoly.Count;
                }
                else if (i == npoly.Count - 1)
                {
                    prevIndex = i - 1;
                    nextIndex = 0;
                }
                else
                {
                    prevIndex = i - 1;
                    nextIndex = i + 1;
                }

                var polyArea = ShapeExtensions.GetLength(npoly[i]);
                var polyConductivity = GeometryExtensions2.GetStartCoordinateY(npoly[i].Operations);
                var otherPolyConductivityAtPolyLength0 = GeometryExtensions2.GetStartCoordinateY(npoly[prevIndex].Operations);
                var otherPolyConductivityAtPolyLength1 = GeometryExtensions2.GetStartCoordinateY(npoly[nextIndex].Operations);

                // polyLength1 is the node length left after removing both neighbours' widths at
                // its ends. polyLength is the area of a trapezoid of the node's own width between
                // the full length and that shortened length. With length 1.0 and all widths 0.05,
                // the inner length is 0.9 and the strip area is 0.05 × 1.9 / 2 = 0.0475.
                double polyLength1 = polyArea - otherPolyConductivityAtPolyLength1 - otherPolyConductivityAtPolyLength0;
                var polyLength = (polyConductivity * (polyArea + polyLength1 )/2.0);
                // A second trapezoid of depth polyExposureLengthToSubtract lies along the inner
                // edge and is shortened by that depth at both ends. Continuing the example with
                // 0.0635, the far edge is 0.9 − 0.127 = 0.773 and the strip area is 0.0635 × 1.673
                // / 2, about 0.0531.
                var polyLengthToSubtract = (polyLength1 - 2 * polyExposureLengthToSubtract);
                var polyLengthToSubtractExposed = (polyExposureLengthToSubtract * (polyLength1 + polyLengthToSubtract) / 2.0);

                polyResistances.Add(polyLength);
                polyExposedLengths.Add(polyLengthToSubtractExposed);

                totalExposedSpacerLength = totalExposedSpacerLength + polyLengthToSubtractExposed;

                totalSpacerArea = totalSpacerArea + polyLength;

                // Every node must carry exactly one Maximum attribute. Its value is stored in
                // polyLengths and weights that node's trapezoid area in spacerResistance.
                List<Attribute2> testPoly = Cloner.FindAttributes(npoly[i].Operations, typeof(MaximumHolder));
                if (!(testPoly.Count > 0))
                {
                    Logger.Error(string.Format(StringTable.MissingMaximumFormat(), b.UniqueId));
                    return null;
                }

                if (testPoly.Count > 1)
                {
                    Logger.Error(string.Format(StringTable.MultipleMaximumFormat(), b.UniqueId));
                    return null;
                }

                double polyLengthL = (testPoly[0] as MaximumHolder).Maximum;
                polyLengths.Add(polyLengthL);

            }

            double totalFaceArea = ShapeExtensions.ComputeRegionArea(b);
            // A zero region area is logged here, but unlike the attribute checks it does not stop
            // the method.
            if (totalFaceArea == 0)
            {
                Logger.Error(string.Format(StringTable.ZeroAreaFormat(), b.UniqueId));
            }
            // The glass area is the region minus the node strips, and the exposed glass area also
            // removes the inner strips.
            double totalExposedGlassArea = totalFaceArea - totalExposedSpacerLength - totalSpacerArea;
            double glassArea = (totalFaceArea - totalSpacerArea);


            double exposedGlassResistance = 0;
            double interiorGlassResistance = 0;
            // Both Lower and Upper must be positive for the split calculation. Otherwise the glass
            // value is the Scale value alone, which is 0 when no Scale attribute exists.
            if (coatingConductivity > 0 && glazingConductivity > 0)
            {
                if (intAirSpaceResistance > 0)
                {
                    // A positive Scale is merged with Lower as a reciprocal sum; for example,
                    // Lower 2 and Scale 2 give 1 / (0.5 + 0.5) = 1.
                    glazingConductivity = 1d / (1d / intAirSpaceResistance + 1d / glazingConductivity);
                }


                for (int i = 0; i < polyExposedLengths.Count; i++)
                {
                    exposedGlassResistance = exposedGlassResistance + (coatingConductivity * polyExposedLengths[i]);
                }
                // The interior value is the area-weighted mean of Lower over the exposed glass and
                // Upper over the inner strips, taken over the whole glass area.
                interiorGlassResistance = (totalExposedGlassArea * glazingConductivity + exposedGlassResistance) / glassArea;
            }
            else
            {
                interiorGlassResistance = intAirSpaceResistance;

            }

            double interiorGlassResistanceArea = interiorGlassResistance * glassArea;

            double spacerResistance = 0;
            for (int i = 0; i < polyResistances.Count; i++)
            {
                spacerResistance = spacerResistance + (polyLengths[i] * polyResistances[i]);
            }

            // Gives an area-weighted mean over the region. The glass value times the glass area,
            // plus each strip area times its Maximum, is divided by the region area.
            double FinalThermalResistance = (interiorGlassResistanceArea + spacerResistance) / totalFaceArea;

            double FinalThermalResistance2 = 0;
            // A Minimum that is 0 or absent leaves the mean unchanged, and an interior value of 0
            // makes the Minimum the result. Otherwise the two combine as a reciprocal sum, so 2
            // and 2 give 1.
            if (extAirSpaceResistance == 0)
            {
                FinalThermalResistance2 = FinalThermalResistance;
            }
            else if (interiorGlassResistance == 0)
            {
                FinalThermalResistance2 = extAirSpaceResistance;
            }
            else
            {
                FinalThermalResistance2 = 1d / (1d / FinalThermalResistance + 1d / extAirSpaceResistance);
            }
            ComparableSeries c = new ComparableSeries(FinalThermalResistance2, new List<IComparable>() { b.UniqueId });

            return c;


        }




        /// <summary>
        /// Computes an area-weighted result for an edge. The part of the region left by
        /// ExcessValueAndAccrued is weighted by the single Lower attribute. Each Sources node adds
        /// a trapezoid weighted by its Maximum attribute and an inner length weighted by its Ratio
        /// attribute. The total is divided by the full region area. A missing or repeated attribute
        /// logs and returns null.
        /// </summary>
        public static ComparableSeries ComputeDurationYield(this Edge b)
        {

            if (b == null)
            {

                Logger.Warn(StringTable.NullEdgeInputWarning());
                return null;
            }

            // First excludes any ConstraintGroup area found by SolveEquilibrium, so Lower covers
            // only the remaining area, while the divisor below uses the full region area.
            double totalFaceArea = b.ExcessValueAndAccrued().First;


            List<Attribute2> foundGlazing = Cloner.FindAttributes(b.Axis, typeof(LowerHolder));

            if (!(foundGlazing.Count > 0))
            {
                Logger.Error(string.Format(StringTable.MissingLowerFormat(), b.UniqueId));
                return null;
            }

            if (foundGlazing.Count > 1)
            {

                Logger.Error(string.Format(StringTable.MultipleLowerFormat(), b.UniqueId));
                return null;
            }

            var glazingConductivity = (foundGlazing[0] as LowerHolder).Lower;



            List<Node> npoly = b.Sources;
            List<double> polyResistances = new List<double>();
            List<double> polyLengths = new List<double>();
            List<double> extPolyResistances = new List<double>();
            List<double> extPolyLengths = new List<double>();


            // Uses the same closed-ring neighbour indexing as ComputeGlazedYield, but node widths
            // come from GetBoundingHeight instead of GetStartCoordinateY.
            for (int i = 0; i < npoly.Count; i++)
            {

                int prevIndex;
                int nextIndex;
                if (i == 0)
                {
                    prevIndex = npoly.Count - 1;
                    nextIndex = (i + 1) % npoly.Count;
                }
                else if (i == npoly.Count - 1)
                {
                    prevIndex = i - 1;
                    nextIndex = 0;
                }
                else
                {
                    prevIndex = i - 1;
                    nextIndex = i + 1;
                }

                var polyArea = ShapeExtensions.GetLength(npoly[i]);
                var polyConductivity = GeometryExtensions2.GetBoundingHeight(npoly[i].Operations);
                var otherPolyConductivityAtPolyLength0 = GeometryExtensions2.GetBoundingHeight(npoly[prevIndex].Operations);
                var otherPolyConductivityAtPolyLength1 = GeometryExtensions2.GetBoundingHeight(npoly[nextIndex].Operations);

                // For length 2 with widths 0.1 on all nodes, polyLength1 is 1.8 and the trapezoid
                // area is 0.1 × 3.8 / 2 = 0.19.
                double polyLength1 = polyArea - otherPolyConductivityAtPolyLength1 - otherPolyConductivityAtPolyLength0;
                var polyLength = (polyConductivity * (polyArea + polyLength1) / 2.0);

                polyResistances.Add(polyLength);
                // The inner length itself, not an area, is kept here and later multiplied by the
                // node's Ratio value.
                extPolyResistances.Add(polyLength1);

                List<Attribute2> testPoly = Cloner.FindAttributes(npoly[i].Operations, typeof(MaximumHolder));
                if (!(testPoly.Count > 0))
                {
                    Logger.Error(string.Format(StringTable.MissingMaximumFormat(), b.UniqueId));
                    return null;
                }

                if (testPoly.Count > 1)
                {
                    Logger.Error(string.Format(StringTable.MultipleMaximumFormat(), b.UniqueId));
                    return null;
                }

                double polyLengthL = (testPoly[0] as MaximumHolder).Maximum;
                polyLengths.Add(polyLengthL);


                List<Attribute2> testExtPoly = Cloner.FindAttributes(npoly[i].Operations, typeof(RatioHolder));

                if (!(testExtPoly.Count > 0))
                {
                    Logger.Error(string.Format(StringTable.MissingRatioFormat(), b.UniqueId));
                    return null;
                }

                if (testExtPoly.Count > 1)
                {
                    Logger.Error(string.Format(StringTable.MultipleRatioFormat(), b.UniqueId));
                    return null;
                }

                double extPolyLengthL = (testExtPoly[0] as RatioHolder).Ratio;
                extPolyLengths.Add(extPolyLengthL);


            }

            double spacerResistance = 0;
            double extSpacerResistance = 0;


            // All four per-node lists were filled together in the same loop, so one index runs
            // over all of them.
            for (int i = 0; i < polyLengths.Count; i++)
            {
                extSpacerResistance = extSpacerResistance + extPolyLengths[i] * extPolyResistances[i];
                spacerResistance = spacerResistance + polyResistances[i] * polyLengths[i];
            }

            double totalFaceArea1 = ShapeExtensions.ComputeRegionArea(b);

            // A zero area is logged but does not stop the method.
            if (totalFaceArea1 == 0)
            {
                Logger.Error(string.Format(StringTable.ZeroAreaFormat(), b.UniqueId));
            }

            // For example, a remaining area of 8 with Lower 1.5, a Maximum-weighted sum of 0.4 and
            // a Ratio-weighted sum of 0.6, over a region area of 10, gives (12 + 0.4 + 0.6) / 10 =
            // 1.3.
            double FinalThermalResistance = (totalFaceArea * glazingConductivity + spacerResistance + extSpacerResistance) / (totalFaceArea1);


            ComparableSeries c = new ComparableSeries(FinalThermalResistance, new List<IComparable>() { b.UniqueId });



            return c;
        }

        /// <summary>
        /// Computes the region-area mean of the single Lower value plus per-node Offset values
        /// weighted by node length. With region area 2, Lower 3 and two nodes of length 1 with
        /// Offset 0.5, the result is (6 + 1) / 2 = 3.5. A missing or repeated Lower or Offset
        /// attribute logs and returns null.
        /// </summary>
        public static ComparableSeries ComputeSpreadYield(this Edge b)
        {

            if (b == null)
            {
                Logger.Warn(StringTable.NullEdgeInputWarning());
                return null;
            }

            var totalFaceArea = ShapeExtensions.ComputeRegionArea(b);

            List<Attribute2> foundGlazing = Cloner.FindAttributes(b.Axis, typeof(LowerHolder));

            if (!(foundGlazing.Count > 0))
            {
                Logger.Error(string.Format(StringTable.MissingLowerSpreadFormat(), b.UniqueId));
                return null;
            }

            if (foundGlazing.Count > 1)
            {
                Logger.Error(string.Format(StringTable.MultipleLowerSpreadFormat(), b.UniqueId));
                return null;
            }

            double glazingConductivity = (foundGlazing[0] as LowerHolder).Lower;

            List<Attribute2> foundAirSpaces = Cloner.FindAttributes(b.Axis, typeof(MinimumHolder));

            // Exactly one Minimum attribute is merged into Lower as a reciprocal sum; for example,
            // 3 and 6 give 2. Zero or several Minimum attributes leave Lower unchanged without an
            // error.
            if (foundAirSpaces.Count == 1)
            {
                double thicknessResistance = (foundAirSpaces[0] as MinimumHolder).Minimum;
                glazingConductivity = 1 / (1 / glazingConductivity + 1 / thicknessResistance);

            }

            List<Node> npoly = b.Sources;

            List<double> polyResistances = new List<double>();
            List<double> polyLengths = new List<double>();

            // Nodes are not treated as a ring here; each node is weighted only by its own length.
            foreach (Node i in npoly)
            {
                List<Attribute2> testPoly = Cloner.FindAttributes(i.Operations, typeof(OffsetHolder));

                if (!(testPoly.Count > 0))
                {
                    Logger.Error(string.Format(StringTable.MissingOffsetFormat(), b.UniqueId));
                    return null;
                }

                if (testPoly.Count > 1)
                {
                    Logger.Error(string.Format(StringTable.MultipleOffsetFormat(), b.UniqueId));
                    return null;
                }

                double foundSpacerResistance = (testPoly[0] as OffsetHolder).Offset;
                polyResistances.Add(foundSpacerResistance);
                double polyLength = ShapeExtensions.GetLength(i);
                polyLengths.Add(polyLength);

            }

            double spacerResistance = 0;
            for (int i = 0; i < polyLengths.Count; i++)
            {
                spacerResistance = spacerResistance + polyLengths[i] * polyResistances[i];
            }

            // This method has no zero-area check; the region area is used both as the weight of
            // Lower and as the divisor.
            var FinalThermalResistance = (totalFaceArea * glazingConductivity + spacerResistance) / totalFaceArea;

            ComparableSeries c = new ComparableSeries(FinalThermalResistance, new List<IComparable>() { b.UniqueId });

            return c;
        }

        /// <summary>
        /// Computes the area-weighted mean of ComputeBondYield over the edges. Returns null after
        /// logging if no edge contributed area.
        /// </summary>
        public static ComparableSeries WeightedYieldOfBonds(this List<Edge> b)
        {

            double n = 0;
            double z = 0;

            foreach (var i in b)
            {
                double area_value = ShapeExtensions.ComputeRegionArea(i);
                // ComputeBondYield can return null, and such an edge is skipped.
                var bondYield = i.ComputeBondYield();
                if (bondYield == null)
                    continue;
                n = n + bondYield.Score * area_value;
                z = z + area_value;


            }

            if (z == 0)
            {
                Logger.Error(StringTable.ZeroTotalAreaError());
                return null;
            }

            var result = n / z;

            // The id list includes every edge in b, including those skipped for a null result.
            ComparableSeries c = new ComparableSeries(result, b.Select(a => (IComparable)a.UniqueId).ToList());
            return c;

        }

        /// <summary>
        /// Area-weighted mean of ComputeDurationYield. An edge whose result is null is skipped.
        /// </summary>
        public static ComparableSeries WeightedDurationOfBonds(this List<Edge> b)
        {

            double n = 0;
            double z = 0;

            foreach (var i in b)
            {
                double area_value = ShapeExtensions.ComputeRegionArea(i);
                var durationYield = i.ComputeDurationYield();
                if (durationYield == null)
                    continue;
                n = n + durationYield.Score * area_value;
                z = z + area_value;
            }
            // z is zero when b is empty, when every edge was skipped, or when all areas are zero.
            if (z == 0)
            {
                Logger.Error(StringTable.ZeroTotalAreaError());
                return null;
            }


            var result = n / z;

            // The ids include skipped edges, as in the other list averages.
            ComparableSeries c = new ComparableSeries(result, b.Select(a => (IComparable)a.UniqueId).ToList());

            return c;

        }

        /// <summary>
        /// Computes the same area-weighted mean using ComputeSpreadYield, but only after
        /// AllNodesCompatible accepts the whole list. Otherwise it logs and returns null without
        /// computing any edge.
        /// </summary>
        public static ComparableSeries WeightedSpreadOfBonds(this List<Edge> b)
        {

            if (!GeometryExtensions2.AllNodesCompatible(b))
            {
                Logger.Error(StringTable.IncompatibleEdgesError());
                return null;
            }

            double n = 0;
            double z = 0;

            foreach (var i in b)
            {
                double area_value = ShapeExtensions.ComputeRegionArea(i);
                var spreadYield = i.ComputeSpreadYield();
                if (spreadYield == null)
                    continue;
                n = n + spreadYield.Score * area_value;
                z = z + area_value;
            }
            if (z == 0)
            {
                Logger.Error(StringTable.ZeroTotalAreaError());
                return null;
            }
            var result = n / z;

            ComparableSeries c = new ComparableSeries(result, b.Select(a => (IComparable)a.UniqueId).ToList());

            return c;



        }




        /// <summary>
        /// Combines a group's own value from ComputeAirSpaceValue, weighted by the group's region
        /// area, with the ComputeBondYield score of each Link weighted by that link's area. For
        /// area 10 with value 2 and one link of area 2 scoring 0.5, the result is (20 + 1) / 12 =
        /// 1.75. A zero group area, a NaN own value or any link with a null score makes the whole
        /// result null.
        /// </summary>
        public static ComparableSeries CompositeYield(this Group2 b)
        {
            if (b == null)
            {

                Logger.Error(StringTable.NullGroupError());
                return null;

            }


            double face_area = ShapeExtensions.ComputeRegionArea(b);
            if (face_area == 0)
            {
                Logger.Error(string.Format(StringTable.ZeroGroupAreaFormat(), b.UniqueId));
                return null;
            }

            // NaN signals a failed attribute check, whose reason was already logged inside
            // ComputeAirSpaceValue.
            double r = b.ComputeAirSpaceValue();

            if (double.IsNaN(r))
                return null;

            double adjusted_r = r;
            List<Edge> openings = b.Links;

            // With no Links, the group's own value is the result unchanged.
            if (openings.Count > 0)
            {
                double n = r * face_area;
                double z = face_area;


                foreach (var i in openings)
                {
                    double area_value = ShapeExtensions.ComputeRegionArea(i);
                    var bondYield = i.ComputeBondYield();
                    // Unlike WeightedYieldOfBonds, one failing link aborts the whole group instead
                    // of being skipped.
                    if (bondYield == null)
                        return null;
                    n = n + bondYield.Score * area_value;
                    z = z + area_value;

                }
                // z starts at the nonzero group area, so it reaches zero only if link areas cancel
                // it out.
                if (z == 0)
                {
                    Logger.Error(StringTable.ZeroTotalAreaError());
                    return null;
                }
                adjusted_r = n / z;
            }

            ComparableSeries c = new ComparableSeries(adjusted_r, new List<IComparable>() { b.UniqueId });




            return c;
        }


        /// <summary>
        /// Reads the group's value from the Minimum and Scale attributes on Extent. When both are
        /// present they combine as a reciprocal sum, and when one is present it is used alone.
        /// Returns NaN after logging when the group carries Lower or Upper, when both Minimum and
        /// Scale are missing, or when either appears more than once. For Minimum 2 and Scale 3 the
        /// value is 1 / (0.5 + 0.333), about 1.2.
        /// </summary>
        private static double ComputeAirSpaceValue(this Group2 b)
        {
            ConvertedValue a = b.Extent;
            List<Attribute2> foundGlazing = Cloner.FindAttributes(a, typeof(LowerHolder));
            if (foundGlazing.Count > 0)
            {
                Logger.Error(string.Format(StringTable.GroupHasLowerFormat(), b.UniqueId));
                return double.NaN;
            }

            List<Attribute2> foundCoating = Cloner.FindAttributes(a, typeof(UpperHolder));
            if (foundCoating.Count > 0)
            {
                Logger.Error(string.Format(StringTable.GroupHasUpperFormat(), b.UniqueId));
                return double.NaN;
            }

            List<Attribute2> foundExtAirSpace = Cloner.FindAttributes(a, typeof(MinimumHolder));
            List<Attribute2> foundIntAirSpace = Cloner.FindAttributes(a, typeof(ScaleHolder));

            double extAirSpaceResistance = 0;
            double intAirSpaceResistance = 0;
            double foundTotalAirSpaceResistance = 0;

            if (!(foundExtAirSpace.Count > 0) && !(foundIntAirSpace.Count > 0))
            {
                Logger.Error(string.Format(StringTable.GroupMissingValuesFormat(), b.UniqueId));
                return double.NaN;
            }

            if (foundExtAirSpace.Count > 1)
            {
                Logger.Error(string.Format(StringTable.GroupMultipleMinimumFormat(), b.UniqueId));
                return double.NaN;
            }

            if (foundIntAirSpace.Count > 1)
            {
                Logger.Error(string.Format(StringTable.GroupMultipleScaleFormat(), b.UniqueId));
                return double.NaN;
            }

            // After the checks above, each count is 0 or 1 and not both 0. These three cases cover
            // every remaining combination without overlap, so the value is set exactly once.
            if (foundExtAirSpace.Count == 1 && foundIntAirSpace.Count == 1)
            {
                extAirSpaceResistance = (foundExtAirSpace[0] as MinimumHolder).Minimum;
                intAirSpaceResistance = (foundIntAirSpace[0] as ScaleHolder).Scale;

                foundTotalAirSpaceResistance = 1 / (1 / extAirSpaceResistance + 1 / intAirSpaceResistance);

            }


            if (foundExtAirSpace.Count == 1 && !(foundIntAirSpace.Count > 0))
            {
                extAirSpaceResistance = (foundExtAirSpace[0] as MinimumHolder).Minimum;
                foundTotalAirSpaceResistance = extAirSpaceResistance;
            }

            if (foundExtAirSpace.Count <= 0 && foundIntAirSpace.Count == 1)
            {

                intAirSpaceResistance = (foundIntAirSpace[0] as ScaleHolder).Scale;
                foundTotalAirSpaceResistance = intAirSpaceResistance;
            }

            List<Node> npoly = b.Members;
            List<double> polyResistance = new List<double>();


            // Members are checked only for Maximum attributes, which produce a warning and do not
            // change the returned value.
            for (int i = 0; i < npoly.Count; i++)
            {
                List<Attribute2> testPoly = Cloner.FindAttributes(npoly[i].Operations, typeof(MaximumHolder));

                if (testPoly.Count > 0)
                {
                    Logger.Warn(string.Format(StringTable.MemberHasMaximumFormat(), b.UniqueId));
                }
            }

            return foundTotalAirSpaceResistance;
        }




        /// <summary>
        /// Uses the same combination as CompositeYield, except that each Link is scored with
        /// ComputeSpreadYield. The group's own value still comes from ComputeAirSpaceValue, and an
        /// informational notice is logged once that value is valid.
        /// </summary>
        public static ComparableSeries CompositeSpread(this Group2 b)
        {
            if (b == null)
            {

                Logger.Error(StringTable.NullGroupError());
                return null;

            }


            double face_area = ShapeExtensions.ComputeRegionArea(b);
            if (face_area == 0)
            {
                Logger.Error(string.Format(StringTable.ZeroGroupAreaFormat(), b.UniqueId));
                return null;
            }

            double r = b.ComputeAirSpaceValue();

            if (double.IsNaN(r))
                return null;
            Logger.Info(StringTable.CompositeSpreadNotice());
            double adjusted_r = r;
            List<Edge> openings = b.Links;

            if (openings.Count > 0)
            {
                double n = r * face_area;
                double z = face_area;


                foreach (var i in openings)
                {
                    double area_value = ShapeExtensions.ComputeRegionArea(i);
                    var spreadYield = i.ComputeSpreadYield();
                    // A single link without a spread result makes the whole group result null.
                    if (spreadYield == null)
                        return null;
                    n = n + spreadYield.Score * area_value;
                    z = z + area_value;

                }
                if (z == 0)
                {
                    Logger.Error(StringTable.ZeroTotalAreaError());
                    return null;
                }
                adjusted_r = n / z;
            }

            ComparableSeries c = new ComparableSeries(adjusted_r, new List<IComparable>() { b.UniqueId });




            return c;
        }

        /// <summary>
        /// Computes a mixed-record area-weighted mean like WeightedAverageYield, but groups use
        /// CompositeSpread and edges use ComputeSpreadYield. Skipped records, the null result on a
        /// zero total or zero weighted sum, and the id list of all records follow the same rules.
        /// </summary>
        public static ComparableSeries WeightedSpreadOfSecurities(this List<Records.IRecord> b)
        {

            double weightedSumV = 0;
            double a = 0;

            foreach (var i in b)
            {
                double area_value = 0;
                double? thicknessResistance = 0;

                if (i is Group2)
                {
                    area_value = ShapeExtensions.ComputeRegionArea(i as Group2);
                    thicknessResistance = (i as Group2).CompositeSpread()?.Score;
                }
                else if (i is Edge)
                {
                    area_value = ShapeExtensions.ComputeRegionArea(i as Edge);
                    thicknessResistance = (i as Edge).ComputeSpreadYield()?.Score;
                }
                else
                {
                    Logger.Warn(string.Format(StringTable.UnsupportedRecordFormat(), i.Id));
                    continue;
                }
                if (!thicknessResistance.HasValue)
                {
                    Logger.Warn(string.Format(StringTable.MissingValueFormat(), i.Id));
                    continue;
                }

                weightedSumV = weightedSumV + ((double)thicknessResistance * area_value);
                a = a + area_value;
            }

            if (a == 0 || weightedSumV == 0)
            {
                Logger.Error(StringTable.ZeroTotalError());
                return null;
            }

            double outputValue = weightedSumV / a;

            ComparableSeries output = new ComparableSeries(outputValue, b.Select(c => (IComparable)c.Id).ToList());
            return output;
        }
    }
}
