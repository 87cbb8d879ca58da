// Members of 3ea3a4fe033d2c566492d9588f63af334d5bbec8_App.RebarGeometry_ElementExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
        public static void AddConnectedNodes(this ConnectorTree cq, ConnectorNode d)
        {
            var element = currentDocument.GetElement(d.NodeId);
            var connectors = element.GetConnectorManager()?.Connectors;
            if (connectors == null) return;

            foreach (Connector connector in connectors)
            {
                var connectorSystem = connector.MEPSystem;
                // When checkElementsDownstream is set, connectors with no system are ignored.
                // Otherwise they are still followed.
                if (connectorSystem == null && parameterIdsLoaded) continue;

                // This filters out from downstream-series the large first-level that branches out
                // So that the search is only limited to downstream-series from the selected
                if (connectorSystem != null && connectorSystem.Id != currentSystem.Id)
                {
                    continue;
                }

                if (connectorSystem is ElectricalSystem && (connectorSystem as ElectricalSystem).IsMultipleNetwork)
                { continue; }

                var found = FindOppositeConnector(connector);
                if (found == null) continue;

                var downstreamElement = found.Owner;
                // With viewOnly set, the walk stays inside the element set gathered by
                // GetSystemMembers.
                if (elementsLoaded && !elements.Contains(downstreamElement)) continue;

                // Without the downstream check, the walk stops before system elements such as duct
                // systems, piping systems and circuits.
                if (!parameterIdsLoaded && elementFilter.PassesFilter(downstreamElement)) continue;

                var newCQ = new ConnectorNode() { NodeId = downstreamElement.Id, ConnectorPort = connector, Parent = d };
                d.Children.Add(newCQ);
            }
            // Children are ordered by element id so the paths from AddPaths come out in a
            // repeatable order.
            d.Children.Sort((ii, jj) =>
            {
                return elementCache[ii.NodeId].NodeId.IntegerValue.CompareTo(elementCache[jj.NodeId].NodeId.IntegerValue);
            });
        }
        /// <summary>
        /// Collects the starting elements: base equipment, mechanical or electrical equipment in
        /// the system, and the boundary element reached from each other member. Duplicates are
        /// removed at the end.
        /// </summary>
        public static List<Element> CollectSystemElements(this MEPSystem ms)
        {
            var elements = new List<Element>();
            if (ms.BaseEquipment != null) elements.Add(ms.BaseEquipment);

            foreach (object obj in ms.Elements)
            {
                if (obj is FamilyInstance famInst)
                {
                    var famSys = famInst.MEPModel;
                    if (famSys != null && (famSys is Autodesk.Revit.DB.Mechanical.MechanicalEquipment || famSys is ElectricalEquipment))
                    {
                        elements.Add(famInst);
                    }
                }
            }

            Element separateEquipmentInSystem;
            foreach (FamilyInstance equipment in ms.Elements)
            {
                if (equipment == null) continue;
                separateEquipmentInSystem = equipment;
                if (!elements.Contains(separateEquipmentInSystem))
                {
                    var el = FindBoundaryElement(separateEquipmentInSystem, null);
                    if (el != null) elements.Add(el);
                }
            }

            // Without the downstream check, members that touch a system element also add their
            // boundary element as a start.
            if (!parameterIdsLoaded)
            {
                foreach (var el in ElementExtensions.elements)
                {
                    if (el == null) continue;

                    var elCon = el.GetConnectorManager();
                    foreach (Connector connector in elCon.Connectors)
                    {
                        foreach (Connector other in connector.AllRefs)
                        {
                            if (elementFilter.PassesFilter(other.Owner))
                            {
                                var hostEl = FindBoundaryElement(el, null);
                                if (hostEl != null) elements.Add(hostEl);
                            }
                        }
                    }
                }
            }

            return elements.Distinct().ToList();
        }
        /// <summary>
        /// Walks outward through connected elements on the current system, never going back through
        /// exceptConnector. It returns the first owner of an open connector or of a connector on a
        /// system element. If a neighbour is a system element, input itself is returned.
        /// </summary>
        public static Element FindBoundaryElement(this Element input, Connector exceptConnector)
        {
            var connectorSet = input.GetConnectorManager()?.Connectors;
            if (connectorSet == null) return null;

            Element result = null;
            foreach (Connector contor in connectorSet)
            {
                if (contor.MEPSystem == null || contor.MEPSystem.Id != currentSystem.Id) continue;

                if (exceptConnector != null && contor.IsConnectedTo(exceptConnector))
                {
                    continue;
                }

                if (contor.IsConnected == false || elementFilter.PassesFilter(contor.Owner))
                {
                    result = contor.Owner;
                    break;
                }
                else
                {
                    foreach (Connector other in contor.AllRefs)
                    {
                        // Only End and Reference connectors lead to a neighbouring element. Other
                        // connector types are passed over.
                        if (other.ConnectorType != ConnectorType.End && other.ConnectorType != ConnectorType.Reference) continue;
                        var parent = other.Owner;
                        if (parent.Id == contor.Owner.Id) continue;
                        if (exceptConnector != null && parent.Id == exceptConnector.Owner.Id) continue;

                        if (elementFilter.PassesFilter(parent)) return input;

                        result = FindBoundaryElement(parent, contor);
                        if (result != null) return result;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// For electrical systems, wires listed under the system id in multipleNetWork are added to
        /// the members.
        /// </summary>
        public static List<Element> GetSystemMembers(this MEPSystem ms, Dictionary<ElementId, List<Autodesk.Revit.DB.Electrical.Wire>> multipleNetWork)
        {
            ElementSet elementSet = null;
            List<Wire> wires = null;
            if (ms is Autodesk.Revit.DB.Mechanical.MechanicalSystem ductSystem)
            {
                elementSet = ductSystem.DuctNetwork;
            }
            else if (ms is Autodesk.Revit.DB.Plumbing.PipingSystem pipeSystem)
            {
                elementSet = pipeSystem.PipingNetwork;
            }
            else if (ms is Autodesk.Revit.DB.Electrical.ElectricalSystem electSystem)
            {
                elementSet = electSystem.Elements;
                multipleNetWork.TryGetValue(electSystem.Id, out wires);
            }
            var resultList = new List<Element>();
            if (elementSet != null)
            {
                foreach (Element element in elementSet) resultList.Add(element);
            }
            if (wires != null) resultList.AddRange(wires);

            return resultList;
        }
        public static ConnectorTree BuildSystemTree(this MEPSystem ms, bool checkElementsDownstream, bool viewOnly, Dictionary<ElementId, List<Autodesk.Revit.DB.Electrical.Wire>> multipleNetWork)
        {
            // These fields are shared static state read by VisitNode, AddConnectedNodes,
            // ShouldStopAt, CollectSystemElements and FindBoundaryElement, so only one tree can be
            // built at a time. They must all be set before CollectSystemElements runs, because it
            // reads parameterIdsLoaded, elements and elementFilter.
            currentSystem = ms;
            currentDocument = ms.Document;
            elementsLoaded = viewOnly;
            elements = GetSystemMembers(ms, multipleNetWork);
            parameterIdsLoaded = checkElementsDownstream;
            // A fresh cache per build keeps nodes from an earlier system from suppressing nodes of
            // this one.
            elementCache = new Dictionary<ElementId, ConnectorNode>();
            elementFilter = new LogicalOrFilter(new List<ElementFilter>() { new ElementCategoryFilter(BuiltInCategory.OST_DuctSystem), new ElementCategoryFilter(BuiltInCategory.OST_PipingSystem), new ElementCategoryFilter(BuiltInCategory.OST_ElectricalCircuit) });
            // These are the family part type values that make ShouldStopAt keep a single-path
            // fitting inside its run instead of ending the run there.
            allowedParameterValues = new List<int> { 6, 7, 11, 10 };

            var result = new ConnectorTree();
            var systemElements = ms.CollectSystemElements();
            foreach (var element in systemElements)
            {
                // A start element already reached while walking from an earlier start is skipped,
                // so each element belongs to only one root.
                if (elementCache.ContainsKey(element.Id)) continue;

                var newCQ = new ConnectorNode() { NodeId = element.Id };
                result.Nodes.Add(newCQ);
                result.VisitNode(newCQ);
            }

            if (result.Nodes == null)
            {
                Logger.Fail(String.Format(StringTable.NoElementsInSystem(), RevitElementExtensions.GetIntegerId(ms.Id)));
            }
            return result;
        }
        public static void VisitNode(this ConnectorTree results, ConnectorNode cq)
        {

            var elementId = cq.NodeId;
            // The cache check is the only cycle guard in the recursive walk, so a node must be
            // cached before its children are visited.
            var containsKey = elementCache.ContainsKey(elementId);
            if (containsKey) return;

            elementCache[elementId] = cq;
            results.AddConnectedNodes(cq);

            cq.Children.ForEach(dinst =>
            {
                results.VisitNode(dinst);
            });
        }

        public static List<List<ElementId>> GetSystemPaths(this MEPSystem ms, bool checkElementsDownstream, bool viewOnly, Dictionary<ElementId, List<Wire>> multipleNetwork = null)
        {
            // Electrical systems are refused here, even though the tree builder can handle them.
            if (ms is ElectricalSystem)
            {
                Logger.Fail(StringTable.ElectricalSystemsNotSupported());
                return null;
            }
            var ducts = BuildSystemTree(ms, checkElementsDownstream, viewOnly, multipleNetwork);
            if (ducts.Nodes == null) return null;

            var resultss = new List<List<ElementId>>();
            foreach (var cq in ducts.Nodes)
            {
                resultss.AddPaths(cq);
            }
            return resultss;
        }
}
}
