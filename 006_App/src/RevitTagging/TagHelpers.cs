using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

using App.Codes;
using App.ElementExport;
using App.Modes;
using App.Slots;
using App.Strings;
using CategoryEditor;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using RequestModel;
using ScheduleModel;
using SettingsModels;
using Fentetor.Data;
using TreeModel;
using FilterElement = LayoutModel.FilterElement;

namespace RevitTagging
{
	public static class TagHelpers
	{
		#region Method 0:
		public static List<TagParameter> GetDefaultTagParameters(BuiltInCategory category)
		{
			List<TagParameter> familyParameterList = new List<TagParameter>
			{
				new TagParameter(EnumParameter.TagLinkedElements),
				new TagParameter(EnumParameter.ExcludeElementsNotOnViewLevel)
			};

			bool isFamily = CategoryMap.FamilyTagTypes.Contains(category);
			bool isLightingFixtures = CategoryMap.LightingFixtures.Contains(category);

			// Nested components are offered only for categories that are neither family tag types
			// nor lighting fixtures.
			if (!isFamily && !isLightingFixtures) familyParameterList.Add(new TagParameter(EnumParameter.TagNestedComponents));
			if (isFamily)
			{
				familyParameterList.Add(new TagParameter(EnumParameter.AngleInView));
				familyParameterList.Add(new TagParameter(TextParameter.AngleInViewTolerance, null));
				familyParameterList.Add(new TagParameter(TextParameter.MinLength, null));
			}
			if (CategoryCatalog.ViewCategories.Contains(category))
				familyParameterList.Add(new TagParameter(TextParameter.AvoidDuplicatedTagsWithin, null));
			return familyParameterList;
		}

