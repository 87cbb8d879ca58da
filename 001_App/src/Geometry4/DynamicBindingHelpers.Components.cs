/*
 * Builds layered shape groups from model records by offsetting outlines along a direction and
 * extruding side pieces between the layers. It also answers yes/no questions about records, links
 * and series. Each builder and query starts with a Validate overload and returns null or false
 * when that call reports a problem. The Validate overloads return true when something required is
 * missing. They log through LogError or Logger, naming the caller through CallerMemberName unless
 * a name is passed in. Several of them nest: a Catalog2 checks each RecordLink, and a SampleBatch
 * checked with a collection goes on to check the RecordCollection's chosen entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Annotations3;
using App.Contracts3;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using App.Quoting;
using App.Ranges;
using App.Styling;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Ledger.Scaling;
using Pricing;
using Resources;

namespace Geometry4
{
	/// <summary>
	/// Extension helpers that build geometry from model records and report missing data.
	/// </summary>
	public static partial class DynamicBindingHelpers
	{
		/// <summary>
		/// Converts the analysis metrics to geometry through the overload chosen at run time.
		/// </summary>
		public static Component ConvertToGeometry(this IAnalysisMetrics ad)
		{
			// The dynamic cast defers overload resolution to run time, so the argument's concrete
			// type picks the ConvertToGeometryByType overload. A null or invalid input returns
			// null before any dispatch happens.
			return ad.Validate(StringTable.Text010()) ? null : (Component)ConvertToGeometryByType((dynamic)ad);
		}

		/// <summary>
		/// Takes any object and returns null, so a runtime type with no more specific overload
		/// produces no geometry.
		/// </summary>
		private static Component ConvertToGeometryByType(this object ad)
		{
			return null;
		}

		/// <summary>
		/// Returns null when the record is incomplete.
		/// Returns the first sample of the built geometry, or all of it as a group.
		/// </summary>
		public static Component ToComponent(this DataRecord ad, bool firstOnly = true)
		{
			// Text358 goes in as the method name shown in the log, replacing the name
			// CallerMemberName would supply.
			if (ad.Validate(StringTable.Text010(), StringTable.Text358())) return null;

			var las = BuildGeometry(ad, false);
			// First throws InvalidOperationException when the built geometry holds no
			// ConstraintSample. It runs before the firstOnly test, so that throw applies in both
			// modes.
			var lst = las.OfType<ConstraintSample>().OrderBy(x => GetSortKey(x)).First();
			if (firstOnly) return lst;
			else return new ShapeGroup() { Members = las.ToList() };
		}

		public static Component ToComponent(this Catalog2 ad, bool outlineOnly = false)
		{
			if (ad.Validate(StringTable.Text010(), StringTable.Text358())) return null;

			// Merges the entry anchors into chains with a 1e-6 tolerance and keeps the first
			// chain, or null if there is none. It passes the children's curves in as the other
			// input to the decomposition.
			ConstraintGroup outline = GeometryFactory.DecomposeShape(
				GeometryExtensions.MergeCloseChains(ad.Entries.Select<RecordLink, Curve2>(x => x.Anchor).ToList(), 1e-6).FirstOrDefault(),
				ad.Children.SelectMany(x => GetCurves(x)).Cast<Curve2>().ToList(), 1e-6);
			if (outlineOnly) return outline;

			var group = new ShapeGroup();
			// The side direction is the normalized outline centroid, and every offset below is a
			// multiple of it.
			Vector3 normal = GeometryExtensions2.Normalize(GeometryExtensions3.GetOutlineCentroid(outline));
			double width = GetThicknessDynamic(ad.Info);
			// With width 10, upper and lower sit at +5 and -5. Segments and entry anchors are
			// moved to -5 and extruded by +10, so their sides span exactly from the lower layer to
			// the upper one.
			Vector3 leftOffset = normal * -width / 2d;
			Vector3 rightOffset = normal * width;
			Vector3 upShift = normal * width / 2d;
			Vector3 downShift = normal * -width / 2d;
			ConstraintGroup upper = GeometryExtensions2.TranslateVertex(outline, upShift) as ConstraintGroup;
			ConstraintGroup lower = GeometryExtensions2.TranslateVertex(outline, downShift) as ConstraintGroup;
			// The true argument is passed on to CollectDescendantSegments unchanged, and the
			// resulting segments are shifted before their sides are built.
			var shiftedSegments = ShapeExtensions.CollectDescendantSegments(ad, true).Select(x => GeometryExtensions2.TranslatePrimitive(x, leftOffset));
			var segmentSides = shiftedSegments.Select(x => GeometryFactory.CreateOrientedItem(x, rightOffset, true));
			var shiftedEntries = ad.Entries.Select(x => GeometryExtensions2.TranslatePrimitive(x.Anchor, leftOffset));
			var entrySides = shiftedEntries.Select(x => GeometryFactory.CreateOrientedItem(x, rightOffset, true));
			// Member order is fixed: upper layer, lower layer, then segment sides, then entry
			// sides.
			group.Members.Add(upper);
			group.Members.Add(lower);
			group.Members.AddRange(segmentSides);
			group.Members.AddRange(entrySides);
			return group;
		}

		public static Component ToComponent(this Plan ad)
		{
			// The group from ToGroup must be a LineSegment, or the cast throws
			// InvalidCastException. The frame member built from it is converted with true as the
			// second argument.
			return ToComponent(ModelFactory.CreateFrameMember((LineSegment)ToGroup(ad), ad.Config, ad.Ratio, null, FillKind.Solid, StringTable.Text010()), true);
		}

		public static Component ToComponent(this Track ad)
		{
			// Track's Validate takes the method name before str, so the order here still logs
			// Text358 as the name and Text010 as context. A track whose region is not a closed
			// loop within 1e-6 also yields null.
			if (ad.Validate(StringTable.Text358(), StringTable.Text010()) || !ShapeExtensions.IsClosedLoopOfRegion(ad, false, 1e-6)) return null;

			ConstraintGroup outline = GeometryFactory.DecomposeShape(ad.Origin20, null, 1e-6);
			var group = new ShapeGroup();
			ConvertToDouble(ad.Details);
			// The offset is the negated outline centroid scaled by the thickness. The shifted copy
			// and every side piece use that same vector, so the sides join the original outline to
			// its copy.
			Vector3 offset = -GeometryExtensions3.GetOutlineCentroid(outline) * GetThicknessDynamic(ad.Details);
			ConstraintGroup shifted = GeometryExtensions2.TranslateVertex(outline, offset) as ConstraintGroup;
			// Each curve expanded from Origin20 becomes one side piece extruded along the offset.
			var sides = GeometryExtensions3.ExpandInstrument(ad.Origin20).Select(x => GeometryFactory.CreateOrientedItem(x, offset, true));
			group.Members.Add(outline);
			group.Members.Add(shifted);
			group.Members.AddRange(sides);
			return group;
		}

		public static Component ToComponent(this Region ad)
		{
			if (ad.Validate(StringTable.Text358(), StringTable.Text010())) return null;
			var group = new ShapeGroup();
			// The primary's component comes first, followed by one member per secondary in their
			// original order.
			group.Members.Add(ToComponent(ad.Primary));
			group.Members.AddRange(ad.Secondaries.Select(x => ToComponent(x)));
			return group;
		}

		public static Component ToComponent(this Sensor ad)
		{
			if (ad.Validate(StringTable.Text358(), StringTable.Text010())) return null;
			else if (!(ad.Angle == ad.Radius))
			{
				Logger.Log(StringTable.SizeMismatchMessage());
				return null;
			}

			var group = new ShapeGroup();
			ConstraintGroup outline = GeometryFactory.DecomposeShape(ad.Anchor, null, 1e-6);
			Vector3 direction = GeometryExtensions2.Normalize(ad.Kind);
			double size = ad.Angle;
			// The outline is centered on its anchor. For size 4, lower sits at -2 and upper at +2.
			// The side starts from lower's contour and is extruded by 4 along the direction, so it
			// ends at upper.
			ConstraintGroup lower = GeometryExtensions2.TranslateVertex(outline, direction * -size / 2d) as ConstraintGroup;
			ConstraintGroup upper = GeometryExtensions2.TranslateVertex(outline, direction * size / 2d) as ConstraintGroup;
			ConstraintSample side = GeometryFactory.CreateOrientedItem(ShapeExtensions.ToContourOfRegion(lower), direction * size, true);
			group.Members.Add(lower);
			group.Members.Add(upper);
			group.Members.Add(side);
			return group;
		}

		public static Component ToComponent(this Profile ad)
		{
			if (ad.Validate(StringTable.Text358(), StringTable.Text010())) return null;
			var group = new ShapeGroup();
			// Sensor and Reading are converted separately, and each becomes one member of the
			// returned group.
			group.Members.Add(ToComponent(ad.Sensor));
			group.Members.Add(ToComponent(ad.Reading));
			return group;
		}

		/// <summary>
		/// Returns true if every item of the series accepts a handler of the given type.
		/// </summary>
		public static bool CanAttachHandler<A>(this ISeriesHolder<A> fils, Type handlerType) where A : IEntity
		{
			// The holder is cast to IDirected so that overload's null check can run. A null holder
			// casts to null and is reported there, but a non-null holder that is not IDirected
			// throws InvalidCastException.
			if (((IDirected)fils).Validate(StringTable.Text010(), StringTable.HandlerCheckMethodName())) return false;
			else if (!(fils.Series != null && fils.Series.Entries != null) ||
					fils.Series.Entries.Any(x => HasNoItems(x))) { Logger.Log(StringTable.MissingItemsMessage()); return false; }
			else if (handlerType == null) { Logger.Log(StringTable.MissingHandlerTypeMessage()); return false; }
			else if (!typeof(IValueHolder).IsAssignableFrom(handlerType))
			{ Logger.Log(StringTable.Text162() + handlerType.Name + StringTable.Text163() + typeof(IValueHolder).Name + StringTable.Text164()); return false; }
			// All returns true on an empty sequence, so a series with no entries accepts any
			// handler that passed the checks above.
			return fils.Series.Entries.All(x => SupportsHandler(x, handlerType));
		}

		/// <summary>
		/// Returns true if both links are valid and have equal targets and origins.
		/// </summary>
		public static bool IsSameLocation(this RecordLink fil, RecordLink otherFil)
		{
			// The && short-circuits, so when the first link is invalid the second is never checked
			// or logged. Targets and origins are each compared with their own comparer.
			return (!fil.Validate(StringTable.Text010(), StringTable.SameLocationMethodName()) && !otherFil.Validate(StringTable.Text010(), StringTable.SameLocationMethodName())) &&
				(new RecordComparer().Equals(fil.Target, otherFil.Target) &&
				new ExtendedRecordComparer().Equals(fil.Origin19, otherFil.Origin19));
		}

		/// <summary>
		/// Returns true if the record's schedule has a source with children.
		/// </summary>
		public static bool HasChildren(this DataRecord w)
		{
			if (w != null)
			{
				// A schedule that is not a ParameterSet becomes null here. Calling the extension
				// on null is legal, and the ParameterSet overload returns false for it.
				var set = w.Schedule as ParameterSet;
				return set.HasChildren();
			}

			else return false;
		}

		/// <summary>
		/// Returns true if the set has a source with children.
		/// </summary>
		public static bool HasChildren(this ParameterSet w)
		{
			// Each missing level gives false: the set, its source, or a null or empty children
			// list.
			if (w == null) return false;
			else if (w.Source == null) return false;
			else if (w.Source.Children == null || w.Source.Children.Count == 0) return false;
			return true;
		}

		/// <summary>
		/// Returns true if the route is valid and has extra data.
		/// </summary>
		public static bool IsUsable(this Route fil)
		{
			// A route that fails validation is also reported as unusable, so the result is true
			// only when Source and Extra are both set.
			return !fil.Validate(StringTable.Text010(), StringTable.UsableRouteMethodName()) && fil.Extra != null;
		}

		#region Validate

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this Route fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			// The checks run in order, and the first missing piece is logged and returns true.
			if (fil == null)
			{
				LogError(methodName, StringTable.RouteLabel(), str);
				return true;
			}
			else if (fil.Source == null)
			{
				LogError(methodName, StringTable.RouteSourceLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this DataRecord fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.DataRecordLabel(), str);
				return true;
			}
			else if (fil.PrimaryKey.Validate(StringTable.PrimaryKeySuffix(), methodName) || fil.SecondaryKey.Validate(StringTable.SecondaryKeySuffix(), methodName)) return true;
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this RecordCollection fil,
			bool checkLines = true,
			bool checkEntries = true,
			List<int> indices = null,
			string str = "",
			[CallerMemberName] string methodName = "Method"
			)
		{
			// Returns true as soon as one problem is found. It checks the collection itself, then
			// its Lines, its Entries, the chosen entries, and finally every line.
			if (fil == null)
			{
				LogError(methodName, StringTable.RecordCollectionLabel(), str);
				return true;
			}
			else if (fil.Lines == null || fil.Lines.Count == 0)
			{
				Logger.Log(StringTable.Text383() + methodName + StringTable.MissingLinesMessage() + str);
				return true;
			}
			else if (fil.Entries == null || fil.Entries.Count == 0)
			{
				Logger.Log(StringTable.Text383() + methodName + StringTable.MissingEntriesMessage() + str);
				return true;
			}
			else
			{
				// With no indices given, every entry is checked: for 3 entries the list becomes 0,
				// 1, 2. The new list is assigned only to the parameter, so the caller's object
				// stays unchanged.
				if (checkEntries && (indices == null || indices.Count == 0))
				{
					indices = new List<int>();
					indices.AddRange(Enumerable.Range(0, fil.Entries.Count));
				}
				else if (checkEntries && fil.Entries.Count - 1 < indices.Max())
				{
					Logger.Log(StringTable.Text383() + methodName + StringTable.ExtraIndicesMessage());
					return true;
				}
				bool isNull = false;
				// The loop stops at the first invalid entry. Because the line loop also tests
				// isNull, it never runs after an entry has failed.
				for (int i = 0; checkEntries && !isNull && i < indices.Count; i++)
				{
					isNull = fil.Entries[indices[i]].Validate(StringTable.EntryPrefix() + str, methodName);
				}
				for (int i = 0; checkLines && !isNull && i < fil.Lines.Count; i++)
				{
					isNull = fil.Lines[i].Validate(StringTable.LinePrefix() + str, methodName);
				}
				return isNull;
			}
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this SampleBatch fil, RecordCollection optD, string str = "", [CallerMemberName] string methodName = "Method")
		{
			// The batch's own checks run first. Its Samples then become the entry indices, so only
			// those entries are checked, and the collection's lines are skipped.
			if (fil.Validate(str, methodName))
			{
				return true;
			}
			else if (optD.Validate(false, true, fil.Samples, str, methodName))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this SampleBatch fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			// A null Samples list is logged with LogError. An empty list gets a separate message
			// built with Logger.
			if (fil == null)
			{
				LogError(methodName, StringTable.SampleBatchLabel(), str);
				return true;
			}
			else if (fil.Samples == null)
			{
				LogError(methodName, StringTable.SamplesLabel(), str);
				return true;
			}
			else if (fil.Samples.Count == 0)
			{
				Logger.Log(StringTable.Text383() + methodName + StringTable.EmptySamplesMessage() + str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this Catalog2 fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.CatalogLabel(), str);
				return true;
			}
			else if (fil.Entries == null)
			{
				LogError(methodName, StringTable.CatalogEntriesLabel(), str);
				return true;
			}
			else if (fil.Entries.Count == 0)
			{
				Logger.Log(StringTable.Text383() + methodName + StringTable.EmptyCatalogMessage() + str); return true;
			}
			else if (fil.Entries.Any(x => x.Validate(str, methodName)))
			{
				if (!string.IsNullOrEmpty(str)) Logger.Log(str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this Link fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			// Besides the null check, a link without a Gauge also fails.
			if (fil == null)
			{
				LogError(methodName, StringTable.LinkLabel(), str);
				return true;
			}
			else if (fil.Gauge == null)
			{
				LogError(methodName, StringTable.LinkGaugeLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this RecordLink fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			// A RecordLink also fails when its Anchor is null, which is the member ToComponent for
			// Catalog2 and IsSameLocation depend on.
			if (fil == null)
			{
				LogError(methodName, StringTable.RecordLinkLabel(), str);
				return true;
			}
			else if (fil.Anchor == null)
			{
				LogError(methodName, StringTable.RecordLinkAnchorLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this IAnalysisMetrics fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.AnalysisMetricsLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this IEdgeReference fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.EdgeReferenceLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this IAnalysisBase fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.AnalysisBaseLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this IDimensioned fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.DimensionedLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this ElementFrame fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.ElementFrameLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this IDirected fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.DirectedLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this AxisStyle fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.AxisStyleLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this Panel2 fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.PanelLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this BorderStyle2 fil, string str = "", [CallerMemberName] string methodName = "Method")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.BorderStyleLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this ICounted fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			// In this overload and those after it, the method name comes before str. A lone
			// positional string therefore fills the name slot, not the context slot.
			if (fil == null)
			{
				LogError(methodName, StringTable.CountedLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this ScalarFactors fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.ScalarFactorsLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this LabeledRecord fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.LabeledRecordLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this LabeledDetailedRecord fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.LabeledDetailedRecordLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this SpanRecord fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.SpanRecordLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this ElementBinding2 fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.ElementBindingLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this GroupNode fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.GroupNodeLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this ElementGroup fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.ElementGroupLabel(), str);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate<A>(this A fil, bool checkLinks = false, [CallerMemberName] string methodName = "Method", string str = "") where A : IAnalysisWeighted
		{
			// The type argument's name labels the log, so the message names the static type used
			// at the call site. When checkLinks is true, the links are tested in the order
			// primary, quaternary, secondary.
			if (fil == null) { LogError(methodName, typeof(A).Name, str); return true; }
			if (checkLinks)
			{
				// When str is empty, a default context is built from the type name. Only the first
				// missing link is reported.
				if (fil.PrimaryLink == null) { LogError(methodName, StringTable.PrimaryLinkPrefix() + typeof(A).Name, string.IsNullOrEmpty(str) ? StringTable.InPrefix() + typeof(A).Name + StringTable.Text166() : str); return true; }
				if (fil.QuaternaryLink == null) { LogError(methodName, StringTable.QuaternaryLinkPrefix() + typeof(A).Name, string.IsNullOrEmpty(str) ? StringTable.InPrefix() + typeof(A).Name + StringTable.Text166() : str); return true; }
				if (fil.SecondaryLink == null) { LogError(methodName, StringTable.SecondaryLinkPrefix() + typeof(A).Name, string.IsNullOrEmpty(str) ? StringTable.InPrefix() + typeof(A).Name + StringTable.Text166() : str); return true; }
			}
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this Track fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.TrackLabel(), str);
				return true;
			}
			else if (fil.Origin20 == null)
			{
				LogError(methodName, StringTable.TrackOriginLabel(), str);
				return true;
			}
			// Even with Origin20 present, ReportIfNull can still fail the track. It logs under its
			// own fixed context and method name, not the caller's.
			if (GeometryExtensions3.ReportIfNull(fil.Origin20, StringTable.Text010(), StringTable.TrackOriginMethodName())) return true;
			return false;
		}

		/// <summary>
		/// Message and return bool value.
		/// </summary>
		public static bool Validate(this Plan fil, [CallerMemberName] string methodName = "Method", string str = "")
		{
			if (fil == null)
			{
				LogError(methodName, StringTable.PlanLabel(), str);
				return true;
			}
			else if (fil.Head.Validate(StringTable.PlanHeadSuffix(), methodName) || fil.Tail.Validate(StringTable.PlanTailSuffix(), methodName)) return true;
			return false;
		}

		#endregion Validate

		/// <summary>
		/// Returns true when any of the values differs from one.
		/// </summary>
		public static bool HasNonUnitValue(this IEdgeReference sF)
		{
			// An invalid reference gives false, not an error.
			if (sF.Validate(StringTable.Text010(), StringTable.NonUnitValueMethodName())) return false;
			var mtrxc = ToValueArray(sF);
			if (mtrxc != null)
			{
				// The result is true when any value is not exactly 1. For 1, 1, 2 it is true; for
				// 1, 1, 1 or an empty array it is false.
				return mtrxc.Any(x => !(x == 1));
			}

			return false;
		}

		/// <summary>
		/// Returns true when any of the values differs from one.
		/// </summary>
		public static bool HasNonUnitValue(this IAnalysisMetrics sF)
		{
			if (sF.Validate(StringTable.Text010(), StringTable.NonUnitValueMethodName())) return false;
			// Same rule as the IEdgeReference overload: a null array or an invalid input gives
			// false.
			var mtrxc = ToValueArray(sF);
			if (mtrxc != null)
			{
				return mtrxc.Any(x => !(x == 1));
			}

			return false;
		}
	}
}
