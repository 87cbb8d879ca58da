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
using ShapeExtensions = Geometry.Sections.ShapeExtensions;
using DynamicBinding;
using BondOps = GraphBuilding.BondOps;
using IPositionArray = App.Portfolio.ILevelSource;

namespace Geometry4
{
    /// <summary>
    /// Class that holds the functions that build the parts of an analysis model
    /// </summary>
    public static partial class ModelFactory
    {
        #region Supports

        /// <summary>
        /// Function that defines a new point support condition
        /// </summary>
        /// <param name="name">Name of the support</param>
        /// <returns>A support fixed in every direction at both ends</returns>
        public static App.Styling.Label2 CreateFixFixSupport(string name = "FixFix")
        {
            // Both ends get their own restraint from CreateFixRestraint, so changing one end of
            // the returned support later does not change the other; the restraint names come from
            // the string table, while name only labels the support itself.
            return new App.Styling.Label2()
            {
                Start2 = CreateFixRestraint(StringTable.CachedString4117()),
                End = CreateFixRestraint(StringTable.CachedString4117()),
                Description = name
            };
        }

        /// <summary>
        /// Function that defines a new point support condition
        /// </summary>
        /// <param name="name">Name of the support</param>
        /// <returns>A support pinned at both ends</returns>
        public static App.Styling.Label2 CreatePinPinSupport(string name = "PinPin")
        {
            // The end restraint is built separately from the start so that the extra fixity set on
            // the next line applies to the end alone.
            AxisStyle end = CreatePinRestraint(StringTable.CachedString4118());
            // LabelStyle is the fourth direction slot, the one CreateDofRestraintFromValues fills
            // from index 3; setting it to Fixed adds that direction to the three that
            // CreatePinRestraint fixes, on the end only.
            end.LabelStyle = KeyCode.Fixed;
            return new App.Styling.Label2()
            {
                Start2 = CreatePinRestraint(StringTable.CachedString4118()),
                End = end,
                Description = name
            };
        }

        /// <summary>
        /// Function that defines a new point support condition
        /// </summary>
        /// <param name="name">Name of the support</param>
        /// <returns>A support pinned at the start and sliding at the end</returns>
        public static App.Styling.Label2 CreatePinSlipSupport(string name = "PinSlip")
        {
            // The start is a pin restraint with the fourth direction slot (LabelStyle) also fixed,
            // matching the end of CreatePinPinSupport.
            AxisStyle start = CreatePinRestraint(StringTable.CachedString4118());
            start.LabelStyle = KeyCode.Fixed;
            // The end comes from CreateDofRestraint(false, true, true, false, false, false), so
            // only the second and third directions (TickStyle, GridStyle) are fixed and the other
            // four are Free.
            return new App.Styling.Label2()
            {
                Start2 = start,
                End = CreateDofRestraint(false, true, true, false, false, false, StringTable.CachedString4119()),
                Description = name
            };
        }

        /// <summary>
        /// Function that defines a new spring support condition
        /// </summary>
        /// <param name="name">Name of the support</param>
        /// <param name="fixities">List of booleans that indicate which directions are fixed</param>
        /// <param name="stiffnesses">List of doubles that indicate the stiffness of each direction</param>
        /// <returns>A restraint that accepts a combination of fixed, released and spring conditions</returns>
        public static AxisStyle CreateDofRestraintFromValues(string name, List<bool> fixities, List<double> stiffnesses)
        {
            // Null or empty lists are reported by the Cloner helper and give null before the
            // length check runs.
            if (Cloner.IsNullOrEmpty(fixities, StringTable.Text010(), StringTable.CachedString4120()) || Cloner.IsNullOrEmpty(stiffnesses, StringTable.Text010(), StringTable.CachedString4120())) return null;
            // Exactly six entries are needed in each list, one per direction in the order
            // LineStyle, TickStyle, GridStyle, LabelStyle, BorderStyle, FillStyle; any other count
            // is logged and yields null.
            if (fixities.Count != 6 || stiffnesses.Count != 6)
            {
                Logger.Error(StringTable.CachedString4121());
                return null;
            }

            // Each direction is Fixed when its fixity flag is true; otherwise it is Free when its
            // stiffness is exactly zero and Spring for any other value. For example fixities
            // [true, false, false, …] with stiffnesses [0, 0, 5000, …] give LineStyle Fixed,
            // TickStyle Free and GridStyle Spring. All six stiffnesses are copied to Minimum
            // through Spacing whatever the fixity, so a fixed direction still carries its number.
            return new AxisStyle()
            {
                Description = name,
                LineStyle = fixities[0] ? KeyCode.Fixed : stiffnesses[0] == 0 ? KeyCode.Free : KeyCode.Spring,
                TickStyle = fixities[1] ? KeyCode.Fixed : stiffnesses[1] == 0 ? KeyCode.Free : KeyCode.Spring,
                GridStyle = fixities[2] ? KeyCode.Fixed : stiffnesses[2] == 0 ? KeyCode.Free : KeyCode.Spring,
                LabelStyle = fixities[3] ? KeyCode.Fixed : stiffnesses[3] == 0 ? KeyCode.Free : KeyCode.Spring,
                BorderStyle = fixities[4] ? KeyCode.Fixed : stiffnesses[4] == 0 ? KeyCode.Free : KeyCode.Spring,
                FillStyle = fixities[5] ? KeyCode.Fixed : stiffnesses[5] == 0 ? KeyCode.Free : KeyCode.Spring,
                Minimum = stiffnesses[0],
                Maximum = stiffnesses[1],
                Interval = stiffnesses[2],
                MinorInterval = stiffnesses[3],
                MajorInterval = stiffnesses[4],
                Spacing = stiffnesses[5]
            };
        }

        /// <summary>
        /// Function that defines a new restraint condition
        /// </summary>
        /// <param name="ux">True if this direction is fixed</param>
        /// <param name="uy">True if this direction is fixed</param>
        /// <param name="uz">True if this direction is fixed</param>
        /// <param name="rx">True if this direction is fixed</param>
        /// <param name="ry">True if this direction is fixed</param>
        /// <param name="rz">True if this direction is fixed</param>
        /// <param name="name">Name of the restraint</param>
        /// <returns>A restraint with fixed or released directions</returns>
        public static AxisStyle CreateDofRestraint(bool ux, bool uy, bool uz, bool rx, bool ry, bool rz, string name = "")
        {
            // Each flag maps to one direction slot in the same order as
            // CreateDofRestraintFromValues: true gives Fixed and false gives Free; this builder
            // never produces a Spring state and sets no stiffness values.
            return new AxisStyle()
            {
                Description = name,
                LineStyle = ux ? KeyCode.Fixed : KeyCode.Free,
                TickStyle = uy ? KeyCode.Fixed : KeyCode.Free,
                GridStyle = uz ? KeyCode.Fixed : KeyCode.Free,
                LabelStyle = rx ? KeyCode.Fixed : KeyCode.Free,
                BorderStyle = ry ? KeyCode.Fixed : KeyCode.Free,
                FillStyle = rz ? KeyCode.Fixed : KeyCode.Free
            };
        }

        /// <summary>
        /// Function that defines a new restraint condition
        /// </summary>
        /// <param name="name">Name of the restraint</param>
        /// <returns>A restraint that is fixed in all directions</returns>
        public static AxisStyle CreateFixRestraint(string name = "Fix")
        {
            // All six direction slots are set to Fixed; the numeric stiffness properties are left
            // at the type's default.
            return new AxisStyle()
            {
                Description = name,
                LineStyle = KeyCode.Fixed,
                TickStyle = KeyCode.Fixed,
                GridStyle = KeyCode.Fixed,
                LabelStyle = KeyCode.Fixed,
                BorderStyle = KeyCode.Fixed,
                FillStyle = KeyCode.Fixed
            };
        }

        /// <summary>
        /// Function that defines a new restraint condition
        /// </summary>
        /// <param name="name">Name of the restraint</param>
        /// <returns>A restraint that is free in all directions</returns>
        public static AxisStyle CreateReleaseRestraint(string name = "Release")
        {
            // All six direction slots are set to Free, the counterpart of CreateFixRestraint.
            return new AxisStyle()
            {
                Description = name,
                LineStyle = KeyCode.Free,
                TickStyle = KeyCode.Free,
                GridStyle = KeyCode.Free,
                LabelStyle = KeyCode.Free,
                BorderStyle = KeyCode.Free,
                FillStyle = KeyCode.Free
            };
        }

        /// <summary>
        /// Function that defines a new restraint condition
        /// </summary>
        /// <param name="name">Name of the restraint</param>
        /// <returns>A restraint that is fixed in all translational directions</returns>
        public static AxisStyle CreatePinRestraint(string name = "Pin")
        {
            // Only the first three slots (LineStyle, TickStyle, GridStyle) are set to Fixed;
            // LabelStyle, BorderStyle and FillStyle keep the type's default. The support builders
            // above that want one more fixed slot set LabelStyle afterwards.
            return new AxisStyle()
            {
                Description = name,
                LineStyle = KeyCode.Fixed,
                TickStyle = KeyCode.Fixed,
                GridStyle = KeyCode.Fixed
            };
        }

        #endregion

        #region Beam Ends

        /// <summary>
        /// Function that defines a new end condition
        /// </summary>
        /// <param name="name">Name of the condition</param>
        /// <param name="flags">List of twelve booleans with the state of each degree of freedom</param>
        /// <returns>The end condition</returns>
        public static ChartFlags CreateBeamEndFlags(string name, List<bool> flags)
        {
            // A null or empty list is reported by the Cloner helper and gives null.
            if (Cloner.IsNullOrEmpty(flags, StringTable.Text010(), StringTable.CachedString4122())) return null;

            // The list must hold exactly twelve flags; any other count is logged and yields null
            // rather than filling missing flags with false.
            if (flags.Count != 12)
            {
                Logger.Error(StringTable.CachedString4123());
                return null;
            }

            // Flags are read by position: index 0 to 11 map to IsVisible, IsEnabled, IsLocked,
            // IsSelected, IsHovered, IsFocused, IsReadOnly, IsExpanded, IsCollapsed, IsDirty,
            // IsPinned and IsFrozen. The named end builders below use this same order, so changing
            // it here changes the meaning of every preset.
            return new ChartFlags()
            {
                IsVisible = flags[0],
                IsEnabled = flags[1],
                IsLocked = flags[2],
                IsSelected = flags[3],
                IsHovered = flags[4],
                IsFocused = flags[5],
                IsReadOnly = flags[6],
                IsExpanded = flags[7],
                IsCollapsed = flags[8],
                IsDirty = flags[9],
                IsPinned = flags[10],
                IsFrozen = flags[11],

                Description = name
            };
        }

        /// <summary>
        /// Function that defines a new end condition
        /// </summary>
        /// <param name="name">Name of the condition</param>
        /// <returns>An end condition with every degree of freedom fixed</returns>
        public static ChartFlags CreateFixedBeamEnds(string name = "Fixed")
        {
            // Every one of the twelve flags is true, the same result as CreateBeamEndFlags with a
            // list of twelve trues.
            return new ChartFlags()
            {
                IsVisible = true,
                IsEnabled = true,
                IsLocked = true,
                IsSelected = true,
                IsHovered = true,
                IsFocused = true,
                IsReadOnly = true,
                IsExpanded = true,
                IsCollapsed = true,
                IsDirty = true,
                IsPinned = true,
                IsFrozen = true,

                Description = name
            };
        }

        /// <summary>
        /// Function that defines a new end condition
        /// </summary>
        /// <param name="name">Name of the condition</param>
        /// <returns>An end condition with the first nine degrees of freedom fixed</returns>
        public static ChartFlags CreatePinnedBeamEnds(string name = "Pinned")
        {
            // A fresh bool array starts all false, so only the entries set in the loop below
            // become true.
            bool[] flags = new bool[12];

            // Positions 0 to 8 are set true and positions 9, 10 and 11 (IsDirty, IsPinned,
            // IsFrozen) stay false.
            for (int i = 0; i < 9; i++)
            {
                flags[i] = true;
            }

            // The array always has twelve entries, so the count check in CreateBeamEndFlags passes
            // and the call does not return null here.
            ChartFlags ends = CreateBeamEndFlags(name, flags.ToList());

            return ends;
        }

        /// <summary>
        /// Sets flags at positions 0, 3, 4, 10 and 11 in the CreateBeamEndFlags order; the other
        /// seven are left at the type's default.
        /// </summary>
        public static ChartFlags CreateXPlateEnds(string name = "x-Plate")
        {
            return new ChartFlags()
            {
                IsVisible = true,
                IsSelected = true,
                IsHovered = true,
                IsPinned = true,
                IsFrozen = true,
                Description = name
            };
        }

        /// <summary>
        /// Same as CreateXPlateEnds but without positions 10 and 11, leaving positions 0, 3 and 4.
        /// Each Pin preset below keeps the full preset's flags in positions 0 to 8 and drops those
        /// in 9 to 11, as CreatePinnedBeamEnds does.
        /// </summary>
        public static ChartFlags CreateXPlatePinEnds(string name = "x-Plate Pin")
        {
            return new ChartFlags()
            {
                IsVisible = true,
                IsSelected = true,
                IsHovered = true,
                Description = name
            };
        }

