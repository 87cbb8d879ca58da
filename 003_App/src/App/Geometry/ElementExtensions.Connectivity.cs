/*
 * Splits MEP curve elements into straight runs that lie side by side, and gathers route elements
 * from the host document and linked documents. SplitByConnectivity groups curves by direction,
 * uses BuildConnectedGroups at the top level to find overlapping parallel neighbours, and pulls
 * ordered chains out of each group. Elements left over from a group are split again recursively,
 * up to MaxDepth. CollectRouteElements runs the five collection stages in order and reports
 * progress after each one. CollectLinkedElements supplies the direct and linked groups to those
 * stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Core;
using App.Documents;
using App.Extraction;
using App.Models;
using App.Runtime;
using Contouring.Text;
using Geometry;
using Geometry.Model;
using Model;
using PathPlanning;
using RevitHelpers;
using UnitConversion;

namespace App.Geometry
{
	public static partial class ElementExtensions
	{
		/// <summary>
		/// Returns a pair: First holds elements left ungrouped (non-curve categories plus curves
		/// that joined no chain), and Second holds element groups. Groups found in recursive calls
		/// come before this call's chains. At depth 0 direction groups are refined by
		/// BuildConnectedGroups. Deeper calls reuse the direction groups as they are. Outliers and
		/// unchained leftovers are re-split at depth+1 until depth reaches MaxDepth, and then they
		/// fall into First.
		/// </summary>
		public static Pair<List<Element>,List<List<Element>>> SplitByConnectivity(
			this List<Element> elements,CachingContext cachingContext,GroupingOptions options,DocumentContext documentContext,int depth=0
		)
		{
			List<Element> remaining=new List<Element>();
			List<Element> curves=new List<Element>();

			foreach(Element element in elements)
			{
				// Only curve categories take part in grouping; every other element passes through
				// unchanged in First.
				if(CategoryLists.CurveCategories.Contains((BuiltInCategory)element.Category.Id.GetIdValue()))
				curves.Add(element);

				else remaining.Add(element);
			}

			List<List<Element>> groups=new List<List<Element>>();

			// The early returns hand back this pair, and the final return builds a new pair around
			// the same two lists, so items added to remaining or groups below show up in either
			// result.
			Pair<List<Element>,List<List<Element>>> result=new Pair<List<Element>,List<List<Element>>>
			{
				First=remaining,
				Second=groups,
			};

			if(curves==null || !curves.Any())return result;

			else if(options.Settings.Value.GroupingDistance==-1D)
			{
				// A grouping distance of -1 turns grouping off, so curves are returned ungrouped
				// together with the other elements.
				remaining.AddRange(curves);
				return result;
			}

			else
			{
				// Curves whose direction keys fall within the converted angle tolerance of the
				// comparer land in the same bucket.
				GroupKeyComparer comparer=new GroupKeyComparer(1.0.ConvertAngle5To14());

				IEnumerable<IGrouping<Vector,Element>> grouped=curves.GroupBy
				(
					keySelector:element=>GetDirectionKey(element,cachingContext),
					comparer:comparer
				);

				List<List<Element>> directionGroups=grouped.Select(DelegateCache.DelegateTargets.ToElementList).ToList();
				List<List<Element>> connectedGroups;

				if(depth==0)
				{
					connectedGroups=directionGroups.BuildConnectedGroups(cachingContext,documentContext,options);
					connectedGroups.Consolidate();
				}

				else
				{
					// Below the top level, connectivity is not recomputed; groups come only from
					// matching directions.
					connectedGroups=directionGroups;
				}

				List<List<Element>> chains=new List<List<Element>>();
				int chainLimit=options.ResolveModel().Value.ChainLimit;

				foreach(List<Element> group in connectedGroups)
				{
					// A group of one cannot form a chain, so its element goes straight back to the
					// ungrouped list.
					if(group.Count==1)
					{
						remaining.Add((group.First()) as MEPCurve);
					}

					else
					{
						// The scores are sorted in ascending order, so scored.Last() holds the
						// highest score in the group.
						ScoredItem<Element,double>[] scored=group.Select((element,index)=>ScoreElement(element,index,cachingContext))
						.OrderBy(DelegateCache.DelegateTargets.GetScore)
						.ToArray();

						// The cutoff is one third of the highest score. For scores 1, 2 and 9 the
						// threshold is 3, and only the element scoring 9 becomes an outlier.
						double threshold=scored.Last().Score/3.0;

						List<Element> outliers=scored.Where
						(
							item=>item.Score>threshold
						)
						.Select(DelegateCache.DelegateTargets.GetItem)
						.ToList();

						List<Element> inliers=group.Except(outliers).ToList();

						// First holds the ordered chains found among the inliers, limited by
						// chainLimit, and Second holds the inliers that could not be chained.
						Pair<List<List<Element>>,List<Element>> extracted=inliers.ExtractOrderedChains
						(
							cachingContext,chainLimit,0.5,1E-06,1E-06
						);

						chains.AddRange(extracted.First);
						
						// The recursion depth is capped here. Once it reaches MaxDepth, leftovers
						// are no longer regrouped.
						if(depth>=MaxDepth)
						{
							remaining.AddRange(extracted.Second);
							remaining.AddRange(outliers);
						}

						else
						{
							Pair<List<Element>,List<List<Element>>> rest=extracted.Second.SplitByConnectivity
							(
								cachingContext:cachingContext,options:options,documentContext:documentContext,depth:depth+1
							);

							remaining.AddRange(rest.First);
							groups.AddRange(rest.Second);

							Pair<List<Element>,List<List<Element>>> split=outliers.SplitByConnectivity
							(
								cachingContext:cachingContext,options:options,documentContext:documentContext,depth:depth+1
							);

							remaining.AddRange(split.First);
							groups.AddRange(split.Second);
						}
					}
				}

				groups.AddRange(chains);

				return new Pair<List<Element>,List<List<Element>>>
				{
					First=remaining,
					Second=groups
				};
			}
		}

		/// <summary>
		/// Builds one candidate list per element: the element itself plus every same-group element
		/// that lies within MaxOffset sideways and overlaps it along its length by at least half
		/// the shorter length. Identical candidate lists are then merged. Group membership is
		/// decided only among elements that already share a direction group.
		/// </summary>
		public static List<List<Element>> BuildConnectedGroups
		(
			this List<List<Element>> groups,CachingContext cachingContext,DocumentContext documentContext,GroupingOptions options
		)
		{
			Dictionary<ElementId,Segment> segments=new Dictionary<ElementId,Segment>();

			foreach(List<Element> group in groups)
			{
				foreach(Element element in group)
				{
					// Each location curve is expected to be a Line. Its segment is projected onto
					// the frame axis, and those projections are what get compared below.
					Line line=(element.Location as LocationCurve).Curve as Line;
					segments[element.Id]=line.ToSegment().ProjectLineOntoLine(cachingContext.Frame.Axis);
				}
			}

			List<List<Element>> result=new List<List<Element>>();

			double maxOffset=options.Settings.Value.MaxOffset;

			// Records accepted pairings in both directions so the reverse check can skip the
			// geometry. It keeps only the latest partner for each element and carries over from
			// one group to the next.
			Dictionary<ElementId,ElementId> pairs=new Dictionary<ElementId,ElementId>();

			foreach(List<Element> group in groups)
			{
				List<List<Element>> candidates=new List<List<Element>>();

				foreach(Element element in group)
				{
					List<Element> connected=new List<Element>
					{
						element
					};

					foreach(Element other in group)
					{
						if(element==other)continue;
						if(pairs.TryGetValue(element.Id,out ElementId partner) && partner==other.Id ||
						pairs.TryGetValue(other.Id,out ElementId otherPartner) && otherPartner==element.Id)
						{
							connected.Add(other);
							continue;
						}

						Segment first=segments[element.Id];
						Segment second=segments[other.Id];

						// Lies in the frame plane at right angles to the first segment. It is used
						// to measure the sideways offset and serves as the direction of the
						// projection axis.
						Vector normal=first.SegmentDirection(1E-06).Cross(cachingContext.Frame.Normal);
						
						double distance=first.Start.ProjectedDistance(second.Start,normal);
						if(distance>maxOffset)continue;

						Line2 axis=new Line2
						{
							Origin=first.Start,
							Direction=normal,
						};

						Segment projected=second.ProjectLineOntoLine(axis);
						List<Segment> pair=new List<Segment>
						{
							first,projected
						};

						// A zero overlap is rejected before the length test.
						double overlap=pair.OverlapLength(1E-06);
						if(overlap==0.0)continue;

						// The overlap must reach half the shorter segment. With lengths 4 and 10
						// the minimum is 2, so an overlap of 1.5 is rejected.
						double minimum=Math.Min(first.GetLength(),second.GetLength())/2.0;
						if(overlap<minimum)continue;

						connected.Add(other);
						pairs[element.Id]=other.Id;
						pairs[other.Id]=element.Id;
					}

					candidates.Add(connected);
				}

				// Elements that share the same neighbourhood produce equal candidate lists, and
				// ElementListComparer reduces these to one copy.
				List<List<Element>> distinct=candidates.Distinct(new ElementListComparer()).ToList();

				result.AddRange(distinct);
			}

			return result;
		}

		/// <summary>
		/// Collects elements, one document at a time, into groups keyed by DocumentKey. First holds
		/// elements that pass as not sloped. Second holds sloped curves from linked categories that
		/// have a non-None state and are either tracked or intersect the view bounds.
		/// </summary>
		public static Pair<List<ElementGroup>,List<ElementGroup>> CollectLinkedElements
		(
			this ExtractionContext extraction,RouteSettings settings,List<ElementCacheKey> keys,DocumentContext documentContext
		)
		{
			ExtractionContext context=extraction;
			DocumentSettings viewSettings=context.ViewSettings;

			List<long> linkedCategoryIds=documentContext.GetLinkedCategoryIds();

			Dictionary<DocumentKey,List<Element>> groups=new Dictionary<DocumentKey,List<Element>>();
			Dictionary<DocumentKey,List<Element>> linkedGroups=new Dictionary<DocumentKey,List<Element>>();

			List<BuiltInCategory> categories=context.GetLinkCategories();

			LogicalOrFilter categoryFilter=null;

			List<ElementFilter> filters=categories.Select(DelegateCache.DelegateTargets.ToCategoryFilter).Cast<ElementFilter>().ToList();

			// The OR filter is built only when there is at least one link category; otherwise no
			// category restriction is applied.
			if(filters.Any())categoryFilter=new LogicalOrFilter(filters);
			
			foreach(Document document in context.Host.GetDocuments(context))
			{
				if(document.IsLinked && !documentContext.IncludeLinks)continue;

				FilteredElementCollector collector;

				// When keys are given, the collector is limited to the ids that belong to this
				// document. When keys is null, the ids are null as well.
				List<ElementId> ids=keys!=null ?
					keys.Where(key=>key.BelongsTo(document))
					.Select(DelegateCache.DelegateTargets.GetElementId).ToList() :
					null;

				collector=document.CreateCollector(ids,context);
				if(collector==null)continue;

				if(categoryFilter!=null)collector.WherePasses(categoryFilter);

				collector=collector.ApplyDocumentFilters(document,documentContext);

				List<ElementId> excluded=settings.ExcludedIds;
				// Excluding is called only when there are ids to exclude.
				if(excluded.Any())collector.Excluding(excluded);

				// If the document's path has no stored transform, transform stays null and is
				// passed that way to CreateIntersectsFilter.
				context.LinkTransforms.TryGetValue(document.PathName,out Transform transform);

				BoundingBoxIntersectsFilter intersectsFilter=context.ViewSettings.CreateIntersectsFilter(transform);

				List<Element> found=collector.ToList();

				ElementPrefetcher.Prefetch(context,found);

				foreach(Element element in found)
				{
					Polyline centerline=element.GetCenterline(context);
					if(centerline==null)continue;

					// Only host-document elements must have a bounding box in the active view.
					// Elements from linked documents skip this check.
					if(!document.IsLinked)
					if(element.get_BoundingBox(context.ViewSettings.View)==null)continue;

					bool sloped=false;

					// The slope check applies only to two-point centerlines in linked curve
					// categories. A sloped element is dropped unless its category appears in
					// GetLinkedCategoryIds.
					if(CategoryLists.LinkedCurveCategories.Contains((BuiltInCategory)element.Category.Id.GetIdValue()))
					{
						if(centerline.Points.Count==2)
						{
							Segment segment=centerline.GetSegments()
							.First();

							sloped=segment.IsSloped(viewSettings,15);

							if(sloped && !linkedCategoryIds.Contains(element.Category.Id.GetIdValue()))continue;
						}
					}

					DocumentKey documentKey=context.GetDocumentKey(element);
					if(documentKey==null)continue;

					if(!sloped)
					{
						groups.AddToGroup(documentKey,element);
					}

					else
					{
						ElementCacheKey cacheKey=element.GetCacheKey(context);
						// Sloped elements with no recorded state, or with state None, are left out
						// of both groups.
						if(context.ElementStates.TryGetValue(cacheKey,out ElementState state))
						if(state!=ElementState.None)
						{
							if(context.TrackedKeys.Contains(cacheKey) ||
							intersectsFilter.PassesFilter(element)
							)linkedGroups.AddToGroup(documentKey,element);
						}
					}
				}
			}

			return new Pair<List<ElementGroup>,List<ElementGroup>>
			{
				First=groups.ToGroups(),
				Second=linkedGroups.ToGroups()
			};
		}

		/// <summary>
		/// Gathers the category ids of enabled, non-empty document keys whose model has at least
		/// one linked system filter. The same id can appear more than once.
		/// </summary>
		public static List<long> GetLinkedCategoryIds(this DocumentContext documentContext)
		{
			List<long> ids=new List<long>();

			foreach(DocumentKey key in documentContext.Keys)
			{
				GeometryMetadata metadata=key.Metadata;

				if(!metadata.IsEnabled || metadata.Count==0)continue;

				ModelInfo info=key.ResolveModel().Value;

				if(info.SystemFilters.Any(DelegateCache.DelegateTargets.IsLinkedFilter))
				ids.Add(metadata.CategoryId);
			}
			
			return ids;
		}
		
		/// <summary>
		/// Runs the five stages in a fixed order: host groups, category groups, the direct/linked
		/// split, linked-group filtering, then combining. The progress reporter is started with a
		/// count of 5, which matches the five Step calls before Finish.
		/// </summary>
		public static ElementSource CollectRouteElements(this ExtractionContext extraction,List<ElementCacheKey> keys,DocumentContext documentContext)
		{
			ExtractionContext context=extraction;
			ProgressReporter progress=AppState.Current.Progress;

			progress.Start
			(
				StringTable.GetCollectTitle(),5,StringTable.GetCollectMessage()
			);

			RouteSettings settings=context.RouteSettings;
			List<BuiltInCategory> categories=context.Categories;

			List<ElementGroup> hostGroups=context.CollectHostGroups(settings,keys,documentContext);
			progress.Step(null);

			List<ElementGroup> categoryGroups=context.CollectCategoryGroups(settings,keys,categories,documentContext);
			progress.Step(null);

			Pair<List<ElementGroup>,List<ElementGroup>> linked=context.CollectLinkedElements(settings,keys,documentContext);
			progress.Step(null);

			List<ElementGroup> directGroups=linked.First;
			List<ElementGroup> linkedGroups=linked.Second;

			linkedGroups=linkedGroups.FilterLinkedGroups(context);
			progress.Step(null);

			// Only the filtered linked groups are merged with the category groups. The direct
			// groups and the host groups are returned as collected.
			GroupSet combined=categoryGroups.CombineGroups(linkedGroups,settings,context,documentContext);
			progress.Step(null);

			progress.Finish();

			return new ElementSource
			{
				PrimaryGroups=combined.PrimaryGroups,
				SecondaryGroups=combined.SecondaryGroups,
				TertiaryGroups=combined.TertiaryGroups,
				DirectGroups=directGroups,
				HostGroups=hostGroups
			};
		}
	}
}
