/*
 * Extension helpers that turn Revit elements, networks and settings objects into ElementKey2
 * link/element id pairs, sort categories and settings into SharedKindG groups, and split a
 * ConnectorNode tree into id paths. AddPaths walks the tree recursively: GetUnvisitedChildren
 * picks the next nodes to visit, and ShouldStopAt decides where one path ends and new ones begin.
 * ShouldStopAt reads elements through currentSystem.Document, so that must be set before paths are
 * built. The Network2, ISharedSettings and ElementNode overloads read ids from an ElementHandle
 * attribute and use -1 where no handle is found.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Diagnostics;
using System.Linq;
using Autodesk.Revit.DB.Electrical;
using ElementTagExport;
using Autodesk.Revit.UI.Selection;
using Diagram.Model;
using ElementNode = Diagram.Model.ElementNode;
using Model.Groups;
using Routing;
using App.Settings;
using Resources;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        public static long GetRecordId(this Reading entry)
        {
            // A null entry and an entry without a RecordEntry attribute both give -1, so callers
            // can't tell these two cases apart.
            if (entry == null) return -1;

            var ids = Cloner.FindAttribute<RecordEntry>(entry, null);

            return ids == null ? -1 : ids.Size;
        }

        public static ElementKey2 ToIdPair(this Element ele, IExportSettings settings)
        {
            return ToIdPair(ele, settings.LinksByName);
        }

        public static ElementKey2 ToIdPair(this Element ele, Dictionary<string, RevitLinkInstance> activeRevitLinks)
        {
            if (ele == null) return null;

            long docId = -1;
            // Elements whose document path isn't a key of activeRevitLinks keep LinkId -1, which
            // marks them as belonging to the host document rather than a linked one.
            if (activeRevitLinks.TryGetValue(ele.Document.PathName, out var revitLinkInst))
            {
                docId = RevitElementExtensions.GetIntegerId(((Element)revitLinkInst).Id);
            }
            var eleId = RevitElementExtensions.GetIntegerId(ele.Id);
            return new ElementKey2() { LinkId = docId, ElementIdValue = eleId };
        }







        public static SharedKindG GetCategoryGroup(this BuiltInCategory cat)
        {
            // The architectural and space check runs first, so a category that is also in the
            // structural or floor sets is grouped as Kind1.
            if (CategoryPresets.ArchitecturalCategories.Contains(cat) || CategoryPresets.SpaceCategories.Contains(cat))
            {
                return SharedKindG.Kind1;

            }
            else if (CategoryPresets.StructuralCategories.Contains(cat) || CategoryPresets.FloorCategories.Contains(cat))
            {
                return SharedKindG.Kind2;
            }
            else
            {
                return SharedKindG.Kind0;
            }
        }

        /// <summary>
        /// Groups by runtime type, and the first matching check wins: a subtype of ScaledSettings
        /// is Kind1 even if it also matches ElementOptions or TypedSettings, and a type that
        /// matches none of the three is Kind3.
        /// </summary>
        public static SharedKindG GetCategoryGroup(this SettingsBase settings)
        {
            var t = settings.GetType();
            if (typeof(ScaledSettings).IsAssignableFrom(t))
            {
                return SharedKindG.Kind1;
            }
            else if (typeof(ElementOptions).IsAssignableFrom(t))
            {
                return SharedKindG.Kind0;
            }
            else if (typeof(TypedSettings).IsAssignableFrom(t))
            {
                return SharedKindG.Kind2;
            }
            else return SharedKindG.Kind3;
        }



        /// <summary>
        /// Appends one id list per path to list. Starting from [A], a child B that doesn't stop
        /// extends the path to [A,B] and the walk goes on. A child B that stops records [A,B], and
        /// then each of B's children C starts a new path, [B,C] when useDivKeyword is true or [C]
        /// when it is false. A child C that also stops starts a fresh walk from C alone.
        /// </summary>
        public static void AddPaths(this List<List<ElementId>> list, ConnectorNode cq, List<ElementId> ids = null, bool useDivKeyword = true)
        {
            if (ids == null)
            {
                ids = new List<ElementId> { cq.NodeId};
            }
            var ducts = cq.GetUnvisitedChildren(ids);
            if (ducts.Count == 0)
            {
                list.Add(ids);
            }
            else
            {
                foreach (var dinst in ducts)
                {
                    // Each child gets its own copy of the current path, so sibling branches don't
                    // add ids to each other's lists.
                    var memId = ids.ToList();
                    if (dinst.ShouldStopAt(cq))
                    {
                        memId.Add(dinst.NodeId);
                        // A copy is recorded because memId is reassigned and changed further down
                        // in this loop.
                        list.Add(memId.ToList());
                        var newDucts = dinst.GetUnvisitedChildren(memId);
                        if (newDucts.Any())
                        {
                            foreach (var newDinst in newDucts)
                            {
                                if (newDinst.ShouldStopAt(dinst))
                                {
                                    list.AddPaths(newDinst);
                                }
                                else
                                {
                                    memId = new List<ElementId>();
                                    if (useDivKeyword) memId.Add(dinst.NodeId);
                                    memId.Add(newDinst.NodeId);
                                    list.AddPaths(newDinst, memId);

                                }
                            }
                        }
                    }
                    else
                    {
                        memId.Add(dinst.NodeId);
                        list.AddPaths(dinst, memId);
                    }
                }
            }
        }


        /// <summary>
        /// Skips the parent and any node already in memberIds, so the recursion in AddPaths never
        /// moves back up the tree or around a loop; children keep their original order.
        /// </summary>
        public static List<ConnectorNode> GetUnvisitedChildren(this ConnectorNode q, List<ElementId> memberIds)
        {
            var resultList = new List<ConnectorNode>();
            foreach (var nextCQ in q.Children)
            {
                if (q.Parent != null && nextCQ.NodeId == q.Parent.NodeId) continue;

                if (memberIds.Contains(nextCQ.NodeId)) continue;

                resultList.Add(nextCQ);
            }
            return resultList;
        }




        /// <summary>
        /// Returns true for a null node and for any node whose children don't match the
        /// single-continuation test below. For example, a node with zero children fails both counts
        /// and stops the path.
        /// </summary>
        public static bool ShouldStopAt(this ConnectorNode d, ConnectorNode parent)
        {
            if (d == null) return true;

            // Only a node with one onward connection can be passed through. Children it shares
            // with parent are not counted, so a node with three children, two of them also under
            // parent, still qualifies.
            if (d.Children.Count == 1 || d.Children.Count(ii => { return !parent.Children.Contains(ii); }) == 1)
            {
                var element = currentSystem.Document.GetElement(d.NodeId);
                // Elements that aren't family instances, such as MEP curves, never stop a path
                // here.
                if (!(element is FamilyInstance)) return false;

                var catId = (BuiltInCategory)(int)RevitElementExtensions.GetIntegerId(element.Category.Id);
                if (CategoryPresets.CableTrayCategories.Contains(catId)) return true;

                var famSymbol = currentSystem.Document.GetElement(element.GetTypeId()) as FamilySymbol;

                var val = famSymbol.Family.get_Parameter(BuiltInParameter.FAMILY_CONTENT_PART_TYPE).AsInteger();
                // Other family instances stop the path only when their family's part type value is
                // in allowedParameterValues.
                return allowedParameterValues.Contains(val);
            }

            return true;
        }



        public static Connector FindOppositeConnector(this Connector c)
        {
            // Returns the first End or Curve connector in AllRefs that belongs to a different
            // element, or null if no such connector is found.
            foreach (Connector other in c.AllRefs)
            {
                var it = other.ConnectorType;
                if (it != ConnectorType.End && it != ConnectorType.Curve) continue;
                if (RevitElementExtensions.GetIntegerId(other.Owner.Id) == RevitElementExtensions.GetIntegerId(c.Owner.Id))
                {
                    continue;
                }
                return other;
            }
            return null;
        }


        public static ConnectorManager GetConnectorManager(this Element element)
        {
            // Only family instances and MEP curves have connector managers here; every other
            // element type gives null.
            if (element is FamilyInstance) return (element as FamilyInstance).MEPModel.ConnectorManager;
            else if (element is MEPCurve) return (element as MEPCurve).ConnectorManager;
            else return null;
        }

        public static View GetActiveViewOrPlan(this Document doc)
        {
            var view = doc.GetActiveView();
            // When a sheet is active, returns the plan of the first viewport whose bounding box on
            // the sheet is null. If no viewport matches, the sheet itself is returned.
            if (view is ViewSheet viewSheet)
            {
                foreach (ElementId elementId in viewSheet.GetAllViewports())
                {
                    if (doc.GetElement(elementId) is Viewport viewport)
                    {
                        if (viewport.get_BoundingBox(viewSheet) == null && doc.GetElement(viewport.ViewId) is ViewPlan viewPlan)
                        {
                            return viewPlan;
                        }
                    }
                }
            }
            return view;
        }

        public static View GetActiveView(this Document doc)
        {
            // Wraps the document in a new UIDocument to read its active graphical view.
            var uiDoc = new UIDocument(doc);
            return uiDoc.ActiveGraphicalView;
        }

        public static bool IsSpecialKind(this SharedKindP kind)
        {
            return (kind == SharedKindP.Kind7 || GeometryExtensions.IsMatchingKind(kind));
        }







        public static long GetPairedId(this Network2 network)
        {
            // Returns the LinkId of the ElementHandle attribute, or -1 for a null network or one
            // without a handle.
            if (network == null) return -1;
            var pairId = Cloner.FindAttribute<ElementHandle>(network, null);
            return pairId == null ? -1 : pairId.LinkId;
        }

        public static ElementKey2 ToIdPair(this Network2 network)
        {
            if (network == null) return null;
            else
            {
                var pairId = Cloner.FindAttribute<ElementHandle>(network, null);
                // A network with no handle gets the (-1, -1) pair, while a null network gives
                // null.
                if (pairId == null) return new ElementKey2() { ElementIdValue = -1, LinkId = -1 };
                else return new ElementKey2() { ElementIdValue = pairId.ElementIdValue, LinkId = pairId.LinkId };
            }
        }
        public static ElementKey2 ToIdPair(this ISharedSettings settings)
        {
            if (settings == null) return null;
            else
            {
                long revitId = -1;
                long linkId = -1;
                // Settings are read as Element2 to find the handle; if none is found, both ids
                // stay -1.
                var pairId = Cloner.FindAttribute<ElementHandle>(settings as Element2, null);
                if (pairId != null)
                {
                    revitId = pairId.ElementIdValue;
                    linkId = pairId.LinkId;
                }
                return new ElementKey2() { ElementIdValue = revitId, LinkId = linkId };
            }
        }
        public static ElementKey2 ToIdPair(this ElementNode loc)
        {
            // Takes the ids from the owner first, then from the first child, and from a plain new
            // ElementKey2 only when the node has neither an owner nor children.
            if (loc == null) return null;
            else if (loc.Owner != null)
            {
                return ToIdPair(loc.Owner);
            }
            else if (loc.Children.Count > 0)
            {
                return ToIdPair(loc.Children[0]);
            }
            else return new ElementKey2();
        }
        public static long GetPairedId(this ISharedSettings settings)
        {
            // Returns the link id, not the element id, so settings without a handle give -1.
            return ToIdPair(settings).LinkId;
        }
    }
}
