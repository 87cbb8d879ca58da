/*
 * Extension methods that lay out annotation tags and their leaders in a Revit view, and
 * temporarily change view settings around that work. ApplyTagLayout runs a trial inside a
 * transaction that is always rolled back: ComputeLayoutCandidates and BuildCandidatesForElements
 * place trial tags per element, ExportElementGeometry measures them, and ApplyLayoutResults stores
 * the measurements as blocks on each group. MoveTagsToLeaders and PlaceLeaderTags then move real
 * tags and route their leaders from ElementNode styles, using the Set… helpers for ends and
 * elbows. SaveViewOverrides and RestoreViewOverrides must be called as a pair around work that
 * needs opaque surfaces and no view template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using App.Geometry;
using App.Settings;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Geometry5;
using Model.Groups;
using Models2;
using Resources;
using RevitExtensions;
using Routing;
using GeometryExtensions = Routing.GeometryExtensions;
using LineSegment = Geometry.LineSegment;
using UnitConversions;
using ElementNode = Diagram.Model.ElementNode;
using Element2 = Diagram.Model.Element2;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
	public static partial class ViewTagExtensions
	{

		/// <summary>
		/// Replaces each node that has no Owner with its direct children, one level deep, and keeps
		/// owned nodes in their original order. For example, nodes [A(owned), B(no owner, children
		/// C,D)] become [A, C, D].
		/// </summary>
		public static void FlattenGroups(this Group2 group)
		{
			List<ElementNode> nodes = new List<ElementNode>();
			foreach (ElementNode node in group.Nodes)
			{
				if (node.Owner == null)
				{
					nodes.AddRange(node.Children);
				}
				else
				{
					nodes.Add(node);
				}
			}
			group.Nodes = nodes;
		}

		/// <summary>
		/// Returns the signed angle from the connector direction to the reversed edge direction,
		/// measured about the profile's Border axis. A connector pointing exactly opposite to the
		/// edge gives 0, which PlaceLeaderTags treats as needing no rotation.
		/// </summary>
		public static double ComputeLeaderAngle(this ElementNode node, IExportSettings settings)
		{
			Vector3 edge = GeometryExtensions2.NegateVector(GeometryExtensions3.UnitEdgeVector(node.Style.Edge, 1E-06));
			Vector3 connector = GeometryExtensions3.UnitEdgeVector(node.Style.Connector, 1E-06);
			return GeometryExtensions3.SignedVectorAngle(connector, edge, settings.Profile.Border);
		}

		/// <summary>
		/// Turns on HasLeader for every spatial tag whose record name equals one fixed string-table
		/// entry; other element types and names are left unchanged.
		/// </summary>
		public static void ApplyLeaderFlags(this IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			Document document = settings.Document;
			foreach (KeyValuePair<ElementId, ElementRecord> item in records)
			{
				Element element = document.GetElement(item.Key);
				if (element is SpatialElementTag spatialElementTag && item.Value.Name6 == StringTable.Text247())
				{
					spatialElementTag.HasLeader = true;
				}
			}
		}

		/// <summary>
		/// Projects the node's start and the record's Parent2 onto the plane and returns start
		/// minus parent. It returns null when they coincide so callers skip the move. Example:
		/// start (5,2,0) and parent (3,2,0) give (2,0,0).
		/// </summary>
		public static XYZ ComputeLeaderOffset(this ElementNode node, ElementRecord record, Pose plane)
		{
			XYZ start = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(node.Style.Start, plane));
			XYZ parent = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(record.Parent2, plane));
			if (start.IsAlmostEqualTo(parent))
			{
				return null;
			}
			return start - parent;
		}

		/// <summary>
		/// Spatial tags take the elbow only when they already have a leader. Independent tags get
		/// the same elbow on every tagged reference.
		/// </summary>
		public static void SetLeaderElbow(this Element element, XYZ point)
		{
			if (element is SpatialElementTag spatialElementTag)
			{
				if (spatialElementTag.HasLeader)
				{
					spatialElementTag.LeaderElbow = point;
				}
			}
			else if (element is IndependentTag independentTag && independentTag.HasLeader)
			{
				foreach (Reference reference in independentTag.GetTaggedReferences())
				{
					independentTag.SetLeaderElbow(reference, point);
				}
			}
		}

		/// <summary>
		/// Writes the leader end only if it lies inside the tagged room or space. Otherwise the
		/// method returns without change. The Z of the existing leader end is kept so only the
		/// in-plane position moves. The reference is used only for independent tags.
		/// </summary>
		public static void SetLeaderEndPointAt(this Element element, Reference reference, XYZ point)
		{
			if (element is SpatialElementTag spatialElementTag)
			{
				XYZ leaderEnd = new XYZ(point.X, point.Y, spatialElementTag.LeaderEnd.Z);
				// A room from a linked model is tested in its own coordinates. The point is
				// therefore mapped through the inverse of the link instance's total transform. A
				// null or -1 link id means the room is in the host document.
				if (element is RoomTag roomTag)
				{
					ElementId linkInstanceId = roomTag.TaggedRoomId.LinkInstanceId;
					if (linkInstanceId == null || RevitExtensions.ElementExtensions.GetIntegerId(linkInstanceId) == -1)
					{
						if (!roomTag.Room.IsPointInRoom(leaderEnd))
						{
							return;
						}
					}
					else
					{
						RevitLinkInstance linkInstance = element.Document.GetElement(roomTag.TaggedRoomId.LinkInstanceId) as RevitLinkInstance;
						Room room = linkInstance.GetLinkDocument().GetElement(roomTag.TaggedRoomId.LinkedElementId) as Room;
						XYZ localPoint = linkInstance.GetTotalTransform().Inverse.OfPoint(leaderEnd);
						if (!room.IsPointInRoom(localPoint))
						{
							return;
						}
					}
				}
				else if (element is SpaceTag spaceTag && !spaceTag.Space.IsPointInSpace(leaderEnd))
				{
					return;
				}
				spatialElementTag.LeaderEnd = leaderEnd;
			}
			else if (element is IndependentTag independentTag)
			{
				independentTag.SetLeaderEnd(reference, point);
			}
		}

		/// <summary>
		/// Thin wrapper that sets the elbow on one tagged reference only, unlike SetLeaderElbow,
		/// which sets it on all references.
		/// </summary>
		public static void SetTagLeaderElbow(this IndependentTag tag, Reference reference, XYZ point)
		{
			tag.SetLeaderElbow(reference, point);
		}

		/// <summary>
		/// When the view crop is inactive, replaces the context's Rules with one closed outline
		/// built from the corners of the bounding box that encloses all boundaries. When the crop
		/// is active, the rules are left as they are.
		/// </summary>
		public static void UpdateSegmentPath(this ViewExportContext context)
		{
			if (ElementExtensions.IsCropActive(context.ActiveView))
			{
				return;
			}
			BoundingBox bounds = GeometryExtensions3.BoundsOfBoxes(context.Boundaries);
			List<Vector3D> corners = GeometryExtensions.GetCornerPoints(bounds.Min, bounds.Max, context);
			Polyline outline = GeometryExtensions2.CloseLoop(new Polyline
			{
				Corners = corners
			}, 1E-06);
			context.Rules = new List<Polyline> { outline };
		}

		/// <summary>
		/// Threshold compared against AcuteVectorAngle results in RotateLeaderElbow. A requested
		/// rotation smaller than this converted value is ignored.
		/// </summary>
		private static double MinimumAngle = DoubleUnitExtensions.ConvertAngle5To14(0.5);


		/// <summary>
		/// Adds or replaces a handle that pairs the element's integer id with the given document
		/// id.
		/// </summary>
		public static void AddHandle(this Network2 target, Element element, long documentId)
		{
			target.Collection.AddOrReplace(new ElementHandle
			{
				Dby = RevitExtensions.ElementExtensions.GetIntegerId(element.Id),
				DbZ = documentId
			});
		}

		/// <summary>
		/// One shared preprocessor instance that SuppressFailureWarnings installs on every
		/// transaction it configures.
		/// </summary>
		private static IFailuresPreprocessor FailuresPreprocessor = new FailureWarningRemover();
		/// <summary>
		/// Trial layout pass. Everything done to the document inside the transaction is rolled
		/// back, on cancellation and on success alike. Only the Blocks added to the groups by
		/// ApplyLayoutResults survive.
		/// </summary>
		public static void ApplyTagLayout(this List<ElementGroup> groups, ChangeSets changeSets, IExportSettings settings, ExportOptions options)
		{
			Document document = settings.Document;
			List<ElementGroup> errorGroups = changeSets.Errors;
			// Error and warning groups are reduced to element keys. BuildCandidatesForElements
			// uses these keys to decide which tag kinds each element gets.
			List<ElementKey2> errorKeys = errorGroups.SelectMany((ElementGroup group) => group.Elements.Select((Element element) => ElementExtensions.ToIdPair(element, settings))).ToList();
			List<ElementKey2> warningKeys = changeSets.Warnings.SelectMany((ElementGroup group) => group.Elements).Select((Element element) => ElementExtensions.ToIdPair(element, settings)).ToList();
			using (Transaction transaction = new Transaction(document, StringTable.VN()))
			{
				transaction.Start();
				transaction.SuppressFailureWarnings();
				List<List<DimensionGroup>> candidates = groups.ComputeLayoutCandidates(warningKeys, errorKeys, settings, options);
				// On cancellation nothing is measured or applied, and the trial tags are discarded
				// by the rollback.
				if (RevitApplication.Current.TransactionGuard.IsCancelled())
				{
					transaction.RollBack();
					return;
				}
				// Every selected tag is measured. Width and height overrides are recorded only for
				// locked selections, and a tag reused by several candidates keeps the values of
				// the last one.
				HashSet<ElementId> elementIds = new HashSet<ElementId>();
				Dictionary<ElementId, double> widths = new Dictionary<ElementId, double>();
				Dictionary<ElementId, double> heights = new Dictionary<ElementId, double>();
				foreach (DimensionGroup candidate in candidates.SelectMany((List<DimensionGroup> row) => row))
				{
					foreach (ElementSelection2 selection in candidate.Selections)
					{
						ElementId id = selection.SelectedElement.Id;
						elementIds.Add(id);
						if (selection.IsLocked)
						{
							widths[id] = candidate.Width;
							heights[id] = candidate.Height;
						}
					}
				}
				Dictionary<ElementId, ElementRecord> records = ElementExtensions.ExportElementGeometry(elementIds.ToList(), settings, heights, widths, null);
				groups.ApplyLayoutResults(candidates, document, settings, records);
				// Rolls back after the measurements have been copied into memory, so the trial
				// tags never reach the saved model.
				transaction.RollBack();
			}
		}
		/// <summary>
		/// Builds one candidate list per group, in group order, and reports progress once per
		/// group. When Update returns Kind4 the loop stops, so the result can hold fewer lists than
		/// there are groups. Stop is called in both cases.
		/// </summary>
		public static List<List<DimensionGroup>> ComputeLayoutCandidates(this List<ElementGroup> groups, List<ElementKey2> warningKeys, List<ElementKey2> errorKeys, IExportSettings settings, ExportOptions options)
		{
			ProgressTracker progress = RevitApplication.Current.TransactionGuard;
			progress.Start(StringTable.Vn(), groups.Count, StringTable.Tu());
			List<List<DimensionGroup>> result = new List<List<DimensionGroup>>();
			foreach (ElementGroup group in groups)
			{
				if (progress.Update(null) == NameKind.Kind4)
				{
					break;
				}
				SettingsBase groupSettings = group.Settings;
				List<DimensionGroup> candidates = settings.Document.BuildCandidatesForElements(group.Elements, warningKeys, errorKeys, settings, groupSettings, options);
				if (candidates != null)
				{
					result.Add(candidates);
				}
			}
			progress.Stop();
			return result;
		}
		/// <summary>
		/// Precondition: candidates[i] belongs to groups[i], and candidates[i][j] belongs to group
		/// element j. Each group element yields exactly one Block2, which may be empty.
		/// </summary>
		public static void ApplyLayoutResults(this List<ElementGroup> groups, List<List<DimensionGroup>> candidates, Document document, IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			for (int i = 0; i < groups.Count; i++)
			{
				ElementGroup group = groups[i];
				List<DimensionGroup> groupCandidates = candidates[i];
				SettingsBase groupSettings = group.Settings;
				// When this detail flag is set, selections whose record name is empty or equals
				// the fixed string-table entry contribute nothing to the block.
				bool skipUnnamed = groupSettings.Detail.xb3aae810664f14e1;
				for (int j = 0; j < group.Elements.Count; j++)
				{
					// Relies on BuildCandidatesForElements adding one entry per element, including
					// an empty placeholder for skipped error elements, which gets an empty block.
					DimensionGroup candidate = groupCandidates[j];
					Block2 block = new Block2();
					foreach (ElementSelection2 selection in candidate.Selections)
					{
						ElementId id = selection.SelectedElement.Id;
						SharedKindP kind = selection.SelectionMode;
						// A tag that was not measured by ExportElementGeometry has no record and
						// is skipped.
						if (!records.TryGetValue(id, out var record))
						{
							continue;
						}
						if (skipUnnamed && (string.IsNullOrEmpty(record.Name6) || record.Name6 == StringTable.Text247()))
						{
							continue;
						}
						// Looks up the type id configured for this tag kind in the group's render
						// options. The lookup matches the one used when the tag was placed, so the
						// reading refers to the same tag type.
						long typeId = ElementExtensions.GetRecordId(ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(groupSettings).x16197ba214b1935e, kind));
						Reading reading = new Reading
						{
							Kind = kind,
							IsValid = selection.IsLocked,
							Value = ElementExtensions.GetTypeWidth(block, document, settings.Profile.ActiveView, typeId)
						};
						reading.Collection.AddOrReplace(new RecordEntry(StringTable.Text010(), typeId, StringTable.Text010(), StringTable.Text010(), StringTable.Text010(), -1L, StringTable.Text010(), -1L, -1L, StringTable.Text010()));
						// The range spans the measured start and end offsets of the tag, and
						// Target is the record's Origin5.
						RangeSettings range = new RangeSettings
						{
							Context = reading,
							MinValue = record.StartOffset,
							MaxValue = record.EndOffset,
							Target = record.Origin5
						};
						block.Items.Add(range);
						// A Kind0 reading is stored twice: once as itself and once as a deep clone
						// relabelled Kind3. The deep clone lets the copy's Kind change without
						// touching the original reading.
						if (kind == SharedKindP.Kind0)
						{
							RangeSettings copy = Cloner.DeepClone(range);
							copy.Context.Kind = SharedKindP.Kind3;
							block.Items.Add(copy);
						}
					}
					group.Blocks.Add(block);
				}
			}
		}
		/// <summary>
		/// Places trial tags for each element inside one subtransaction and returns one
		/// DimensionGroup per element, in element order. The subtransaction is committed into the
		/// caller's outer transaction, whose rollback later discards the tags.
		/// </summary>
		public static List<DimensionGroup> BuildCandidatesForElements(this Document document, List<Element> elements, List<ElementKey2> warningKeys, List<ElementKey2> errorKeys, IExportSettings settings, SettingsBase groupSettings, ExportOptions options)
		{
			List<DimensionGroup> list = new List<DimensionGroup>();
			RenderOptions renderOptions = ElementExtensions.GetSourceKey(groupSettings).x16197ba214b1935e;
			bool hasNoEntries = !ElementExtensions.HasEntries(renderOptions);
			using (SubTransaction subTransaction = new SubTransaction(document))
			{
				subTransaction.Start();
				foreach (Element element in elements)
				{
					ElementKey2 key = ElementExtensions.ToIdPair(element, settings);
					// An element with an error key is skipped only when the render options have no
					// entries, but an empty candidate is still added so list positions stay aligned
					// with the element list.
					if (hasNoEntries && errorKeys.Contains(key))
					{
						list.Add(new DimensionGroup());
						continue;
					}
					// Both angles are measured against the element's hand orientation: Height
					// against the global X axis and Width against the profile Header.
					Vector3 handOrientation = ElementExtensions.GetHandOrientation(element, settings);
					DimensionGroup candidate = new DimensionGroup
					{
						Height = ElementExtensions.GetRotationAngle(element, settings, Vector3.UnitX, handOrientation),
						Width = ElementExtensions.GetRotationAngle(element, settings, settings.Profile.Header, handOrientation)
					};
					// Caches one placed tag per type id for this element, so render segments that
					// share a tag type reuse it instead of placing a duplicate.
					Dictionary<long, (Element, bool)> tagsByType = new Dictionary<long, (Element, bool)>();
					foreach (Reading entry in renderOptions.Segments)
					{
						SharedKindP kind = entry.Kind;
						// Kind7 segments apply only to elements listed as warnings.
						if (kind == SharedKindP.Kind7 && !warningKeys.Contains(key))
						{
							continue;
						}
						// Segments whose kind passes IsMatchingKind apply only to elements listed
						// as errors.
						if (GeometryExtensions.IsMatchingKind(kind) && !errorKeys.Contains(key))
						{
							continue;
						}
						long typeId = ElementExtensions.GetRecordId(ElementExtensions.FindEntry(ElementExtensions.GetSourceKey(groupSettings).x16197ba214b1935e, kind));
						if (!tagsByType.TryGetValue(typeId, out (Element, bool) value))
						{
							Element tag = TagPlacer.PlaceTagForElement(element, kind, groupSettings, settings, options);
							// A tag that cannot be placed, or has no bounding box in the active
							// view, is dropped. It is not cached, so a later segment with the same
							// type id tries to place it again.
							if (tag == null || tag.get_BoundingBox(settings.Profile.ActiveView) == null)
							{
								continue;
							}
							value = (tag, ElementExtensions.IsSymbolEnabled(tag, kind));
							tagsByType[typeId] = value;
						}
						candidate.Selections.Add(new ElementSelection2
						{
							SelectedElement = value.Item1,
							SelectionMode = kind,
							IsLocked = value.Item2
						});
					}
					list.Add(candidate);
				}
				subTransaction.Commit();
			}
			return list;
		}
		/// <summary>
		/// Installs the shared failures preprocessor and asks Revit to clear pending failures when
		/// the transaction is rolled back. Call it after Start and before making changes.
		/// </summary>
		public static void SuppressFailureWarnings(this Transaction transaction)
		{
			FailureHandlingOptions failureHandlingOptions = transaction.GetFailureHandlingOptions();
			failureHandlingOptions.SetFailuresPreprocessor(FailuresPreprocessor);
			failureHandlingOptions.SetClearAfterRollback(true);
			transaction.SetFailureHandlingOptions(failureHandlingOptions);
		}
		/// <summary>
		/// Matches configured render segments to loaded family symbols by their family-and-type
		/// name string. When names repeat, the first symbol the collector returns wins.
		/// </summary>
		public static void ResolveFamilySymbols(this List<SettingsBase> settingsList, Document document, View view)
		{
			List<FamilySymbol> symbols = new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
			Dictionary<string, FamilySymbol> symbolsByName = new Dictionary<string, FamilySymbol>();
			foreach (FamilySymbol symbol in symbols)
			{
				string name = RevitExtensions.ElementExtensions.GetFamilyAndTypeName(symbol);
				if (!symbolsByName.ContainsKey(name))
				{
					symbolsByName.Add(name, symbol);
				}
			}
			foreach (SettingsBase settings in settingsList)
			{
				// Only settings with this detail flag set are resolved; the others keep their
				// existing segment data.
				if (!settings.Detail.x46cb37fcc98ccd47)
				{
					continue;
				}
				foreach (Reading entry in ElementExtensions.GetSourceKey(settings).x16197ba214b1935e.Segments)
				{
					// A segment whose Description matches no symbol name is left unchanged.
					if (!symbolsByName.TryGetValue(entry.Description, out FamilySymbol matchedSymbol))
					{
						continue;
					}
					// Copies into the segment the symbol's enabled state, its integer id (as a
					// record entry) and the width measured in the given view.
					entry.IsValid = ElementExtensions.IsSymbolEnabled(matchedSymbol);
					entry.Collection.AddOrReplace(new RecordEntry(StringTable.Text010(), RevitExtensions.ElementExtensions.GetIntegerId(matchedSymbol.Id), StringTable.Text010(), StringTable.Text010(), StringTable.Text010(), -1L, StringTable.Text010(), -1L, -1L, StringTable.Text010()));
					entry.Value = ElementExtensions.GetTypeWidth(matchedSymbol, view);
				}
			}
		}
		/// <summary>
		/// Unlike SetLeaderEndPointAt, this resolves the tagged element and its transform through
		/// GetTaggedElement. It also moves independent tags only when they have a leader whose end
		/// is free. Spaces are tested in place, and rooms in their own coordinates.
		/// </summary>
		public static void SetLeaderEndPoint(this Element element, XYZ point)
		{
			if (element is SpatialElementTag spatialElementTag)
			{
				XYZ leaderEnd = new XYZ(point.X, point.Y, spatialElementTag.LeaderEnd.Z);
				Element taggedElement = ElementExtensions.GetTaggedElement(spatialElementTag, out Transform transform);
				if (taggedElement is Space space && !space.IsPointInSpace(leaderEnd))
				{
					return;
				}
				if (taggedElement is Room room && !room.IsPointInRoom(transform.Inverse.OfPoint(leaderEnd)))
				{
					return;
				}
				spatialElementTag.LeaderEnd = leaderEnd;
			}
			else if (element is IndependentTag independentTag && independentTag.HasLeader && independentTag.LeaderEndCondition == LeaderEndCondition.Free)
			{
				foreach (Reference reference in independentTag.GetTaggedReferences())
				{
					independentTag.SetLeaderEnd(reference, point);
				}
			}
		}
		//失敗のポップアップを発生させない
		public static bool SetViewBooleanParameter(this Document document, View view, bool enable)
		{
			// Returns true only if the parameter existed, was writable, actually changed, and the
			// transaction committed. A value already in the requested state returns false without
			// opening a transaction.
			Parameter parameter = view.get_Parameter((BuiltInParameter)(-1005094));
			if (parameter == null || parameter.IsReadOnly)
			{
				return false;
			}
			// -1 means no change is needed. Otherwise value is the new integer: 1 for enable from
			// 0, and 0 for disable from 1.
			int value = -1;
			if (enable && parameter.AsInteger() == 0)
			{
				value = 1;
			}
			else if (!enable && parameter.AsInteger() == 1)
			{
				value = 0;
			}
			if (value == -1)
			{
				return false;
			}
			string transactionName = ((value != 1) ? StringTable.Vq() : StringTable.VR());
			using (Transaction transaction = new Transaction(document, transactionName))
			{
				transaction.Start();
				transaction.SuppressFailureWarnings();
				parameter.Set(value);
				return transaction.Commit() == TransactionStatus.Committed;
			}
		}
		/// <summary>
		/// Adds or replaces a handle built from the key's element id and link id.
		/// </summary>
		public static void AddHandle(this Element2 target, ElementKey2 key)
		{
			target.Collection.AddOrReplace(new ElementHandle
			{
				Dby = key.ElementIdValue,
				DbZ = key.LinkId
			});
		}
		public static void AddHandle(this Element2 target, Element element, long documentId)
		{
			target.Collection.AddOrReplace(new ElementHandle
			{
				Dby = RevitExtensions.ElementExtensions.GetIntegerId(element.Id),
				DbZ = documentId
			});
		}
		/// <summary>
		/// Multiplies each length-like render option by factor. Options holding NaN, which marks
		/// them as unset, are skipped.
		/// </summary>
		public static void ScaleGeometry(this SettingsBase settings, double factor)
		{
			RenderOptions renderOptions = ElementExtensions.GetSourceKey(settings).x16197ba214b1935e;
			if (!double.IsNaN(renderOptions.Height))
			{
				renderOptions.Height *= factor;
			}
			if (!double.IsNaN(renderOptions.Depth))
			{
				renderOptions.Depth *= factor;
			}
			if (!double.IsNaN(renderOptions.Smoothing))
			{
				renderOptions.Smoothing *= factor;
			}
			if (!double.IsNaN(renderOptions.Precision))
			{
				renderOptions.Precision *= factor;
			}
			if (!double.IsNaN(renderOptions.Epsilon))
			{
				renderOptions.Epsilon *= factor;
			}
		}
		/// <summary>
		/// Scales the shared render options first, then this subtype's Tolerance and Payload
		/// Tension. Example: factor 2 turns Tolerance 0.5 into 1.0.
		/// </summary>
		public static void ScaleGeometry(this GeometrySettings settings, double factor)
		{
			((SettingsBase)settings).ScaleGeometry(factor);
			settings.Tolerance *= factor;
			settings.Payload.Tension *= factor;
		}
		/// <summary>
		/// The dynamic cast chooses the overload at run time. A GeometrySettings instance therefore
		/// also gets its Tolerance and Tension scaled, while other settings get only the base
		/// scaling.
		/// </summary>
		public static void ScaleGeometryDynamic(this SettingsBase settings, double factor)
		{
			ScaleGeometry((dynamic)settings, factor);
		}

		/// <summary>
		/// Rebuilds the record's Connections as straight segments in the profile's Left plane:
		/// start to elbow to end, or start to end when there is no elbow. Connections are cleared
		/// for each reference, so the record keeps the leader of the last reference that produced
		/// an end.
		/// </summary>
		public static void ApplyLeaderRouting(this ElementRecord record, IndependentTag tag, IExportSettings settings, Document document)
		{
			Pose plane = settings.Profile.Left;
			foreach (Reference taggedReference in ElementExtensions.GetTaggedReferenceList(tag))
			{
				Vector3D leaderEnd = null;
				Vector3D elbow = null;
				if (ElementExtensions.HasLeader(tag) && tag.HasLeaderElbow(taggedReference))
				{
					elbow = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ElementExtensions.GetLeaderElbowAt(tag, taggedReference)), plane);
				}
				// A free leader end is read directly. If Revit throws InvalidOperationException,
				// the end stays null and this reference is skipped.
				if (tag.LeaderEndCondition == LeaderEndCondition.Free)
				{
					try
					{
						leaderEnd = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ElementExtensions.GetLeaderEndAt(tag, taggedReference)), plane);
					}
					catch (Autodesk.Revit.Exceptions.InvalidOperationException)
					{
					}
				}
				else
				{
					// An attached leader ends at the corner of the tagged element's bounding box
					// nearest to the elbow, or nearest to the projected tag head when there is no
					// elbow.
					Element element = document.GetElement(taggedReference.ElementId);
					List<Vector3D> corners = ElementExtensions.GetBoundingBoxCorners(element, settings);
					leaderEnd = ((elbow != null) ? GeometryExtensions3.ClosestPoint(elbow, corners) : GeometryExtensions3.ClosestPoint(GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(tag.TagHeadPosition), plane), corners));
				}
				if (leaderEnd == null)
				{
					continue;
				}
				// The leader starts at the record's Bounds point, or at Parent2 when Bounds is
				// null.
				Vector3D start = (record.Bounds ?? record.Parent2);
				start = GeometryExtensions2.ProjectPointOntoPlane(start, plane);
				leaderEnd = GeometryExtensions2.ProjectPointOntoPlane(leaderEnd, plane);
				record.Connections.Clear();
				if (elbow != null)
				{
					Vector3D projectedElbow = GeometryExtensions2.ProjectPointOntoPlane(elbow, plane);
					record.Connections.Add(new LineSegment
					{
						First = start,
						Second = projectedElbow
					});
					record.Connections.Add(new LineSegment
					{
						First = projectedElbow,
						Second = leaderEnd
					});
				}
				else
				{
					record.Connections.Add(new LineSegment
					{
						First = start,
						Second = leaderEnd
					});
				}
			}
		}

		/// <summary>
		/// 移動分の差し引いた位置にタグ頭位置を移動させる。
		/// </summary>
		public static void PositionIndependentTag(this IndependentTag tag, ElementNode node, IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			// Everything stays null when the tag has no record. In that case the tag is not moved
			// and, unless an elbow exists, its leader is turned off.
			XYZ offset = null;
			XYZ leaderEnd = null;
			XYZ elbow = null;
			Reference reference = null;
			Pose plane = settings.Profile.Left;
			if (records.TryGetValue(tag.Id, out var record))
			{
				offset = node.ComputeLeaderOffset(record, plane);
				elbow = (node.Style.Extent is null) ? null : ElementConverters.ToXyz(node.Style.Extent);
				long targetId = ElementExtensions.ToIdPair(node.Owner).ElementIdValue;
				// Picks the tagged reference whose host or linked element id equals the node
				// owner's id. It is null when none matches, and then no leader end is written.
				reference = ElementExtensions.GetTaggedReferenceList(tag).FirstOrDefault((Reference taggedReference) => RevitExtensions.ElementExtensions.GetIntegerId(taggedReference.ElementId) == targetId || RevitExtensions.ElementExtensions.GetIntegerId(taggedReference.LinkedElementId) == targetId);
				leaderEnd = (node.Style.End is null) ? null : ElementConverters.ToXyz(node.Style.End);
			}
			// A node with an elbow but no end gets an end at the projected centre of its owner's
			// primary source box, so the elbow has something to bend towards.
			if (leaderEnd == null && elbow != null)
			{
				leaderEnd = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions3.CenterOfBox(node.Owner.Primary.Source), plane));
			}
			if (offset != null)
			{
				tag.Location.Move(offset);
			}
			tag.HasLeader = leaderEnd != null;
			if (tag.HasLeader)
			{
				tag.LeaderEndCondition = LeaderEndCondition.Free;
			}
			// Without an explicit elbow, a moved tag whose recorded leader had more than one
			// segment gets an elbow halfway between its current leader end and the nearest corner
			// of the moved outline. Example: corner (0,0,0) and end (4,2,0) give elbow (2,1,0).
			if (elbow == null && offset != null && record != null && record.Connections.Count > 1)
			{
				XYZ movedParent = ElementConverters.ToXyz(record.Parent2) + offset;
				List<XYZ> corners = ElementExtensions.GetCornerPoints(record, settings.Profile, movedParent);
				XYZ currentEnd = ElementExtensions.GetLeaderEndPoint(tag);
				if (currentEnd != null)
				{
					XYZ nearest = corners.OrderBy((XYZ corner) => corner.DistanceTo(currentEnd)).First();
					elbow = (nearest + currentEnd) / 2.0;
				}
			}
			if (elbow != null)
			{
				SetLeaderElbow(tag, elbow);
			}
			if (reference != null && leaderEnd != null)
			{
				tag.SetLeaderEnd(reference, leaderEnd);
			}
		}

		/// <summary>
		/// 移動分の差し引いた位置にタグ頭位置を移動させる。
		/// </summary>
		public static void PositionSpatialTag(this SpatialElementTag tag, ElementNode node, IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			// Same flow as PositionIndependentTag, but open path segments decide HasLeader by
			// distance, and the move runs in its own subtransaction.
			XYZ offset = null;
			XYZ leaderEnd = null;
			XYZ elbow = null;
			Document document = tag.Document;
			Reference reference = null;
			Pose plane = settings.Profile.Left;
			if (records.TryGetValue(tag.Id, out var record))
			{
				offset = node.ComputeLeaderOffset(record, plane);
				elbow = (node.Style.Extent is null) ? null : ElementConverters.ToXyz(node.Style.Extent);
				leaderEnd = (node.Style.End is null) ? null : ElementConverters.ToXyz(node.Style.End);
			}
			if (leaderEnd == null && elbow != null)
			{
				leaderEnd = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions3.CenterOfBox(node.Owner.Primary.Source), plane));
			}
			// An owner that is a PathSegment with IsClosed false counts as an open path.
			PathSegment segment = node.Owner as PathSegment;
			bool isOpenPath = segment != null && !segment.IsClosed;
			if (offset != null)
			{
				// For a closed or non-path owner that already has a leader but no node end, the
				// offset also gains the gap between the projected tag location and the projected
				// Parent2. This shifts the tag by that extra amount.
				if (!isOpenPath && tag.HasLeader && node.Style.End == null)
				{
					Vector3D location = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData((tag.Location as LocationPoint).Point), plane);
					Vector3 shift = GeometryExtensions2.ProjectPointOntoPlane(record.Parent2, plane) - location;
					offset += ElementConverters.ToXyz(shift);
				}
				using (SubTransaction subTransaction = new SubTransaction(document))
				{
					subTransaction.Start();
					tag.Location.Move(offset);
					subTransaction.Commit();
				}
			}
			if (isOpenPath)
			{
				// On an open path an existing leader is kept. A missing one is added only when the
				// node start lies farther from the segment anchor than half the cursor extent.
				if (!tag.HasLeader)
				{
					double halfExtent = GeometryExtensions.GetExtentLength(node.Style.Cursor) / 2.0;
					tag.HasLeader = GeometryExtensions3.Distance(node.Style.Start, segment.Anchor) > halfExtent;
				}
			}
			else
			{
				tag.HasLeader = leaderEnd != null;
			}
			if (leaderEnd != null)
			{
				// The reference is null here; SetLeaderEndPointAt uses it only for independent
				// tags, so spatial tags are unaffected.
				SetLeaderEndPointAt(tag, reference, leaderEnd);
			}
			if (elbow != null)
			{
				SetLeaderElbow(tag, elbow);
			}
		}

		/// <summary>
		/// Realigns a placed tag's leader to the node's edge. Nothing happens when nodes is null,
		/// the frame has no node, or the node has no edge.
		/// </summary>
		public static void ResetLeaderElbow(this PlacementInfo placement, Table profile, Dictionary<ElementKey2, ElementNode> nodes)
		{
			if (nodes == null || !nodes.TryGetValue(placement.Frame, out ElementNode node))
			{
				return;
			}
			LineSegment edge = node.Style.Edge;
			if (edge == null)
			{
				return;
			}
			// Spatial tags take the node end as their leader end and, if they have an elbow, the
			// midpoint of the edge as the elbow.
			if (placement.SourceElement is SpatialElementTag spatialElementTag)
			{
				if (node.Style.End != null)
				{
					SetLeaderEndPoint(spatialElementTag, ElementConverters.ToXyz(node.Style.End));
				}
				if (spatialElementTag.HasElbow)
				{
					XYZ midpoint = ElementConverters.ToXyz((edge.First + edge.Second) / 2.0);
					spatialElementTag.LeaderElbow = midpoint;
				}
				return;
			}
			Vector3 direction = null;
			Network2 network = node.Owner?.Primary;
			// A Connection owner supplies its End line's direction. Otherwise an edge parallel to
			// the Header or Footer gets the direction perpendicular to it within the Border plane.
			// Any other edge leaves direction null.
			if (network is Connection connection)
			{
				direction = (connection.End == null) ? null : GeometryExtensions.GetLineDirection(connection.End);
			}
			else
			{
				Vector3 edgeDirection = GeometryExtensions3.UnitEdgeVector(node.Style.Edge, 1E-06);
				if (GeometryExtensions.IsParallel(edgeDirection, profile.Header, 1E-06) || GeometryExtensions.IsParallel(edgeDirection, profile.Footer, 1E-06))
				{
					direction = GeometryExtensions3.Cross(edgeDirection, profile.Border);
				}
			}
			Element element = placement.SourceElement;
			// With no usable direction, only the elbow is moved, to placement.Normal, and only
			// when the node's label is not shown.
			if (direction == null)
			{
				if (!ElementExtensions.IsLabelShown(node))
				{
					SetLeaderElbow(element, placement.Normal);
				}
				return;
			}
			// The leader end is shifted by the component, along direction, of the offset from the
			// edge's second point to placement.Normal. Example: offset (3,1,0) on direction
			// (1,0,0) gives a shift of (3,0,0).
			XYZ shift = placement.Normal - ElementConverters.ToXyz(node.Style.Edge.Second);
			shift = ElementConverters.ToXyz(GeometryExtensions2.ProjectVectorOntoVector(ElementConverters.ToVectorData(shift), direction));
			XYZ leaderEnd = ElementExtensions.GetLeaderEndPoint(element);
			if (leaderEnd != null)
			{
				XYZ movedEnd = leaderEnd + shift;
				SetLeaderEndPoint(element, movedEnd);
				if (!ElementExtensions.IsLabelShown(node))
				{
					SetLeaderElbow(element, placement.Normal);
				}
			}
		}

		/// <summary>
		/// Precondition: tags[i] is the tag for nodes[i], and tags has at least as many entries as
		/// nodes. Returns the ids of every element visited, including ones that are neither
		/// independent nor spatial tags.
		/// </summary>
		public static List<ElementId> MoveTagsToLeaders(this List<ElementNode> nodes, List<Element> tags, Dictionary<ElementId, ElementRecord> records, IExportSettings settings)
		{
			if (!tags.Any())
			{
				return new List<ElementId>();
			}
			List<ElementId> list = new List<ElementId>();
			Document document = tags.First().Document;
			using (Transaction transaction = new Transaction(document, StringTable.VO()))
			{
				transaction.Start();
				transaction.SuppressFailureWarnings();
				for (int i = 0; i < nodes.Count; i++)
				{
					Element element = tags[i];
					ElementNode node = nodes[i];
					if (element is IndependentTag independentTag)
					{
						independentTag.PositionIndependentTag(node, settings, records);
					}
					else if (element is SpatialElementTag spatialElementTag)
					{
						spatialElementTag.PositionSpatialTag(node, settings, records);
					}
					list.Add(element.Id);
				}
				transaction.Commit();
			}
			return list;
		}

		/// <summary>
		/// Places the elbow where a line from placement.Normal along direction meets a line from
		/// the target end along rotatedDirection. When the two directions already agree, the method
		/// falls back to ResetLeaderElbow.
		/// </summary>
		public static void AdjustLeaderDirection(this PlacementInfo placement, XYZ direction, XYZ rotatedDirection, Dictionary<ElementKey2, ElementNode> nodes, Table profile)
		{
			if (GeometryExtensions3.AcuteVectorAngle(ElementConverters.ToVectorData(direction), ElementConverters.ToVectorData(rotatedDirection)) <= 1E-06)
			{
				ResetLeaderElbow(placement, profile, nodes);
				return;
			}
			XYZ target = null;
			if (nodes != null && nodes.TryGetValue(placement.Frame, out ElementNode node))
			{
				Vector3D nodeEnd = node.Style?.End;
				target = (nodeEnd is null) ? null : ElementConverters.ToXyz(nodeEnd);
			}
			// The target end is the node's End when present, otherwise placement.Direction.
			if (target == null)
			{
				target = placement.Direction;
			}
			Vector3D start = ElementConverters.XyzToPointData(placement.Normal);
			Vector3D end = ElementConverters.XyzToPointData(target);
			Vector3 startDirection = ElementConverters.ToVectorData(direction);
			Vector3 endDirection = ElementConverters.ToVectorData(rotatedDirection);
			Vector3D crossPoint = GeometryExtensions.FindIntersection(start, end, startDirection, endDirection);
			if (crossPoint == null)
			{
				return;
			}
			Vector3 toStart = crossPoint - start;
			Vector3 toEnd = crossPoint - end;
			// Angle at the intersection between the two leader legs, converted and rounded so it
			// can be compared with 90.
			double cornerAngle = Math.Round(DoubleUnitExtensions.ConvertAngle14To5(GeometryExtensions3.VectorAngle(toStart, toEnd)));
			// An acute corner is retried with rotatedDirection mirrored across a plane through the
			// start, perpendicular to the start–end line. The retry is kept only when the end lies
			// along the original rotated direction from the new point.
			if (cornerAngle < 90.0)
			{
				Vector3 normal = GeometryExtensions3.Cross(start - end, profile.Border);
				Pose mirror = new Pose
				{
					Location = start,
					Day = normal
				};
				Vector3 reflectedDirection = GeometryExtensions2.Reflect(endDirection, mirror);
				Vector3D adjustedPoint = GeometryExtensions.FindIntersection(start, end, startDirection, reflectedDirection);
				Vector3 offset = end - adjustedPoint;
				if (GeometryExtensions.IsParallel(offset, endDirection, 1E-06))
				{
					crossPoint = adjustedPoint;
				}
			}
			Element element = placement.SourceElement;
			XYZ elbow = ElementConverters.ToXyz(crossPoint);
			XYZ currentElbow = ElementExtensions.GetLeaderElbowPoint(element);
			// Skips writing an elbow that is already in place.
			if (currentElbow != null && elbow.IsAlmostEqualTo(currentElbow))
			{
				return;
			}
			SetLeaderElbow(element, elbow);
		}

		/// <summary>
		/// Turns the given direction by angle about the view's direction and passes both directions
		/// to AdjustLeaderDirection. It stops when there is no leader, when the leader is shorter
		/// than 1E-06, or when the rotation is below MinimumAngle.
		/// </summary>
		public static void RotateLeaderElbow(this PlacementInfo placement, Table profile, XYZ direction, double angle, Dictionary<ElementKey2, ElementNode> nodes = null)
		{
			if (!ElementExtensions.HasLeader(placement.SourceElement))
			{
				return;
			}
			PointPair layout = ElementExtensions.BuildTagLeaderLayout(placement);
			XYZ leader = layout.EndPoint - layout.StartPoint;
			if (leader.GetLength() < 1E-06)
			{
				return;
			}
			View view = ElementExtensions.GetOwnerView(placement.SourceElement);
			XYZ viewDirection = view.ViewDirection;
			Transform rotation = Transform.CreateRotation(viewDirection, angle);
			direction = direction.Normalize();
			XYZ rotatedDirection = rotation.OfVector(direction);
			double rotatedAngle = GeometryExtensions3.AcuteVectorAngle(ElementConverters.ToVectorData(direction), ElementConverters.ToVectorData(rotatedDirection));
			if (rotatedAngle < MinimumAngle)
			{
				return;
			}
			placement.AdjustLeaderDirection(direction, rotatedDirection, nodes, profile);
		}

		/// <summary>
		/// Measures the leader, from its elbow if it has one or from placement.Direction otherwise,
		/// against the Header and Footer axes. It then rotates whichever axis is closer by a right
		/// angle. Example: 20° to Header and 70° to Footer picks Header.
		/// </summary>
		public static void PlaceElbowAtNearestSide(this PlacementInfo placement, Table profile)
		{
			XYZ leaderPoint = placement.Direction;
			if (ElementExtensions.HasLeaderElbow(placement.SourceElement))
			{
				leaderPoint = ElementExtensions.GetLeaderElbowPoint(placement.SourceElement);
			}
			Vector3 leader = GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(leaderPoint - placement.Origin), profile.Left);
			Vector3 horizontal = profile.Header;
			Vector3 vertical = profile.Footer;
			double horizontalAngle = GeometryExtensions3.AcuteVectorAngle(leader, horizontal);
			double verticalAngle = GeometryExtensions3.AcuteVectorAngle(leader, vertical);
			// A NaN angle counts as 0, so it wins the comparison.
			if (double.IsNaN(horizontalAngle))
			{
				horizontalAngle = 0.0;
			}
			if (double.IsNaN(verticalAngle))
			{
				verticalAngle = 0.0;
			}
			if (horizontalAngle < verticalAngle)
			{
				RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(horizontal), Math.PI / 2.0);
			}
			else
			{
				RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(vertical), Math.PI / 2.0);
			}
		}
		/// <summary>
		/// Each dictionary key is an angle mode for its tags. Key 0 resets elbows, key 90 snaps
		/// elbows to the nearest axis, and any other key rotates by the node's leader angle. Key -1
		/// also enables the cell rule below. Nodes must be non-null here. Returns the ids of the
		/// tags it processed.
		/// </summary>
		public static List<ElementId> PlaceLeaderTags(this Dictionary<double, List<Element>> tagsByAngle, Dictionary<ElementId, ElementRecord> records, IExportSettings settings, Dictionary<ElementKey2, ElementNode> nodes)
		{
			Table profile = settings.Profile;
			List<ElementId> list = new List<ElementId>();
			foreach (KeyValuePair<double, List<Element>> item in tagsByAngle)
			{
				if (!item.Value.Any())
				{
					continue;
				}
				double angle = item.Key;
				Document document = item.Value.First().Document;
				List<PlacementInfo> placements = ElementExtensions.BuildTagCopies(item.Value, profile, records);
				using (SubTransaction subTransaction = new SubTransaction(document))
				{
					subTransaction.Start();
					foreach (PlacementInfo placement in placements)
					{
						// A record with Bounds overrides the placement's Normal. A placement still
						// lacking a Normal is skipped and not returned.
						if (records.TryGetValue(placement.SourceElement.Id, out var record) && record.Bounds != null)
						{
							placement.Normal = ElementConverters.ToXyz(record.Bounds);
						}
						if (placement.Normal == null)
						{
							continue;
						}
						ElementNode node = null;
						if (nodes.TryGetValue(placement.Frame, out node))
						{
							bool matchesKind = GeometryExtensions.MatchesKindB(node, SharedKindL.Kind2);
							bool isMatchingCell = node is Cell2 cell && GeometryExtensions.IsMatchingKind(cell.Profile);
							// Nodes of SharedKindL Kind2, or matching cells under key -1, are
							// always aligned to their connector. They skip the key-based handling
							// below.
							if (matchesKind || (isMatchingCell && angle == -1.0))
							{
								Vector3 direction = GeometryExtensions3.UnitEdgeVector(node.Style.Connector, 1E-06);
								double leaderAngle = ComputeLeaderAngle(node, settings);
								// A leader angle below 0.001 is treated as already aligned, so
								// only the elbow is reset instead of rotated.
								if (Math.Abs(leaderAngle) < 0.001)
								{
									ResetLeaderElbow(placement, profile, nodes);
								}
								else
								{
									RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(direction), leaderAngle, nodes);
								}
								list.Add(placement.SourceElement.Id);
								continue;
							}
						}
						if (angle == 0.0)
						{
							ResetLeaderElbow(placement, profile, nodes);
						}
						else if (node?.Style.Extent != null)
						{
							if (angle == 90.0)
							{
								PlaceElbowAtNearestSide(placement, profile);
							}
							else
							{
								Vector3 direction = GeometryExtensions3.UnitEdgeVector(node.Style.Connector, 1E-06);
								double leaderAngle = ComputeLeaderAngle(node, settings);
								RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(direction), leaderAngle, nodes);
							}
						}
						list.Add(placement.SourceElement.Id);
					}
					subTransaction.Commit();
				}
			}
			// Runs after all placements so the fixed-name spatial tags end up with leaders turned
			// on.
			settings.ApplyLeaderFlags(records);
			return list;
		}
		/// <summary>
		/// Sets surface transparency to 0 on every view filter and on every overridable category,
		/// after switching the view into temporary view properties mode. DisableTemporaryViewMode
		/// ends that mode.
		/// </summary>
		public static void ClearViewSurfaceTransparency(this View view)
		{
			if (!ElementExtensions.HasTransparentOverrides(view))
			{
				return;
			}
			Document document = view.Document;
			using (Transaction transaction = new Transaction(document, StringTable.Vo()))
			{
				transaction.Start();
				view.EnableTemporaryViewPropertiesMode(view.Id);
				foreach (ElementId filter in view.GetFilters())
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(filter);
					filterOverrides.SetSurfaceTransparency(0);
					view.SetFilterOverrides(filter, filterOverrides);
				}
				foreach (Category category in document.Settings.Categories)
				{
					if (category.get_AllowsVisibilityControl(view) && view.IsCategoryOverridable(category.Id))
					{
						OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(category.Id);
						categoryOverrides.SetSurfaceTransparency(0);
						view.SetCategoryOverrides(category.Id, categoryOverrides);
					}
				}
				transaction.Commit();
			}
		}
		public static void DisableTemporaryViewMode(this View view)
		{
			using (Transaction transaction = new Transaction(view.Document, StringTable.VP()))
			{
				transaction.Start();
				view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryViewProperties);
				transaction.Commit();
			}
		}
		/// <summary>
		/// 透過種別を不透明に切り替え、ビューテンプレートを解除する。
		/// </summary>
		public static ViewContext SaveViewOverrides(this View view)
		{
			if (!ElementExtensions.HasTransparentOverrides(view))
			{
				return null;
			}
			Document document = view.Document;
			ElementId viewTemplateId = view.ViewTemplateId;
			Dictionary<ElementId, int> filterTransparencies = new Dictionary<ElementId, int>();
			Dictionary<ElementId, int> categoryTransparencies = new Dictionary<ElementId, int>();
			ViewContext context = new ViewContext();
			using (Transaction transaction = new Transaction(document, StringTable.Vp()))
			{
				transaction.Start();
				// The template is detached from this view and, when one exists, from its primary
				// view. Both views are remembered so RestoreViewOverrides can reattach the
				// template to each.
				if (viewTemplateId != null && viewTemplateId != ElementId.InvalidElementId)
				{
					context.LevelId = viewTemplateId;
					view.ViewTemplateId = ElementId.InvalidElementId;
					//view template will be set to "none" from below for the primary view version of it
					ElementId primaryViewId = view.GetPrimaryViewId();
					if (RevitExtensions.ElementExtensions.GetIntegerId(primaryViewId) != -1)
					{
						View primaryView = document.GetElement(primaryViewId) as View;
						primaryView.ViewTemplateId = ElementId.InvalidElementId;
						context.ActiveView = primaryView;
					}
				}
				foreach (Category category in document.Settings.Categories)
				{
					if (category.IsVisibleInUI && category.get_AllowsVisibilityControl(view) && view.IsCategoryOverridable(category.Id))
					{
						OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(category.Id);
						// Only non-zero transparencies are saved and cleared, so restoring touches
						// nothing that was already opaque.
						if (categoryOverrides.Transparency != 0)
						{
							categoryTransparencies[category.Id] = categoryOverrides.Transparency;
							categoryOverrides.SetSurfaceTransparency(0);
							view.SetCategoryOverrides(category.Id, categoryOverrides);
						}
					}
				}
				foreach (ElementId filter in view.GetFilters())
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(filter);
					if (filterOverrides.Transparency != 0)
					{
						filterTransparencies[filter] = filterOverrides.Transparency;
						filterOverrides.SetSurfaceTransparency(0);
						view.SetFilterOverrides(filter, filterOverrides);
					}
				}
				transaction.Commit();
			}
			context.CountsById = categoryTransparencies;
			context.IndexById = filterTransparencies;
			return context;
		}
		public static void RestoreViewOverrides(this View view, ViewContext context)
		{
			// A null context means SaveViewOverrides changed nothing, so there is nothing to
			// restore.
			if (context == null)
			{
				return;
			}
			using (Transaction transaction = new Transaction(view.Document, StringTable.VQ()))
			{
				transaction.Start();
				foreach (KeyValuePair<ElementId, int> item in context.CountsById)
				{
					ElementId categoryId = item.Key;
					// Categories that can no longer be overridden are skipped rather than failing
					// the transaction.
					if (!view.IsCategoryOverridable(categoryId))
					{
						continue;
					}
					OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(categoryId);
					categoryOverrides.SetSurfaceTransparency(item.Value);
					view.SetCategoryOverrides(categoryId, categoryOverrides);
				}
				foreach (KeyValuePair<ElementId, int> item2 in context.IndexById)
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(item2.Key);
					filterOverrides.SetSurfaceTransparency(item2.Value);
					view.SetFilterOverrides(item2.Key, filterOverrides);
				}
				// The template is reattached after the overrides are restored.
				if (context.LevelId != null)
				{
					view.ViewTemplateId = context.LevelId;
					if (context.ActiveView != null)
					{
						context.ActiveView.ViewTemplateId = context.LevelId;
					}
				}
				transaction.Commit();
			}
		}
		public static void UpdateLinkedElementEntries(this IExportSettings settings, Document document, RevitLinkInstance linkInstance, ExportOptions options)
		{
			// -1 stands for elements of the host document; otherwise the link instance's integer
			// id is used.
			long linkId = ((linkInstance == null) ? (-1L) : RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id));
			// Entries are built only once per link id. If any key already carries this link id,
			// nothing is added, so repeated calls for the same link do nothing.
			if (!settings.MaterialByElement.Keys.Any((ElementKey2 key) => key.LinkId == linkId))
			{
				Dictionary<ElementKey2, Bundle> placements = ElementExtensions.BuildRoomPlacements(document, linkInstance, settings, options);
				foreach (KeyValuePair<ElementKey2, Bundle> item in placements)
				{
					settings.MaterialByElement[item.Key] = item.Value;
				}
			}
		}

		#region フィールド

		#endregion
	}
}