		public static TagSetBase CreateTagSetting(BuiltInCategory category, FamilySymbol fs = null, bool generic = false)
		{
			Category cat = Category.GetCategory(Fentetor.App.RevitSession.ActiveDocument, category);

			TagEntry categoryRc = new TagEntry
			{
				Placement = new PlacementKind { Name = StringTable.LazyString198(), Role = ParameterRole.System, MyParameter = FactoryParameter.Category },
				Position = default,
				TagText = cat.Name
			};
			TagEntry curveEnabledRc = new TagEntry
			{
				Placement = new PlacementKind { Name = TreeHelper.ToSpace(EnumParameter.TagLinkedElements.ToString()), MyEnum = EnumParameter.TagLinkedElements },
				Position = default,
				TagText = TagLinkedElements.Yes.ToString()
			};
			TagEntry loadedModelRc = new TagEntry
			{
				Placement = new PlacementKind { Name = TreeHelper.ToSpace(EnumParameter.ExcludeElementsNotOnViewLevel.ToString()), MyEnum = EnumParameter.ExcludeElementsNotOnViewLevel },
				Position = default,
				TagText = ExcludeElementsNotOnViewLevel.No.ToString()
			};
			TagEntry nestedComponentsRc = new TagEntry
			{
				Placement = new PlacementKind { Name = TreeHelper.ToSpace(EnumParameter.TagNestedComponents.ToString()), MyEnum = EnumParameter.TagNestedComponents },
				Position = default,
				TagText = TagNestedComponents.No.ToString()
			};

			ViewMode tagTargetType = TagExtensions3.GetTagTargetKind(category);
			List<TagEntry> rcs = new List<TagEntry> { categoryRc, curveEnabledRc, loadedModelRc, nestedComponentsRc };
			// Generic settings keep only the category entry and then take their entries from the
			// default parameter list of the category, in place of the four fixed entries.
			if (generic) rcs = new List<TagEntry> { categoryRc }.Concat(GetRcList(category)).ToList();
			TagSetBase result;
			FilterElement RcRow;
			TagRequest Map;
			BuiltInCategory tagCategory;
			// The tag target kind picks the settings type. Medium and Large give dimension
			// settings, Wide gives alignment settings, and anything else gives row settings.
			if (tagTargetType == ViewMode.Medium || tagTargetType == ViewMode.Large)
			{
				DimensionSettings rcObj = new DimensionSettings();
				RcRow = rcObj.Dimension;
				result = rcObj;
			}
			else if (tagTargetType == ViewMode.Wide)
			{
				AlignmentSettings rcObj = new AlignmentSettings();
				RcRow = rcObj.LeaderStyle;
				result = rcObj;
			}
			else
			{
				RowSettings rcObj = new RowSettings();
				RcRow = rcObj.RowOptions;
				result = rcObj;
			}
			Map = ActiveViewAccessor.GetSettings(RcRow).GetRequest();
			// 45 degrees is the default; generic settings replace it with the angle for the target
			// kind.
			Map.SetAngle(45d);
			if (generic)
			{
				Map.SetAngle(TagExtensions3.GetTagAngle(tagTargetType));
				(bool, bool, bool, bool) tagFlags = TagExtensions3.GetTagFlags(category);
				Map.SetAttachLeader(tagFlags.Item3);
				Map.SetAlignToHost(tagFlags.Item4);
			}
			Map.SetMinDistance(100d);
			Map.SetMaxDistance(1000d);
			RcRow.GetScope().SetEnabled(true);
			RcRow.GetScope().SetCategoryId(CurveProvider.GetIdValue(cat.Id));
			if (CategoryMap.TagCategories.TryGetValue(category, out tagCategory)) RcRow.GetScope().SetTagCategoryId((int)tagCategory);
			if (fs != null)
			{
				TagGroupItem typeItem = new TagGroupItem();
				typeItem.SetName(TagExtensions3.GetTypeName(fs));
				typeItem.SetTargetCode(TagExtensions4.ToTargetCode(TagTargetType.TagIndividualHosts, tagTargetType));
				typeItem.SetTagTypeId(ActiveViewAccessor.GetTagTypeId(fs));
				TagExtensions5.AttachLeaderHandle(typeItem, CurveProvider.GetIdValue(fs.Id));
				Map.GetItems().Add(typeItem);
			}
			RcRow.SetName(cat.Name);
			result.Label = cat.Name;
			result.IsVisible = true;
			result.IsSelected = true;
			// Non-generic settings are always hidden. Generic ones take the second tag flag of the
			// category.
			result.IsHidden = generic ? TagExtensions3.GetTagFlags(category).Item2 : true;
			result.Entries = rcs;
			return result;
		}

		private static List<TagEntry> GetRcList(BuiltInCategory category)
		{
			return GetDefaultTagParameters(category).Select(val => TagExtensions4.ToFilterSettings(val)).ToList();
		}

		public static void CreateDimensions(this Document doc, View view, DimensionType dType, List<PointReferenceTag> dimInfos)
		{
			DirectionInfo up = VectorConverter.ToDirection(view.UpDirection);
			DirectionInfo right = VectorConverter.ToDirection(view.RightDirection);

			DimensionOptions innerRc = Fentetor.App.DimensionDefaults;
			LeaderBuilder code = LeaderBuilder.Default;

			foreach (PointReferenceTag info in dimInfos)
			{
				List<Reference> refList = new List<Reference> { info.FaceReference };
				List<Candidate> uvs = new List<Candidate> { info.Anchor };
				GridOffset curve0 = info.Nearest.FirstCurve;
				GridOffset curve1 = info.Nearest.SecondCurve;
				double xValue0 = CurveMeasures.Dot(Geometry.GetVector(curve0), right);
				double xValue1 = CurveMeasures.Dot(Geometry.GetVector(curve1), right);

				GridOffset rightCurve = curve0;
				Grid rightRef = info.Nearest.FirstGrid;
				GridOffset leftCurve = curve1;
				Grid leftRef = info.Nearest.SecondGrid;
				// The two grids are ordered by how far their direction lies along the view's right
				// vector; the one with the larger dot product is treated as the right grid, the
				// other as the left.
				if (xValue0 < xValue1)
				{
					rightCurve = curve1;
					rightRef = info.Nearest.SecondGrid;
					leftCurve = curve0;
					leftRef = info.Nearest.FirstGrid;
				}

				foreach (StatusCode xDir in GetXDirVisibles(innerRc))
				{
					GridOffset mainCurve = null;
					Reference staticRef = null;

					// Final and Void dimension against the right grid, Closed and Draft against
					// the left one. Any other status leaves mainCurve and staticRef null.
					if (xDir == StatusCode.Final || xDir == StatusCode.Void)
					{
						mainCurve = rightCurve;
						staticRef = new Reference(rightRef);
					}
					else if (xDir == StatusCode.Closed || xDir == StatusCode.Draft)
					{
						mainCurve = leftCurve;
						staticRef = new Reference(leftRef);
					}
					// Skip the side when the anchor, projected with the default leader builder,
					// already lies on the chosen grid line; a dimension from the grid to itself
					// would have zero length.
					if (TagExtensions3.IsOnCurve(CurveTransforms.Project(info.Anchor, code), mainCurve)) continue;

					Candidate position = GetDimensionPosition(uvs, innerRc, xDir, right, up);
					doc.CreateDimension(view, dType, refList, staticRef, mainCurve, position, uvs);
				}
			}
		}

