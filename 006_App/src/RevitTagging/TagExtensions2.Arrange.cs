using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using App.Codes;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Autodesk.Revit.DB;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using RequestModel;
using ScheduleModel;
using Sessions;
using SettingsModels;

// The review's arranging and measuring of existing tags: ComputeTagLengths, ArrangeTagGroup and
// their closure classes.
namespace RevitTagging
{
   using CurveHelpers;
   using Options = Autodesk.Revit.DB.Options;

   public static partial class TagExtensions2
   {
      private static Dictionary<ElementId, double> ComputeTagLengths(Document document, List<Element> elements, FilterSet filter)
      {
         ClashSettings settings = filter.Criteria;
         Dictionary<ElementId, double> lengths = new Dictionary<ElementId, double>();
         for (int index = 0; index < elements.Count; index++)
         {
            // A true result from the gate check stops the pass and returns the lengths gathered so
            // far.
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString268(), index, elements.Count)) {
               return lengths;
            }
            Element element = elements[index];
            Element tagged = TagExtensions4.GetTaggedElement(element);
            // Elements whose tagged element cannot be resolved get no entry.
            if (tagged == null)
               continue;
            Fentetor.App.GateChecks.Log(string.Format(StringTable.LazyString269(), tagged.Id));
            if (element is IndependentTag)
            {
               DirectionInfo direction = ActiveViewAccessor.GetDirection(tagged, settings);
               double length = ActiveViewAccessor.MeasureOffset(tagged, settings, ((ExportTransformContext)settings.GetContext()).GetViewDirection(), direction);
               // A zero length is not stored, so callers must treat a missing id as zero.
               if (length != 0)
                  lengths[element.Id] = length;
            }
         }
         return lengths;
      }

      private static void ArrangeTagGroup(List<TagElement> tags)
      {
         // The helper takes a list of groups, so the single tag list is wrapped as a one-item
         // group; Wait blocks until it finishes.
         List<List<TagElement>> groups = new List<List<TagElement>> { tags };
         ItemOperations.TagDictionaryHelper.LoadClashesAsync(groups, null).Wait();
         ItemMode mode = Sessions.ModelRegistry.Instance.Primary.Catalog.Layout.GetRequest().GetContextOrDefault().GetMode();
         int count = tags.Count;
         for (int index = 0; index < count; index++)
         {
            // A true result stops arranging; tags before this index stay arranged.
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString270(), index, count)) return;
            TagElement tag = tags[index];
            Fentetor.App.GateChecks.Log(string.Format(StringTable.LazyString271(), TagExtensions3.GetPrimaryElementId(tag)));
            ItemOperations.Geometry.FindTagClashes(tag, tags, mode, true);
         }
      }

	private sealed partial class DocumentHolder
	{
		internal bool IsPresent(ElementId id)
		{
			return Source.GetElement(id) != null;
		}
	}

	private sealed class GridLineContext
	{
		public XYZ Start;

		public XYZ End;

		public Func<XYZ, double> DistanceKey;

		internal double MidpointDistance((Grid Grid, Curve Curve) pair)
		{
			// The curve is sampled at normalized parameter 0.5, its midpoint, and that point is
			// projected onto the Start–End line to sort grids along it.
			return ActiveViewAccessor.ProjectDistance(pair.Curve.Evaluate(0.5, true), Start, End);
		}

		internal XYZ NearestPoint(List<XYZ> points)
		{
			// Throws if the list is empty, because First is called on the ordered points; callers
			// must pass at least one point.
			return Enumerable.OrderBy(points, DistanceKey ?? (DistanceKey = DistanceFromStart)).First();
		}

		internal double DistanceFromStart(XYZ point)
		{
			return ActiveViewAccessor.ProjectDistance(point, Start, End);
		}

		internal double DistanceFromStartAlt(XYZ point)
		{
			return ActiveViewAccessor.ProjectDistance(point, Start, End);
		}

		internal double DistanceFromStartThird(XYZ point)
		{
			return ActiveViewAccessor.ProjectDistance(point, Start, End);
		}
	}

	private sealed class GridCurveExtractor
	{
		public Options Options;

		public Func<Grid, Curve> Selector;

		internal Curve GetFirstCurve(Grid grid)
		{
			// Returns null both when the helper yields no list and when the list is empty, so
			// callers get one null case for a grid without geometry.
			List<Curve> list = CurveProvider.GetCurves(grid, Options, null, false);
			if (list != null)
			{
				return list.FirstOrDefault();
			}
			return null;
		}
	}

	private sealed class GridFirstCurve
	{
		public Options Options;

		public Func<Grid, Curve> Selector;

		internal Curve GetFirstCurveAlt(Grid grid)
		{
			List<Curve> list = CurveProvider.GetCurves(grid, Options, null, false);
			if (list != null)
			{
				return list.FirstOrDefault();
			}
			return null;
		}
	}

	private sealed class LineCollector
	{
		public List<Line> Lines;

		public Action<GeometryCurve> Action;

		internal void AddLine(GeometryCurve curve)
		{
			Lines.Add(VectorConverter.ToRevit(curve));
		}
	}

	private sealed class EdgeCollector
	{
		public double Threshold;

		public List<Line> Lines;

		public Func<GeometryCurve, bool> Predicate;

		public Action<GeometryCurve> Action;

		public Func<GeometryCurve, bool> PredicateAlt;

		public Action<GeometryCurve> ActionAlt;

		public Action<GeometrySketch> SketchAction;

		internal bool IsLongerThan(GeometryCurve curve)
		{
			// Strictly longer than Threshold; a curve exactly at the threshold length is skipped.
			return CurveHelpers.CurveMeasures.GetLength(curve) > Threshold;
		}

		internal void AddLine(GeometryCurve curve)
		{
			Lines.Add(VectorConverter.ToRevit(curve));
		}

		internal void AddLongLines(GeometrySketch sketch)
		{
			// Only segments of the sketch longer than Threshold are converted to Revit lines and
			// appended; shorter ones are discarded.
			Enumerable.Where(CurveHelpers.CurveMeasures.GetLines(sketch), PredicateAlt ?? (PredicateAlt = IsLongerThanAlt)).ToList().ForEach(ActionAlt ?? (ActionAlt = AddLineAlt));
		}

		internal bool IsLongerThanAlt(GeometryCurve curve)
		{
			return CurveHelpers.CurveMeasures.GetLength(curve) > Threshold;
		}

		internal void AddLineAlt(GeometryCurve curve)
		{
			Lines.Add(VectorConverter.ToRevit(curve));
		}
	}

	private sealed class LineGenerator
	{
		public XYZ End;

		public XYZ Start;

		internal IEnumerable<Line> GetLines(Candidate candidate)
		{
			// End is passed before Start to CreateCrossLines.
			return CreateCrossLines(VectorConverter.ToXyz(candidate), End, Start);
		}
	}

	private sealed partial class AsyncExecutor : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder<ElementGroup> Builder;

		public ItemContext Context;

		public RequestSource Source;

		public int Mode2;

		private PlacementContext Settings;

		private int Phase;

		private Task<GroupResult> GroupTask;

		private Task<CollisionResult> PlanTask;

		private Task<List<List<TagElement>>> GroupsTask;

		private List<List<TagElement>> Groups;

		private List<List<TagElement>> Result;

		private List<List<TagElement>> Pending;

		private bool Completed;

		private List<List<TagElement>> Buffer;

		private TagSetContext Mode;

		private int Index;

		private ItemBatchAdder Helper;

		private List<List<TagElement>> Aggregate;

		private List<TagElement> Current;

		private ConfiguredTaskAwaitable.ConfiguredTaskAwaiter Awaiter;
	}

	// DocumentHolder's Source, read by the piece above, and the steps of the state machine
	// AsyncExecutor.
	private sealed partial class DocumentHolder
	{
		public Document Source;
	}

	private sealed partial class AsyncExecutor
	{
		// Its fields are PlaceTagsAsync's arguments and locals (context, source, sample count, the
		// placement, the three collector tasks, ...): it is that method's state machine, so a step
		// runs PlaceTagsAsync and hands on its result.
		void IAsyncStateMachine.MoveNext()
		{
			try
			{
				Builder.SetResult(PlaceTagsAsync(Context, Source, Mode2).GetAwaiter().GetResult());
			}
			catch (Exception exception)
			{
				Builder.SetException(exception);
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}
	}
   }
}
