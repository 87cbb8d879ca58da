// Members of ElementExtensions2 that the MEP commands call. Part 001's
// RevitExtensions.ElementExtensions holds the same queries under other names (GetIntegerId,
// GetFamilyAndTypeName, FindConnectionPath, GetConnectorProfileType).
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        /// <summary>Zwraca wartość parametru w postaci tekstu</summary>
        public static string GetParameterValueString(this Parameter param)
        {
            if (param == null || !param.HasValue) return null;

            switch (param.StorageType)
            {
                case StorageType.Double: return param.AsValueString();
                case StorageType.Integer:
                    // A Yes/No value or an integer whose definition has no spec id is given as
                    // display text; any other integer is returned as its raw number.
                    if (param.isYesNotype() || GetDefinitionSpecTypeId(param.Definition) == null) return param.AsValueString();
                    return param.AsInteger().ToString();
                case StorageType.String: return param.AsString();
                case StorageType.ElementId: return param.AsValueString();
            }
            return null;
        }

        /// <summary>Zwraca wartość identyfikatora elementu jako liczbę</summary>
        public static long ToLongId(this ElementId s) => s.Value;

        /// <summary>
        /// Creates the family name and type name string.
        /// </summary>
        public static string GetTypeDisplayName(this global::Autodesk.Revit.DB.Element element) {
            if ((element == default(global::Autodesk.Revit.DB.Element))) {
                return null;
            }
            
            if ((element is global::Autodesk.Revit.DB.Family)) {
                return null;
            }
            
            global::Autodesk.Revit.DB.ElementType elementType = (element as global::Autodesk.Revit.DB.ElementType);
            if ((elementType == default(global::Autodesk.Revit.DB.ElementType))) {
                global::Autodesk.Revit.DB.ElementId typeId = element.GetTypeId();
                if (((typeId == null) 
                            || (typeId == global::Autodesk.Revit.DB.ElementId.InvalidElementId))) {
                    return null;
                }

                elementType = (element.Document.GetElement(typeId) as global::Autodesk.Revit.DB.ElementType);
            }

            return ((elementType != default(global::Autodesk.Revit.DB.ElementType)) ? global::Mapping.MappingResolver.ComposeDisplayName(elementType.FamilyName, elementType.Name) : null);
        }

        public static double GetDoubleBuiltInParameter(this Element element, BuiltInParameter builtInParameter, bool convert = true)
        {
            double value = double.NaN;
            Parameter parameter = element.get_Parameter(builtInParameter);
            if (parameter?.HasValue == true)
            {
                value = parameter.AsDouble();
                if (convert)
                    value = value.FromInternalUnits(parameter.Definition.GetDataType());
            }
            return value;
        }

        public static string GetStringParameter(this Element element, IEnumerable<string> names)
        {
            string value = null;
            // Empty strings are skipped. If no name gives text, the last lookup's result is
            // returned, which may be empty. An empty list gives null.
            foreach (string name in names)
            {
                value = ElementExtensions.GetStringParameter(element, name);
                if (!string.IsNullOrEmpty(value))
                    return value;
            }
            return value;
        }

        public static string GetStringParameter(this Element element, string name) => element.LookupParameter(name).GetParameterValueString();

        public static string GetStringParameter(this Element element, BuiltInParameter builtInParameter) => element.get_Parameter(builtInParameter).GetParameterValueString();

        /// <summary>Whether the parameter holds a yes/no value.</summary>
        public static bool isYesNotype(this Parameter param) => param?.Definition?.GetDataType() == SpecTypeId.Boolean.YesNo;

        /// <summary>The definition's data type when it is a spec, else null.</summary>
        public static ForgeTypeId GetDefinitionSpecTypeId(Definition definition)
        {
            ForgeTypeId dataType = definition?.GetDataType();
            return dataType == null || string.IsNullOrEmpty(dataType.TypeId) ? null : dataType;
        }

        /// <summary>The connectors of a duct, pipe or MEP family instance (none for other elements).</summary>
        public static List<Connector> GetConnectors(this Element element) => ElementExtensions.GetConnectors(element) ?? new List<Connector>();

        /// <summary>
        /// The elements joined to the element's connectors, each once; a connector joined to
        /// nothing gives the element itself. Along a curve they come in the order of their
        /// connectors from its start to its end.
        /// </summary>
        public static List<Element> GetConnectedElements(this Element element)
        {
            IEnumerable<Connector> connectors = GetConnectors(element);
            Curve curve = (element.Location as LocationCurve)?.Curve;
            if (curve != null)
            {
                XYZ start = curve.GetEndPoint(0);
                XYZ direction = (curve.GetEndPoint(1) - start).Normalize();
                connectors = connectors.OrderBy(c => (c.Origin - start).DotProduct(direction));
            }
            var connected = new List<Element>();
            foreach (Connector connector in connectors)
            {
                if (!connector.IsConnected && !connected.Any(e => e.Id == element.Id))
                    connected.Add(element);
                foreach (Connector other in connector.AllRefs)
                    if (other.Owner != null && other.Owner.Id != element.Id && !connected.Any(e => e.Id == other.Owner.Id))
                        connected.Add(other.Owner);
            }
            return connected;
        }

        /// <summary>
        /// The ids of the connected run from the first element to the second, both included, by
        /// the fewest joins; empty when the two are not connected.
        /// </summary>
        public static List<ElementId> GetPathElementIds(this Element from, Element to)
        {
            var previous = new Dictionary<long, Element> { [from.Id.Value] = null };
            var queue = new Queue<Element>();
            queue.Enqueue(from);
            while (queue.Count > 0)
            {
                Element current = queue.Dequeue();
                if (current.Id == to.Id)
                {
                    var path = new List<ElementId>();
                    for (Element e = current; e != null; e = previous[e.Id.Value]) path.Insert(0, e.Id);
                    return path;
                }
                foreach (Element next in current.GetConnectedElements())
                {
                    if (previous.ContainsKey(next.Id.Value)) continue;
                    previous[next.Id.Value] = current;
                    queue.Enqueue(next);
                }
            }
            return new List<ElementId>();
        }

        /// <summary>The profile of a duct's or pipe's type.</summary>
        public static ConnectorProfileType GetProfileType(this MEPCurve curve, object settings = null)
        {
            if (curve == null) return ConnectorProfileType.Invalid;
            return (curve.Document.GetElement(curve.GetTypeId()) as MEPCurveType)?.Shape ?? ConnectorProfileType.Invalid;
        }
    }
}
