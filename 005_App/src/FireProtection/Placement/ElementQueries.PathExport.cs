/*
 * Exports the run of duct or pipe elements between two chosen elements to an Excel workbook, one
 * row per element or per MEP section. ExportConnectedPath resolves the path, picks a pipe or duct
 * domain from the elements' types, expands each MEP curve into its section records, turns the
 * records into rows after a header row, and writes the workbook. The unit specs built once in
 * BuildExportRows are shared by every row setter, so the header and cell units match. Metric
 * output uses SecondarySlots rows, which add a size ratio, connector shapes and a connector angle;
 * other output uses PrimarySlots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Scheduling;
using App.Strings;
using ViewTextHelpers;
using App.Tags;
using AssemblyHooks;
using Categories;
using Containers;
using ElementFiltering;
using ElementModels;
using Formatting;
using Models;
using Modes;
using Options;
using App.Options;
using RevitExtensions;
using RevitToolsCore;
using SpecModels;

namespace FireProtection.Placement {
    public static partial class ElementQueries {
        /// <summary>
        /// Takes the Z of the curve's midpoint (normalized parameter 0.5) or of the location point
        /// and subtracts the level's ProjectElevation. For example, a point at Z 12 over a level at
        /// elevation 10 gives 2, in internal units. Any other location type leaves the result NaN.
        /// </summary>
        private static double GetHeightAboveLevel(this Element w, Level x) {
            Location z = w.Location;
            var aa = z as LocationCurve;
            var ab = z as LocationPoint;
            double ac = double.NaN;
            if (aa != null) {
                double ae = aa.Curve.Evaluate(0.5, true).Z;
                ac = ae - x.ProjectElevation;
            } else if (ab != null) {
                double ai = ab.Point.Z;
                ac = ai - x.ProjectElevation;
            }
            return ac;
        }
        /// <summary>
        /// The two Category attributes list the same nine duct and pipe categories for
        /// startingElement and endingElement.
        /// </summary>
        [Category("endingElement", new[] {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_DuctAccessory,
            BuiltInCategory.OST_DuctFitting,
            BuiltInCategory.OST_FlexDuctCurves,
            BuiltInCategory.OST_DuctTerminal,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_PipeAccessory,
            BuiltInCategory.OST_PipeFitting,
            BuiltInCategory.OST_FlexPipeCurves})]
        [DisciplineList(new[] {ScheduleSort.Value4, ScheduleSort.Value6, ScheduleSort.Value5,
            ScheduleSort.Value7})]
        [DescriptionAttribute2("ExportElementsPath.png")]
        [Category("startingElement", new[] {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_DuctAccessory,
            BuiltInCategory.OST_DuctFitting,
            BuiltInCategory.OST_FlexDuctCurves,
            BuiltInCategory.OST_DuctTerminal,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_PipeAccessory,
            BuiltInCategory.OST_PipeFitting,
            BuiltInCategory.OST_FlexPipeCurves})]
        [Pair("Manage", "Excel")]
        public static void ExportConnectedPath(this Element startingElement, Element endingElement, Visibility2 z, string aa,
            bool ab = true) {
            var document = startingElement.Document;
            // The list keeps path order, and BuildElementRecords depends on that order to find
            // each element's neighbours.
            List<Element> ad = ElementExtensions2.GetPathElementIds(startingElement, endingElement)
                .Select(ac => document.GetElement(ac))
                .ToList();
            if (ad == null) {
                Logger.Log(StringTable.PathNotFoundMessage());
                return;
            }

            // The domain must be known before the rows are built, because the flow and pressure
            // specs are chosen from it.
            ExportFormat ae = DetermineSystemDomain(ad);
            List<ElementContext> ah = BuildElementRecords(ad);
            List<ITagSet> ai = BuildExportRows(document, ah, ae, z);
            WriteWorkbook(ai, aa, ab, z);
        }

        /// <summary>
        /// Builds one record per element, except MEP curves that span several sections. A non-curve
        /// gets a record with no section. A curve with fewer than two section pairs gets one record
        /// with its first section, or with no section if it has none. At either end of the path
        /// every pair is emitted. Inside the path only the pairs between the neighbours are
        /// emitted. If neither orientation matches, the curve adds no record.
        /// </summary>
        private static List<ElementContext> BuildElementRecords(List<Element> w) {
            List<ElementContext> x = new List<ElementContext>();
            for (int z = 0; z < w.Count; z++) {
                Element aa = w[z];
                if (aa is MEPCurve) {
                    MEPCurve ac = aa as MEPCurve;
                    List<ElementContext> ad = ac.GetSystemPathRecords();
                    if (ad.Count < 2)
                        x.Add(new ElementContext {
                            PrimaryElement = aa,
                            MepSection = ad?.FirstOrDefault()?.MepSection
                        });
                    else {
                        // ElementAtOrDefault returns null past either end, so the first and last
                        // elements of the path take the branch that emits all pairs.
                        Element ae = w.ElementAtOrDefault(z - 1);
                        Element ah = w.ElementAtOrDefault(z + 1);
                        if (ae == null || ah == null)
                            foreach (ElementContext ai in ad)
                                x.Add(new ElementContext {
                                    PrimaryElement = aa, MepSection = ai.MepSection
                                });
                        else {
                            // Forward orientation: the previous neighbour starts a pair and the
                            // next one ends a pair. For example, a match at pair 1 and pair 3
                            // emits the sections of pairs 1, 2 and 3.
                            int aj = ad.FindIndex(sr => (sr?.SecondaryElement)?.Id.Value == ae.Id.Value);
                            int ao = ad.FindIndex(sr => sr?.TertiaryElement?.Id.Value == ah.Id.Value);
                            if (aj != -1 && ao != -1)
                                for (int ap = aj; ap <= ao; ap++)
                                    x.Add(new ElementContext
                                        {PrimaryElement = aa, MepSection = ad[ap].MepSection});
                            else {
                                // Reverse orientation: the path runs against the system order, so
                                // the indices are swapped and the sections are emitted from the
                                // last pair back to the first.
                                aj = ad.FindIndex(sr => sr?.SecondaryElement?.Id.Value == ah.Id.Value);
                                ao = ad.FindIndex(sr => sr?.TertiaryElement?.Id.Value == ae.Id.Value);
                                if (aj != -1 && ao != -1)
                                    for (int @as = ao; @as >= aj; @as--)
                                        x.Add(new ElementContext
                                            {PrimaryElement = aa, MepSection = ad[@as].MepSection});
                            }
                        }
                    }
                } else
                    x.Add(new ElementContext {PrimaryElement = aa});
            }

            return x;
        }

        /// <summary>
        /// First collects every section of the curve's system whose element ids include this curve.
        /// It then walks consecutive pairs of system elements and records the first collected
        /// section that holds both elements of a pair. Pairs sharing no section are skipped.
        /// PrimaryElement stays unset on these records.
        /// </summary>
        private static List<ElementContext> GetSystemPathRecords(this MEPCurve w) {
            MEPSystem x = w.MEPSystem;
            List<Autodesk.Revit.DB.Mechanical.MEPSection> z = new List<Autodesk.Revit.DB.Mechanical.MEPSection>();
            for (int ac = 0; ac < x.SectionsCount; ac++) {
                Autodesk.Revit.DB.Mechanical.MEPSection ad = x.GetSectionByIndex(ac);
                foreach (ElementId ah in ad.GetElementIds()) {
                    if (ElementExtensions2.ToLongId(ah) ==
                        ElementExtensions2.ToLongId(w.Id))
                        z.Add(ad);
                }
            }

            List<Element> aa = w.GetSystemElements();
            List<ElementContext> ab = new List<ElementContext>();
            // Starting at 1 pairs each element with the one before it, so N elements yield at most
            // N-1 records.
            for (int ak = 1; ak < aa.Count; ak++) {
                Element al = aa[ak - 1];
                Element am = aa[ak];
                foreach (Autodesk.Revit.DB.Mechanical.MEPSection ao in z) {
                    var ap = ao.GetElementIds().Select(e => ElementExtensions2.ToLongId(e)).ToList();
                    if (ap.Contains(
                            ElementExtensions2.ToLongId(al
                                .Id)) &&
                        ap.Contains(
                            ElementExtensions2.ToLongId(am
                                .Id))) {
                        var @as = new ElementContext {SecondaryElement = al, TertiaryElement = am, MepSection = ao};
                        ab.Add(@as);
                        // Only the first section holding both elements is kept for a pair.
                        break;
                    }
                }
            }

            return ab;
        }

        /// <summary>
        /// Keeps only the curves and family instances from the connected elements, in the order
        /// GetConnectedElements returns them.
        /// </summary>
        private static List<Element> GetSystemElements(this Element w) {
            List<Element> x = ElementExtensions2.GetConnectedElements(w);
            return x.Where(e => e is MEPCurve || e is FamilyInstance).ToList();
        }

        /// <summary>
        /// The first row holds the headers and each record adds one row. The angle spec is only
        /// created for metric output, where SecondarySlots rows use it for the connector angle.
        /// </summary>
        private static List<ITagSet> BuildExportRows(this Document w, List<ElementContext> x,
            ExportFormat z, Visibility2 aa) {
            List<ITagSet> ab = new List<ITagSet>();
            var ac = CreateFlowSpec(w, z);
            var ad = CreatePressureSpec(w, z);
            var ae = CreateLengthSpec(w);
            UnitSpec ah = aa == Visibility2.Metric ? CreateAngleSpec(w) : null;
            ITagSet ai = aa == Visibility2.Metric
                ? new SecondarySlots()
                : new PrimarySlots();
            InitializeRow(ai, ac, ad, ae, ah, aa);
            ab.Add(ai);
            for (int ak = 0; ak < x.Count; ak++) {
                Element al = x.ElementAtOrDefault(ak)?.PrimaryElement;
                Autodesk.Revit.DB.Mechanical.MEPSection am = x.ElementAtOrDefault(ak)?.MepSection;
                ITagSet an = aa == Visibility2.Metric
                    ? new SecondarySlots()
                    : new PrimarySlots();
                // Tag1 holds the element id and Tag3 its type name. Tag2 gets the section number
                // only when the record has a section.
                an.Tag1 = ElementExtensions2.ToLongId(al.Id);
                an.Tag3 = ElementExtensions2.GetTypeDisplayName(al);
                if (am != null)
                    an.Tag2 = am.Number;

                an.SetFlowValue(al, am, z, ac);
                an.SetOffsetValue(al, z, ad);
                an.SetSizeValues(al, ae);
                an.SetSegmentLength(al, am, ae);
                an.SetDescription(al);
                if (aa == Visibility2.Metric
                    && an is SecondarySlots) {
                    // Neighbours come from the record list, not the element list, so a curve split
                    // over several records can be its own neighbour.
                    Element @as = x.ElementAtOrDefault(ak - 1)?.PrimaryElement;
                    Element at = x.ElementAtOrDefault(ak + 1)?.PrimaryElement;
                    (an as SecondarySlots)?.SetConnectorInfo(al, @as, at, ah);
                }

                ab.Add(an);
            }

            return ab;
        }

        /// <summary>
        /// Tag6 to Tag9 all take the length header because width, height, diameter and segment
        /// length share the length spec. BetaSlot13 falls back to Text9 when no angle spec was
        /// made.
        /// </summary>
        private static void InitializeRow(this ITagSet w, UnitSpec x,
            UnitSpec z,
            UnitSpec aa, UnitSpec ab, Visibility2 ac) {
            w.Tag1 = StringTable.Text9();
            w.Tag2 = StringTable.Text9();
            w.Tag3 = StringTable.Text9();
            w.Tag4 = x.Header;
            w.Tag5 = z.Header;
            w.Tag6 = aa.Header;
            w.Tag7 = aa.Header;
            w.Tag8 = aa.Header;
            w.Tag9 = aa.Header;
            w.Tag10 = StringTable.Text9();
            w.Tag11 = StringTable.Text9();
            if (ac == Visibility2.Metric && w is SecondarySlots d) {
                d.BetaSlot10 = StringTable.Text9();
                d.BetaSlot12 = StringTable.Text9();
                d.BetaSlot13 = ab?.Header ?? StringTable.Text9();
            }
        }

        /// <summary>
        /// A curve takes its section's flow. A family instance takes the largest flow among its End
        /// connectors, so flows of 0.1 and 0.3 give 0.3. A zero result leaves Tag4 unset, so a true
        /// zero flow prints the same as a missing one.
        /// </summary>
        private static void SetFlowValue(this ITagSet w, Element x,
            Autodesk.Revit.DB.Mechanical.MEPSection z, ExportFormat aa, UnitSpec ab) {
            double ac = 0;
            if (x is MEPCurve && z != null)
                ac = z.Flow;
            else if (x is FamilyInstance)
                ac = ElementExtensions2.GetConnectors(x)
                    .Where(c => c.ConnectorType == ConnectorType.End)
                    .OrderBy(c => c.Flow).LastOrDefault()?.Flow ?? 0;

            if (ac != 0)
                w.Tag4 = UnitHelper.FormatValue(ElementBuilders.ConvertFromInternal(ac, ab.Unit),
                    ab.Format, x.Document);
        }

        /// <summary>
        /// ExportFormat.Value4 selects piping flow and Value3 air flow. Any other domain passes a
        /// null spec id to UnitSpec.
        /// </summary>
        private static UnitSpec CreateFlowSpec(this Document w, ExportFormat x) {
            ForgeTypeId z = null;
            if (x == ExportFormat.Value4) z = SpecTypeId.Flow;

            if (x == ExportFormat.Value3) z = SpecTypeId.AirFlow;

            return new UnitSpec(z, w);
        }

        /// <summary>
        /// Chosen the same way as the flow spec: piping pressure for Value4, HVAC pressure for
        /// Value3, and null otherwise.
        /// </summary>
        private static UnitSpec CreatePressureSpec(this Document w, ExportFormat x) {
            ForgeTypeId z = null;
            if (x == ExportFormat.Value4) z = SpecTypeId.PipingPressure;

            if (x == ExportFormat.Value3) z = SpecTypeId.HvacPressure;

            return new UnitSpec(z, w);
        }

        private static UnitSpec CreateLengthSpec(this Document w) {
            return new UnitSpec(SpecTypeId.Length, w);
        }

        private static UnitSpec CreateAngleSpec(this Document w) {
            return new UnitSpec(SpecTypeId.Angle, w);
        }

        /// <summary>
        /// Reads the first built-in parameter and falls back to the second when it is NaN. When
        /// both are NaN, Tag5 stays empty. The value is converted with the pressure spec passed in
        /// by BuildExportRows and formatted with that spec's symbol and precision.
        /// </summary>
        private static void SetOffsetValue(this ITagSet w, Element x, ExportFormat z,
            UnitSpec aa) {
            double ab = ElementExtensions2.GetDoubleBuiltInParameter(x, (BuiltInParameter)(-1114108), false);
            if (double.IsNaN(ab))
                ab = ElementExtensions2.GetDoubleBuiltInParameter(x,
                    (BuiltInParameter)(-1140282), false);

            if (double.IsNaN(ab)) return;

            w.Tag5 = VisualTreeHelper2.FormatValue(ElementBuilders.ConvertFromInternal(ab, aa.Unit),
                aa.Symbol, aa.Precision, 4);
        }

        /// <summary>
        /// A rectangular curve fills width and height. SecondarySlots rows also get the
        /// larger-to-smaller ratio rounded to 2 places, so 400 by 200 gives 2 either way round. A
        /// round curve fills only the diameter. Other profiles and non-curve elements leave the
        /// size cells empty.
        /// </summary>
        private static void SetSizeValues(this ITagSet w, Element x,
            UnitSpec z) {
            if (x is MEPCurve) {
                MEPCurve ab = x as MEPCurve;
                if (ElementExtensions2.GetProfileType(ab) == ConnectorProfileType.Rectangular) {
                    double ad = ab.Width;
                    double ae = ab.Height;
                    double ah = ElementBuilders.ConvertFromInternal(ad, z.Unit);
                    double ai = ElementBuilders.ConvertFromInternal(ae, z.Unit);
                    double aj = ah > ai ? ah / ai : ai / ah;
                    w.Tag6 = UnitHelper.FormatValue(ah, z.Format, x.Document);
                    w.Tag7 = UnitHelper.FormatValue(ai, z.Format, x.Document);
                    if (w is SecondarySlots) (w as SecondarySlots).BetaSlot10 = Cloner.RoundTo(aj, 2);
                } else if (ElementExtensions2.GetProfileType(ab) == ConnectorProfileType.Round) {
                    double am = ab.Diameter;
                    double an = ElementBuilders.ConvertFromInternal(am, z.Unit);
                    w.Tag8 = UnitHelper.FormatValue(an, z.Format, x.Document);
                }
            }
        }

        /// <summary>
        /// The length is the element's segment within the record's section, so elements without a
        /// section get no length.
        /// </summary>
        private static void SetSegmentLength(this ITagSet w, Element x,
            Autodesk.Revit.DB.Mechanical.MEPSection z, UnitSpec aa) {
            if (z != null) {
                double ac = z.GetSegmentLength(x.Id);
                double ad = ElementBuilders.ConvertFromInternal(ac, aa.Unit);
                w.Tag9 = UnitHelper.FormatValue(ad, aa.Format, x.Document);
            }
        }

        private static void SetDescription(this ITagSet w, Element x) {
            // Tag10 keeps its previous value when the parameter returns null.
            string z = ElementExtensions2.GetStringParameter(x, (BuiltInParameter)(-1114240));
            if (z != null)
                w.Tag10 = z;
        }

        /// <summary>
        /// For each connector of the element, looks for the first one joined to the previous
        /// neighbour and the first one joined to the next neighbour. The checks on ac and ad stop
        /// each search once it has matched. With both found, the text is both shapes joined by
        /// ShapeSeparator. With one found, it is that shape alone. With none found, it is null.
        /// </summary>
        private static void SetConnectorInfo(this SecondarySlots w, Element x, Element z, Element aa,
            UnitSpec ab) {
            Connector ac = null;
            Connector ad = null;
            string ae = null;
            string ah = null;
            foreach (Connector ai in ElementExtensions2.GetConnectors(x)) {
                if (z != null && ac == null)
                    foreach (Connector aj in ElementExtensions2.GetConnectors(z))
                        if (ai.IsConnectedTo(aj)) {
                            ac = ai;
                            ae = ac.Shape.ToString();
                            break;
                        }

                if (aa != null && ad == null)
                    foreach (Connector ao in ElementExtensions2.GetConnectors(aa))
                        if (ai.IsConnectedTo(ao)) {
                            ad = ai;
                            ah = ad.Shape.ToString();
                            break;
                        }
            }

            string ax;
            if (ac == null)
                ax = ah;
            else if (ad == null)
                ax = ae;
            else
                ax = $"{ae}{StringTable.ShapeSeparator()}{ah}";

            if (ac != null && ad != null) {
                // AngleTo between the two connector Z axes gives radians from 0 to π.
                // Opposite-facing connectors, as on a straight run, give π before conversion to
                // the angle spec's unit.
                double ay = ac.CoordinateSystem.BasisZ.AngleTo(ad.CoordinateSystem.BasisZ);
                double az = ElementBuilders.ConvertFromInternal(ay, ab.Unit);
                w.BetaSlot13 = UnitHelper.FormatValue(az, ab.Format, x.Document);
            }

            w.BetaSlot12 = ax;
        }

        /// <summary>
        /// Nothing is written when the path is blank. The path is split into directory and file
        /// name, and the table is named after the Visibility2 value. Opening the file through the
        /// shell happens only when z is true. It has its own catch, so a failure to open is
        /// reported separately from an export failure.
        /// </summary>
        private static void WriteWorkbook(this List<ITagSet> w, string x, bool z,
            Visibility2 aa) {
            if (!string.IsNullOrWhiteSpace(x))
                try {
                    ExcelConverter ac = new ExcelConverter(new ExportPath
                        {Directory = System.IO.Path.GetDirectoryName(x), FileName = System.IO.Path.GetFileName(x)});
                    TableDefinition ad = new TableDefinition {Name = aa.ToString()};
                    ac.WriteRecords(w, StringTable.Text9(), LookupMode.Value6, ad);
                    if (z)
                        try {
                            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                                {FileName = x, UseShellExecute = true});
                        } catch (Exception ah) {
                            TaskDialog.Show(StringTable.OpenFileErrorTitle(), $"{StringTable.OpenFileErrorPrefix()}{x}{StringTable.OpenFileErrorMiddle()}{ah.Message}");
                        }
                } catch (Exception ai) {
                    TaskDialog.Show(StringTable.ExportErrorTitle(), $"{StringTable.ExportErrorPrefix()}{ai.Message}");
                }
        }

        /// <summary>
        /// Reads the "Size Lookup" parameter of each element's type. Any "Pipe" makes it Value4
        /// even if ducts are present too; otherwise any "Duct" makes it Value3, and Value0 is
        /// returned when neither matches. Null elements, types or parameters are passed over by the
        /// null-conditional chain.
        /// </summary>
        private static ExportFormat DetermineSystemDomain(this List<Element> w) {
            if (w.Any(u => u?.Document.GetElement(u.GetTypeId())?.LookupParameter("Size Lookup")?.AsString() == "Pipe"))
                return ExportFormat.Value4;

            if (w.Any(v => v?.Document.GetElement(v.GetTypeId())?.LookupParameter("Size Lookup")?.AsString() == "Duct"))
                return ExportFormat.Value3;

            return ExportFormat.Value0;
        }
    }
}