		public static void CreateDimensions(this Document doc, View view, DimensionType dType, List<VerticalEdgeTag> dimInfos)
		{
			DirectionInfo up = VectorConverter.ToDirection(view.UpDirection);
			DirectionInfo right = VectorConverter.ToDirection(view.RightDirection);
			DimensionOptions innerRc = Fentetor.App.DimensionDefaults;

			foreach (VerticalEdgeTag dimInfo in dimInfos)
			{
				// Elements with no nearest grids have nothing to dimension against.
				if (dimInfo.Nearest == null)
				{
					continue;
				}
				foreach (StatusCode xDir in GetXDirVisibles(innerRc))
				{
					(List<Candidate> uvList, List<Reference> referenceList) = dimInfo.GetSideCandidates(xDir, right, up);
					// Only anchors on the requested side of the element anchor get a dimension; a
					// side with none is skipped.
					if (uvList.Count == 0)
					{
						continue;
					}

					(Reference staticRef, GridOffset mainCurve) = innerRc.GetStaticReference(dimInfo, xDir, right, up);
					Candidate position = uvList.GetDimensionPosition(innerRc, xDir, right, up);

					List<Reference> dimensionRefs = new List<Reference>();
					// Anchors that already lie on the grid line are dropped, so a reference is
					// never dimensioned to the grid it coincides with. uvList keeps every anchor,
					// so the placement and direction still use all of them.
					for (int i = 0; i < uvList.Count; i++)
					{
						if (!TagExtensions3.IsOnCurve(VectorConverter.ToXyz(CurveTransforms.ToPoint(uvList[i])), mainCurve))
						{
							dimensionRefs.Add(referenceList[i]);
						}
					}

					doc.CreateDimension(view, dType, dimensionRefs, staticRef, mainCurve, position, uvList);
				}
			}
		}
		#endregion
		#region Method 1:
		private static (List<Candidate> UvList, List<Reference> ReferenceList) GetSideCandidates(this VerticalEdgeTag dimInfo, StatusCode direction, DirectionInfo right, DirectionInfo up)
		{
			List<Candidate> uvList = new List<Candidate>();
			List<Reference> referenceList = new List<Reference>();
			for (int i = 0; i < dimInfo.Anchors.Count; i++)
			{
				Candidate uv = dimInfo.Anchors[i];
				if (uv.IsOnSide(direction, dimInfo.Anchor, right, up))
				{
					uvList.Add(uv);
					referenceList.Add(dimInfo.References[i]);
				}
			}

			return (uvList, referenceList);
		}

