using System.Collections.Generic;
using Autodesk.Revit.DB;
using Diagram.Model;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The export kind of each element that BuildCache hands to the view export (written from
        /// that caller; guess: the three lists mark, in their order, the kinds Kind0 to Kind2 that
        /// GeometryExportContext.CreateElementRecord reads: segments, connections, extended
        /// networks). A later mark replaces an earlier one.
        /// </summary>
        private sealed class ElementIndex
        {
            public Dictionary<ElementId, SharedKindG> StatusByElement;

            internal void MarkStatusOk(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind0;
            }

            internal void MarkStatusWarning(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind1;
            }

            internal void MarkStatusError(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind2;
            }
        }
    }
}
