/*
 * Static factory methods that build model objects from raw inputs: panels, entry groups, holdings,
 * legs, surface groups and many dimension parameter sets. Most follow one pattern. Required inputs
 * are checked first, and a failure is reported through Logger with a StringTable message and the
 * method returns null. Otherwise the object is built, and parameter sets are returned only if
 * FlowCalculations.AreParametersValid accepts them. Several shape builders derive a width from the
 * other dimensions before construction. The group builders turn outline curves into surfaces with
 * CurveFactory.CreateGroup at a tolerance of 0.000001, and callers must be ready for null from
 * nearly every method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aggregation;
using Aggregation2;
using App.Contracts;
using App.Curves;
using App.Portfolio;
using Charting.Filters;
using Charting.Layout;
using Charting.Panels;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Portfolio2;

namespace GeometryExtensions {
    /// <summary>
    /// Holds no state, so each method depends only on its arguments and the static helpers it
    /// calls, and calls may be made in any order.
    /// </summary>
    public static class GeometryFactory {
        /// <summary>
        /// These four builders differ only in the panel type they return. They assign content,
        /// header and name with no checks, so a null content or header is stored as given.
        /// </summary>
        public static PanelA CreateRpWithPoint(Curve3 content, Measure header, string name = "") => new() { Content = content, Header = header, Name = name };
        public static PanelB CreateRQWithPoint(Curve3 content, Measure header, string name = "") => new() { Content = content, Header = header, Name = name };
        public static PanelC CreateRqWithPoint(Curve3 content, Measure header, string name = "") => new() { Content = content, Header = header, Name = name };
        public static PanelD CreateRRWithPoint(Curve3 content, Measure header, string name = "") => new() { Content = content, Header = header, Name = name };

        /// <summary>
        /// Builds a straight segment that starts at start and runs length units along the unit Z
        /// vector, then wraps it as a PanelD. For example, start (1,2,0) with length 3 gives a
        /// segment ending at (1,2,3), and a negative length points down.
        /// </summary>
        public static PanelD CreateRRFromCurve(Point2 start, double length, Measure header, string name = "") {

            // A null start is reported and yields null before any vector arithmetic is done on it.
            if (start == null) {
                Logger.LogError(StringTable.NullPointMessage());
                return null;
            }

            var segment = CurveFactory.CreateSegment(start, start + Vector.UnitZ * length);

            return CreateRRWithPoint(segment, header, name);
        }

        /// <summary>
        /// Plain assignment with no checks; offset defaults to 0 and name to empty.
        /// </summary>
        public static PlacementInfo CreatePFromPath(Config2 style, Holding anchor, double offset = 0, string name = "") => new() { Style = style, Anchor = anchor, Offset = offset, Name = name };
        /// <summary>
        /// A null entries argument is replaced by a new empty list, so the group's Entries is never
        /// null from this method.
        /// </summary>
        public static EntryList CreatePjGroup(string name = "", List<WeightedPoint> entries = null) {
            entries = entries ?? new List<WeightedPoint>();

            return new() { Name = name, Entries = entries };
        }

        /// <summary>
        /// As in CreatePjGroup, a null items list becomes an empty list. Origin and filter are
        /// stored unchecked.
        /// </summary>
        public static ItemGroup CreateRSWithParts(Surface origin, Label2 filter, List<Leaf> items = null, GroupMode mode = GroupMode.Standard, string name = "") {
            items = items ?? new List<Leaf>();

            return new() { Origin = origin, Filter = filter, Items = items, Mode = mode, Name = name };
        }
        /// <summary>
        /// Same as the holes overload with no holes, so the result has an empty Items list.
        /// </summary>
        public static ItemGroup CreateRSFromGroup(EntryList entries, Curve3 outline) => CreateRSFromGroupWithHoles(entries, outline, null);
        /// <summary>
        /// Builds the outer surface from the outline alone and wraps each non-null hole as its own
        /// OriginOnly leaf instead of cutting it from the surface. The result is assembled by
        /// CreateRSWithParts, which depends on the explicit casts of the group to Surface and of
        /// entries to Label2.
        /// </summary>
        public static ItemGroup CreateRSFromGroupWithHoles(EntryList entries, Curve3 outline, IEnumerable<Curve3> holes = null) {
            // Both the entry list and the outline are required, and either being null stops the
            // build before any geometry is made.
            if (entries == null || outline == null) { Logger.LogError(StringTable.MissingGroupInputMessage()); return null; }
            // A null hole list here means the surface has no inner boundaries; holes are handled
            // below as separate leaves.
            var group = CurveFactory.CreateGroup(outline, (List<Curve3>)null, 0.000001);
            if (group == null) { Logger.LogError(StringTable.GroupCreationFailedMessage()); return null; }
            List<Leaf> items = new();
            // A null or empty sequence leaves Items empty. Null elements inside the sequence are
            // skipped one by one.
            if (holes != null && holes.Count() > 0) {
                foreach (Curve3 hole in holes)
                    if (hole != null) items.Add(new OriginOnly() { Origin = CurveFactory.CreateGroup(hole, (List<Curve3>)null, 0.000001) });
            }
            // Mode is fixed to Standard and the name comes from StringTable.GetString1(), whatever
            // the caller might want.
            return CreateRSWithParts((Surface)group, (Label2)entries, items, GroupMode.Standard, StringTable.GetString1());
        }

        public static WeightedPoint CreatePKWithCurve(string name = "", Holding point = null, double weight = 0) => new() { Name = name, Point = point, Weight = weight };
        /// <summary>
        /// A rate of NaN, the default, means the rate should be computed. Any other value, 0
        /// included, is stored as given. Passing NaN explicitly also triggers the computation.
        /// </summary>
        public static Holding CreatePdFromElements(string name = "", List<Candidate> elements = null, double rate = double.NaN, AggregateOptions options = null) {
            elements = elements ?? new List<Candidate>();
            // Only elements that implement ICopyable feed the aggregate, but all elements are
            // still stored in Entries. The third argument is true exactly when options is
            // non-null.
            if (double.IsNaN(rate))
                rate = MeasurementExtensions.AggregateSeries(elements.OfType<ICopyable>().ToList(), options, options != null);

            return new Holding() { Name = name, Entries = elements, Rate = rate };
        }

        /// <summary>
        /// Wraps one candidate as a single-entry holding named after its Title. Unlike
        /// CreatePdFromElements, no aggregation happens here.
        /// </summary>
        public static Holding CreatePdFromElement(Candidate element) {
            if (element == null) { Logger.LogError(StringTable.NullCandidateMessage()); return null; }
            var copyable = element as ICopyable;
            var rate = double.NaN;
            // An element that is not ICopyable leaves Rate as NaN, so NaN in the result marks a
            // missing amount.
            if (copyable != null) rate = copyable.Amount;
            return new() { Name = element.Title, Entries = new List<Candidate>() { element }, Rate = rate };
        }
        /// <summary>
        /// Builds the filter only when both ReportIfNull calls return false. Because &amp;&amp;
        /// short-circuits, the filter check is not run when the owner check already returns true.
        /// Any other outcome returns null.
        /// </summary>
        public static OwnedFilter CreatePiIfValid(Group owner, Label2 filter, string name = "") {
            if (!GeometryExtensions3.ReportIfNull(owner, StringTable.GetString1(), StringTable.OwnedFilterContext()) && !FlowCalculations.ReportIfNull(filter, StringTable.GetString1(), StringTable.OwnedFilterContext())) { return new OwnedFilter() { Owner = owner, Filter = filter, Name = name }; }
            return null;
        }

        /// <summary>
        /// Same gate as CreatePiIfValid, with data checked before label. The context string passed
        /// to both checks is the DataItem one.
        /// </summary>
        public static DataItem CreateRsIfValid(Curve3 data, Measure label, string name = "") {

            if (!GeometryExtensions3.ReportIfNull(data, StringTable.GetString1(), StringTable.DataItemContext()) && !FlowCalculations.ReportIfNull(label, StringTable.GetString1(), StringTable.DataItemContext())) { return new DataItem() { Data = data, Label = label, Name = name }; }
            return null;
        }

        /// <summary>
        /// The holder is created only when ValidateFitAgainstSamples accepts frame and items at a
        /// tolerance of 0.000001. Items are passed through AsReadOnly, a read-only view over the
        /// caller's list. The name is set only on a created holder.
        /// </summary>
        public static ItemHolder CreatePJFromParts(OwnedFilter frame, List<DataItem> items, string name = "") {
            var output = FlowCalculations.ValidateFitAgainstSamples(frame, items, 0.000001) ? new ItemHolder(frame, items.AsReadOnly()) : null; if (output != null) output.Name = name; return output;
        }
        /// <summary>
        /// The yield rate switches at weight 0.016 inclusive: at or below it the yield is 2.25
        /// times weight, above it 3.75 times. For example, 0.01 gives 0.0225 and 0.02 gives 0.075,
        /// and the jump at the threshold runs from 0.036 to 0.06. Negative weights take the lower
        /// branch.
        /// </summary>
        public static PrimaryLeg CreateOJ(Curve3 term, double weight, Holding position)
          => new() { PrimaryTerm = term, PrimaryWeight = weight, PrimaryPosition = position, PrimaryYield = weight <= 0.016 ? 4.5 * weight / 2 : 7.5 * weight / 2 };
        /// <summary>
        /// The object is built first so that FlowCalculations.IsValid can judge the whole link, not
        /// each argument separately.
        /// </summary>
        public static LegLinks CreateOjIfValid(Frame linkSet, DetailedElement linkedLeg) {
            var output = new LegLinks() { LinkSet = linkSet, LinkedLeg = linkedLeg };
            if (!FlowCalculations.IsValid(output))
                return null;
            return output;
        }
        /// <summary>
        /// Delegates with no holes, so the surface has only its outer boundary.
        /// </summary>
        public static OriginGroup CreateRTFromShape(Label2 filter, Curve3 outline)
            => CreateRTWithHoles(filter, outline, null);
        /// <summary>
        /// Same construction as CreateRSWithParts but with an OriginGroup result; a null items list
        /// becomes empty.
        /// </summary>
        public static OriginGroup CreateRTWithParts(Label2 filter, Surface origin, List<Leaf> items = null, GroupMode mode = GroupMode.Standard, string name = "") {
            items = items ?? new List<Leaf>();

            return new OriginGroup() { Origin = origin, Filter = filter, Items = items, Mode = mode, Name = name };
        }
        /// <summary>
        /// Unlike the RS and RU hole variants, holes here become inner boundaries of the single
        /// surface passed to CreateGroup, not separate leaves.
        /// </summary>
        public static OriginGroup CreateRTWithHoles(Label2 filter, Curve3 outline, IEnumerable<Curve3> holes) {
            if (filter == null || outline == null) { Logger.LogError(StringTable.MissingFilterInputMessage()); return null; }

            List<Curve3> holeCurves = null;
            // An empty hole sequence is treated like null, so CreateGroup receives null rather
            // than an empty list.
            if (holes != null && holes.Count() > 0)
                holeCurves = holes.ToList().ConvertAll(x => x);
            // A null group, however CreateGroup came to fail, is reported and turns into a null
            // result.
            var group = CurveFactory.CreateGroup(outline, holeCurves, 0.000001);
            if (group == null) { Logger.LogError(StringTable.OriginGroupCreationFailedMessage()); return null; }
            // Only Filter and Origin are assigned; Items, Mode and Name are not set by this
            // method.
            return new OriginGroup() { Filter = filter, Origin = group };

        }


        /// <summary>
        /// Rejects only a negative thickness, so a thickness of exactly zero passes this gate,
        /// unlike the shape builders below, which require at least 0.000001. Wall height and
        /// elevation are left to AreParametersValid.
        /// </summary>
        public static Curve3Parameters CreateOkShape(double thickness, double wallHeight, double elevationFromLevel = 0) {
            if (thickness < 0) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Curve3Parameters(thickness, wallHeight, elevationFromLevel);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// The shape builders share a two-stage gate. Listed dimensions below 0.000001 are rejected
        /// with an error log, and the built object must then pass AreParametersValid, which returns
        /// null without logging here. In this one only the side length and hookOn are pre-checked.
        /// </summary>
        public static Curve4Parameters CreateOLShape(double sFsideLenAtGround, double hookOn, double hookThickness, double roundnessAtStud) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Curve4Parameters(sFsideLenAtGround, hookOn, hookThickness, roundnessAtStud);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Pre-checks side length, hookOn and hookThickness; hookTip and roundness go straight to
        /// the constructor.
        /// </summary>
        public static Curve5Parameters CreateOlShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundnessAtStud) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Curve5Parameters(sFsideLenAtGround, hookOn, hookThickness, hookTip, roundnessAtStud);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same gate as CreateOlShape, with a single roundness value instead of a stud-specific
        /// one.
        /// </summary>
        public static Surface5Parameters CreateOMShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Surface5Parameters(sFsideLenAtGround, hookOn, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Derives studWidth from R = roundness + hookTip as sqrt((hookThickness-R)^2 + (side-R)^2
        /// - R^2) + R. For example, side 10, hookThickness 4, roundness 1 and hookTip 1 give R 2,
        /// then sqrt(4+64-4) = 8, plus 2, so 10.
        /// </summary>
        public static Surface6Parameters CreateOmShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            double R = roundness + hookTip;
            // This runs before the dimension check, so it is also computed for inputs that are
            // then rejected. A negative radicand makes Math.Sqrt return NaN, and that value is
            // what reaches the constructor.
            var studWidth = Math.Sqrt((hookThickness - R) * (hookThickness - R) + (sFsideLenAtGround - R) * (sFsideLenAtGround - R) - R * R) + R;
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Surface6Parameters(studWidth, sFsideLenAtGround, hookOn, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// The first constructor argument is the hypotenuse of (side - hookTip) and hookThickness.
        /// For example, side 5, hookTip 1 and hookThickness 3 give sqrt(16+9) = 5.
        /// </summary>
        public static Vol6Parameters CreateONShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Vol6Parameters(Math.Pow(Math.Pow(sFsideLenAtGround - hookTip, 2) + Math.Pow(hookThickness, 2), 0.5), sFsideLenAtGround, hookOn, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// Same inputs and gate as CreateONShape but with no derived length, passed in the order
        /// given.
        /// </summary>
        public static Vol5Parameters CreateOnShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Vol5Parameters(sFsideLenAtGround, hookOn, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// The only builder in this group that also requires hookTip to be at least 0.000001. The
        /// two roundness values are unchecked.
        /// </summary>
        public static Shock6Parameters CreateOOShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundnessAtStud, double roundnessAtSF) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001 || hookTip < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new Shock6Parameters(sFsideLenAtGround, hookOn, hookThickness, hookTip, roundnessAtStud, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// Elevation is clamped to a minimum computed from roundnessAtStud by
        /// ComputeRateFor&lt;FlaggedParameters&gt;. A value below it is raised with a warning
        /// instead of being rejected, so with a minimum of 0.2 an elevation of 0.1 becomes 0.2.
        /// </summary>
        public static FlaggedParameters CreateOoShape(double sFsideLenAtGround, double hookOn, double hookThickness, double roundnessAtStud, double elevationFromLevel, bool horizon = false) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var minimum = FlowCalculations.ComputeRateFor<FlaggedParameters>(roundnessAtStud);
            if (elevationFromLevel < minimum) {
                Logger.LogWarning(StringTable.ValueAdjustedWarning());
                elevationFromLevel = minimum;
            }

            // The horizon flag sits fourth in the constructor, between hookThickness and
            // roundnessAtStud, not last as in the method signature.
            var output = new FlaggedParameters(sFsideLenAtGround, hookOn, hookThickness, horizon, roundnessAtStud, elevationFromLevel);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// hookThickness and hookTip are not pre-checked here. studWidth is the hypotenuse of the
        /// two sFzL lengths, so 3 and 4 give 5.
        /// </summary>
        public static ProfileSevenA CreateOPShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var studWidth = Math.Pow(Math.Pow(sFzLMaj, 2) + Math.Pow(sFzLMin, 2), 0.5);
            var output = new ProfileSevenA(hookOn, studWidth, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// Pre-checks hookThickness as well, but passes no derived width to the constructor.
        /// </summary>
        public static ProfileSevenB CreateOpShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip, double roundnessAtSF) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSevenB(hookOn, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// Derives studWidth as the hypotenuse of sFzL and a shortened run. For example,
        /// changeLength 5, hookTip 1, sFzL 4 and roundnessAtSF 0.5 give a run of 4 trimmed to about
        /// 3.848 and a width of about 5.550.
        /// </summary>
        public static ProfileSevenC CreateOQShape(double hookOn, double sFsideLenAtGround, double changeLength, double sFzL, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || changeLength < 0.000001 || sFzL < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            // The run starts as changeLength minus hookTip, 4 in the example, and its slope
            // against sFzL gives angle, atan(1) = pi/4 there.
            double lenDif = changeLength - hookTip;
            double angle = Math.Atan(sFzL / lenDif);
            // aFinal is half the slope angle plus a quarter turn, 3pi/8 in the example, with a
            // tangent of about 2.414. newThis, 1 in the example, is roundnessAtSF plus half the
            // tip.
            double aFinal = angle / 2 + (0.25 * Math.PI);
            double newThis = roundnessAtSF + hookTip / 2;
            // divide is about 0.414 and initialX2 = sqrt(1 + 0.1716), about 1.0824, so secondStep
            // is about 0.0824.
            double divide = newThis / (Math.Tan(aFinal));
            double initialX2 = Math.Sqrt(newThis * newThis + divide * divide);
            double secondStep = initialX2 - newThis;
            // finalStep scales secondStep by newThis/initialX2, giving about 0.0761 in the
            // example.
            double finalStep = (newThis / initialX2) * secondStep;
            // The trim is taken twice, once per end of the run, so 4 becomes about 3.848.
            lenDif -= 2 * finalStep;
            // The trimmed run and sFzL give sqrt(14.806 + 16), about 5.550, in the example.
            var studWidth = Math.Pow(Math.Pow(lenDif, 2) + Math.Pow(sFzL, 2), 0.5);
            var output = new ProfileSevenC(hookOn, studWidth, sFsideLenAtGround, changeLength, sFzL, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// The width is the plain hypotenuse of (changeLength - hookTip) and sFzL, without the
        /// trimming CreateOQShape applies. The same 5, 1 and 4 give about 5.657.
        /// </summary>
        public static ProfileSevenD CreateOqShape(double hookOn, double sFsideLenAtGround, double changeLength, double sFzL, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || changeLength < 0.000001 || sFzL < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSevenD(Math.Pow(Math.Pow(changeLength - hookTip, 2) + Math.Pow(sFzL, 2), 0.5), hookOn, sFsideLenAtGround, changeLength, sFzL, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// The hookTip is not subtracted here either: the width is the hypotenuse of changeLength
        /// and sFzL, so 5 and 4 give about 6.403.
        /// </summary>
        public static ProfileSevenE CreateORShape(double hookOn, double sFsideLenAtGround, double changeLength, double sFzL, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || changeLength < 0.000001 || sFzL < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSevenE(Math.Pow(Math.Pow(changeLength, 2) + Math.Pow(sFzL, 2), 0.5), hookOn, sFsideLenAtGround, changeLength, sFzL, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// studWidth = sqrt(sFzL^2 + (changeLength - hookTip - 2*roundnessAtSF)^2) + roundnessAtSF
        /// + hookTip. For example, 4, 5, 1 and 0.5 give sqrt(16+9) = 5, plus 1.5, so 6.5.
        /// </summary>
        public static ProfileSevenF CreateOrShape(double hookOn, double sFsideLenAtGround, double changeLength, double sFzL, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || changeLength < 0.000001 || sFzL < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            double studWidth = Math.Sqrt(Math.Pow(sFzL, 2) + Math.Pow(changeLength - hookTip - 2 * roundnessAtSF, 2)) + roundnessAtSF + hookTip;
            var output = new ProfileSevenF(hookOn, studWidth, sFsideLenAtGround, changeLength, sFzL, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Passes the inputs straight through after the gate; hookThickness and hookTip are
        /// unchecked.
        /// </summary>
        public static ProfileSixA CreateOSShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSixA(hookOn, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same inputs, gate and order as CreateOSShape, differing only in the result type.
        /// </summary>
        public static ProfileSixB CreateOsShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSixB(hookOn, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Pre-checks side, hookOn and hookThickness; both roundness values go to the constructor
        /// unchecked.
        /// </summary>
        public static ProfileFive CreateOTShape(double sFsideLenAtGround, double hookOn, double hookThickness, double roundnessAtStud, double roundnessAtSF) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileFive(sFsideLenAtGround, hookOn, hookThickness, roundnessAtStud, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// The signature puts hookThickness before sFzLMin, and the constructor keeps that order
        /// after hookOn and the derived studWidth, the hypotenuse of sFzLMaj and sFzLMin.
        /// </summary>
        public static ProfileEightA CreateOtShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double hookThickness, double sFzLMin, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || hookThickness < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            double studWidth = Math.Pow(Math.Pow(sFzLMaj, 2) + Math.Pow(sFzLMin, 2), 0.5);
            var output = new ProfileEightA(hookOn, studWidth, sFsideLenAtGround, sFzLMaj, hookThickness, sFzLMin, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// Identical in inputs, gate and width to CreateOtShape, differing only in the result type.
        /// </summary>
        public static ProfileEightB CreateOUShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double hookThickness, double sFzLMin, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || hookThickness < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            double studWidth = Math.Pow(Math.Pow(sFzLMaj, 2) + Math.Pow(sFzLMin, 2), 0.5);
            var output = new ProfileEightB(hookOn, studWidth, sFsideLenAtGround, sFzLMaj, hookThickness, sFzLMin, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// hookThickness comes third in this signature, and the derived width is the first
        /// constructor argument, not the second.
        /// </summary>
        public static ProfileEightC CreateOuShape(double hookOn, double sFsideLenAtGround, double hookThickness, double sFzLMaj, double sFzLMin, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || hookThickness < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileEightC(Math.Pow(Math.Pow(sFzLMaj, 2) + Math.Pow(sFzLMin, 2), 0.5), hookOn, sFsideLenAtGround, hookThickness, sFzLMaj, sFzLMin, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// No derived width; inputs pass through in signature order after the gate.
        /// </summary>
        public static ProfileSevenG CreateOVShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSevenG(hookOn, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same inputs and gate as CreateOVShape, producing a different parameter type.
        /// </summary>
        public static ProfileSevenH CreateOvShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ProfileSevenH(hookOn, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Applies the same double trim as CreateOQShape, but the run is side minus hookTip and the
        /// rise is sFzLMaj. Side 5, hookTip 1, sFzLMaj 4 and roundnessAtSF 0.5 therefore give the
        /// same width of about 5.550.
        /// </summary>
        public static CubicSpline CreateOWShape(double hookOn, double sFzLMin, double sFsideLenAtGround, double hookThickness, double sFzLMaj, double hookTip, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFzLMin < 0.000001 || sFsideLenAtGround < 0.000001 || hookThickness < 0.000001 || sFzLMaj < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            double change = sFsideLenAtGround - hookTip;
            var angle = Math.Atan(sFzLMaj / change);
            var aFinal = angle / 2 + (0.25 * Math.PI);
            double newThis = roundnessAtSF + hookTip / 2;
            double divide = newThis / (Math.Tan(aFinal));
            double initialX2 = Math.Sqrt(newThis * newThis + divide * divide);
            double secondStep = initialX2 - newThis;
            double finalStep = (newThis / initialX2) * secondStep;
            change -= 2 * finalStep;
            var studWidth = Math.Pow(Math.Pow(change, 2) + Math.Pow(sFzLMaj, 2), 0.5);
            var output = new CubicSpline(hookOn, studWidth, sFzLMin, sFsideLenAtGround, hookThickness, sFzLMaj, hookTip, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// hookThickness fills two constructor slots, the third and fourth. The same holds in the
        /// four segment builders that follow.
        /// </summary>
        public static LinearSegment CreateOwShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new LinearSegment(sFsideLenAtGround, hookOn, hookThickness, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same gate and argument layout as CreateOwShape, with hookThickness passed twice.
        /// </summary>
        public static QuadraticSegment CreateOXShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new QuadraticSegment(sFsideLenAtGround, hookOn, hookThickness, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same gate and argument layout as CreateOwShape, with hookThickness passed twice.
        /// </summary>
        public static SplineSegment CreateOxShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new SplineSegment(sFsideLenAtGround, hookOn, hookThickness, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same gate and argument layout as CreateOwShape, with hookThickness passed twice.
        /// </summary>
        public static BezierSegment CreateOYShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new BezierSegment(sFsideLenAtGround, hookOn, hookThickness, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// The second leg subtracts roundness plus 2.5 times hookThickness from changeLength. With
        /// side 6, hookTip 2, changeLength 10, hookThickness 2 and roundness 1, that is sqrt(16 +
        /// 16), about 5.657. hookOn fills two constructor slots.
        /// </summary>
        public static ControlPoints CreateOyShape(double sFsideLenAtGround, double changeLength, double hookTip, double hookOn, double hookThickness, double roundness) {
            if (sFsideLenAtGround < 0.000001 || changeLength < 0.000001 || hookTip < 0.000001 || hookOn < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            double studWidth = Math.Sqrt(Math.Pow(sFsideLenAtGround - hookTip, 2) + Math.Pow(changeLength - hookThickness - roundness - hookThickness / 2 - hookThickness, 2));
            var output = new ControlPoints(sFsideLenAtGround, changeLength, hookTip, studWidth, hookOn, hookOn, hookThickness, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Same gate and doubled hookThickness as the other segment builders.
        /// </summary>
        public static RampSegment CreateOZShape(double sFsideLenAtGround, double hookOn, double hookThickness, double hookTip, double roundness) {
            if (sFsideLenAtGround < 0.000001 || hookOn < 0.000001 || hookThickness < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new RampSegment(sFsideLenAtGround, hookOn, hookThickness, hookThickness, hookTip, roundness);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// The strictest gate here: all six length inputs, hookTip included, must be at least
        /// 0.000001, and only the two roundness values are unchecked.
        /// </summary>
        public static PolynomialCoefficients CreateOzShape(double hookOn, double sFsideLenAtGround, double sFzLMaj, double sFzLMin, double hookThickness, double hookTip, double roundnessAtStud, double roundnessAtSF) {
            if (hookOn < 0.000001 || sFsideLenAtGround < 0.000001 || sFzLMaj < 0.000001 || sFzLMin < 0.000001 || hookThickness < 0.000001 || hookTip < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new PolynomialCoefficients(hookOn, sFsideLenAtGround, sFzLMaj, sFzLMin, hookThickness, hookTip, roundnessAtStud, roundnessAtSF);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Treats openingWidth as the rise of an arc of radius arcRadius above its chord. Since
        /// cos(angle/2) = (R - w)/R, R 10 and w 2 give an angle of about 1.287 rad, an arc length
        /// of about 12.87 and a secant of 12. A width over twice the radius puts the Acos argument
        /// below -1 and yields NaN.
        /// </summary>
        public static EdgeValues CreateArcPA(double openingWidth, double arcRadius, double openingHeight, double elevationFromLevel) {
            if (openingWidth < 0.000001 || arcRadius < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var arcAngle = 2 * Math.Acos((arcRadius - openingWidth) / arcRadius);
            var secant = 2 * arcRadius * Math.Sin((arcAngle) / 2);
            var output = new EdgeValues(arcRadius * arcAngle, secant, openingWidth, arcRadius, openingHeight, elevationFromLevel);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Only length and width are pre-checked; maxLength and openingHeight are left to
        /// AreParametersValid.
        /// </summary>
        public static PairValues CreatePaShape(double length, double width, double maxLength, double openingHeight) {
            if (length < 0.000001 || width < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }
            var output = new PairValues(length, width, maxLength, openingHeight);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }

        /// <summary>
        /// Pre-checks width, rail thickness and radius; the height and elevation are unchecked.
        /// </summary>
        public static FiveValues CreatePBShape(double openingWidth, double railthickness, double arcRadius, double openingHeight, double elevationFromLevel) {
            if (openingWidth < 0.000001 || railthickness < 0.000001 || arcRadius < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }
            var output = new FiveValues(openingWidth, railthickness, arcRadius, openingHeight, elevationFromLevel);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Unlike CreatePBShape, this one pre-checks maxLength and openingHeight but not
        /// railthickness.
        /// </summary>
        public static ShiftedValues CreatePbShape(double length, double width, double maxLength, double openingHeight, double railthickness, double elevationFromLevel) {
            if (length < 0.000001 || width < 0.000001 || maxLength < 0.000001 || openingHeight < 0.000001) { Logger.LogError(StringTable.InvalidDimensionsMessage()); return null; }

            var output = new ShiftedValues(length, width, maxLength, openingHeight, railthickness, elevationFromLevel);
            if (!FlowCalculations.AreParametersValid(output)) return null;
            return output;
        }
        /// <summary>
        /// Only the curve is checked; offset and elevation are stored as given, negatives included.
        /// </summary>
        public static WeightedPosition CreatePCIfValid(Curve3 curve, double offset, double elevationFromLevel) {
            if (!GeometryExtensions3.ReportIfNull(curve, StringTable.GetString1(), StringTable.WeightedPositionContext())) return new WeightedPosition(curve, offset, elevationFromLevel);
            return null;
        }
        /// <summary>
        /// Uses the same yield rule as CreateOJ: 2.25 times weight at or below 0.016 and 3.75 times
        /// above, so 0.02 gives 0.075.
        /// </summary>
        public static SecondaryLeg CreateOK(Curve3 term, double weight, Holding position) => new() {
            SecondaryTerm = term,
            SecondaryWeight = weight,
            SecondaryPosition = position,
            SecondaryYield = weight <= 0.016 ? 4.5 * weight / 2 : 7.5 * weight / 2
        };
        /// <summary>
        /// Sweeps an open baseline up by depth along Z into a closed loop and turns it into a
        /// surface. A depth of zero or less, a missing input or a closed baseline is rejected,
        /// since a closed curve cannot be joined end to start by two sides.
        /// </summary>
        public static FullGroup CreateRUFromCurveOffset(Label2 filter, Curve3 baseline, double depth) {
            if (filter == null || baseline == null || depth <= 0) { Logger.LogError(StringTable.MissingBodyInputMessage()); return null; }
            if (GeometryExtensions3.IsClosedCurve(baseline, 0.000001)) {
                Logger.LogError(StringTable.ClosedCurveMessage());
                return null;
            }

            // The translated copy is reversed so that the loop runs baseline, side1, offsetCurve,
            // side2 head to tail. For a baseline from A to B with depth 2, the offset runs from
            // B+2z to A+2z.
            var offsetCurve = CurveExtensions2.Reverse(CurveExtensions2.TranslateDynamic(baseline, CurveFactory.CreateVector(0, 0, depth)));

            // side1 joins B to B+2z and side2 joins A+2z back to A, closing the loop.
            var side1 = CurveFactory.CreateSegment(GeometryExtensions3.GetLastPoint(baseline), GeometryExtensions3.GetFirstPoint(offsetCurve));
            var side2 = CurveFactory.CreateSegment(GeometryExtensions3.GetLastPoint(offsetCurve), GeometryExtensions3.GetFirstPoint(baseline));

            var closedLoop = CurveFactory.CreatePath(new Curve3[4] {
               baseline,
               side1,
               offsetCurve,
               side2,
            });
            return new FullGroup() {
                Filter = filter,
                Origin = CurveFactory.CreateGroup((Curve3)closedLoop, (List<Curve3>)null, 0.000001)
            };
        }

        /// <summary>
        /// Builds a vertical rectangle standing on the segment: start, end, end raised, start
        /// raised, then start again to close the polyline. Height is not checked, so a negative
        /// value builds the box downward and zero gives a flat outline. The filter may be null
        /// here.
        /// </summary>
        public static FullGroup CreateRUFromBox(Segment baseline, double height, Label2 filter, GroupMode mode = GroupMode.Standard, string name = "") {
            if (baseline == null) { Logger.LogError(StringTable.NullSegmentMessage()); return null; }
            var outline = new Polyline();
            var offset = Vector.UnitZ * height;
            outline.Points.Add(baseline.Start);
            outline.Points.Add(baseline.End);
            outline.Points.Add(baseline.End + offset);
            outline.Points.Add(baseline.Start + offset);
            outline.Points.Add(baseline.Start);
            return new FullGroup() { Origin = CurveFactory.CreateGroup((Curve3)outline, (List<Curve3>)null, 0.000001), Filter = filter, Mode = mode, Name = name };
        }
        /// <summary>
        /// Same flow as CreateRSFromGroupWithHoles: the outline-only surface, non-null holes as
        /// OriginOnly leaves, fixed Standard mode and the StringTable name, but it returns a
        /// FullGroup.
        /// </summary>
        public static FullGroup CreateRUWithHoles(Label2 filter, Curve3 outline, IEnumerable<Curve3> holes = null) {
            if (filter == null || outline == null) { Logger.LogError(StringTable.MissingBodyInputMessage()); return null; }

            var group = CurveFactory.CreateGroup(outline, (List<Curve3>)null, 0.000001);
            if (group == null) { Logger.LogError(StringTable.BodyCreationFailedMessage()); return null; }

            List<Leaf> items = new();
            if (holes != null && holes.Count() > 0) {
                foreach (Curve3 hole in holes)
                    if (hole != null) items.Add(new OriginOnly() { Origin = CurveFactory.CreateGroup(hole, (List<Curve3>)null, 0.000001) });
            }
            return CreateRUWithParts((Surface)group, filter, items, GroupMode.Standard, StringTable.GetString1());
        }

        /// <summary>
        /// A null items list becomes empty; the other arguments are stored unchecked.
        /// </summary>
        public static FullGroup CreateRUWithParts(Surface origin, Label2 filter, List<Leaf> items = null, GroupMode mode = GroupMode.Standard, string name = "") {
            items = items ?? new List<Leaf>();
            return new FullGroup() { Origin = origin, Filter = filter, Items = items, Mode = mode, Name = name };
        }

        /// <summary>
        /// Delegates with no holes, so Items is empty.
        /// </summary>
        public static FullGroup CreateRUFromShape(Label2 filter, Curve3 outline) => CreateRUWithHoles(filter, outline, null);
    }
}