        /// <summary>
        /// Sets positions 0, 1, 4, 6 and 11 (IsVisible, IsEnabled, IsHovered, IsReadOnly,
        /// IsFrozen).
        /// </summary>
        public static ChartFlags CreateXyPlaneEnds(string name = "xy-Plane")
        {
            return new ChartFlags()
            {
                IsVisible = true,
                IsHovered = true,
                IsEnabled = true,
                IsReadOnly = true,
                IsFrozen = true,
                Description = name
            };
        }

        /// <summary>
        /// The xy-Plane preset without position 11, leaving positions 0, 1, 4 and 6.
        /// </summary>
        public static ChartFlags CreateXyPlanePinEnds(string name = "xy-Plane Pin")
        {
            return new ChartFlags()
            {
                IsVisible = true,
                IsHovered = true,
                IsEnabled = true,
                IsReadOnly = true,
                Description = name
            };
        }

        /// <summary>
        /// Sets positions 1, 5, 6, 9 and 11 (IsEnabled, IsFocused, IsReadOnly, IsDirty, IsFrozen).
        /// </summary>
        public static ChartFlags CreateYPlateEnds(string name = "y-Plate")
        {
            return new ChartFlags()
            {
                IsEnabled = true,
                IsFocused = true,
                IsReadOnly = true,
                IsDirty = true,
                IsFrozen = true,
                Description = name
            };
        }

        /// <summary>
        /// The y-Plate preset without positions 9 and 11, leaving positions 1, 5 and 6.
        /// </summary>
        public static ChartFlags CreateYPlatePinEnds(string name = "y-Plate Pin")
        {
            return new ChartFlags()
            {
                IsEnabled = true,
                IsFocused = true,
                IsReadOnly = true,
                Description = name
            };
        }

        /// <summary>
        /// Sets positions 2, 7, 8, 9 and 10 (IsLocked, IsExpanded, IsCollapsed, IsDirty, IsPinned).
        /// </summary>
        public static ChartFlags CreateZPlateEnds(string name = "z-Plate")
        {
            return new ChartFlags()
            {
                IsLocked = true,
                IsExpanded = true,
                IsCollapsed = true,
                IsDirty = true,
                IsPinned = true,
                Description = name
            };
        }

        /// <summary>
        /// Sets positions 1, 2, 5, 7 and 9 (IsEnabled, IsLocked, IsFocused, IsExpanded, IsDirty).
        /// </summary>
        public static ChartFlags CreateYzPlaneEnds(string name = "yz-Plane")
        {
            return new ChartFlags()
            {
                IsEnabled = true,
                IsFocused = true,
                IsLocked = true,
                IsExpanded = true,
                IsDirty = true,
                Description = name
            };
        }

        /// <summary>
        /// The yz-Plane preset without position 9, leaving positions 1, 2, 5 and 7.
        /// </summary>
        public static ChartFlags CreateYzPlanePinEnds(string name = "yz-Plane Pin")
        {
            return new ChartFlags()
            {
                IsEnabled = true,
                IsFocused = true,
                IsLocked = true,
                IsExpanded = true,
                Description = name
            };
        }

        /// <summary>
        /// The z-Plate preset without positions 9 and 10, leaving positions 2, 7 and 8.
        /// </summary>
        public static ChartFlags CreateZPlatePinEnds(string name = "z-Plate Pin")
        {
            return new ChartFlags()
            {
                IsLocked = true,
                IsExpanded = true,
                IsCollapsed = true,
                Description = name
            };
        }

        /// <summary>
        /// Sets positions 0, 2, 3, 8 and 10 (IsVisible, IsLocked, IsSelected, IsCollapsed,
        /// IsPinned).
        /// </summary>
        public static ChartFlags CreateZxPlaneEnds(string name = "zx-Plane")
        {
            return new ChartFlags()
            {
                IsVisible = true,
                IsSelected = true,
                IsLocked = true,
                IsCollapsed = true,
                IsPinned = true,
                Description = name
            };
        }

        /// <summary>
        /// The zx-Plane preset without position 10, leaving positions 0, 2, 3 and 8.
        /// </summary>
        public static ChartFlags CreateZxPlanePinEnds(string name = "zx-Plane Pin")
        {
            return new ChartFlags()
            {
                IsVisible = true,
                IsSelected = true,
                IsLocked = true,
                IsCollapsed = true,
                Description = name
            };
        }

        #endregion

        #region Members

        /// <summary>
        /// Function that defines a new straight member
        /// </summary>
        /// <param name="line">Line defining the geometry of the member</param>
        /// <param name="section">Section of the member</param>
        /// <param name="rotation">Rotation of the member</param>
        /// <param name="support">End conditions of the member</param>
        /// <param name="kind">Type of the member</param>
        /// <param name="name">Name of the member</param>
        /// <returns>A straight member</returns>
        public static DataRecord CreateFrameMember(LineSegment line, IAnalysisMetrics section = null, double rotation = 0,
            App.Styling.Label2 support = null, FillKind kind = FillKind.Beam, string name = "")
        {
            // A null line is reported and gives null; the section, support and name are not
            // checked.
            if (GeometryExtensions3.ReportIfNull(line, StringTable.Text010(), StringTable.CachedString4124())) return null;

            // The line's two end points are cast to Route and become the member's primary and
            // secondary keys, so the member's geometry is the line's end points. With no support
            // given, a new fixed-fixed support is made for each member rather than one shared
            // object. The rotation angle is stored in Weight.
            return new DataRecord()
            {
                Description = name,
                PrimaryKey = (Route)line.First,
                SecondaryKey = (Route)line.Second,
                Schedule = section,
                Rules = support ?? CreateFixFixSupport(StringTable.CachedString4125()),
                Category = kind,
                Weight = rotation
            };
        }

        #endregion

        #region Nodes and Regions

        /// <summary>
        /// Wraps a frame in a Route: the frame's Rotation becomes Source, the frame itself cast to
        /// AxisSet becomes Target, and the optional restraint is kept in Extra. A null frame is
        /// reported and gives null.
        /// </summary>
        public static Route CreateNode(Frame2 frame, string name = "", AxisStyle restraint = null)
        {
            if (GeometryExtensions3.ReportIfNull(frame, StringTable.Text010(), StringTable.CachedString4127())) return null;

            return new Route()
            {
                Source = frame.Rotation,
                Target = (AxisSet)frame,
                Description = name,
                Extra = restraint
            };
        }

        /// <summary>
        /// Turns one closed curve into a polygon whose items are links to the curve's parts.
        /// </summary>
        public static Group2 CreatePolygon(Curve2 outline)
        {
            // The outline must close within a tolerance of 1e-06; a null outline is reported by
            // the null check, and an open one is logged as an error, both giving null.
            if (GeometryExtensions3.ReportIfNull(outline, StringTable.Text010(), StringTable.CachedString4128())) return null;
            else if (GeometryExtensions3.IsClosedLoop(outline, 1e-06))
                return new Group2()
                {
                    Items = GeometryExtensions3.ExpandInstrument(outline)
                        .Select(x => new RecordLink { Anchor = x })
                        .ToList()
                };
            else
            {
                Logger.Error(StringTable.CachedString4129());
                return null;
            }
        }

        /// <summary>
        /// Builds a polygon from several curves that together must form one closed loop.
        /// </summary>
        public static Group2 CreatePolygon(IEnumerable<Curve2> curves)
        {
            // A null or empty sequence, or any null curve in it, is reported and gives null before
            // any geometry work is done.
            if (Cloner.IsNullOrEmpty(curves, StringTable.Text010(), StringTable.CachedString4128()) ||
                curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString4128()))) return null;