		private static Dimension CreateDimension(this Document doc, View view, DimensionType dType, List<Reference> referenceList, Reference staticRef, GridOffset curve, Candidate position, List<Candidate> uvList)
		{
			// A position that lies on the grid line itself is rejected before any references are
			// collected.
			if (TagExtensions3.IsOnCurve(position, curve)) return null;
			ReferenceArray refArray = new ReferenceArray();
			if (staticRef != null)
				refArray.Append(staticRef);
			referenceList.ForEach(dimRef => refArray.Append(dimRef));
			// A dimension needs at least two references. An empty reference list with no grid
			// reference, or a lone reference, returns null.
			if (refArray.Size < 2) return null;

			DirectionInfo direction2 = null;
			// With a grid reference, or fewer than two anchors, the dimension line runs
			// perpendicular to the grid inside the view plane (grid direction crossed with the
			// view direction). Otherwise it follows the span from the first anchor to the last.
			if (staticRef != null || uvList.Count < 2) direction2 = CurveMeasures.CrossProduct(Geometry.GetVector(curve), VectorConverter.ToDirection(view.ViewDirection));
			else direction2 = uvList.First() - uvList.Last();

			double lengthTolerance = VectorConverter.Convert(doc.Application.ShortCurveTolerance, SpecTypeId.Length);
			// A direction shorter than the application's short-curve tolerance cannot give a bound
			// line, so no dimension is made. Two anchors at the same point hit this case.
			if (CurveMeasures.GetLength(direction2) < lengthTolerance) return null;

			Line valLine = Line.CreateBound(VectorConverter.ToXyz(position), VectorConverter.ToXyz(position + direction2));
			try
			{
				return doc.Create.NewDimension(view, valLine, refArray, dType);
			}
			catch (Exception ex)
			{
				TagExtensions2.ReportError(ex, true);
				return null;
			}
		}

		private static Candidate GetDimensionPosition(this List<Candidate> uvList, DimensionOptions options, StatusCode direction, DirectionInfo right, DirectionInfo up)
		{
			// The spacing is first turned into feet and then into internal length units, so the
			// offset follows the project's units.
			double spacing = VectorConverter.Convert(TagExtensions4.ProjectUnitsToFeet(options.Spacing), SpecTypeId.Length);
			// The line is placed at the mean of the anchors, pushed one spacing away from them:
			// Closed goes left, Draft right, Final up, Void down. For example, anchors at (0,0)
			// and (2,0) with a spacing of 1 give (1,-1) for Void.
			Candidate position = CurveMeasures.Average(uvList);
			if (direction == StatusCode.Closed)
			{
				position -= CurveTransforms.Normalize(right) * spacing;
			}
			else if (direction == StatusCode.Draft)
			{
				position += CurveTransforms.Normalize(right) * spacing;
			}
			else if (direction == StatusCode.Final)
			{
				position += CurveTransforms.Normalize(up) * spacing;
			}
			else if (direction == StatusCode.Void)
			{
				position -= CurveTransforms.Normalize(up) * spacing;
			}
			return position;
		}

