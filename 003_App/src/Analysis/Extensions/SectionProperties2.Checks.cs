/*
 * Turns sections, mesh segments, connectors, frames, pins and containers into composite shapes,
 * and checks that their inputs are usable first. Each composite is a planar region plus moved
 * copies and extruded walls, built to a 1e-6 tolerance. The ReportIfNull family logs through the
 * single ReportError formatter and returns true when input is unusable, so callers write "if
 * (x.ReportIfNull(...)) return ...". Composite overloads such as Frame and Container validate
 * their parts through these checks and then call the parts' own ToShape overloads. The remaining
 * predicates answer yes/no questions about models, links, value lists and non-default numeric
 * fields, and return false on unusable input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Analytics.Records;
using App.Core;
using App.Instruments2;
using App.Model2;
using App.Parameters;
using App.Schedules;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Finance.Core;
using Geometry;
using Geometry.Model;
using Layout;
using Meshing;
using Group = Geometry.Model.Group;
using Segment = Geometry.Model.Segment;
using MeshGroup = Meshing.Group;
using MeshSegment = Meshing.Segment;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        /// <summary>
        /// With noShell false the result is a slab of thickness t centred on the section's plane:
        /// caps at +t/2 and -t/2 along the normal, and side walls from the boundary and from every
        /// link, each moved to -t/2 and extruded by t. Example: t = 10 gives caps at +5 and -5 and
        /// walls running from -5 to +5. With noShell true only the flat region comes back. Null
        /// input, missing links or a link without a Vector is logged and gives null.
        /// </summary>
        public static Shape ToShape(this Section loop, bool noShell = false)
        {
            if (loop.ReportIfNull (StringTable.GetString1 (), StringTable.GetString292 ())) return null;

            // The outer boundary is only the first chain produced by merging the link vectors.
            // Each child section's links are merged separately, and every resulting chain becomes
            // an inner curve of the region.
            Group srp = CurveFactory.CreateRegion (
                (Curve3) GeometryExtensions2.MergeChains ((from it in loop.Links select it.Vector).ToList (), .000001).FirstOrDefault (),
                (from it in loop.Sections
                 from jt in GeometryExtensions2.MergeChains ((from kt in it.Links select kt.Vector).ToList (), .000001)
                 select jt).Cast<Curve3> ().ToList (),
                .000001);

            // The region-only result skips the normal and thickness lookups below, so the
            // GetThickness(loop.Tag) lookup is not needed in this mode.
            if (noShell) return srp;
            Face3 shell = new Face3 ();

            var plane = CurveExtensions2.ToVector (GeometryExtensions3.SolidNormal (srp));
            double thickness = GetThickness (loop.Tag);
            // sideOffset moves a boundary curve down to the lower face, and depth then extrudes it
            // across the full thickness. Because sideOffset equals f2, the walls start exactly on
            // the lower cap.
            var sideOffset = plane * -thickness / 2;
            var depth = plane * thickness;
            var f = plane * thickness / 2;
            var f2 = plane * -thickness / 2;

            Shape start = CurveExtensions2.TranslateDynamic ((Surface) srp, f) as Group;
            Shape end = CurveExtensions2.TranslateDynamic ((Surface) srp, f2) as Group;

            // Both queries are lazy: translation and extrusion run only when AddRange enumerates
            // them below.
            var outerLoop = NodeAccess.GetBoundary (loop, true)
                .Select (it => (Curve3) CurveExtensions2.TranslateDynamic (it, sideOffset))
                .Select (it => CurveFactory.Extrude (it, depth, true));
            var board = loop.Links
                .Select (it => (Curve3) CurveExtensions2.TranslateDynamic (it.Vector, sideOffset))
                .Select (it => CurveFactory.Extrude (it, depth, true));

            shell.Shapes.Add (start);
            shell.Shapes.Add (end);
            shell.Shapes.AddRange (outerLoop);
            shell.Shapes.AddRange (board);
            return shell;
        }

        /// <summary>
        /// The segment is promoted and wrapped by FaceFactory.Create. The trailing true selects the
        /// region-only branch of the Section overload, so a segment yields a flat region with no
        /// caps or walls.
        /// </summary>
        public static Shape ToShape(this MeshSegment segment)
        {
            return ToShape (FaceFactory.Create ((Segment) (object) Promote (segment), segment.Timing, segment.Duration,
                (ReportHeader) null, Flags2.Default, StringTable.GetString1 ()), true);
        }

        /// <summary>
        /// Builds a one-sided solid from a closed offset curve. The far cap and the walls lie along
        /// the negative region normal, so the solid does not straddle the plane. Example: thickness
        /// 4 with normal (0,0,1) puts the far cap at z = -4. An invalid or unclosed connector
        /// yields null.
        /// </summary>
        public static Shape ToShape(this Connector2 connector)
        {
            if (connector.ReportIfNull (StringTable.GetString292 (), StringTable.GetString1 ())
                || !NodeAccess.IsClosed (connector, false, .000001))
                return null;

            Group srp = CurveFactory.CreateRegion (connector.Offset, (List<Curve3>) null, .000001);
            Face3 shell = new Face3 ();
            x89fce4b51ab15071 (connector.Marker);

            // The negated normal scaled by the marker's thickness gives one vector, used both to
            // move the far cap and to extrude every edge, so the walls meet the cap exactly.
            var f = -GeometryExtensions3.SolidNormal (srp) * GetThickness (connector.Marker);
            Group end = CurveExtensions2.TranslateDynamic ((Surface) srp, f) as Group;

            var board = GeometryExtensions3.GetEdges (connector.Offset)
                .Select (it => CurveFactory.Extrude (it, f, true));

            // The untranslated region is itself the near cap, unlike the Section overload, which
            // adds two moved copies.
            shell.Shapes.Add (srp);
            shell.Shapes.Add (end);
            shell.Shapes.AddRange (board);
            return shell;
        }

        /// <summary>
        /// Gathers the header's shape and one shape per segment into one composite. The Frame check
        /// first validates the header and every segment.
        /// </summary>
        public static Shape ToShape(this Frame frame)
        {
            if (frame.ReportIfNull (StringTable.GetString292 (), StringTable.GetString1 ()))
                return null;

            Face3 left = new Face3 ()
            {
                Shapes = { frame.Header.ToShape () }
            };
            left.Shapes.AddRange (
                from it in frame.Segments
                select it.ToShape ()
            );

            return left;
        }

        /// <summary>
        /// A pin becomes a prism along its Angle direction, centred on its Origin region. Example:
        /// Spread 6 gives caps at -3 and +3 and a side wall extruded 6 units starting from the -3
        /// cap.
        /// </summary>
        public static Shape ToShape(this Pin axis)
        {
            if (axis.ReportIfNull (StringTable.GetString292 (), StringTable.GetString1 ()))
                return null;
            // Spread and Radius must match exactly. Any difference is logged and no shape is
            // built.
            if (axis.Spread != axis.Radius)
            {
                Logger.LogError (StringTable.SpreadMismatchMessage ());
                return null;
            }

            Face3 shell = new Face3 ();

            Group srp = CurveFactory.CreateRegion (axis.Origin, (List<Curve3>) null, .000001);
            var f = CurveExtensions2.ToVector (axis.Angle);
            double halfWidth = axis.Spread;
            var start = CurveExtensions2.TranslateDynamic ((Surface) srp, f * -halfWidth / 2) as Group;
            var end = CurveExtensions2.TranslateDynamic ((Surface) srp, f * halfWidth / 2) as Group;
            // The wall starts from the outer curve of the start cap and is extruded by the full
            // spread, so it ends on the end cap.
            var line = CurveFactory.Extrude (NodeAccess.OuterCurve (start), f * halfWidth, true);

            shell.Shapes.Add (start);
            shell.Shapes.Add (end);
            shell.Shapes.Add (line);

            return shell;
        }

        /// <summary>
        /// The Container check validates both Panel and Connector before either is converted, so
        /// neither part conversion sees a null part.
        /// </summary>
        public static Shape ToShape(this Container pillar)
        {
            if (pillar.ReportIfNull (StringTable.GetString292 (), StringTable.GetString1 ()))
                return null;

            Face3 left = new Face3 ()
            {
                Shapes = { pillar.Panel.ToShape (), pillar.Connector.ToShape () }
            };

            return left;
        }

        /// <summary>
        /// Returns true when every item in the container's content is an instance of modelType.
        /// modelType must itself implement IModelType. A null container, null content, null items,
        /// a null entry, a null type or a type outside IModelType is logged and gives false. An
        /// empty item list passes the checks and gives true, because All holds on an empty
        /// sequence.
        /// </summary>
        public static bool AreAllOfModelType<A>(this Finance.Model.Container<A> instance, Type modelType) where A : IResettable
        {
            if (((Finance.Model.MeshItem) instance).ReportIfNull (StringTable.GetString1 (), StringTable.ContainerHeader ()))
                return false;
            if (instance.Content == null || instance.Content.Items == null
                || instance.Content.Items.Any (it => it == null))
            {
                Logger.LogError (StringTable.InvalidContentMessage ());
                return false;
            }
            if (modelType == null)
            {
                Logger.LogError (StringTable.MissingTypeMessage ());
                return false;
            }
            if (!typeof (IModelType).IsAssignableFrom (modelType))
            {
                Logger.LogError (StringTable.GetString92 () + modelType.Name + StringTable.GetString93 () + typeof (IModelType).Name + StringTable.GetString94 ());
                return false;
            }

            // IsInstanceOfType also accepts subclasses and implementers, so items of a type
            // derived from modelType count as matches.
            return instance.Content.Items.All (it => modelType.IsInstanceOfType (it));
        }

        /// <summary>
        /// Two links match when their Source points are equal under PointComparer and their Mode
        /// values are equal under ScalarComparer. A null link on either side is logged and counts
        /// as no match.
        /// </summary>
        public static bool IsSameLink(this Link loop, Link loop2)
        {
            if (loop.ReportIfNull (StringTable.GetString1 (), StringTable.LinkHeader ())
                || loop2.ReportIfNull (StringTable.GetString1 (), StringTable.LinkHeader ()))
                return false;
            return new PointComparer ().Equals (loop.Source, loop2.Source)
                && new ScalarComparer ().Equals (loop.Mode, loop2.Mode);
        }

        /// <summary>
        /// Returns true as soon as one node value differs from exactly 1.0. The comparison has no
        /// tolerance, so 0.9999999 counts as non-unit. A null or empty value list gives false.
        /// </summary>
        public static bool HasNonUnitValues(this Element2 element)
        {
            if (element.ReportIfNull (StringTable.GetString1 (), StringTable.ElementHeader ()))
                return false;
            var nums = GetNodeValues (element);
            if (nums == null) return false;
            foreach (var num in nums)
                if (num != 1D)
                    return true;
            return false;
        }

        /// <summary>
        /// Same exact comparison against 1.0 as the Element2 overload, but the values come from
        /// GetNodeValuesAlt.
        /// </summary>
        public static bool HasNonUnitValues(this Placement placement)
        {
            if (placement.ReportIfNull (StringTable.GetString1 (), StringTable.ElementHeader ()))
                return false;
            var nums = GetNodeValuesAlt (placement);
            if (nums == null) return false;
            foreach (var num in nums)
                if (num != 1D)
                    return true;
            return false;
        }

        /// <summary>
        /// A placement that is not an InstrumentTerms becomes null through "as", so the answer is
        /// false rather than an exception.
        /// </summary>
        public static bool HasModelChildren(this Asset selObj)
        {
            if (selObj == null) return false;
            return HasModelChildren (selObj.Placement as InstrumentTerms);
        }

        /// <summary>
        /// True only when a model exists and has at least one child. A null model, a null child
        /// list or an empty child list all give false.
        /// </summary>
        public static bool HasModelChildren(this InstrumentTerms wall)
        {
            if (wall == null) return false;
            return wall.Model != null
                && (wall.Model.Children != null && wall.Model.Children.Count > 0);
        }

        /// <summary>
        /// A node with a null Point is logged and treated as having no mode, even if Mode is set.
        /// </summary>
        public static bool HasMode(this Node geom)
        {
            return geom.ReportIfNull (StringTable.GetString1 (), StringTable.NodeModeHeader ())
                ? false : geom.Mode != null;
        }

        /// <summary>
        /// Like every check here, returns true when the input is unusable and logs the reason
        /// first. methodName is filled by CallerMemberName only when the caller leaves it out, so
        /// callers that pass their own strings override it.
        /// </summary>
        public static bool ReportIfNull(this Node geom,
            string geomName = "", [CallerMemberName] string methodName = "Method")
        {
            if (geom == null)
            {
                ReportError (methodName, StringTable.NodeName (), geomName);
                return true;
            }
            if (geom.Point == null)
            {
                ReportError (methodName, StringTable.NodePointName (), geomName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the asset, then its Root, then its Parent, and stops at the first failure. The
        /// caller's method name is passed on, so nested reports still name the original method.
        /// </summary>
        public static bool ReportIfNull(this Asset target,
            string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (target == null)
            {
                ReportError (methodName, StringTable.AssetName (), thisName);
                return true;
            }
            if (ReportIfNull (target.Root, StringTable.RootName (), methodName)
                || ReportIfNull (target.Parent, StringTable.ParentName (), methodName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The checks run in order: group null, no samples, no nodes, then the node index list.
        /// With containC, an index list whose largest entry exceeds Nodes.Count - 1 is rejected.
        /// Example: with 5 nodes, {1, 4} passes and {1, 5} fails. The chosen nodes and, with
        /// containA, all samples are then checked one by one, stopping at the first failure.
        /// </summary>
        public static bool ReportIfNull(this MeshGroup group, bool containA = true, bool containC = true, List<int> geomNumIdx = null, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (group == null)
            {
                ReportError (methodName, StringTable.GroupName (), thisName);
                return true;
            }

            if (group.Samples == null || group.Samples.Count == 0)
            {
                Logger.LogError (StringTable.GetString318 () + methodName + StringTable.NoSamplesMessage () + thisName);
                return true;
            }
            if (group.Nodes == null || group.Nodes.Count == 0)
            {
                Logger.LogError (StringTable.GetString318 () + methodName + StringTable.NoNodesMessage () + thisName);
                return true;
            }
            if (containC)
            {
                if (geomNumIdx == null || geomNumIdx.Count == 0)
                {
                    // A fresh list is built here, so a caller's empty list is left unchanged.
                    geomNumIdx = new List<int> ();
                    // When no indices are given, the default list is 0 up to Nodes.Count - 1. For
                    // example, with 5 nodes the checked indices are 0, 1, 2, 3 and 4.
                    geomNumIdx.AddRange (Enumerable.Range (0, group.Nodes.Count));
                }
                else if (containC && group.Nodes.Count - 1 < geomNumIdx.Max ())
                {
                    Logger.LogError (StringTable.GetString318 () + methodName + StringTable.IndexOutOfRangeMessage ());
                    return true;
                }
            }

            bool b = false;
            // containC is tested first in the loop condition. That keeps a null index list from
            // being read when node checks are off.
            for (int i = 0; containC && !b && i < geomNumIdx.Count; i++)
                b = ReportIfNull (group.Nodes[geomNumIdx[i]], StringTable.NodePrefix () + thisName, methodName);
            for (int i = 0; containA && !b && i < group.Samples.Count; i++)
                b = ReportIfNull (group.Samples[i], StringTable.SamplePrefix () + thisName, methodName);

            return b;
        }

        public static bool ReportIfNull(this Sample sample, MeshGroup group, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (sample.ReportIfNull (thisName, methodName))
                return true;

            // Checks the sample, then only the group nodes its Indices point at, with sample
            // checks turned off. Example: indices {0, 2} on a group of 3 nodes check nodes 0 and
            // 2.
            return ReportIfNull (group, false, true, sample.Indices, thisName, methodName);
        }

        /// <summary>
        /// A sample must exist and have a non-empty Indices list. A null list and an empty list get
        /// separate messages.
        /// </summary>
        public static bool ReportIfNull(this Sample sample,
            string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (sample == null)
            {
                ReportError (methodName, StringTable.SampleName (), thisName);
                return true;
            }
            if (sample.Indices == null)
            {
                ReportError (methodName, StringTable.IndicesName (), thisName);
                return true;
            }
            if (sample.Indices.Count == 0)
            {
                Logger.LogError (StringTable.GetString318 () + methodName + StringTable.NoIndicesMessage () + thisName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A section needs a non-null, non-empty link list in which every link has a Vector. Any
        /// stops at the first bad link, and the caller's name is logged once more after that link's
        /// own report.
        /// </summary>
        public static bool ReportIfNull(this Section loop, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (loop == null)
            {
                ReportError (methodName, StringTable.SectionName (), thisName);
                return true;
            }
            if (loop.Links == null)
            {
                ReportError (methodName, StringTable.LinksName (), thisName);
                return true;
            }
            if (loop.Links.Count == 0)
            {
                Logger.LogError (StringTable.GetString318 () + methodName + StringTable.NoLinksMessage () + thisName);
                return true;
            }
            if (loop.Links.Any (it => it.ReportIfNull (thisName, methodName)))
            {
                if (!string.IsNullOrEmpty (thisName))
                    Logger.LogError (thisName);

                return true;
            }

            return false;
        }

        /// <summary>
        /// A port also needs a Scope; a missing Scope is reported under its own name.
        /// </summary>
        public static bool ReportIfNull(this Port port, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (port == null)
            {
                ReportError (methodName, StringTable.PortName (), thisName);
                return true;
            }
            if (port.Scope == null)
            {
                ReportError (methodName, StringTable.ScopeName (), thisName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// ToShape reads Vector from every link, so a link without one is rejected here.
        /// </summary>
        public static bool ReportIfNull(this Link loop, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (loop == null)
            {
                ReportError (methodName, StringTable.LinkName (), thisName);
                return true;
            }

            if (loop.Vector == null)
            {
                ReportError (methodName, StringTable.VectorName (), thisName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// This overload and the reference-only overloads below it, through ElementCollection, test
        /// just the reference itself and report it under their own type's name.
        /// </summary>
        public static bool ReportIfNull(this Placement placement, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (placement == null)
            {
                ReportError (methodName, StringTable.PlacementName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Element2 element, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (element == null)
            {
                ReportError (methodName, StringTable.ElementName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this BaseShape boardParam, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (boardParam == null)
            {
                ReportError (methodName, StringTable.BaseShapeName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Unit geom, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (geom == null)
            {
                ReportError (methodName, StringTable.UnitName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this ShapeBounds geom, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (geom == null)
            {
                ReportError (methodName, StringTable.BoundsName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Finance.Model.MeshItem item, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (item == null)
            {
                ReportError (methodName, StringTable.MeshItemName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Transform3D trimmer, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (trimmer == null)
            {
                ReportError (methodName, StringTable.TransformName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this PriceBar intSurface, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (intSurface == null)
            {
                ReportError (methodName, StringTable.PriceBarName (), thisName);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Curve2 tabGeom, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (tabGeom == null)
            {
                ReportError (methodName, StringTable.CurveName (), thisName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// From here on methodName comes before warnP in several overloads. A caller passing two
        /// positional strings therefore sets the method name with the first one.
        /// </summary>
        public static bool ReportIfNull(this Finance.Model.Tagged lampes, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (lampes == null)
            {
                ReportError (methodName, StringTable.TaggedName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Payment boardsResults, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (boardsResults == null)
            {
                ReportError (methodName, StringTable.PaymentName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this LabelledRecord chamChain, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (chamChain == null)
            {
                ReportError (methodName, StringTable.LabelledRecordName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this TextualRecord basicP, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (basicP == null)
            {
                ReportError (methodName, StringTable.TextualRecordName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this TimedRecord record, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (record == null)
            {
                ReportError (methodName, StringTable.TimedRecordName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this TransformPair pair, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (pair == null)
            {
                ReportError (methodName, StringTable.TransformPairName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this GroupNode param, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (param == null)
            {
                ReportError (methodName, StringTable.GroupNodeName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this ElementCollection collection, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (collection == null)
            {
                ReportError (methodName, StringTable.CollectionName (), warnP);
                return true;
            }
            return false;
        }

        /// <summary>
        /// With mustHaveLowM, Extent, Center and Direction must all be set, checked in that order.
        /// Reports use typeof(A).Name, so they name the static type argument rather than the
        /// runtime type. When warnP is empty, a default message is built from that type name.
        /// </summary>
        public static bool ReportIfNull<A>(this A geomParam, bool mustHaveLowM = false, [CallerMemberName] string methodName = "Method",
            string warnP = "")
            where A : IndexedItem
        {
            if (geomParam == null)
            {
                ReportError (methodName, typeof (A).Name, warnP);
                return true;
            }
            if (mustHaveLowM)
            {
                if (geomParam.Extent == null)
                {
                    ReportError (methodName, StringTable.ExtentPrefix () + typeof (A).Name,
                        string.IsNullOrEmpty (warnP) ? StringTable.ExistElementPrefix () + typeof (A).Name + StringTable.GetString96 () : warnP);
                    return true;
                }
                if (geomParam.Center == null)
                {
                    ReportError (methodName, StringTable.CenterPrefix () + typeof (A).Name,
                        string.IsNullOrEmpty (warnP) ? StringTable.ExistElementPrefix () + typeof (A).Name + StringTable.GetString96 () : warnP);
                    return true;
                }
                if (geomParam.Direction == null)
                {
                    ReportError (methodName, StringTable.DirectionPrefix () + typeof (A).Name,
                        string.IsNullOrEmpty (warnP) ? StringTable.ExistElementPrefix () + typeof (A).Name + StringTable.GetString96 () : warnP);
                    return true;
                }
            }

            return false;
        }

        public static bool ReportIfNull(this Connector2 connector, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (connector == null)
            {
                ReportError (methodName, StringTable.ConnectorName (), warnP);
                return true;
            }
            if (connector.Offset == null)
            {
                ReportError (methodName, StringTable.OffsetName (), warnP);
                return true;
            }
            // After the offset reference itself, the offset gets the deeper check from
            // GeometryExtensions3, whose failure also rejects the connector.
            if (GeometryExtensions3.ReportIfNull (connector.Offset, StringTable.GetString1 (), StringTable.MemberHeader ()))
                return true;

            return false;
        }

        public static bool ReportIfNull(this MeshSegment segment, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (segment == null)
            {
                ReportError (methodName, StringTable.SegmentName (), warnP);
                return true;
            }
            // Start is checked before End; a bad Start stops the check, so End is not reported.
            if (ReportIfNull (segment.Start, StringTable.StartName (), methodName)
                || ReportIfNull (segment.End, StringTable.EndName (), methodName))
            {
                return true;
            }

            return false;
        }

        public static bool ReportIfNull(this Frame axis, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (axis == null)
            {
                ReportError (methodName, StringTable.SegmentName (), warnP);
                return true;
            }
            // The header is validated before any segment, and Any stops at the first invalid
            // segment.
            if (ReportIfNull (axis.Header, StringTable.MemberHeader (), StringTable.GetString1 ()))
                return true;
            if (axis.Segments.Any (it => it.ReportIfNull (StringTable.MemberHeader (), StringTable.GetString1 ())))
                return true;

            return false;
        }

        public static bool ReportIfNull(this Pin pin, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (pin == null)
            {
                ReportError (methodName, StringTable.PinName (), warnP);
                return true;
            }
            // Only the Origin is required, because the Pin ToShape builds its region from it.
            if (pin.Origin == null)
            {
                ReportError (methodName, StringTable.OffsetName (), warnP);
                return true;
            }
            return false;
        }

        public static bool ReportIfNull(this Container container, [CallerMemberName] string methodName = "Method",
            string warnP = "")
        {
            if (container == null)
            {
                ReportError (methodName, StringTable.ContainerName (), warnP);
                return true;
            }
            // Panel is checked before Connector, so at most one part failure is reported per call.
            if (ReportIfNull (container.Panel, StringTable.MemberHeader (), StringTable.GetString1 ()))
                return true;
            if (ReportIfNull (container.Connector, StringTable.MemberHeader (), StringTable.GetString1 ()))
                return true;

            return false;
        }

        /// <summary>
        /// Picks the check by runtime type. A Section gets the full section check. A MeshGroup gets
        /// the full group check over all nodes and all samples. Any other non-null position passes
        /// with false.
        /// </summary>
        public static bool ReportIfInvalid(this ContractPosition obj, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (obj == null)
            {
                ReportError (methodName, StringTable.PositionName (), thisName);
                return true;
            }

            if (obj is Section)
                return ((Section) obj).ReportIfNull (thisName, methodName);

            if (obj is MeshGroup)
                return ((MeshGroup) obj).ReportIfNull (true, true, null, thisName, methodName);

            return false;
        }

        /// <summary>
        /// Every null report goes through this one message layout: prefix, method name, separator,
        /// object name, suffix, then the caller's context name.
        /// </summary>
        private static void ReportError(string methodName = "Method", string objName = "type",
            string thisName = "")
        {
            Logger.LogError (StringTable.GetString318 () + methodName + StringTable.NullSeparator () + objName + StringTable.NullSuffix () + thisName);
        }

        /// <summary>
        /// Tests only the reference; unlike ReportIfInvalid, it does not dispatch on the runtime
        /// type.
        /// </summary>
        private static bool ReportIfNull(this ContractPosition obj, string thisName = "", [CallerMemberName] string methodName = "Method")
        {
            if (obj == null)
            {
                ReportError (methodName, StringTable.PositionName (), thisName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when Open, High or Low reports a non-default value through its own HasOpenExposure
        /// overload, or when Close, Volume or Spread is non-zero. Checks stop at the first hit. A
        /// null bar is logged and gives false.
        /// </summary>
        public static bool HasOpenExposure(this PriceBar intSurface)
        {
            if (intSurface.ReportIfNull (StringTable.GetString1 (), StringTable.NonDefaultHeader ()))
                return false;
            if (HasOpenExposure (intSurface.Open))
                return true;
            if (HasOpenExposure (intSurface.High))
                return true;
            if (HasOpenExposure (intSurface.Low))
                return true;
            if (intSurface.Close != 0)
                return true;
            if (intSurface.Volume != 0)
                return true;
            if (intSurface.Spread != 0)
                return true;
            return false;
        }

        /// <summary>
        /// True when any of the four points reports a non-default value through its own overload,
        /// or when Width, Height, Depth or Rotation is non-zero. Zero is compared exactly, with no
        /// tolerance.
        /// </summary>
        public static bool HasOpenExposure(this Curve2 tabGeom)
        {
            if (tabGeom.ReportIfNull (StringTable.GetString1 (), StringTable.NonDefaultHeader ()))
                return false;
            if (HasOpenExposure (tabGeom.StartPoint))
                return true;
            if (HasOpenExposure (tabGeom.EndPoint))
                return true;
            if (HasOpenExposure (tabGeom.ControlA))
                return true;
            if (HasOpenExposure (tabGeom.ControlB))
                return true;
            if (tabGeom.Width != 0)
                return true;
            if (tabGeom.Height != 0)
                return true;
            if (tabGeom.Depth != 0)
                return true;
            if (tabGeom.Rotation != 0)
                return true;
            return false;
        }
    }
}