            // End points closer than 1e-06 are joined into chains. Zero chains and more than one
            // chain are both errors, so the curves must join into exactly one chain, and that
            // chain must then be closed.
            List<CompositeCurve> chains = GeometryExtensions.MergeCloseChains(curves.ToList(), 1e-06);
            if (chains.Count == 0)
            {
                Logger.Error(StringTable.CachedString3378());
                return null;
            }
            else if (chains.Count > 1)
            {
                Logger.Error(StringTable.CachedString3379());
                return null;
            }
            else if (GeometryExtensions3.IsClosedLoop(chains[0], 1e-06))
                return new Group2()
                {
                    Items = curves.Select(x => new RecordLink { Anchor = x }).ToList()
                };
            else
            {
                Logger.Error(StringTable.CachedString4130());
                return null;
            }
        }

        /// <summary>
        /// Stores the outline, optional details and length as a Track without checking that the
        /// outline is closed; only a null outline is rejected.
        /// </summary>
        public static Track CreateSection(CompositeCurve outline, IEdgeReference details = null, double length = 0)
        {
            if (GeometryExtensions3.ReportIfNull(outline, StringTable.Text010(), StringTable.CachedString3740())) return null;

            return new Track()
            {
                Origin20 = outline,
                Details = details,
                Length = length
            };
        }

        /// <summary>
        /// Builds a rectangular Track from a width and height instead of a ready outline.
        /// </summary>
        public static Track CreateSection(double width, double height, MarkerStyle style = null, Frame2 frame = null, double length = 0)
        {
            // The rectangle from SectionFactory has corner radius 0 and is given height before
            // width; its edges are merged into chains within 1e-06 and the first chain is taken as
            // the outline.
            CompositeCurve outline = GeometryExtensions.MergeCloseChains(SectionFactory.CreateRoundedRectangle(height, width, 0).Edges.ToList<Curve2>(), 1e-06)[0];

            // The outline is moved from the default frame into the given frame only when a frame
            // is passed; with no frame it stays where SectionFactory placed it.
            if (frame == null) frame = new Frame2();
            else GeometryExtensions2.TransformToInterval(outline, new Frame2(), frame);

            // The style is cast to IEdgeReference and passed as the section details of the outline
            // overload.
            return CreateSection(outline, (IEdgeReference)style, length);
        }

        /// <summary>
        /// Builds a region from outline links, with optional openings, details, offset and name.
        /// </summary>
        public static Catalog2 CreateRegion(List<RecordLink> outline, List<Group2> openings = null, IEdgeReference details = null, Vector3 offset = null, string name = "")
        {
            // A null or empty outline, or any link that DynamicBindingHelpers.Validate reports,
            // gives null; the openings are not checked here.
            if (Cloner.IsNullOrEmpty(outline, StringTable.Text010(), StringTable.CachedString4131()) ||
                outline.Any(x => DynamicBindingHelpers.Validate(x, StringTable.Text010(), StringTable.CachedString4131()))) return null;

            // A missing opening list is replaced by an empty one, so Children is never null on a
            // region built here.
            Catalog2 region = new Catalog2()
            {
                Entries = outline,
                Children = openings ?? new List<Group2>(),
                Info = details,
                Description = name
            };

            // With an offset the region is passed through ModelExtensions.OffsetWindow and that
            // result is returned instead of the region built above.
            if (offset != null)
                return ModelExtensions.OffsetWindow(region, offset);
            else
                return region;
        }

        /// <summary>
        /// Checks that the outline is closed within the given tolerance, turns each opening curve
        /// into a polygon, and forwards to the link-based overload.
        /// </summary>
        public static Catalog2 CreateRegion(Curve2 outline, List<Curve2> openings = null, IEdgeReference details = null, Vector3 offset = null, string name = "", double tolerance = 1e-06)
        {
            // A null outline or one that does not close within the tolerance is reported or logged
            // and gives null.
            if (GeometryExtensions3.ReportIfNull(outline, StringTable.Text010(), StringTable.CachedString4131())) return null;
            else if (!GeometryExtensions3.IsClosedLoop(outline, tolerance))
            {
                Logger.Error(StringTable.CachedString4132());
                return null;
            }

            // Each opening goes through CreatePolygon, which closes it within its own fixed 1e-06
            // rather than this method's tolerance; openings it rejects become null and are dropped
            // here, so the region is still built without them.
            List<Group2> holes = openings != null
                ? openings.Select(x => CreatePolygon(x)).Where(x => x != null).ToList()
                : new List<Group2>();
            // The outline is split into its parts and each part is wrapped in a RecordLink, the
            // same form CreatePolygon uses for its items.
            List<RecordLink> links = GeometryExtensions3.ExpandInstrument(outline)
                .Select(x => new RecordLink { Anchor = x })
                .ToList();

            return CreateRegion(links, holes, details, offset, name);
        }

        /// <summary>
        /// Uses the group's parent curve as the outline and its children as openings; a null group
        /// is reported and gives null.
        /// </summary>
        public static Catalog2 CreateRegion(ConstraintGroup group, IEdgeReference details = null, Vector3 offset = null, string name = "", double tolerance = 1e-06)
        {
            return GeometryExtensions3.ReportIfNull(group, StringTable.Text010(), StringTable.CachedString4131())
                ? null
                : CreateRegion(group.Parent, group.Children.ToList<Curve2>(), details, offset, name, tolerance);
        }

        /// <summary>
        /// Builds a Plan running from start to end; either node failing validation gives null,
        /// while the section and ratio are stored as given.
        /// </summary>
        public static Plan CreateSegment(Route start, Route end, IAnalysisMetrics section = null, double ratio = 0)
        {
            if (DynamicBindingHelpers.Validate(start, StringTable.Text010(), StringTable.CachedString3741()) ||
                DynamicBindingHelpers.Validate(end, StringTable.Text010(), StringTable.CachedString3741())) return null;

            return new Plan()
            {
                Head = start,
                Tail = end,
                Config = section,
                Ratio = ratio
            };
        }

        /// <summary>
        /// Casts the line's end points to Route and forwards them, so validation of those nodes
        /// happens in the node-based overload.
        /// </summary>
        public static Plan CreateSegment(LineSegment line, IAnalysisMetrics section = null, double ratio = 0)
        {
            return CreateSegment((Route)line.First, (Route)line.Second, section, ratio);
        }

        /// <summary>
        /// Pairs a track with the segments that run along it.
        /// </summary>
        public static Region CreateLoop(Track track, List<Plan> segments)
        {
            // A null or empty segment list is reported by the Cloner helper and then logged again
            // as an error here before returning null.
            if (Cloner.IsNullOrEmpty(segments, StringTable.Text010(), StringTable.CachedString3902()))
            {
                Logger.Error(StringTable.CachedString4133());
                return null;
            }
            else if (segments.Any(x => DynamicBindingHelpers.Validate(x, StringTable.CachedString3902(), StringTable.Text010()))) return null;
            else if (DynamicBindingHelpers.Validate(track, StringTable.CachedString3902(), StringTable.Text010())) return null;

            // The segments list is stored by reference, not copied, so later changes to the
            // caller's list show in the region.
            return new Region()
            {
                Primary = track,
                Secondaries = segments
            };
        }

        /// <summary>
        /// Derives the track from the segments: the head node of each segment gives one point, the
        /// points are ordered and closed, and the loop is offset sideways by radius.
        /// </summary>
        public static Region CreateLoop(List<Plan> segments, double radius = 0, MarkerStyle style = null, double length = 0)
        {
            // Only each segment's head is used, so for a closed ring of segments every node
            // appears once.
            List<Vector3D> points = new List<Vector3D>();
            foreach (Plan segment in segments)
            {
                points.Add(segment.Head.Source);
            }

            // Points are put in order with a tolerance of 1e-06 so they can be joined into a
            // chain.
            List<Vector3D> ordered = GeometryExtensions.OrderPoints(points, 1e-06);
            // Repeating the first point at the end closes the chain, so the outline returns to
            // where it began.
            ordered.Add(ordered[0]);

            // The closed point chain is offset sideways by radius, with no reference vector, and
            // the result is cast to CompositeCurve; with radius 0 the offset is by zero.
            CompositeCurve outline = (CompositeCurve)GeometryExtensions2.OffsetSideways(GeometryFactory.CreatePointChain(ordered), radius, (Vector3)null, false, 1e-06, 1e-06);
            // The new track gets the style as details and the given length, then is paired with
            // the same segments through the validating overload.
            return CreateLoop(CreateSection(outline, (IEdgeReference)style, length), segments);
        }

        /// <summary>
        /// Stores outline, radius, angle, direction and optional material in a Sensor; only a null
        /// outline is rejected.
        /// </summary>
        public static Sensor CreateLayer(CompositeCurve outline, double radius, double angle, Vector3 direction, IAnalysisBase material = null)
        {
            if (GeometryExtensions3.ReportIfNull(outline, StringTable.Text010(), StringTable.CachedString4136())) return null;

            return new Sensor()
            {
                Anchor = outline,
                Radius = radius,
                Angle = angle,
                Kind = direction,
                Shape = material
            };
        }

        /// <summary>
        /// Variant that takes one thickness and stores it in both Radius and Angle.
        /// </summary>
        public static Sensor CreateLayer(CompositeCurve outline, double thickness, Vector3 direction, IAnalysisBase material = null)
        {
            if (GeometryExtensions3.ReportIfNull(outline, StringTable.Text010(), StringTable.CachedString4136())) return null;

            // Both Radius and Angle receive the same thickness value; CreateConnection builds its
            // layer through this overload.
            return new Sensor()
            {
                Anchor = outline,
                Radius = thickness,
                Angle = thickness,
                Kind = direction,
                Shape = material
            };
        }

        #endregion

        #region Loads

        /// <summary>
        /// Builds a curve of values at relative positions along its targets.
        /// </summary>
        public static PointSetOne CreateInterpolatedCurve(Label2 label, List<double> positions, List<double> values, IEnumerable<IFilled> targets, string name = "")
        {
            // Null or empty lists are reported and give null before any position is examined.
            if (Cloner.IsNullOrEmpty(positions, StringTable.Text010(), StringTable.CachedString4137()) ||
                Cloner.IsNullOrEmpty(values, StringTable.Text010(), StringTable.CachedString4137())) return null;
            else if (positions.Count != values.Count)
            {
                Logger.Error(StringTable.CachedString4138());
                return null;
            }
            else if (positions.Exists(x => x > 1) || positions.Exists(x => x < 0))
            {
                Logger.Error(StringTable.CachedString2597());
                return null;
            }
            else if (positions.Zip(positions.Skip(1), (a, b) => new { Current = a, Next = b }).Any(p => p.Current > p.Next))
            {
                Logger.Error(StringTable.CachedString2598());
                return null;
            }

            // Positions become dictionary keys paired with values by index; ToDictionary throws an
            // ArgumentException when a position repeats, so equal positions that pass the order
            // check fail here.
            Dictionary<double, double> samples = positions
                .Zip(values, (p, v) => new { Key = p, Value = v })
                .ToDictionary(p => p.Key, p => p.Value);
            // Targets are wrapped in an EntityList; when targets is null the list itself is null
            // rather than empty, the same pattern the other load builders use.
            EntityList<IFilled> items = new EntityList<IFilled>();
            if (targets == null) items = null;
            else items.Entries = targets.ToList();

            return new PointSetOne()
            {
                Source = label,
                Samples = samples,
                Items = items,
                Description = name
            };
        }

        /// <summary>
        /// Two-point form: the value goes from start at position 0 to end at position 1.
        /// </summary>
        public static PointSetOne CreateInterpolatedCurve(Label2 label, double start, double end, IEnumerable<IFilled> targets, string name = "")
        {
            return CreateInterpolatedCurve(label, new List<double> { 0, 1 }, new List<double> { start, end }, targets, name);
        }

        /// <summary>
        /// Stores a load vector for the targets with its direction mode and flag; nothing is
        /// checked, so a null label or vector is stored as is.
        /// </summary>
        public static PointSetTwo CreateLoadGroup(Label2 label, Vector3 value, IEnumerable<IFilled> targets, Direction direction = Direction.Global, bool flag = false, string name = "")
        {
            EntityList<IFilled> items = new EntityList<IFilled>();
            if (targets == null) items = null;
            else items.Entries = targets.ToList();

            return new PointSetTwo()
            {
                Reference = label,
                Bounds = value,
                Entries = items,
                Category = direction,
                IsVisible = flag,
                Description = name
            };
        }

        /// <summary>
        /// Same shape as CreateLoadGroup but with a single number in Total and the flag stored in
        /// IsLocked.
        /// </summary>
        public static PointSetThree CreateLoadSet(Label2 label, double value, IEnumerable<IFilled> targets, Direction direction = Direction.Global, bool flag = false, string name = "")
        {
            EntityList<IFilled> items = new EntityList<IFilled>();
            if (targets == null) items = null;
            else items.Entries = targets.ToList();

            return new PointSetThree()
            {
                Primary = label,
                Total = value,
                Values = items,
                Mode = direction,
                IsLocked = flag,
                Description = name
            };
        }

        /// <summary>
        /// Like CreateInterpolatedCurve but for members, and it also checks the label and requires
        /// the positions to include both 0 and 1, so the curve covers the whole member. For example
        /// [0.25, 1] fails that check even though it is in range and in order.
        /// </summary>
        public static PointSetFour CreateMaterialCurve(Label2 label, List<double> positions, List<double> values, GroupKey key, IEnumerable<DataRecord> members, string name = "")
        {
            if (DynamicBindingHelpers.Validate((ICounted)label, StringTable.CachedString4139(), StringTable.Text010()) ||
                Cloner.IsNullOrEmpty(positions, StringTable.Text010(), StringTable.CachedString4139()) ||
                Cloner.IsNullOrEmpty(values, StringTable.Text010(), StringTable.CachedString4139())) return null;
            else if (positions.Count != values.Count)
            {
                Logger.Error(StringTable.CachedString4138());
                return null;
            }
            else if (positions.Exists(x => x > 1) || positions.Exists(x => x < 0))
            {
                Logger.Error(StringTable.CachedString2597());
                return null;
            }
            else if (!positions.Contains(0) || !positions.Contains(1))
            {
                Logger.Error(StringTable.CachedString4140());
                return null;
            }
            else if (positions.Zip(positions.Skip(1), (a, b) => new { Current = a, Next = b }).Any(p => p.Current > p.Next))
            {
                Logger.Error(StringTable.CachedString2598());
                return null;
            }

            // As in CreateInterpolatedCurve, a repeated position makes ToDictionary throw an
            // ArgumentException here.
            Dictionary<double, double> lookup = positions
                .Zip(values, (p, v) => new { Key = p, Value = v })
                .ToDictionary(p => p.Key, p => p.Value);
            EntityList<DataRecord> records = new EntityList<DataRecord>();
            if (members == null) records = null;
            else records.Entries = members.ToList();

            return new PointSetFour()
            {
                Owner = label,
                Lookup = lookup,
                Grouping = key,
                Records = records,
                Description = name
            };
        }

        /// <summary>
        /// Two-point form from start at 0 to end at 1; it passes the 0-and-1 check of the list
        /// overload.
        /// </summary>
        public static PointSetFour CreateMaterialCurve(Label2 label, double start, double end, GroupKey key, IEnumerable<DataRecord> members, string name = "")
        {
            return CreateMaterialCurve(label, new List<double> { 0, 1 }, new List<double> { start, end }, key, members, name);
        }

        /// <summary>
        /// Builds a member load with a scalar weight and start and end vectors.
        /// </summary>
        public static ValueCell CreateMemberLoad(Label2 label, EntityList<DataRecord> members, double value, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            // At least one vector is needed; if both are null the call is logged and gives null.
            if (start == null && end == null)
            {
                Logger.Error(StringTable.CachedString4141());
                return null;
            }

            // A vector that is missing becomes a zero vector, so giving only start yields an end
            // of (0, 0, 0).
            return new ValueCell()
            {
                Label = label,
                Weight = value,
                MinBound = start == null ? new Vector3() : start,
                MaxBound = end == null ? new Vector3() : end,
                Items = members,
                Mode = direction,
                Description = name
            };
        }

        /// <summary>
        /// Wraps the members in an EntityList, or passes null when members is null, then forwards
        /// with the value and members arguments in the other overload's order.
        /// </summary>
        public static ValueCell CreateMemberLoad(Label2 label, double value, IEnumerable<DataRecord> members, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            EntityList<DataRecord> list = new EntityList<DataRecord>();
            if (members == null) list = null;
            else list.Entries = members.ToList();

            return CreateMemberLoad(label, list, value, start, end, direction, name);
        }

        /// <summary>
        /// Stores a scaled point value on the members; no input is checked.
        /// </summary>
        public static ValueRecord CreatePointLoad(Label2 label, double value, IEnumerable<DataRecord> members, string name = "")
        {
            EntityList<DataRecord> list = new EntityList<DataRecord>();
            if (members == null) list = null;
            else list.Entries = members.ToList();

            return new ValueRecord()
            {
                Label = label,
                Scale = value,
                Values = list,
                Description = name
            };
        }

        /// <summary>
        /// Same pattern as CreateMemberLoad: one vector is required, the missing one becomes zero,
        /// and isActive is stored on the result.
        /// </summary>
        public static RangeCell CreateDistributedLoad(Label2 label, EntityList<DataRecord> members, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, bool isActive = false, string name = "")
        {
            if (start == null && end == null)
            {
                Logger.Error(StringTable.CachedString4142());
                return null;
            }

            return new RangeCell()
            {
                Label = label,
                Entries = members,
                Origin12 = start == null ? new Vector3() : start,
                Extent = end == null ? new Vector3() : end,
                Mode = direction,
                Description = name,
                IsActive = isActive
            };
        }

        /// <summary>
        /// Wraps the members, or passes null, and forwards to the EntityList overload.
        /// </summary>
        public static RangeCell CreateDistributedLoad(Label2 label, IEnumerable<DataRecord> members, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, bool isActive = false, string name = "")
        {
            EntityList<DataRecord> list = new EntityList<DataRecord>();
            if (members == null) list = null;
            else list.Entries = members.ToList();

            return CreateDistributedLoad(label, list, start, end, direction, isActive, name);
        }

        /// <summary>
        /// Builds a ratio-based load on the members; the member list is built before the label
        /// check, so a failed check still returns null.
        /// </summary>
        public static App.Profiles2.RangeRecord CreateLoadVector(Label2 label, double ratio, IEnumerable<DataRecord> members, Direction direction = Direction.Global, bool isLocked = false, string name = "")
        {
            EntityList<DataRecord> list = new EntityList<DataRecord>();
            if (members == null) list = null;
            else list.Entries = members.ToList();

            // The label is cast to ICounted and validated; a label that fails gives null.
            if (DynamicBindingHelpers.Validate((ICounted)label, StringTable.CachedString4143(), StringTable.Text010())) return null;

            return new App.Profiles2.RangeRecord()
            {
                Label = label,
                Ratio = ratio,
                Samples = list,
                Mode = direction,
                IsLocked = isLocked,
                Description = name
            };
        }

        /// <summary>
        /// Builds one load stage between two positions along the members, with value and direction
        /// vectors at each end.
        /// </summary>
        public static BoundedCell CreateLoadStage(Label2 label, EntityList<DataRecord> members, double startPosition = 0, Vector3 startValue = null, Vector3 endValue = null,
            double endPosition = 1, Vector3 startDirection = null, Vector3 endDirection = null, bool relative = true, Direction direction = Direction.Global, bool flag = false, string name = "")
        {
            // At least one end must be complete, meaning both its value and its direction are
            // given; for example startValue with no startDirection and no end data is rejected.
            if ((startValue == null || startDirection == null) && (endValue == null || endDirection == null))
            {
                Logger.Error(StringTable.CachedString4144());
                return null;
            }
            else if (startPosition < 0 || endPosition < 0)
            {
                Logger.Error(StringTable.CachedString4145());
                return null;
            }
            else if (relative && (startPosition > 1 || endPosition > 1))
            {
                Logger.Error(StringTable.CachedString4146());
                return null;
            }

            // Missing vectors become zero vectors, endPosition is stored in Length, and the
            // relative flag is kept in IsSelected. The code does not check that startPosition is
            // below endPosition.
            return new BoundedCell()
            {
                Label = label,
                Points = members,
                Offset = startPosition,
                Length = endPosition,
                Start = startValue ?? new Vector3(),
                Anchor = startDirection ?? new Vector3(),
                End = endValue ?? new Vector3(),
                Pivot = endDirection ?? new Vector3(),
                IsClosed = flag,
                IsSelected = relative,
                Alignment2 = direction,
                Description = name
            };
        }

        /// <summary>
        /// Wraps the members, or passes null, and forwards to the EntityList overload.
        /// </summary>
        public static BoundedCell CreateLoadStage(Label2 label, IEnumerable<DataRecord> members, double startPosition = 0, Vector3 startValue = null, Vector3 endValue = null,
            double endPosition = 1, Vector3 startDirection = null, Vector3 endDirection = null, bool relative = true, Direction direction = Direction.Global, bool flag = false, string name = "")
        {
            EntityList<DataRecord> list = new EntityList<DataRecord>();
            if (members == null) list = null;
            else list.Entries = members.ToList();

            return CreateLoadStage(label, list, startPosition, startValue, endValue, endPosition, startDirection, endDirection, relative, direction, flag, name);
        }

        /// <summary>
        /// Makes one load stage per group of members of equal length, so that in absolute mode each
        /// group's end position can be set from its own length.
        /// </summary>
        public static List<BoundedCell> CreateLoadStages(Label2 label, EntityList<DataRecord> members, bool relative, double startPosition = 0, Vector3 startValue = null, Vector3 endValue = null,
            double endOffset = 0, Vector3 startDirection = null, Vector3 endDirection = null, Direction direction = Direction.Global, bool flag = false, string name = "", double tolerance = 1e-06)
        {
            // Same rule as CreateLoadStage: at least one end must have both value and direction,
            // otherwise null is returned before any grouping.
            if ((startValue == null || startDirection == null) && (endValue == null || endDirection == null))
            {
                Logger.Error(StringTable.CachedString4144());
                return null;
            }

            // Members are grouped by length to within the tolerance, and each key is a
            // representative length.
            Dictionary<double, List<DataRecord>> groups = GroupByLength(members.Entries, tolerance);
            List<BoundedCell> stages = new List<BoundedCell>();
            foreach (KeyValuePair<double, List<DataRecord>> pair in groups)
            {
                // Each group gets a fresh EntityList holding only that group's members and keeping
                // the original list's description.
                EntityList<DataRecord> group = new EntityList<DataRecord>()
                {
                    Entries = pair.Value,
                    Description = members.Description
                };

                // The end position is measured back from the member end by endOffset.
                double endPosition;
                // Relative mode gives 1 - endOffset for every group; absolute mode gives group
                // length minus endOffset. For groups of length 5 and 8 with endOffset 0.5 that is
                // 4.5 and 7.5.
                if (relative) endPosition = 1 - endOffset;
                else endPosition = pair.Key - endOffset;

                stages.Add(CreateLoadStage(label, group, startPosition, startValue, endValue, endPosition, startDirection, endDirection, relative, direction, flag, name));
            }

            // Stages that CreateLoadStage rejected, such as those with a negative end position
            // when endOffset exceeds the length, are dropped, so the list can be shorter than the
            // number of groups or empty.
            return stages.Where(x => x != null).ToList();
        }

        public static List<BoundedCell> CreateLoadStages(Label2 label, IEnumerable<DataRecord> members, bool relative, double startPosition = 0, Vector3 startValue = null, Vector3 endValue = null,
            double endOffset = 0, Vector3 startDirection = null, Vector3 endDirection = null, Direction direction = Direction.Global, bool flag = false, string name = "", double tolerance = 1e-06)
        {
            EntityList<DataRecord> list = new EntityList<DataRecord>();
            if (members == null) list = null;
            else list.Entries = members.ToList();

            return CreateLoadStages(label, list, relative, startPosition, startValue, endValue, endOffset, startDirection, endDirection, direction, flag, name, tolerance);
        }

        /// <summary>
        /// Buckets members by length rounded to a multiple of the tolerance.
        /// </summary>
        private static Dictionary<double, List<DataRecord>> GroupByLength(this IEnumerable<DataRecord> members, double tolerance)
        {
            // Members with no end nodes or no node positions are skipped, because their length
            // cannot be computed.
            members = members.Where(x => x != null && x.PrimaryKey != null && x.SecondaryKey != null &&
                                         x.PrimaryKey.Source != null && x.SecondaryKey.Source != null);

            Dictionary<double, List<DataRecord>> groups = new Dictionary<double, List<DataRecord>>();
            // Each length is divided by the tolerance and rounded to an integer, so close lengths
            // share a bucket: with tolerance 1e-06, lengths 2.0000004 and 1.9999998 give 2000000.4
            // and 1999999.8, both rounding to 2000000.
            foreach (IGrouping<int, DataRecord> group in members.GroupBy(x => (int)Math.Round(ShapeExtensions.GetLength(x) / tolerance)))
            {
                // The key is turned back into a length by multiplying by the tolerance, so the
                // example bucket is keyed 2.0 (within floating-point rounding), not either
                // member's exact length.
                groups[group.Key * tolerance] = group.ToList();
            }

            return groups;
        }

        /// <summary>
        /// Uses the single value for both Minimum and Maximum; no input is checked.
        /// </summary>
        public static KeyedBinding CreateSupportPoint(LineSegment line, Label2 label, Vector3 value, string name = "")
        {
            return new KeyedBinding()
            {
                Layout = line,
                Label = label,
                Minimum = value,
                Maximum = value,
                Description = name
            };
        }

        /// <summary>
        /// Like the overload above but also stores a moment and targets; missing vectors become
        /// zero.
        /// </summary>
        public static KeyedBinding CreateSupportPoint(LineSegment line, Label2 label, Vector3 value = null, Vector3 moment = null, IEnumerable<IFilled> targets = null, string name = "")
        {
            EntityList<IFilled> items = new EntityList<IFilled>();
            if (targets == null) items = null;
            else items.Entries = targets.ToList();

            // Null value and moment are replaced by zero vectors so the stored bounds are never
            // null.
            if (value == null) value = new Vector3();
            if (moment == null) moment = new Vector3();

            // The force value goes to both Minimum and Maximum and the moment to both Padding and
            // Margin.
            return new KeyedBinding()
            {
                Layout = line,
                Label = label,
                Minimum = value,
                Maximum = value,
                Padding = moment,
                Margin = moment,
                Description = name,
                Entries = items
            };
        }

        /// <summary>
        /// Assigns a direction to a set of entities under a label.
        /// </summary>
        public static Sequence CreateSectionAssignment(Label2 label, Vector3 direction, IEnumerable<IEntity> entities, string name = "")
        {
            EntityList<EntityBase> children = new EntityList<EntityBase>();
            // Entities are cast to EntityBase by LINQ Cast, which throws InvalidCastException when
            // enumerating an entity that is not an EntityBase.
            if (entities == null) children = null;
            else children.Entries = entities.Cast<EntityBase>().ToList();

            // A null direction is reported and gives null; the entity list built above is then not
            // used.
            if (GeometryExtensions3.ReportIfNull(direction, StringTable.Text010(), StringTable.CachedString4147())) return null;

            return new Sequence()
            {
                Label = label,
                Origin13 = direction,
                Children = children,
                Description = name
            };
        }

        /// <summary>
        /// Combines labels with factors into a weighted series at the given rank.
        /// </summary>
        public static Series CreateWeightedSum(string name, int rank, List<Label2> cases, List<double> factors, bool skipZero = true)
        {
            // Unlike most builders here, mismatched list lengths throw an ArgumentException
            // instead of logging and returning null.
            if (cases.Count != factors.Count) throw new ArgumentException(StringTable.CachedString4161());

            List<Tuple<double, ICounted>> pairs = new List<Tuple<double, ICounted>>();
            // Pairs are built in list order, so the series keeps the order of the cases that
            // survive filtering.
            for (int i = 0; i < cases.Count; i++)
            {
                // Null cases are always skipped, and zero factors are skipped only when skipZero
                // is true: cases [A, null, C] with factors [1.2, 1.5, 0] give only (1.2, A), or
                // (1.2, A) and (0, C) when skipZero is false.
                if (cases[i] != null && (!skipZero || factors[i] != 0))
                    pairs.Add(new Tuple<double, ICounted>(factors[i], cases[i]));
            }

            return new Series()
            {
                Pairs = pairs,
                Description = name,
                Rank = rank
            };
        }

        /// <summary>
        /// Builds a line load on nodes with start and end vectors; at least one vector is required
        /// and the missing one becomes zero.
        /// </summary>
        public static PrimaryChannel CreateLineLoad(Label2 label, EntityList<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            if (start == null && end == null)
            {
                Logger.Error(StringTable.CachedString4162());
                return null;
            }

            return new PrimaryChannel()
            {
                Header = label,
                Items = nodes,
                Inputs = start == null ? new Vector3() : start,
                Outputs = end == null ? new Vector3() : end,
                Mode = direction,
                Description = name
            };
        }

        /// <summary>
        /// Wraps the nodes in an EntityList, or passes null, and forwards.
        /// </summary>
        public static PrimaryChannel CreateLineLoad(Label2 label, IEnumerable<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            EntityList<Route> list = new EntityList<Route>();
            if (nodes == null) list = null;
            else list.Entries = nodes.ToList();

            return CreateLineLoad(label, list, start, end, direction, name);
        }

        /// <summary>
        /// Same rules as CreateLineLoad, producing a SecondaryChannel with its own error message.
        /// </summary>
        public static SecondaryChannel CreateSurfaceLoad(Label2 label, EntityList<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            if (start == null && end == null)
            {
                Logger.Error(StringTable.CachedString4163());
                return null;
            }

            return new SecondaryChannel()
            {
                Header = label,
                Items = nodes,
                Inputs = start == null ? new Vector3() : start,
                Outputs = end == null ? new Vector3() : end,
                Mode = direction,
                Description = name
            };
        }

        /// <summary>
        /// Wraps the nodes, or passes null, and forwards.
        /// </summary>
        public static SecondaryChannel CreateSurfaceLoad(Label2 label, IEnumerable<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            EntityList<Route> list = new EntityList<Route>();
            if (nodes == null) list = null;
            else list.Entries = nodes.ToList();

            return CreateSurfaceLoad(label, list, start, end, direction, name);
        }

        /// <summary>
        /// Same rules as CreateLineLoad, producing a TertiaryChannel.
        /// </summary>
        public static TertiaryChannel CreateAreaLoad(Label2 label, EntityList<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            if (start == null && end == null)
            {
                Logger.Error(StringTable.CachedString4164());
                return null;
            }

            return new TertiaryChannel()
            {
                Header = label,
                Items = nodes,
                Inputs = start == null ? new Vector3() : start,
                Outputs = end == null ? new Vector3() : end,
                Mode = direction,
                Description = name
            };
        }

        /// <summary>
        /// Wraps the nodes, or passes null, and forwards.
        /// </summary>
        public static TertiaryChannel CreateAreaLoad(Label2 label, IEnumerable<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            EntityList<Route> list = new EntityList<Route>();
            if (nodes == null) list = null;
            else list.Entries = nodes.ToList();

            return CreateAreaLoad(label, list, start, end, direction, name);
        }

        /// <summary>
        /// Same rules as CreateLineLoad, producing a QuaternaryChannel.
        /// </summary>
        public static QuaternaryChannel CreateVolumeLoad(Label2 label, EntityList<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            if (start == null && end == null)
            {
                Logger.Error(StringTable.CachedString4165());
                return null;
            }

            return new QuaternaryChannel()
            {
                Header = label,
                Items = nodes,
                Inputs = start == null ? new Vector3() : start,
                Outputs = end == null ? new Vector3() : end,
                Mode = direction,
                Description = name
            };
        }

        /// <summary>
        /// Wraps the nodes, or passes null, and forwards.
        /// </summary>
        public static QuaternaryChannel CreateVolumeLoad(Label2 label, IEnumerable<Route> nodes, Vector3 start = null, Vector3 end = null, Direction direction = Direction.Global, string name = "")
        {
            EntityList<Route> list = new EntityList<Route>();
            if (nodes == null) list = null;
            else list.Entries = nodes.ToList();

            return CreateVolumeLoad(label, list, start, end, direction, name);
        }

        #endregion

        #region Materials

        /// <summary>
        /// Stores the parameters in Annotation properties whose names differ from the parameters;
        /// the mapping below is the only link between them, so a change there changes what each
        /// value means to readers of the result.
        /// </summary>
        public static Annotation CreateAluminumMaterial(string name, double elasticModulus = 7e+10, double poissonRatio = 0.34, double thermalCoefficient = 2.3e-05, double density = 2710, double strength = 0)
        {
            return new Annotation()
            {
                Description = name,
                StartX = density,
                Angle = elasticModulus,
                EndX = poissonRatio,
                EndY = thermalCoefficient,
                StartY = strength
            };
        }

        /// <summary>
        /// Stores the parameters in ScoreRecord properties by a fixed mapping; note that tensile
        /// strength goes to Mass and compressive strength to Height.
        /// </summary>
        public static ScoreRecord CreateConcreteMaterial(string name, double elasticModulus = 3.3e+10, double poissonRatio = 0.2, double thermalCoefficient = 1e-05, double density = 2550,
            double compressiveStrength = 0, double tensileStrength = 0, double ultimateStrain = 0)
        {
            return new ScoreRecord()
            {
                Description = name,
                Weight = density,
                Volume = elasticModulus,
                Depth = poissonRatio,
                Width = thermalCoefficient,
                Mass = tensileStrength,
                Height = compressiveStrength,
                Density = ultimateStrain
            };
        }

        /// <summary>
        /// Stores the parameters in ShapeSummary properties by a fixed mapping, such as density in
        /// Peak and the elastic modulus in Deviation.
        /// </summary>
        public static ShapeSummary CreateSteelMaterial(string name, double elasticModulus = 2.1e+11, double poissonRatio = 0.3, double thermalCoefficient = 1.2e-05, double density = 7850,
            double yieldStrength = 0, double ultimateStrength = 0, double ultimateStrain = 0)
        {
            return new ShapeSummary()
            {
                Description = name,
                Peak = density,
                Deviation = elasticModulus,
                Mean = poissonRatio,
                Variance = thermalCoefficient,
                Trough = yieldStrength,
                Skew = ultimateStrength,
                Kurtosis = ultimateStrain
            };
        }

        /// <summary>
        /// Copies the four vectors and two numbers into a ShapeDetail without checks.
        /// </summary>
        public static ShapeDetail CreateShellSection(string name, Vector3 range, Vector3 frame, Vector3 tier, Vector3 slot, double temperature, double humidity)
        {
            return new ShapeDetail()
            {
                Description = name,
                Temperature = temperature,
                Range = range,
                Frame = frame,
                Tier = tier,
                Slot = slot,
                Humidity = humidity
            };
        }

        /// <summary>
        /// Builds two new vectors from six coordinates, the first three for Primary and the last
        /// three for Secondary.
        /// </summary>
        public static PivotPair CreateVectorPair(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            return new PivotPair()
            {
                Primary = new Vector3() { X = x1, Y = y1, Z = z1 },
                Secondary = new Vector3() { X = x2, Y = y2, Z = z2 }
            };
        }
        #endregion
        #region Analysis Models

        /// <summary>
        /// Turns a section into a priced model by way of its result shape and a material built from
        /// its baseline.
        /// </summary>
        public static PriceQuote CreateAnalysisModel(IAnalysisMetrics section, double rotation = 0, string name = "")
        {
            // A section that fails validation gives null.
            if (DynamicBindingHelpers.Validate(section, StringTable.Text010(), StringTable.CachedString4166())) return null;

            // The shape stays null unless the section also implements IAnalysisRecord; in that
            // case only a warning is logged and the build goes on.
            INodeInfo shape = null;
            if (section is IAnalysisRecord) shape = (section as IAnalysisRecord).Result;
            else Logger.Warning(StringTable.CachedString4167());

            Node material = null;
            // Without a baseline no material is made; a warning is logged and a null material is
            // passed on.
            if (section.Baseline != null)
            {
                string materialName = section.Baseline.Name ?? StringTable.Text010();
                // The baseline is cast to Element2 and is the only element of the new material,
                // whose name falls back to a table string when the baseline has none; the NaN and
                // null arguments are passed as they stand.
                material = ShapeFactory.CreateMaterial(materialName, new List<Element2> { (Element2)section.Baseline }, double.NaN, (Configuration3.ParameterSet)null);
            }
            else
            {
                Logger.Warning(StringTable.CachedString4168());
            }

            // An empty or null name is replaced by the section's own name.
            name = string.IsNullOrEmpty(name) ? section.Name : name;
            return ShapeFactory.CreatePriceQuote(shape, material, rotation, name);
        }
        #endregion
        #region Reinforcement

        /// <summary>
        /// Keeps a start and end pair within 0 to 1 and in ascending order, logging a warning for
        /// each change.
        /// </summary>
        private static void ClampRange(ref double start, ref double end)
        {
            // Start is clamped first: below 0 becomes 0, above 1 becomes 1.
            if (start < 0)
            {
                start = 0;
                Logger.Warning(StringTable.CachedString4180());
            }
            else if (start > 1)
            {
                start = 1;
                Logger.Warning(StringTable.CachedString4181());
            }

            // End is clamped the same way, independently of start.
            if (end < 0)
            {
                end = 0;
                Logger.Warning(StringTable.CachedString4182());
            }
            else if (end > 1)
            {
                end = 1;
                Logger.Warning(StringTable.CachedString4183());
            }

            // The swap comes after clamping, so start 1.3 and end -0.2 become 1 and 0 and then 0
            // and 1.
            if (start > end)
            {
                double swap = start;
                start = end;
                end = swap;
                Logger.Warning(StringTable.CachedString4184());
            }
        }

        #endregion

        #region Options

        /// <summary>
        /// Builds render settings, replacing each missing list with an empty one so the result has
        /// no null lists.
        /// </summary>
        public static RenderSettings CreateElementOptions(Spacing spacing = Spacing.Small, Orientation orientation = Orientation.Horizontal, int depth = 5,
            List<object> items = null, List<string> labels = null, List<object> extras = null)
        {
            return new RenderSettings()
            {
                Kind = spacing,
                Layout = orientation,
                Depth = depth,
                Items = items ?? new List<object>(),
                Labels3 = labels ?? new List<string>(),
                Extras = extras ?? new List<object>()
            };
        }

        /// <summary>
        /// Builds style options with empty lists for any list not given.
        /// </summary>
        public static StyleOptions CreateNodeOptions(Sizing sizing = Sizing.Fill, List<object> tags = null, List<string> names = null, List<object> notes = null)
        {
            return new StyleOptions()
            {
                Mode = sizing,
                Tags = tags ?? new List<object>(),
                Names = names ?? new List<string>(),
                Notes = notes ?? new List<object>()
            };
        }

        /// <summary>
        /// Chooses an options object by the family the type belongs to, then a setting by the exact
        /// type; returns null for a type in none of the families.
        /// </summary>
        public static ITagCollections CreateOptionsForType(Type type, IEnumerable<object> tagsA = null, IEnumerable<object> tagsB = null, int depth = 5)
        {
            ITagCollections options = null;
            // Families are tested in order and the first match wins, so a type that fits several
            // families is handled by the earliest branch.
            if (typeof(OrderedRecord2).IsAssignableFrom(type))
            {
                Spacing spacing = Spacing.Small;
                // Only exact types are matched; a subtype not listed keeps the default Small and a
                // warning with the default's name is logged.
                if (type == typeof(SpanRecord)) spacing = Spacing.Small;
                else if (type == typeof(RangeRecordA)) spacing = Spacing.Medium;
                else if (type == typeof(ScoredRecord)) spacing = Spacing.Large;
                else if (type == typeof(WideRecord)) spacing = Spacing.XLarge;
                else if (type == typeof(RangeRecordB)) spacing = Spacing.Auto;
                else if (type == typeof(GapRecord)) spacing = Spacing.Compact;
                else Logger.Warning(StringTable.CachedString4188() + spacing.ToString());

                // The options use the chosen spacing, the given depth and a horizontal layout.
                options = new RenderSettings() { Depth = depth, Layout = Orientation.Horizontal, Kind = spacing };
            }
            else if (typeof(App.Ranges.Node).IsAssignableFrom(type) || typeof(OrderedRecord).IsAssignableFrom(type))
            {
                // Role0 is both the default and the value for DetailedRecord2; a type not listed
                // keeps Role0 with a warning.
                ShapeRole role = ShapeRole.Role0;
                if (type == typeof(DetailedRecord2)) role = ShapeRole.Role0;
                else if (type == typeof(RangedNode)) role = ShapeRole.Role1;
                else if (type == typeof(WeightedNode)) role = ShapeRole.Role3;
                else if (type == typeof(TimedRecord)) role = ShapeRole.Role2;
                else if (type == typeof(CalibratedRecord)) role = ShapeRole.Role4;
                else Logger.Warning(StringTable.CachedString4188() + role.ToString());

                options = new ShapeOptions() { Shape = role };
            }
            else if (typeof(SortableRecord).IsAssignableFrom(type))
            {
                // Fill is the default and the value for PairedRecord; only MetricsRecord gets Fit.
                Sizing sizing = Sizing.Fill;
                if (type == typeof(PairedRecord)) sizing = Sizing.Fill;
                else if (type == typeof(MetricsRecord)) sizing = Sizing.Fit;
                else Logger.Warning(StringTable.CachedString4188() + sizing.ToString());

                options = new StyleOptions() { Mode = sizing };
            }
            else if (typeof(BaseNode).IsAssignableFrom(type))
            {
                // Left is the default and the value for ScaledNode; a type not listed keeps Left
                // with a warning.
                Anchor anchor = Anchor.Left;
                if (type == typeof(ScaledNode)) anchor = Anchor.Left;
                else if (type == typeof(ExtentNode)) anchor = Anchor.Right;
                else if (type == typeof(MeasuredNode)) anchor = Anchor.Bottom;
                else if (type == typeof(SampleStats)) anchor = Anchor.Top;
                else if (type == typeof(PointNode)) anchor = Anchor.Center;
                else if (type == typeof(PairedNode)) anchor = Anchor.Start;
                else Logger.Warning(StringTable.CachedString4188() + anchor.ToString());

                options = new TextOptions() { Alignment = anchor };
            }
            else
            {
                // A type outside all four families returns before the tag lists are applied.
                return null;
            }

            // Tag sequences are copied into new lists; when one is null the options keep whatever
            // list the type already holds.
            if (tagsA != null) options.TagsA = tagsA.ToList();
            if (tagsB != null) options.TagsB = tagsB.ToList();
            return options;
        }

        /// <summary>
        /// Builds field options, replacing each missing list with an empty one; the geometry may
        /// stay null.
        /// </summary>
        public static ShapeOptions CreateFieldOptions(ShapeRole role = ShapeRole.Role0, ShapeKind kind = ShapeKind.Shape0, ShapeSide side = ShapeSide.Side4, double weight = 0,
            AxisSet geometry = null, List<object> points = null, List<string> keys = null, List<object> hints = null)
        {
            return new ShapeOptions()
            {
                Shape = role,
                Fill = kind,
                Stroke = side,
                Weight = weight,
                Geometry = geometry,
                Points = points ?? new List<object>(),
                Keys = keys ?? new List<string>(),
                Hints = hints ?? new List<object>()
            };
        }

        /// <summary>
        /// Builds text options, storing the direction in Font and filling missing lists with empty
        /// ones.
        /// </summary>
        public static TextOptions CreateShellOptions(Anchor anchor = Anchor.Left, Direction direction = Direction.Global, List<object> runs = null, List<string> captions = null, List<object> spans = null)
        {
            return new TextOptions()
            {
                Alignment = anchor,
                Font = direction,
                Runs = runs ?? new List<object>(),
                Captions = captions ?? new List<string>(),
                Spans = spans ?? new List<object>()
            };
        }
        #endregion
        #region Sections

        /// <summary>
        /// Works out the section properties of a composite from the composite outline and a box
        /// outline, then builds the snapshot and applies its material.
        /// </summary>
        private static GreeksSnapshot BuildCompositeSection(App.Curves.Curve2 composite, StepBandSet box, ILoadRange range, StepBandSet band, ShapeSummary material, string name = "")
        {
            // Both property sets are computed from curve lists with a tolerance of 1e-09; they
            // come back as dictionaries keyed by table strings, and the box set is read only for
            // the two blended keys below.
            Dictionary<string, double> properties = SectionCalculator.ComputeDirectionalMetrics(composite.Levels.ToList<Curve2>(), 1e-09, false);
            Dictionary<string, double> boxProperties = SectionCalculator.ComputeDirectionalMetrics(box.Points.ToList<Curve2>(), 1e-09, false);

            // Two computed entries are replaced by values from dynamic helpers on the composite
            // curve.
            properties[StringTable.CachedString4190()] = DynamicBindingHelpers.GetTorsionConstantDynamic(composite);
            properties[StringTable.CachedString4191()] = DynamicBindingHelpers.GetSectionValue(composite);
            // These two entries are set straight from the composite's rate fields: RateE times
            // (RateA - RateB - 2 RateF), and 2 times RateD times RateF.
            properties[StringTable.CachedString4085()] = composite.RateE * (composite.RateA - composite.RateB - 2 * composite.RateF);
            properties[StringTable.CachedString4084()] = 2 * composite.RateD * composite.RateF;

            // The load bounds weight the blend of box and composite values below.
            double minLoad = range.MinLoad;
            double maxLoad = range.MaxLoad;
            // Each blended entry is (maxLoad times box value plus (minLoad - maxLoad) times
            // composite value) divided by minLoad. With minLoad 200, maxLoad 50, box 10 and
            // composite 4 this is (500 + 150 × 4) / 200 = 5.5; minLoad of zero makes the division
            // give an infinite or NaN value.
            properties[StringTable.CachedString4072()] = (maxLoad * boxProperties[StringTable.CachedString4072()] + (minLoad - maxLoad) * properties[StringTable.CachedString4072()]) / minLoad;
            properties[StringTable.CachedString4076()] = (maxLoad * boxProperties[StringTable.CachedString4076()] + (minLoad - maxLoad) * properties[StringTable.CachedString4076()]) / minLoad;

            // The snapshot constructor takes the properties by position, so the order of keys here
            // must match its parameter order; any key missing from the dictionary throws
            // KeyNotFoundException.
            GreeksSnapshot section = new GreeksSnapshot(composite, box, range, band,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()]);

            // Name and material are filled in by ApplyMaterial, which supplies a Role1 default
            // material when the given one is null.
            return ApplyMaterial(section, name, material, CoreRole.Role1);
        }

        /// <summary>
        /// Returns a deep copy of the band enriched with the shape's description, labels and
        /// attributes; the original band is not changed.
        /// </summary>
        private static StepBandSet MergeMetadata(this StepBandSet band, StyledShape shape)
        {
            // Copying first keeps the shape's own outline object untouched when labels and
            // attributes are added.
            StepBandSet copy = Cloner.DeepClone(band);
            // The shape's description is used only when the copy has none and the shape's is
            // non-empty.
            if (string.IsNullOrEmpty(copy.Description) && !string.IsNullOrEmpty(shape.Description)) copy.Description = shape.Description;

            // Every label is appended, so a label already present ends up twice.
            foreach (string label in shape.Labels)
            {
                copy.Labels.Add(label);
            }

            // An attribute is added only when the collection does not already report its runtime
            // type, so at most one attribute of each type comes from the shape.
            foreach (Attribute2 attribute in shape.Collection)
            {
                if (!copy.Collection.Contains(attribute.GetType())) copy.Collection.Add(attribute);
            }

            return copy;
        }

        /// <summary>
        /// Casting to dynamic makes the runtime type choose among the ResolveWidth overloads; for a
        /// type with none of them the runtime binder throws.
        /// </summary>
        private static double GetWidth(this ILoadRange range)
        {
            // RateBlock, RateSet and RatePoints all report RateA as the width.
            return ResolveWidth((dynamic)range);
        }

        private static double ResolveWidth(this RateBlock range)
        {
            return range.RateA;
        }

        private static double ResolveWidth(this App.Rates.RateSet range)
        {
            return range.RateA;
        }

        private static double ResolveWidth(this RatePoints range)
        {
            return range.RateA;
        }

        /// <summary>
        /// Dispatches on runtime type like GetWidth; only RateSet gives a non-zero offset.
        /// </summary>
        private static double GetInnerOffset(this ILoadRange range)
        {
            return ResolveInnerOffset((dynamic)range);
        }

        private static double ResolveInnerOffset(this RateBlock range)
        {
            return 0;
        }

        /// <summary>
        /// For RateSet the offset is the gap between a circle of diameter RateA and a chord of
        /// length RateB.
        /// </summary>
        private static double ResolveInnerOffset(this App.Rates.RateSet range)
        {
            // Halving both rates gives the circle radius and half the chord.
            double outer = range.RateA / 2;
            double inner = range.RateB / 2;
            // The result is radius minus the square root of radius squared less half-chord
            // squared; RateA 10 and RateB 6 give 5 - √(25 - 9) = 1. A RateB larger than RateA
            // makes the root of a negative number and so NaN.
            return outer - Math.Sqrt(outer * outer - inner * inner);
        }

        private static double ResolveInnerOffset(this RatePoints range)
        {
            return 0;
        }

        /// <summary>
        /// Dispatches on runtime type; RateBlock gives RateD and any other load range falls to the
        /// ILoadRange overload and gives 0.
        /// </summary>
        private static double GetTopOffset(this ILoadRange range)
        {
            return ResolveTopOffset((dynamic)range);
        }

        private static double ResolveTopOffset(this RateBlock range)
        {
            return range.RateD;
        }

        private static double ResolveTopOffset(this ILoadRange range)
        {
            return 0;
        }

        /// <summary>
        /// Delegates to CreateDiscreteSection with a round bar of the given diameter from
        /// SectionFactory.
        /// </summary>
        public static ParameterSet CreateDiscreteSectionFromValue(double diameter, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateRoundBar(diameter), material, name, group);
        }

        /// <summary>
        /// Builds a discrete section from a profile analysed from the given curves.
        /// </summary>
        public static ParameterSet CreateDiscreteSectionFromPoints(List<Curve2> curves, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            // An empty list or any null curve gives null before the profile is analysed.
            if (curves.Count != 0 && !curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString5014())))
                return CreateDiscreteSection(SectionFactory.AnalyzeProfile(curves, true), material, name, group);
            else
                return null;
        }

        /// <summary>
        /// Uses a rectangle with corner radius 0, passing width before height.
        /// </summary>
        public static ParameterSet CreateDiscreteSectionFromRange(double width, double height, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateRoundedRectangle(width, height, 0), material, name, group);
        }

        /// <summary>
        /// The arguments go to CreateCappedSection in the order width, thickness, height, cap, with
        /// zero radius and offset.
        /// </summary>
        public static ParameterSet CreateDiscreteSectionFromParams(double width, double height, double thickness, double cap, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateCappedSection(width, thickness, height, cap, 0, 0, false), material, name, group);
        }

        /// <summary>
        /// Sets the section's name and baseline material, supplying a default material for the role
        /// when none is given.
        /// </summary>
        private static T ApplyMaterial<T>(T section, string name, IAnalysisBase material, CoreRole role) where T : IAnalysisMetrics
        {
            // A null name is replaced by a table string; an empty name is kept.
            name = name ?? StringTable.Text010();
            section.Name = name;
            // Role8 is the one role that leaves a null material null; every other role asks the
            // format provider for a default.
            if (material == null && role != CoreRole.Role8)
            {
                material = DynamicBindingHelpers.ResolveFormatProvider(role);
            }

            section.Baseline = material;
            return section;
        }

        /// <summary>
        /// The arguments go to CreateRectangleSection in the order width, thickness, height, wall,
        /// radius, offset, so thickness comes second there; keep that order when changing either
        /// signature.
        /// </summary>
        public static StyledShape CreateCircularSection(double width, double height, double thickness, double wall, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRectangleSection(width, thickness, height, wall, radius, offset, false, false), material, name);
        }

        /// <summary>
        /// Delegates to CreateChannelSection with the parameters in the same order except that
        /// offset comes before radius.
        /// </summary>
        public static StyledShape CreateHollowSection(double width, double height, double thickness, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateChannelSection(width, height, thickness, offset, radius), material, name);
        }

        /// <summary>
        /// Delegates with a round bar of the given diameter.
        /// </summary>
        public static StyledShape CreateUniformSection(double diameter, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRoundBar(diameter), material, name);
        }

        /// <summary>
        /// CreateIBeamSection receives the arguments reordered as height, web thickness, bottom
        /// width, flange width, flange thickness, bottom thickness, radius.
        /// </summary>
        public static StyledShape CreateTaperedSection(double height, double flangeWidth, double webThickness, double flangeThickness, double bottomWidth, double bottomThickness,
            double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateIBeamSection(height, webThickness, bottomWidth, flangeWidth, flangeThickness, bottomThickness, radius), material, name);
        }

        /// <summary>
        /// An empty list or any null curve gives null; otherwise the curves are analysed into a
        /// profile and passed on.
        /// </summary>
        public static StyledShape CreateSectionFromPoints(List<Curve2> curves, ShapeSummary material = null, string name = null)
        {
            if (curves.Count != 0 && !curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString5015())))
                return CreateSectionCore(SectionFactory.AnalyzeProfile(curves, true), material, name);
            else
                return null;
        }

        /// <summary>
        /// CreateBoxTube receives height, thickness, width, lip, radius and offset in that order.
        /// </summary>
        public static StyledShape CreateChannelSection(double height, double width, double thickness, double lip, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateBoxTube(height, thickness, width, lip, radius, offset), material, name);
        }

        /// <summary>
        /// Delegates with a rounded rectangle of the given width, height and radius.
        /// </summary>
        public static StyledShape CreateAngleSection(double width, double height, double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRoundedRectangle(width, height, radius), material, name);
        }

        /// <summary>
        /// CreateCappedSection receives width, thickness, height, cap, radius and offset, as in
        /// CreateDiscreteSectionFromParams but with radius and offset passed through.
        /// </summary>
        public static StyledShape CreateIsoSectionCore(double width, double height, double thickness, double cap, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateCappedSection(width, thickness, height, cap, radius, offset, false), material, name);
        }

        /// <summary>
        /// Delegates with a half circle of the given diameter and thickness.
        /// </summary>
        public static StyledShape CreateAxialSection(double diameter, double thickness, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateHalfCircle(diameter, thickness), material, name);
        }

        /// <summary>
        /// Uses the same rectangle profile as CreateAngleSection but builds a truss member section
        /// from it.
        /// </summary>
        public static PlainShape CreateBarSection(double width, double height, double radius = 0, IAnalysisWeighted material = null, string name = "")
        {
            return CreateTrussMemberSection(SectionFactory.CreateRoundedRectangle(width, height, radius), material, name);
        }

        #endregion

        #region Ranges and Links

        /// <summary>
        /// Builds a range model with a weight and a minimum to maximum range.
        /// </summary>
        public static ChannelRecord CreateRangeModel(double weight, double minimum, double maximum, ScoreRecord material = null, EdgeDirection direction = EdgeDirection.Direction0, string name = "")
        {
            // The weight may not be below the minimum and the maximum may not be below the
            // minimum; equal values pass.
            if (weight < minimum)
            {
                Logger.Error(StringTable.CachedString4203());
                return null;
            }
            else if (maximum < minimum)
            {
                Logger.Error(StringTable.CachedString4204());
                return null;
            }

            // With no material the Role2 default is used; if that default is not a ScoreRecord the
            // cast gives null and the record has no material.
            if (material == null) material = DynamicBindingHelpers.ResolveFormatProvider(CoreRole.Role2) as ScoreRecord;
            return new ChannelRecord()
            {
                Weight = weight,
                Anchor = material,
                Description = name,
                Alignment = direction,
                Range = new RangeRecord() { Minimum = minimum, Maximum = maximum }
            };
        }

        /// <summary>
        /// Builds a three-point range; the checks below require middle ≤ start ≤ weight and middle
        /// ≤ finish.
        /// </summary>
        public static ChannelRecord CreateBoundedRange(double weight, double start, double middle, double finish, ScoreRecord material = null, EdgeDirection direction = EdgeDirection.Direction0, string name = "")
        {
            // Each rule is checked in turn and the first broken one is logged: for example start
            // 5, middle 3, finish 8 and weight 6 pass, while start 2 with middle 3 fails the third
            // check.
            if (weight < start)
            {
                Logger.Error(StringTable.CachedString4203());
                return null;
            }
            else if (finish < middle)
            {
                Logger.Error(StringTable.CachedString4204());
                return null;
            }
            else if (start < middle)
            {
                Logger.Error(StringTable.CachedString4205());
                return null;
            }

            // The same Role2 default as CreateRangeModel is used when no material is given.
            if (material == null) material = DynamicBindingHelpers.ResolveFormatProvider(CoreRole.Role2) as ScoreRecord;
            return new ChannelRecord()
            {
                Weight = weight,
                Anchor = material,
                Description = name,
                Alignment = direction,
                Range = new MeasurementRecord() { Start = start, Middle = middle, Finish = finish }
            };
        }

        /// <summary>
        /// Builds a spring link from a profile with a positive duration.
        /// </summary>
        public static SegmentRecord CreateSpringLink(ProfileRecord profile, double duration, IAnalysisBase material = null, string name = "", EdgeSide side = EdgeSide.Side1)
        {
            // A profile that fails validation gives null; a duration of zero or less is logged as
            // an error.
            if (DynamicBindingHelpers.Validate((IEdgeReference)profile, StringTable.Text010(), StringTable.CachedString4206())) return null;
            else if (duration <= 0)
            {
                Logger.Error(StringTable.CachedString4207());
                return null;
            }

            // The profile's fields are copied into differently named link fields. The side
            // defaults to the profile's own Mode when the argument equals EdgeSide's default
            // value; since the parameter's default is Side1, a caller who omits side gets Side1
            // unless Side1 is that default value.
            return new SegmentRecord()
            {
                Description = name,
                Duration = duration,
                Start = material,
                Note = profile.Description,
                End = profile.Origin4,
                Lower = profile.Width,
                Gain = profile.Scale,
                Ceiling = profile.Depth,
                Floor = profile.Offset,
                Upper = profile.Height,
                Loss = profile.Ratio,
                Style = profile.Kind,
                Trend = side == default(EdgeSide) ? profile.Mode : side
            };
        }
        /// <summary>
        /// Function that defines a new curved member
        /// </summary>
        /// <param name="curve">Curve defining the geometry of the member</param>
        /// <param name="section">Section of the member</param>
        /// <param name="offset">Offset of the member</param>
        /// <param name="name">Name of the member</param>
        /// <returns>A curved member</returns>
        public static RecordCollection CreateCurveMember(PointIndexSet curve, IEdgeReference section = null,
            Vector3 offset = null, string name = null)
        {
            // A null curve is reported and gives null.
            if (GeometryExtensions3.ReportIfNull(curve, StringTable.Text010(), StringTable.CachedString4126())) return null;

            RecordCollection member = new RecordCollection();
            // Every position of the curve becomes an entry cast to Route, in the curve's own
            // order, so the indexes in each range refer to this list.
            member.Entries = curve.Positions.Select(p => (Route)p).ToList();
            // Each index range becomes one batch of samples describing one piece of the member.
            foreach (IndexRange range in curve.Ranges)
            {
                SampleBatch batch = new SampleBatch();
                batch.Samples.Add(range.SourceIndex);
                batch.Samples.Add(range.TargetIndex);
                batch.Samples.Add(range.SourceOffset);
                // A batch holds source index, target index and source offset, and a fourth sample,
                // the target offset, only when the range is a quad, so batches have three or four
                // samples.
                if (GeometryExtensions3.IsQuad(range)) batch.Samples.Add(range.TargetOffset);
                member.Lines.Add(batch);
            }

            // Section and name are assigned only when given, otherwise the member keeps its
            // defaults.
            if (section != null) member.Summary = section;
            if (name != null) member.Description = name;

            // With an offset the member goes through ModelExtensions.OffsetGroup and that result
            // is returned.
            if (offset != null)
                return ModelExtensions.OffsetGroup(member, offset);
            else
                return member;
        }
            /// <summary>
        /// Function that defines a new straight member
        /// </summary>
        /// <param name="line">Line defining the geometry of the member</param>
        /// <param name="section">Section of the member</param>
        /// <param name="orientation">Vector that determines the local rotation of the member</param>
        /// <param name="support">End conditions of the member</param>
        /// <param name="kind">Type of the member</param>
        /// <param name="name">Name of the member</param>
        /// <returns>A straight member</returns>
        public static DataRecord CreateFrameMember(LineSegment line, IAnalysisMetrics section = null, Vector3 orientation = null,
            App.Styling.Label2 support = null, FillKind kind = FillKind.Beam, string name = "")
        {
            // The rotation is the angle between the orientation vector and the line; an
            // orientation that gives NaN, as AngleBetween may for a null or parallel vector, makes
            // the whole member null.
            double rotation = ProfileExtensions.AngleBetween(orientation, line);

            // A valid angle is forwarded to the rotation overload, which does the line null check
            // and the default support.
            if (double.IsNaN(rotation)) return null;
            else
                return CreateFrameMember(line, section, rotation, support, kind, name);
        }

        #endregion

        /// <summary>
        /// Builds one region per group of nested loops found among the curves.
        /// </summary>
        public static List<Catalog2> CreateRegion(List<Curve2> curves, IEdgeReference details = null, Vector3 offset = null, string name = "", double tolerance = 1e-06)
        {
            // A null or empty list, or any null curve, gives null.
            if (Cloner.IsNullOrEmpty(curves, StringTable.Text010(), StringTable.CachedString4131()) ||
                curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString4131()))) return null;

            List<Catalog2> regions = new List<Catalog2>();
            // Each curve is split into parts wrapped as links, giving one loop of contacts per
            // curve.
            List<List<Contact>> loops = curves
                .Select(x => GeometryExtensions3.ExpandInstrument(x).Select<Curve2, Contact>(y => new RecordLink { Anchor = y }).ToList())
                .ToList();
            // GroupPeaks collects the loops into groups within the tolerance; the code below
            // treats the first loop of each group as the outline and the rest as holes.
            List<List<List<Contact>>> groups = ProfileExtensions.GroupPeaks(loops, true, tolerance);

            foreach (List<List<Contact>> group in groups)
            {
                Catalog2 region = new Catalog2();
                // The outline loop's vertices are set on a new region through BondOps, and the
                // result is cast back to Catalog2.
                region = BondOps.WithVertices((IBandedNode<RecordLink, Group2>)region, group[0]) as Catalog2;

                List<Group2> holes = new List<Group2>();
                // Every loop after the first becomes a hole polygon built the same way.
                foreach (List<Contact> loop in group.Skip(1))
                {
                    Group2 hole = BondOps.WithVertices((IEntryNode<RecordLink>)new Group2(), loop) as Group2;
                    holes.Add(hole);
                }

                region.Children = holes;
                region.Info = details;
                region.Description = name;

                // Each region is offset on its own when an offset is given; the list keeps the
                // order of the groups.
                if (offset != null) regions.Add(ModelExtensions.OffsetWindow(region, offset));
                else regions.Add(region);
            }

            return regions;
        }

        /// <summary>
        /// Builds a load of the requested kind from a list of numbers and a unit.
        /// </summary>
        public static IDirected CreateElementFromType(LoadType type, Label2 label, List<double> values, string name, Direction direction, bool flag, string unit = "kN")
        {
            // A null or empty value list, or an empty name, gives null.
            if (Cloner.IsNullOrEmpty(values, StringTable.Text010(), StringTable.CachedString4148()) || string.IsNullOrEmpty(name)) return null;

            // The unit is upper-cased and a table substring is removed before it is compared, so
            // the default "kN" is compared as "KN".
            unit = unit.ToUpper();
            unit = unit.Replace(StringTable.Text001(), StringTable.Text010());

            double factor;
            // Units fall into three accepted sets; the second set scales values by 1000 and the
            // other two leave them as they are. Any other unit is logged and gives null.
            if (unit == StringTable.CachedString3185() || unit == StringTable.CachedString4149() || unit == StringTable.CachedString4150())
                factor = 1;
            else if (unit == StringTable.CachedString4151() || unit == StringTable.CachedString4152() || unit == StringTable.CachedString4153())
                factor = 1000;
            else if (unit == StringTable.CachedString4154() || unit == StringTable.CachedString4155() || unit == StringTable.CachedString4156() || unit == StringTable.CachedString4157())
                factor = 1;
            else
            {
                Logger.Error(StringTable.CachedString4158());
                return null;
            }

            Vector3 force = null;
            Vector3 moment = null;

            if (values.Count < 1)
            {
                Logger.Error(StringTable.CachedString4159());
                return null;
            }

            // The magnitude is always the first value scaled by the factor.
            double magnitude = values[0] * factor;
            // A force needs at least three values and a moment at least six; with values [10, 0,
            // -5] and factor 1000 the force is (10000, 0, -5000) and the moment stays null.
            if (values.Count > 2) force = new Vector3 { X = values[0], Y = values[1], Z = values[2] } * factor;
            if (values.Count > 5) moment = new Vector3 { X = values[3], Y = values[4], Z = values[5] } * factor;

            // The node and member lists made for each kind start empty and carry the name as their
            // description, so callers add targets afterwards.
            switch (type)
            {
                // The assignment stores the force vector directly, which is null when fewer than
                // three values were given.
                case LoadType.Assignment:
                    EntityList<EntityBase> entities = new EntityList<EntityBase>() { Description = name };
                    return new Sequence() { Label = label, Origin13 = force, Children = entities, Description = name };
                // For the area, surface, volume, line and distributed kinds, force is passed as
                // the start vector and moment as the end vector, so with fewer than three values
                // both are null and those builders log an error and return null.
                case LoadType.Area:
                    EntityList<Route> areaNodes = new EntityList<Route>() { Description = name };
                    return CreateAreaLoad(label, areaNodes, force, moment, direction, name);
                case LoadType.Surface:
                    EntityList<Route> surfaceNodes = new EntityList<Route>() { Description = name };
                    return CreateSurfaceLoad(label, surfaceNodes, force, moment, direction, name);
                case LoadType.Volume:
                    EntityList<Route> volumeNodes = new EntityList<Route>() { Description = name };
                    return CreateVolumeLoad(label, volumeNodes, force, moment, direction, name);
                case LoadType.Line:
                    EntityList<Route> lineNodes = new EntityList<Route>() { Description = name };
                    return CreateLineLoad(label, lineNodes, force, moment, direction, name);
                case LoadType.Distributed:
                    EntityList<DataRecord> distributedMembers = new EntityList<DataRecord>() { Description = name };
                    return CreateDistributedLoad(label, distributedMembers, force, moment, direction, flag, name);
                // The vector kind uses only the scaled magnitude as its ratio, so one value is
                // enough.
                case LoadType.Vector:
                    EntityList<DataRecord> vectorMembers = new EntityList<DataRecord>() { Description = name };
                    return new App.Profiles2.RangeRecord() { Label = label, Ratio = magnitude, Samples = vectorMembers, Mode = direction, IsLocked = flag, Description = name };
                case LoadType.Group:
                    EntityList<IFilled> targets = new EntityList<IFilled>() { Description = name };
                    return new PointSetTwo() { Reference = label, Bounds = force, Entries = targets, Category = direction, IsVisible = flag, Description = name };
            }

            // A load type that none of the cases handles is logged and gives null.
            Logger.Error(StringTable.CachedString4160());
            return null;
        }

        /// <summary>
        /// Places a rectangular bar layout of the given size along a shape between two relative
        /// positions.
        /// </summary>
        public static Placement CreateRectangularCrossSection(IPositionArray shape, double width, double height, bool visible = true, double start = 0, double end = 1, IAnalysisBase material = null)
        {
            // A null shape gives null, and both width and height must be at least 1e-06.
            if (ShapeExtensions.CheckNullLevel(shape, StringTable.Text010(), StringTable.CachedString4186())) return null;
            else if (width < 1e-06 || height < 1e-06)
            {
                Logger.Error(StringTable.CachedString4187());
                return null;
            }

            // Start and end are clamped to 0 to 1 and put in ascending order before being stored
            // in Rotation and Scale9.
            ClampRange(ref start, ref end);
            // With no material the Role4 default is used.
            return new Placement()
            {
                Anchor = shape,
                X = width,
                Y = height,
                Visible = visible,
                Region = material ?? DynamicBindingHelpers.ResolveFormatProvider(CoreRole.Role4),
                Rotation = start,
                Scale9 = end
            };
        }

        /// <summary>
        /// Builds a layout of count bars around a position source; the diameter must be at least
        /// 1e-06 and the count at least 1.
        /// </summary>
        public static ElementNode CreateGeneralCrossSection(double barDiameter, int count, Vector3 direction = null, double angle = 0, App.Portfolio.Region region = App.Portfolio.Region.Filled,
            double start = 0, double end = 1, IAnalysisBase material = null)
        {
            if (barDiameter < 1e-06 || count <= 0)
            {
                Logger.Error(StringTable.CachedString4177());
                return null;
            }

            // The count, direction, angle and region go into a new position source, which is
            // checked and stored by CreateSectionFromShape.
            return CreateSectionFromShape(new App.Portfolio.Position2(count, direction, angle, region), barDiameter, start, end, material);
        }

        /// <summary>
        /// Common end point for the bar layouts that follow: checks the shape and diameter, clamps
        /// the range and stores the bar data.
        /// </summary>
        public static ElementNode CreateSectionFromShape(IPositionSource shape, double barDiameter, double start = 0, double end = 1, IAnalysisBase material = null)
        {
            if (ShapeExtensions.CheckNullPosition(shape, StringTable.Text010(), StringTable.CachedString4178())) return null;
            else if (barDiameter < 1e-06)
            {
                Logger.Error(StringTable.CachedString4179());
                return null;
            }

            // The clamped start and end go into OffsetX and ScaleX, and the bar diameter into
            // Opacity.
            ClampRange(ref start, ref end);
            return new ElementNode()
            {
                Style = shape,
                Opacity = barDiameter,
                Bounds = material ?? DynamicBindingHelpers.ResolveFormatProvider(CoreRole.Role4),
                OffsetX = start,
                ScaleX = end
            };
        }

        /// <summary>
        /// Builds a grid of bars; diameter, both spacings and count must all be positive, with
        /// 1e-06 as the smallest accepted length.
        /// </summary>
        public static ElementNode CreateLayeredCrossSection(double barDiameter, int count, double spacingX, double spacingY, Vector3 direction = null, double angle = 0,
            App.Portfolio.Region region = App.Portfolio.Region.Filled, double start = 0, double end = 1, IAnalysisBase material = null)
        {
            if (barDiameter < 1e-06 || count <= 0 || spacingX < 1e-06 || spacingY < 1e-06)
            {
                Logger.Error(StringTable.CachedString4185());
                return null;
            }

            // The clear spacing plus one bar diameter gives the centre-to-centre pitch: diameter
            // 0.02 with spacing 0.1 gives a pitch of 0.12 in each direction.
            return CreateSectionFromShape(new App.Portfolio.Order(count, spacingX + barDiameter, spacingY + barDiameter, direction, angle, region), barDiameter, start, end, material);
        }

        /// <summary>
        /// Builds a composite section whose depth is derived from the load range and the shape's
        /// band, less an extra offset.
        /// </summary>
        public static GreeksSnapshot CreateCompositeSection(StyledShape shape, ILoadRange range, double offset = 0, string name = "")
        {
            // The shape's outline must be a StepBandSet; any other outline is logged and gives
            // null.
            StepBandSet band = shape.Outline as StepBandSet;
            if (band == null)
            {
                Logger.Error(StringTable.CachedString4192());
                return null;
            }

            // The band is replaced by an enriched copy, so the metadata goes into the composite
            // without touching the shape.
            band = MergeMetadata(band, shape);
            double width = GetWidth(range);
            double top = GetTopOffset(range);
            // Depth is half the width, plus the top offset and the band's Floor, less the inner
            // offset and the given offset. A RateSet with RateA 10 and RateB 6 (top 0, inner
            // offset 1), Floor 2 and offset 0.5 gives 5 + 0 + 2 - 1 - 0.5 = 5.5.
            double depth = width / 2 + top + band.Floor - GetInnerOffset(range) - offset;

            // The lipped channel's width is the range width plus the top offset, and the band
            // supplies ceiling, start, end, step and tolerance; a null result stops the build.
            App.Curves.Curve2 composite = SectionFactory.CreateLippedChannel(depth, width + top, band.Ceiling, band.Start, band.End, band.Step, band.Tolerance);
            if (composite == null) return null;

            // The box uses the same depth and band values and is the second outline in the
            // property blend.
            StepBandSet box = SectionFactory.CreateBoxTube(depth, band.Ceiling, band.Start, band.End, band.Step, band.Tolerance);
            // The shape's Transform is used as the material only when it is a ShapeSummary;
            // otherwise null is passed and ApplyMaterial uses the Role1 default.
            return BuildCompositeSection(composite, box, range, band, shape.Transform as ShapeSummary, name);
        }

        /// <summary>
        /// Same as the overload above except that the depth is given directly instead of derived
        /// from the range and band.
        /// </summary>
        public static GreeksSnapshot CreateCompositeSection(StyledShape shape, double depth, ILoadRange range, string name = "")
        {
            StepBandSet band = shape.Outline as StepBandSet;
            if (band == null)
            {
                Logger.Error(StringTable.CachedString4192());
                return null;
            }

            band = MergeMetadata(band, shape);
            double width = GetWidth(range);
            double top = GetTopOffset(range);

            App.Curves.Curve2 composite = SectionFactory.CreateLippedChannel(depth, width + top, band.Ceiling, band.Start, band.End, band.Step, band.Tolerance);
            if (composite == null) return null;

            StepBandSet box = SectionFactory.CreateBoxTube(depth, band.Ceiling, band.Start, band.End, band.Step, band.Tolerance);
            return BuildCompositeSection(composite, box, range, band, shape.Transform as ShapeSummary, name);
        }

        /// <summary>
        /// The wall value is passed twice to CreateTubeSection, once for each of its two wall
        /// arguments.
        /// </summary>
        public static StyledShape CreateRectangularSection(double width, double height, double thickness, double wall, double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateTubeSection(width, height, thickness, wall, wall, radius), material, name);
        }

        /// <summary>
        /// Turns a required area into a number of bars and lays them out as a filled grid.
        /// </summary>
        public static ElementNode CreateCircularCrossSection(double barDiameter, double area, double spacing, double start = 0, double end = 1, IAnalysisBase material = null)
        {
            if (barDiameter < 1e-06 || area < Math.Pow(1e-06, 2) || spacing < 1e-06)
            {
                Logger.Error(StringTable.CachedString4176());
                return null;
            }

            // The count is the area divided by one bar's area π d²/4, rounded up: diameter 0.02
            // gives about 3.1416e-4 per bar, so an area of 0.001 needs 3.18 bars, rounded up to 4.
            int count = (int)Math.Ceiling(area / (barDiameter * barDiameter * Math.PI / 4));
            return CreateLayeredCrossSection(barDiameter, count, spacing, spacing, Vector3.UnitX, 0, App.Portfolio.Region.Filled, start, end, material);
        }

        /// <summary>
        /// Builds a bar layout from a count and an enabled flag held in a Toggle; the diameter must
        /// be at least 1e-06 and the count at least 1.
        /// </summary>
        public static ElementNode CreateCrossSectionFromCount(double barDiameter, int count, bool enabled = false, double start = 0, double end = 1, IAnalysisBase material = null)
        {
            if (barDiameter < 1e-06 || count <= 0)
            {
                Logger.Error(StringTable.CachedString4177());
                return null;
            }

            return CreateSectionFromShape(new Toggle() { Count = count, Enabled = enabled }, barDiameter, start, end, material);
        }

        /// <summary>
        /// Same count rule as CreateCircularCrossSection, but the bars are laid out in a ring
        /// instead of a filled grid.
        /// </summary>
        public static ElementNode CreateTubularSection(double barDiameter, double area, double spacing, double start = 0, double end = 1, IAnalysisBase material = null)
        {
            if (barDiameter < 1e-06 || area < Math.Pow(1e-06, 2) || spacing < 1e-06)
            {
                Logger.Error(StringTable.CachedString4176());
                return null;
            }

            // As above, the count is the area over π d²/4 rounded up, so any area above a multiple
            // of one bar's area adds one more bar.
            int count = (int)Math.Ceiling(area / (barDiameter * barDiameter * Math.PI / 4));
            return CreateLayeredCrossSection(barDiameter, count, spacing, spacing, Vector3.UnitX, 0, App.Portfolio.Region.Ring, start, end, material);
        }

        /// <summary>
        /// Joins a layer and a track into a connection with the given offset, width, mass and
        /// depth.
        /// </summary>
        public static Profile CreateConnection(Sensor sensor, Track track, double offset, double width, double mass, double depth = 0)
        {
            if (DynamicBindingHelpers.Validate(sensor, StringTable.CachedString4134(), StringTable.Text010()) ||
                DynamicBindingHelpers.Validate(track, StringTable.CachedString4134(), StringTable.Text010())) return null;

            // The layer and track must be aligned according to DynamicBindingHelpers; if not, null
            // is returned without a message here.
            if (!DynamicBindingHelpers.IsAligned(sensor, track)) return null;

            return new Profile()
            {
                Sensor = sensor,
                Reading = track,
                Offset = offset,
                Width = width,
                Mass = mass,
                Depth = depth
            };
        }

        /// <summary>
        /// Builds a connection from a line: a vertical layer above the line and a flat four-sided
        /// section around it.
        /// </summary>
        public static Profile CreateConnection(LineSegment line, double height, Vector3 direction, double thickness, double startOffset, double endOffset, MarkerStyle style, double width, double mass)
        {
            // The line must exist, have at least one end point, and be coincident within 1e-06
            // with a plane ray built from its first point and the Z axis; otherwise null is
            // returned.
            if (GeometryExtensions3.ReportIfNull(line, StringTable.Text010(), StringTable.CachedString4134()) ||
                (line.First == null && line.Second == null)) return null;
            else if (!GeometryExtensions3.IsCoincident(line, GeometryFactory.CreatePlaneRay(line.First, Vector3.UnitZ), 1e-06))
            {
                Logger.Error(StringTable.CachedString4135());
                return null;
            }

            CompositeCurve layerOutline = new CompositeCurve();
            CompositeCurve sectionOutline = new CompositeCurve();
            // The direction is normalized so that the offsets below are in length units along it.
            Vector3 normal = GeometryExtensions2.Normalize(direction);

            // The left side is the line shifted along the normal by startOffset plus half the
            // thickness: thickness 0.2 and startOffset 0.1 shift it by 0.2.
            LineSegment left = GeometryExtensions2.TranslateBy(line, normal * (startOffset + thickness / 2));
            // The right side is shifted the other way by endOffset plus half the thickness and its
            // ends are swapped, so walking left then right goes around the outline in one
            // direction.
            LineSegment right = GeometryExtensions2.SwapSegmentEnds(GeometryExtensions2.TranslateBy(line, normal * (endOffset + thickness / 2) * -1));
            // Joining left's end to right's start and right's end to left's start closes the four
            // sides into one loop.
            sectionOutline.Curves = new List<Curve2>
            {
                left,
                GeometryFactory.CreateSegment(left.Second, right.First),
                right,
                GeometryFactory.CreateSegment(right.Second, left.First)
            };

            // The top edge is the line raised by height along Z with its ends swapped, so the
            // layer outline runs along the line, up, back along the top and down.
            LineSegment top = GeometryExtensions2.SwapSegmentEnds(GeometryExtensions2.TranslateBy(line, Vector3.UnitZ * height));
            // The four sides form the vertical outline of the layer.
            layerOutline.Curves = new List<Curve2>
            {
                line,
                GeometryFactory.CreateSegment(line.Second, top.First),
                top,
                GeometryFactory.CreateSegment(top.Second, line.First)
            };

            // The layer takes the thickness and unit normal with no material, the section takes
            // the style and length 0, and height is passed as the connection's offset argument,
            // with depth 0.
            return CreateConnection(CreateLayer(layerOutline, thickness, normal, null), CreateSection(sectionOutline, (IEdgeReference)style, 0), height, width, mass, 0);
        }

        /// <summary>
        /// Turns a region into a surface record with boundary details, outline and openings.
        /// </summary>
        public static OrderRecord CreateSurfaceModel(Catalog2 region)
        {
            if (DynamicBindingHelpers.Validate(region, StringTable.Text010(), StringTable.CachedString4169())) return null;

            // Without details a warning is logged and a null boundary is passed on.
            IEdgeReference details = region.Info;
            EntryList boundary = null;
            if (details == null) Logger.Warning(StringTable.CachedString4170());
            else boundary = DynamicBindingHelpers.ToBoundary(region.Info);

            // The outline is rebuilt as one loop from the anchors of the region's entries.
            CompositeCurve outline = GeometryFactory.CreateLoop(region.Entries.Select(x => x.Anchor));
            // Each child polygon becomes one opening loop from its items' anchors.
            List<CompositeCurve> openings = region.Children
                .Select(x => GeometryFactory.CreateLoop(x.Items.Select(y => y.Anchor)))
                .ToList();

            // The boundary, the outline cast to Curve2 and the openings go to ShapeFactory, which
            // builds the record.
            OrderRecord surface = ShapeFactory.CreateOrderRecord(boundary, (Curve2)outline, openings);
            string name = region.Description ?? StringTable.Text010();
            // A null description is replaced by a table string before it is set.
            surface.Description = name;

            // A warning is logged when the region carries an ElementGroup attribute or its details
            // carry a ScalarFactors attribute; the record is still returned.
            if (Cloner.FindAttribute<ElementGroup>(region, null) != null || Cloner.FindAttribute<ScalarFactors>(region.Info, null) != null)
            {
                Logger.Warning(StringTable.CachedString4171());
            }

            return surface;
        }

        /// <summary>
        /// Same steps as CreateSurfaceModel, but the boundary is cast to ConvertedValue and a
        /// PaymentRecord is made.
        /// </summary>
        public static PaymentRecord CreateShellModel(Catalog2 region)
        {
            if (DynamicBindingHelpers.Validate(region, StringTable.Text010(), StringTable.CachedString1487())) return null;

            IEdgeReference details = region.Info;
            EntryList boundary = null;
            if (details == null) Logger.Warning(StringTable.CachedString4170());
            else boundary = DynamicBindingHelpers.ToBoundary(region.Info);

            CompositeCurve outline = GeometryFactory.CreateLoop(region.Entries.Select(x => x.Anchor));
            List<CompositeCurve> openings = region.Children
                .Select(x => GeometryFactory.CreateLoop(x.Items.Select(y => y.Anchor)))
                .ToList();

            // The cast of the boundary to ConvertedValue is the only input difference from the
            // surface case.
            PaymentRecord shell = ShapeFactory.CreatePaymentRecord((ConvertedValue)boundary, (Curve2)outline, openings);
            string name = region.Description ?? StringTable.Text010();
            shell.Description = name;

            if (Cloner.FindAttribute<ElementGroup>(region, null) != null || Cloner.FindAttribute<ScalarFactors>(region.Info, null) != null)
            {
                Logger.Warning(StringTable.CachedString4171());
            }

            return shell;
        }

        /// <summary>
        /// Chooses the shell or surface builder for a region, from the style or, failing that, from
        /// the region's direction.
        /// </summary>
        public static IBindingSet CreateModelForRegion(Catalog2 region, FillStyle style = FillStyle.Auto)
        {
            if (DynamicBindingHelpers.Validate(region, StringTable.Text010(), StringTable.GetCachedText765())) return null;

            // Auto is resolved first from a property on the region's details, but only when that
            // property holds a FillStyle value.
            if (style == FillStyle.Auto)
            {
                IEdgeReference details = region.Info;
                // Details that are null, or lack the property, leave the style as Auto.
                object value = details == null ? null : Cloner.GetPropertyValue(details, StringTable.CachedString4174());
                if (value is FillStyle)
                {
                    style = (FillStyle)value;
                }
            }

            // Wall goes to the shell builder and Slab, Plate or Membrane to the surface builder;
            // Auto and any other style fall through to the direction test.
            switch (style)
            {
                case FillStyle.Wall:
                    return CreateShellModel(region);
                case FillStyle.Slab:
                case FillStyle.Plate:
                case FillStyle.Membrane:
                    return CreateSurfaceModel(region);
            }

            // The region's direction is compared with the Z axis by dot product.
            double alignment = GeometryExtensions3.Dot(ShapeExtensions.GetDirection(region), Vector3.UnitZ);
            // A direction parallel to Z, within 1e-06 of a dot of ±1, gives a surface model; one
            // perpendicular to Z, with a dot within 1e-06 of 0, gives a shell model; anything
            // between, such as a dot of 0.7, is logged and gives null.
            if (1 - Math.Abs(alignment) <= 1e-06) return CreateSurfaceModel(region);
            else if (Math.Abs(alignment) <= 1e-06) return CreateShellModel(region);
            else
            {
                Logger.Error(StringTable.CachedString4175());
                return null;
            }
        }
    }
}
