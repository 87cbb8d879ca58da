/*
 * Exposes read-only Revit ids for a host element and its type, plus host and linked documents.
 */
using Autodesk.Revit.DB;
using MeasurementModels;
namespace ElementModels {
    public interface IElementReference {
        ElementId HostElementId { get; }
        ElementId TypeElementId { get; }
        Document HostDocument { get; }
        Document LinkedDocument { get; }
    }
}