		private static (Reference StaticRef, GridOffset Curve) GetStaticReference(this DimensionOptions options, VerticalEdgeTag dimInfo, StatusCode direction, DirectionInfo right, DirectionInfo up)
		{
			Reference staticRef = null;
			bool edgesToGrid = options.Style == ColumnDimensionStyle.EdgesToGrid;
			GridOffset curve = null;
			GridOffset curve0 = dimInfo.Nearest.FirstCurve;
			GridOffset curve1 = dimInfo.Nearest.SecondCurve;
			DirectionInfo vector0 = Geometry.GetVector(curve0);
			DirectionInfo vector1 = Geometry.GetVector(curve1);
			if (direction == StatusCode.Closed || direction == StatusCode.Draft)
			{
				// For left/right sides the grid with the smaller dot product against the right
				// vector is picked, for up/down sides the smaller one against the up vector. The
				// same grid is used whatever the requested side.
				if (CurveMeasures.Dot(vector0, right) < CurveMeasures.Dot(vector1, right))
				{
					curve = dimInfo.Nearest.FirstCurve;
					// A grid reference is only added in EdgesToGrid style and only when the
					// nearest curve is a GeometryCurve; otherwise the dimension runs between the
					// edges alone.
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.FirstGrid);
				}
				else
				{
					curve = dimInfo.Nearest.SecondCurve;
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.SecondGrid);
				}
			}
			else if (direction == StatusCode.Final || direction == StatusCode.Void)
			{
				if (CurveMeasures.Dot(vector0, up) < CurveMeasures.Dot(vector1, up))
				{
					curve = dimInfo.Nearest.FirstCurve;
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.FirstGrid);
				}
				else
				{
					curve = dimInfo.Nearest.SecondCurve;
					if (edgesToGrid && curve is GeometryCurve) staticRef = new Reference(dimInfo.Nearest.SecondGrid);
				}
			}
			return (staticRef, curve);
		}

		private static bool IsOnSide(this Candidate candidate, StatusCode direction, Candidate anchor, DirectionInfo right, DirectionInfo up)
		{
			// The comparisons are strict, so a candidate level with the anchor along that axis
			// belongs to no side.
			if (direction == StatusCode.Closed && CurveMeasures.SignedDistance(anchor, candidate, right) < 0d) return true;
			else if (direction == StatusCode.Draft && CurveMeasures.SignedDistance(anchor, candidate, right) > 0d) return true;
			else if (direction == StatusCode.Final && CurveMeasures.SignedDistance(anchor, candidate, up) > 0d) return true;
			else if (direction == StatusCode.Void && CurveMeasures.SignedDistance(anchor, candidate, up) < 0d) return true;
			else return false;
		}

		/// <summary>
		/// The list order Closed, Draft, Final, Void sets the order in which dimensions are created
		/// for each element.
		/// </summary>
		private static List<StatusCode> GetXDirVisibles(this DimensionOptions options)
		{
			List<StatusCode> directions = new List<StatusCode>();
			if (options.ShowSecondary)
			{
				directions.Add(StatusCode.Closed);
			}
			if (options.IsTagged)
			{
				directions.Add(StatusCode.Draft);
			}
			if (options.ShowPrimary)
			{
				directions.Add(StatusCode.Final);
			}
			if (options.IsHidden)
			{
				directions.Add(StatusCode.Void);
			}
			return directions;
		}
		#endregion
		#region Method 2:
		public static List<CategoryItem> GetTaggableCategories(Document doc)
		{
			List<CategoryItem> catAndBICList = new List<CategoryItem>();
			// Distinct stops a category listed twice from appearing twice. Categories missing from
			// the document return null and are skipped.
			foreach (BuiltInCategory bic in CategoryMap.TaggableCategories.Distinct())
			{
				Category cat = Category.GetCategory(doc, bic);
				if (cat is null) continue;
				CategoryItem categoryItem = new CategoryItem();
				categoryItem.SetName(cat.Name);
				categoryItem.SetIsChecked(true);
				categoryItem.SetIsEnabled(true);
				categoryItem.SetCategoryId((int)bic);
				catAndBICList.Add(categoryItem);
			}
			return catAndBICList;
		}

		public static RowSettings CreateDefaultTagSetting()
		{
			// The cast holds because generic models resolve to the row-settings branch of
			// CreateTagSetting; a different target kind here would throw InvalidCastException.
			return (RowSettings)CreateTagSetting(BuiltInCategory.OST_GenericModel, null, false);
		}

		public static List<TagElement> PlaceTags(this TagGroup group, ClashSettings settings, TagPlacement placement, LayoutRules rules)
		{
			int stepCount = 6;
			// Each of the six steps checks for abort before running. An abort returns an empty
			// list, and before the transaction nothing has been written to the document.
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 1, stepCount)) return new List<TagElement>();

			Document doc = settings.GetContext().GetView().Document;
			List<TagElement> groupElements = group.GetElements();
			Dictionary<TagElement, FilterElement> filters = ActiveViewAccessor.GetFilters(groupElements, placement, settings);
			Dictionary<ElementId, TagElement> tagMap = TagPlanner.CreateTags(groupElements, settings, filters);
			List<ElementId> tagIdList = tagMap.Keys.ToList();
			Dictionary<ElementId, double> tagWidths = TagPlanner.GetTagWidths(tagMap, settings);
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 2, stepCount)) return new List<TagElement>();

			Dictionary<ElementId, TagRecord> records = ActiveViewAccessor.GetTagRecords(tagIdList, settings, tagWidths, null, null);
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 3, stepCount)) return new List<TagElement>();

			List<Element> tags = tagIdList.Select(id => doc.GetElement(id)).ToList();
			List<TagElement> tagElements = tagMap.Values.ToList();
			List<ElementId> clashIds = ClashHelpers.FindClashes(tagElements, tags, records, settings);
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 4, stepCount)) return new List<TagElement>();

			TagPlanner.ResolveClashes(records, clashIds, settings, tagWidths);
			Dictionary<ElementKey, TagElement> keyMap = new Dictionary<ElementKey, TagElement>();
			foreach (TagElement groupElement in groupElements)
			{
				ElementKey key = ActiveViewAccessor.GetKey(groupElement);
				// Elements whose key is -1 are left out of the row map. A later element with the
				// same key replaces the earlier one.
				if (key.GetValue() != -1L) keyMap[key] = groupElement;
			}
			if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString364(), 5, stepCount)) return new List<TagElement>();

			Dictionary<double, List<Element>> rows = ActiveViewAccessor.GroupByRow(tagMap, doc, filters);
			// Leader ends and row layout are changed in a single transaction, so they are
			// committed together, with warnings suppressed.
			using (Transaction transaction = new Transaction(doc, StringTable.LazyString258()))
			{
				transaction.Start();
				ClashHelpers.SuppressWarnings(transaction);
				tags.ApplyLeaderEndConditions(rules, settings, filters, tagMap);
				ClashHelpers.ArrangeRows(rows, records, settings, keyMap);
				transaction.Commit();
			}

			List<TagElement> elements = new List<TagElement>();
			foreach (Element tag in tags)
			{
				ElementId tagId = tag.Id;
				// Only tags created for a group element are returned. An element without a record
				// still gets a link, but with no target.
				if (!tagMap.TryGetValue(tagId, out TagElement tagElement)) continue;

				ElementLink link = new ElementLink { TargetId = tagId };
				if (records.TryGetValue(tagId, out TagRecord record))
				{
					// Item and planar centers are used when there are any; otherwise the element's
					// single center is used.
					if (tagElement is ItemRecord itemRecord && itemRecord.GetCenters().Any()) record.SetCenters(itemRecord.GetCenters());
					else if (tagElement is PlanarElement planarElement && planarElement.GetCenters().Any()) record.SetCenters(planarElement.GetCenters());
					else record.SetCenters(new List<CenterBase> { tagElement.GetCenter() });
					link.Target = record;
				}
				tagElement.GetLinks().Add(link);
				elements.Add(tagElement);
			}
			return elements;
		}

		private static void ApplyLeaderEndConditions(this List<Element> tags, LayoutRules rules, ClashSettings settings, Dictionary<TagElement, FilterElement> filters, Dictionary<ElementId, TagElement> tagMap)
		{
			LeaderEndCondition defaultCondition = rules.GetLeaderMode() == LeaderMode.Attached ? LeaderEndCondition.Attached : LeaderEndCondition.Free;
			foreach (Element tag in tags)
			{
				// Only IndependentTag has a leader end condition; other tag elements are left as
				// they are.
				if (!(tag is IndependentTag independentTag)) continue;

				LeaderEndCondition condition = TagExtensions3.GetLeaderEndCondition(independentTag, defaultCondition, settings, tagMap, filters);
				if (independentTag.LeaderEndCondition != condition)
				{
					// The condition is written only when it differs and the tag allows it, because
					// assigning a condition the tag cannot take would fail.
					if (independentTag.CanLeaderEndConditionBeAssigned(condition)) independentTag.LeaderEndCondition = condition;
				}
			}
		}
		#endregion
	}
}
